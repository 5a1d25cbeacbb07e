// Stand-in for the Unity engine's services and components (UnityEngine): time, screen, application, input, camera,
// 2D physics, renderers, text, audio, animator, resources and PlayerPrefs. Nothing is drawn or heard.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 800 by 1280 in this stub, unlike Unity, which reports the real screen.
		/// </summary>
		public static int width { get { return 800; } }
		public static int height { get { return 1280; } }
		public static int sleepTimeout { get; set; }
	}

	public static class Application
	{
		public static int targetFrameRate { get; set; }
		public static int loadedLevel { get; internal set; }

		public static SystemLanguage systemLanguage
		{
			// Only Korean or English can come back here, while Unity reports the device's actual
			// language.
			get { return CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "ko" ? SystemLanguage.Korean : SystemLanguage.English; }
		}

		// no scenes exist: the level is only noted
		public static void LoadLevel(int level) { loadedLevel = level; }
		public static void OpenURL(string url) { Console.WriteLine("Application.OpenURL " + url); }
		public static void Quit() { Console.WriteLine("Application.Quit"); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class Input
	{
		internal static bool down, up, held;

		public static Vector3 mousePosition { get; internal set; }
		/// <summary>
		/// Any button other than 0 always reads false in this stub.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
		public static bool GetMouseButton(int button) { return button == 0 && held; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
	}

	// screen and world coordinates are the same: a ray goes from the point along +z
	public class Camera : Behaviour
	{
		static Camera mainCamera;

		public static Camera main
		{
			get
			{
				if (mainCamera == null) mainCamera = new GameObject("Main Camera").AddComponent<Camera>();
				return mainCamera;
			}
		}

		public Ray ScreenPointToRay(Vector3 p) { return new Ray(new Vector3(p.x, p.y, 0), new Vector3(0, 0, 1)); }
	}

	public static class Physics2D
	{
		// the enabled box collider on an active object of the mask's layers that holds the point; the lowest z wins
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
		{
			// Direction and distance are ignored: only the origin point is tested against each
			// box. Unity instead casts along the direction up to the distance.
			RaycastHit2D hit = new RaycastHit2D();
			float bestZ = float.MaxValue;
			foreach (GameObject g in Scene.objects.ToArray())
			{
				if (!g.activeInHierarchy || (layerMask & (1 << g.layer)) == 0) continue;
				BoxCollider2D box = g.GetComponent<BoxCollider2D>();
				if (box == null || !box.enabled) continue;
				Vector3 p = g.transform.position;
				Vector3 s = g.transform.lossyScale;
				float cx = p.x + box.offset.x * s.x, cy = p.y + box.offset.y * s.y;
				float hw = Math.Abs(box.size.x * s.x) / 2, hh = Math.Abs(box.size.y * s.y) / 2;
				if (Math.Abs(origin.x - cx) <= hw && Math.Abs(origin.y - cy) <= hh && p.z < bestZ)
				{
					bestZ = p.z;
					hit.collider = box;
				}
			}
			return hit;
		}
	}

	public class Material : Object
	{
		public Color color = Color.white;

		/// <summary>
		/// The property name is ignored and the one colour field comes back, whereas Unity reads
		/// the named shader property.
		/// </summary>
		public Color GetColor(string propertyName) { return color; }
	}

	public class Renderer : Behaviour
	{
		Material mat;

		public Material material
		{
			get { if (mat == null) mat = new Material(); return mat; }
			set { mat = value; }
		}
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class Sprite : Object { }

	public class TextMesh : Component
	{
		public string text;
	}

	public class Collider2D : Behaviour { }

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);
		public Vector2 offset;
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public bool loop;
		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = clip != null; }
		public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1); }
		public void PlayOneShot(AudioClip clip, float volumeScale) { }
	}

	public class Animator : Behaviour
	{
		// the state last asked for
		public string state { get; private set; }

		public void CrossFade(string stateName, float transitionDuration) { state = stateName; }
		public void Play(string stateName) { state = stateName; }
	}

	public class TextAsset : Object
	{
		public string text;
	}

	public static class Resources
	{
		// Resources/<name>.txt beside the program
		public static Object Load(string name)
		{
			string path = Path.Combine(AppContext.BaseDirectory, "Resources", name + ".txt");
			if (!File.Exists(path)) return null;
			TextAsset asset = new TextAsset();
			asset.name = name;
			asset.text = File.ReadAllText(path);
			return asset;
		}
	}

	// kept in a file (PLAYERPREFS_PATH, else PlayerPrefs.txt in the working folder): read at first use, written at each Set
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;

		static string FilePath { get { return Environment.GetEnvironmentVariable("PLAYERPREFS_PATH") ?? "PlayerPrefs.txt"; } }

		static Dictionary<string, string> Values
		{
			get
			{
				if (values != null) return values;
				values = new Dictionary<string, string>();
				if (File.Exists(FilePath))
					foreach (string line in File.ReadAllLines(FilePath))
					{
						int tab = line.IndexOf('\t');
						if (tab > 0) values[line.Substring(0, tab)] = line.Substring(tab + 1);
					}
				return values;
			}
		}

		internal static void Forget() { values = null; }

		static void Set(string key, string value)
		{
			Values[key] = value;
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> pair in values) lines.Add(pair.Key + "\t" + pair.Value);
			File.WriteAllLines(FilePath, lines);
		}

		public static void SetInt(string key, int value) { Set(key, value.ToString(CultureInfo.InvariantCulture)); }
		public static void SetString(string key, string value) { Set(key, value); }

		public static int GetInt(string key, int defaultValue)
		{
			int value;
			return Values.ContainsKey(key) && int.TryParse(values[key], NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : defaultValue;
		}

		public static string GetString(string key, string defaultValue) { return Values.ContainsKey(key) ? values[key] : defaultValue; }
	}
}
