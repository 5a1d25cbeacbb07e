// Stand-in for the iTween tween plug-in: each tween is an iTween component on the tweened object that moves its value
// from start to end over "time" after "delay", one step a frame, with plain linear easing, and ends on the exact end
// value ("From" starts at once on its value and ends where the object was; punch and shake end back at the start).
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeOutCirc, easeOutBounce, easeInOutSine, easeInOutBounce, easeInBack, easeOutSine }

	public enum LoopType { none, loop, pingPong }

	[NonSerialized] string kind;
	[NonSerialized] bool from, begun, stopped, isLocal;
	[NonSerialized] Hashtable args;
	[NonSerialized] float time = 1, delay, elapsed;
	[NonSerialized] LoopType loopType;
	[NonSerialized] Vector3 start, end;
	[NonSerialized] Color startColor, endColor;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
		return table;
	}

	public static void MoveTo(GameObject target, Vector3 position, float time) { MoveTo(target, Hash("position", position, "time", time)); }
	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, "move", false, args); }
	public static void MoveFrom(GameObject target, Hashtable args) { Launch(target, "move", true, args); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, "scale", false, args); }
	public static void ScaleFrom(GameObject target, Hashtable args) { Launch(target, "scale", true, args); }
	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, "rotate", false, args); }
	public static void RotateFrom(GameObject target, Hashtable args) { Launch(target, "rotate", true, args); }
	public static void ColorTo(GameObject target, Hashtable args) { Launch(target, "color", false, args); }
	public static void PunchScale(GameObject target, Vector3 amount, float time) { PunchScale(target, Hash("amount", amount, "time", time)); }
	public static void PunchScale(GameObject target, Hashtable args) { Launch(target, "punchscale", false, args); }
	public static void PunchRotation(GameObject target, Vector3 amount, float time) { Launch(target, "punchrotation", false, Hash("amount", amount, "time", time)); }
	public static void ShakePosition(GameObject target, Vector3 amount, float time) { Launch(target, "shakeposition", false, Hash("amount", amount, "time", time)); }
	public static void ShakeRotation(GameObject target, Hashtable args) { Launch(target, "shakerotation", false, args); }

	public static void Stop(GameObject target)
	{
		foreach (Component c in target.components.ToArray())
			if (c is iTween) ((iTween)c).Finish();
	}

	static void Launch(GameObject target, string kind, bool from, Hashtable args)
	{
		foreach (Component c in target.components.ToArray())
			if (c is iTween && ((iTween)c).kind == kind) ((iTween)c).Finish();
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.from = from;
		tween.args = args;
		// Only time sets the length. Unlike iTween, speed is never read, so a speed-only tween
		// lasts the default 1 second.
		if (args.ContainsKey("time")) tween.time = Convert.ToSingle(args["time"]);
		if (args.ContainsKey("delay")) tween.delay = Convert.ToSingle(args["delay"]);
		if (args.ContainsKey("looptype")) tween.loopType = (LoopType)args["looptype"];
		if (args.ContainsKey("islocal")) tween.isLocal = (bool)args["islocal"];
		if (from)
		{
			// iTween puts the object on its "from" value at once, before any delay
			tween.Begin();
			tween.Apply(0);
		}
	}

	void Finish()
	{
		stopped = true;
		Destroy(this);
	}

	Vector3 Current
	{
		get
		{
			if (kind == "move" || kind == "shakeposition") return isLocal ? transform.localPosition : transform.position;
			if (kind == "rotate" || kind == "punchrotation" || kind == "shakerotation") return transform.localEulerAngles;
			return transform.localScale;
		}
		set
		{
			if (kind == "move" || kind == "shakeposition")
			{
				if (isLocal) transform.localPosition = value;
				else transform.position = value;
			}
			else if (kind == "rotate" || kind == "punchrotation" || kind == "shakerotation") transform.localEulerAngles = value;
			else transform.localScale = value;
		}
	}

	Vector3 Amount()
	{
		if (args.ContainsKey("amount")) return (Vector3)args["amount"];
		return new Vector3(args.ContainsKey("x") ? Convert.ToSingle(args["x"]) : 0, args.ContainsKey("y") ? Convert.ToSingle(args["y"]) : 0, args.ContainsKey("z") ? Convert.ToSingle(args["z"]) : 0);
	}

	void Begin()
	{
		begun = true;
		if (kind == "color")
		{
			startColor = GetComponent<Renderer>().material.color;
			endColor = (Color)args["color"];
			return;
		}
		start = Current;
		if (kind.StartsWith("punch") || kind.StartsWith("shake"))
		{
			end = Amount();
			return;
		}
		// For colour, only the "color" key and this object's own Renderer are used. iTween also
		// reads r, g, b and a keys and can reach children.
		end = (Vector3)args[kind == "move" ? "position" : kind == "scale" ? "scale" : "rotation"];
		if (kind == "rotate")
		{
			// the short way round
			end = new Vector3(Near(start.x, end.x), Near(start.y, end.y), Near(start.z, end.z));
		}
		if (from)
		{
			Vector3 swap = start;
			start = end;
			end = swap;
		}
	}

	static float Near(float from, float to)
	{
		while (to - from > 180) to -= 360;
		while (from - to > 180) to += 360;
		return to;
	}

	void Apply(float t)
	{
		if (kind == "color") GetComponent<Renderer>().material.color = Color.Lerp(startColor, endColor, t);
		else if (kind.StartsWith("punch")) Current = start + end * (float)(Math.Sin(t * Math.PI * 2) * (1 - t));
		else if (kind.StartsWith("shake")) Current = start + Vector3.Scale(end, new Vector3(Wobble(), Wobble(), Wobble())) * (1 - t);
		else Current = Vector3.Lerp(start, end, t);
	}

	static float Wobble() { return UnityEngine.Random.Range(-100, 101) / 100f; }

	void Update()
	{
		if (kind == null || stopped) return;
		elapsed += Time.deltaTime;
		if (elapsed < delay) return;
		if (!begun) Begin();
		float t = time > 0 ? Math.Min(1, (elapsed - delay) / time) : 1;
		Apply(t);
		if (t < 1) return;
		if (loopType == LoopType.none)
		{
			Finish();
			// The message goes to this object with no argument. Unlike iTween, oncompletetarget
			// and oncompleteparams are not read.
			if (args.ContainsKey("oncomplete")) gameObject.SendMessage((string)args["oncomplete"], null, SendMessageOptions.DontRequireReceiver);
			return;
		}
		if (loopType == LoopType.pingPong)
		{
			Vector3 swap = start;
			start = end;
			end = swap;
			Color swapColor = startColor;
			startColor = endColor;
			endColor = swapColor;
		}
		elapsed = delay;
	}
}
