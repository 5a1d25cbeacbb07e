// Stand-in for the Unity engine (UnityEngine): Object, GameObject, Component, Behaviour, MonoBehaviour and Transform.
// A scene is the set of live GameObjects; Host (Host.cs) plays the Unity player's part and drives it.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		string objectName;
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = ReferenceEquals(a, null) || a.destroyed;
			bool bNull = ReferenceEquals(b, null) || b.destroyed;
			if (aNull || bNull) return aNull == bNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }

		public static Object Instantiate(Object original) { return Scene.Copy(original, null, null); }
		public static T Instantiate<T>(T original) where T : Object { return (T)Scene.Copy(original, null, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Scene.Copy(original, position, rotation); }
		public static void Destroy(Object o) { Destroy(o, 0); }
		public static void Destroy(Object o, float delay) { Scene.Destroy(o, delay); }
		public static Object FindObjectOfType(Type type) { return Scene.Find(type); }
		/// <summary>
		/// Does nothing here, unlike Unity, which keeps the object through a scene load. LoadLevel
		/// here unloads nothing anyway.
		/// </summary>
		public static void DontDestroyOnLoad(Object o) { }
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true;
		public int layer;
		public string tag = "Untagged";

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			this.name = name;
			Transform t = new Transform();
			t.go = this;
			components.Add(t);
			Scene.objects.Add(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public bool CompareTag(string t) { return tag == t; }

		public void SetActive(bool value)
		{
			if (active == value) return;
			active = value;
			Scene.Refresh(this);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			c.go = this;
			components.Add(c);
			if (!Scene.copying) Scene.Refresh(this);
			return c;
		}

		public T GetComponent<T>() where T : class
		{
			foreach (Component c in components)
				if (c is T) return c as T;
			return null;
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool received = false;
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour && !c.destroyed)
					received |= Scene.Call(c, methodName, value == null ? new object[0] : new object[] { value });
			// The missing receiver is reported with a plain log line, where Unity logs it as an
			// error.
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.Log("SendMessage " + methodName + " has no receiver!");
		}
	}

	public class Component : Object
	{
		internal GameObject go;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public override string name { get { return go.name; } set { go.name = value; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }
		public bool CompareTag(string t) { return go.CompareTag(t); }
		public T GetComponent<T>() where T : class { return go.GetComponent<T>(); }

		public T GetComponentInChildren<T>() where T : class
		{
			T[] all = GetComponentsInChildren<T>();
			return all.Length > 0 ? all[0] : null;
		}

		// the active ones, this object included, found from here down
		public T[] GetComponentsInChildren<T>() where T : class
		{
			List<T> found = new List<T>();
			Collect(transform, found);
			return found.ToArray();
		}

		static void Collect<T>(Transform t, List<T> found) where T : class
		{
			if (!t.gameObject.activeSelf) return;
			foreach (Component c in t.gameObject.components)
				if (c is T) found.Add(c as T);
			foreach (Transform child in t.children.ToArray())
				Collect(child, found);
		}

		public T GetComponentInParent<T>() where T : class
		{
			for (Transform t = transform; t != null; t = t.parent)
			{
				T c = t.gameObject.GetComponent<T>();
				if (c != null) return c;
			}
			return null;
		}
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;

		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				isEnabled = value;
				if (go != null) Scene.Refresh(go);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool awoken;
		[NonSerialized] internal bool started;
		[NonSerialized] internal bool live;

		public void Invoke(string methodName, float time) { Scene.invokes.Add(new Scene.Pending(this, methodName, Time.time + time)); }
		public void CancelInvoke(string methodName) { Scene.invokes.RemoveAll(p => p.behaviour == this && p.method == methodName); }

		public Coroutine StartCoroutine(string methodName)
		{
			System.Collections.IEnumerator routine = (System.Collections.IEnumerator)Scene.Run(this, methodName, new object[0]);
			Scene.Pending p = new Scene.Pending(this, methodName, Time.time);
			p.routine = routine;
			if (Scene.Step(p)) Scene.coroutines.Add(p);
			return new Coroutine();
		}
	}

	public class Transform : Component
	{
		internal Transform parentTrans;
		internal readonly List<Transform> children = new List<Transform>();
		Vector3 euler;

		public Vector3 localPosition { get; set; }
		public Vector3 localScale { get; set; } = Vector3.one;

		/// <summary>
		/// Rotation is not taken into account here, unlike Unity's lossyScale.
		/// </summary>
		public Vector3 lossyScale { get { return parentTrans == null ? localScale : Vector3.Scale(parentTrans.lossyScale, localScale); } }

		public Vector3 position
		{
			get { return parentTrans == null ? localPosition : parentTrans.position + Vector3.Scale(parentTrans.lossyScale, localPosition); }
			set { localPosition = parentTrans == null ? value : Vector3.Divide(value - parentTrans.position, parentTrans.lossyScale); }
		}

		// rotation is not passed down the hierarchy here: the world and local rotation are one
		public Quaternion rotation { get { return Quaternion.Euler(euler); } set { euler = value.euler; } }
		public Quaternion localRotation { get { return rotation; } set { rotation = value; } }
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { euler = value; } }
		public Vector3 localEulerAngles { get { return eulerAngles; } set { eulerAngles = value; } }

		public Vector3 forward
		{
			get
			{
				double x = euler.x * Math.PI / 180, y = euler.y * Math.PI / 180;
				return new Vector3((float)(Math.Cos(x) * Math.Sin(y)), (float)-Math.Sin(x), (float)(Math.Cos(x) * Math.Cos(y)));
			}
			set
			{
				double length = Math.Sqrt(value.x * value.x + value.y * value.y + value.z * value.z);
				euler = new Vector3((float)(Math.Asin(-value.y / length) * 180 / Math.PI), (float)(Math.Atan2(value.x, value.z) * 180 / Math.PI), 0);
			}
		}

		public Transform parent
		{
			get { return parentTrans; }
			set
			{
				Vector3 worldPosition = position;
				Vector3 worldScale = lossyScale;
				if (parentTrans != null) parentTrans.children.Remove(this);
				parentTrans = value;
				if (value != null) value.children.Add(this);
				position = worldPosition;
				localScale = value == null ? worldScale : Vector3.Divide(worldScale, value.lossyScale);
				Scene.Refresh(go);
			}
		}
	}

	public class Coroutine { }

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
}
