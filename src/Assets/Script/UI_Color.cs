/*
 * Tweens the renderer material's _Color toward TargetColor with iTween. ColorType 2 runs once, 3
 * ping-pongs and 4 loops, starting automatically in Start. Lower values wait for a public method
 * to be called.
 */
using UnityEngine;

public class UI_Color : MonoBehaviour
{

	//shader메터리얼 _color색 이동
	public int ColorType = 0;
	//시작하는 칼라
	private Color StartColor;
	//이동할 칼라
	public Color TargetColor;
	//칼라 이동하는 데 걸리는 시간
	public float ColorTime = 0f;
	//칼라 이동 시 움직이는 타입
	public iTween.EaseType ColorEaseType;
	//칼라 이동 시작하기 전 딜레이 시간
	public float ColorDelayTime = 0f;

	// Use this for initialization
	void Start ()
	{
		// Captured before any tween runs, so ReverseColorTo and Reset return to the material's
		// initial color.
		StartColor = GetComponent<Renderer> ().material.GetColor ("_Color");
		if (ColorType > 1) {
			MoveColor ();
		}
	}

	void MoveColor ()
	{
		switch (ColorType) {
		case 2:
			ColorTo ();
			break;
		case 3:
			ColorPingpong ();
			break;
		case 4:
			ColorLoop ();
			break;
		}
	}

	public void ColorTo ()
	{
		iTween.ColorTo (gameObject, iTween.Hash ("color", TargetColor, "time", ColorTime, "easetype", ColorEaseType,"delay",ColorDelayTime));
	}

	public void ColorPingpong ()
	{
		iTween.ColorTo (gameObject, iTween.Hash ("color", TargetColor, "time", ColorTime, "easetype", ColorEaseType,"delay",ColorDelayTime, "looptype", iTween.LoopType.pingPong));
	}

	public void ColorLoop ()
	{
		iTween.ColorTo (gameObject, iTween.Hash ("color", TargetColor, "time", ColorTime, "easetype", ColorEaseType,"delay",ColorDelayTime, "looptype", iTween.LoopType.loop));
	}

	/// <summary>
	/// Reuses the forward tween's time, ease and delay.
	/// </summary>
	public void ReverseColorTo ()
	{
		iTween.ColorTo (gameObject, iTween.Hash ("color", StartColor, "time", ColorTime, "easetype", ColorEaseType,"delay",ColorDelayTime));
	}

	/// <summary>
	/// Sets the color instantly, without a tween.
	/// </summary>
	public void Reset (){
		GetComponent<Renderer> ().material.color = StartColor;
	}
}
