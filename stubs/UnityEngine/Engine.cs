// Stand-in for the Unity 4 engine (not Unity): time, input, the immediate GUI, the screen,
// PlayerPrefs, Application, Debug and Resources, and Host, the player loop that the example drives.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale = 1f, fixedDeltaTime = 0.02f, maximumDeltaTime = 1f / 3f;
		// one frame is 1/60 s
		public static float deltaTime { get { return timeScale / 60f; } }
	}

	public enum KeyCode { None, Space, Return, Escape, A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z }
	public enum TouchPhase { Began }

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
	}

	// fed by the host for one frame; screen points from the bottom left
	public static class Input
	{
		public static Touch[] touches = new Touch[0];
		public static Vector3 mousePosition;
		internal static KeyCode key;
		internal static bool mouse;

		public static bool anyKeyDown { get { return key != KeyCode.None || mouse; } }
		public static bool GetKeyDown(KeyCode k) { return k != KeyCode.None && k == key; }
		public static bool GetKeyUp(KeyCode k) { return GetKeyDown(k); }
		public static bool GetKeyUp(string name) { return key != KeyCode.None && key.ToString().ToLower() == name; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouse; }
	}

	public static class Screen
	{
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
	}

	public class Texture : Object { }
	public class Texture2D : Texture { }
	public class Font : Object { }

	public class GUIStyleState
	{
		public Color textColor;
	}

	public class GUIStyle
	{
		public string name = "";
		public int fontSize;
		public Font font;
		public GUIStyleState normal = new GUIStyleState();
	}

	public class GUISkin : Object
	{
		public GUIStyle[] customStyles;
	}

	// what one GUI call drew
	public class Drawn
	{
		public string kind, text, style;
		public Rect rect;
		public Color color;
	}

	public static class GUI
	{
		public static Color color = Color.white;
		public static int depth;
		internal static Vector2? click;

		static void draw(string kind, string text, Rect r, GUIStyle s)
		{
			Host.drawn.Add(new Drawn { kind = kind, text = text, style = s == null ? "" : s.name, rect = r, color = color });
		}

		public static void DrawTexture(Rect position, Texture image) { draw("texture", image ? image.name : "", position, null); }
		public static void Label(Rect position, string text, GUIStyle style) { draw("label", text, position, style); }

		// true when this frame's click falls inside; the first such button takes the click
		public static bool Button(Rect position, string text, GUIStyle style)
		{
			draw("button", text, position, style);
			if (click == null || !position.Contains(click.Value)) return false;
			click = null;
			return true;
		}
	}

	// pixelInset in screen points
	public class GUITexture : Behaviour
	{
		public Rect pixelInset;
		public bool HitTest(Vector3 screenPosition) { return pixelInset.Contains(screenPosition); }
	}

	// kept between runs in one plain file, a key and its value a line
	public static class PlayerPrefs
	{
		public static string path = "PlayerPrefs.txt";
		static Dictionary<string, string> values;

		static Dictionary<string, string> all
		{
			get
			{
				if (values == null)
					values = File.Exists(path) ? File.ReadAllLines(path).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();
				return values;
			}
		}

		public static string GetString(string key) { string v; return all.TryGetValue(key, out v) ? v : ""; }
		public static int GetInt(string key) { int v; return int.TryParse(GetString(key), out v) ? v : 0; }
		public static void SetInt(string key, int value) { SetString(key, value.ToString()); }

		public static void SetString(string key, string value)
		{
			all[key] = value;
			File.WriteAllLines(path, all.Select(p => p.Key + "\t" + p.Value));
		}

		public static void DeleteAll()
		{
			all.Clear();
			File.Delete(path);
		}
	}

	public static class Application
	{
		public static int loadedLevel;
		public static string loadedLevelName = "";
		internal static int next = -1;

		// the scene loads at the end of the frame
		public static void LoadLevel(int index) { next = index; }
		public static void LoadLevel(string name) { next = Array.IndexOf(Host.scenes, name); }
		public static void OpenURL(string url) { Debug.Log("Application.OpenURL " + url); }

		public static void Quit()
		{
			Debug.Log("Application.Quit");
			Host.quit = true;
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Host.log.Add(message.ToString());
			Console.WriteLine(message);
		}
	}

	// a blank placeholder of the type asked, named by the path
	public static class Resources
	{
		public static Object Load(string path, Type systemTypeInstance)
		{
			var o = (Object)Activator.CreateInstance(systemTypeInstance);
			o.name = path;
			return o;
		}

		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
	}

	// Stand-in only, not a Unity type: the player loop, which the host (the example) drives
	public static class Host
	{
		public static string[] scenes;
		public static Action<int> build;
		public static bool quit;
		public static List<string> log = new List<string>();
		public static List<Drawn> drawn = new List<Drawn>();
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Timer> timers = new List<Timer>();

		internal class Timer
		{
			public Object target;
			public string method;
			public float time, rate;
		}

		// a new start of the game: the engine's own state as at launch, then scene 0
		public static void Launch(string[] sceneNames, Action<int> builder)
		{
			scenes = sceneNames;
			build = builder;
			quit = false;
			Time.timeScale = 1f;
			Time.fixedDeltaTime = 0.02f;
			Time.maximumDeltaTime = 1f / 3f;
			AudioListener.volume = 1f;
			Social.localUser = new LocalUser();
			Application.next = 0;
			load();
		}

		public static void Key(KeyCode key) { Input.key = key; }
		public static void Click(float x, float y) { GUI.click = new Vector2(x, y); }

		public static void Tap(float x, float y)
		{
			Input.touches = new[] { new Touch { phase = TouchPhase.Began, position = new Vector2(x, y) } };
			Input.mouse = true;
			Input.mousePosition = new Vector3(x, y, 0f);
		}

		static List<GameObject> live() { return objects.FindAll(g => g.activeInHierarchy); }

		public static void Frame()
		{
			var behaviours = live().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
			foreach (MonoBehaviour b in behaviours)
				if (b.enabled && !b.startCalled && b.gameObject.activeInHierarchy)
				{
					b.startCalled = true;
					b.call("Start");
				}
			foreach (MonoBehaviour b in behaviours)
				if (b.enabled && b.gameObject.activeInHierarchy) b.call("Update");
			// Invoke and Destroy with a delay, in scaled time
			foreach (Timer t in timers.ToArray())
			{
				if (!timers.Contains(t)) continue;
				t.time -= Time.deltaTime;
				if (t.time > 0f) continue;
				if (t.rate > 0f) t.time += t.rate;
				else timers.Remove(t);
				if (t.method == null) Object.Destroy(t.target);
				else if (t.target) ((MonoBehaviour)t.target).call(t.method);
			}
			foreach (GameObject g in live())
				foreach (Component c in g.components.ToArray()) c.tick();
			// as in Unity, a click is one OnGUI pass of its own, then the repaint pass draws
			for (int pass = GUI.click == null ? 1 : 0; pass < 2; pass++)
			{
				drawn.Clear();
				foreach (MonoBehaviour b in behaviours)
					if (b.enabled && b.gameObject.activeInHierarchy)
					{
						GUI.color = Color.white;
						GUI.depth = 0;
						b.call("OnGUI");
					}
				GUI.click = null;
			}
			foreach (GUITexture t in Object.FindObjectsOfType<GUITexture>())
				drawn.Add(new Drawn { kind = "guitexture", text = t.gameObject.name, rect = t.pixelInset, color = Color.white });
			Input.key = KeyCode.None;
			Input.mouse = false;
			Input.touches = new Touch[0];
			objects.RemoveAll(g => g.destroyed);
			if (Application.next >= 0) load();
		}

		// the loaded scene's objects go, static fields keep their values
		static void load()
		{
			foreach (GameObject g in objects) g.kill();
			objects.Clear();
			timers.Clear();
			Application.loadedLevel = Application.next;
			Application.loadedLevelName = scenes[Application.next];
			Application.next = -1;
			build(Application.loadedLevel);
		}
	}
}
