// Stand-in for the engine's platform services (UnityEngine: Input, Touch, Screen, Application,
// PlayerPrefs, Resources, TextAsset; UnityEngine.SceneManagement): input is what the host feeds
// for the frame, settings are kept in memory and in a file the host may name.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine {

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public enum KeyCode { None, Escape }
	public enum RuntimePlatform { Android, IPhonePlayer, OSXPlayer }

	public struct Touch {
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input {
		static readonly List<Touch> touches = new List<Touch> ();
		static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode> ();
		static bool held;
		static Vector2 heldAt;

		public static int touchCount { get { return touches.Count; } }
		public static Touch GetTouch (int index) { return touches[index]; }
		public static bool GetKeyDown (KeyCode key) { return keysDown.Contains (key); }

		/// <summary>Host: a finger goes down (or moves) at these screen pixels and stays until Release.</summary>
		public static void Press (float x, float y) {
			touches.Clear ();
			touches.Add (new Touch { position = new Vector2 (x, y), phase = held ? TouchPhase.Moved : TouchPhase.Began });
			held = true;
			heldAt = new Vector2 (x, y);
		}
		/// <summary>Host: the finger lifts in the next frame.</summary>
		public static void Release () {
			if (!held) return;
			touches.Clear ();
			touches.Add (new Touch { position = heldAt, phase = TouchPhase.Ended });
			held = false;
		}
		/// <summary>Host: the key goes down in the next frame.</summary>
		public static void KeyDown (KeyCode key) { keysDown.Add (key); }

		internal static void EndFrame () {
			keysDown.Clear ();
			touches.Clear ();
			if (held) touches.Add (new Touch { position = heldAt, phase = TouchPhase.Stationary });
		}
		internal static void Clear () { touches.Clear (); keysDown.Clear (); held = false; }
	}

	public static class Screen {
		public static int width = 480, height = 800;
	}

	public static class Application {
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static void OpenURL (string url) { Debug.Log ("OpenURL " + url); }
		public static void Quit () {
			PlayerPrefs.Save ();
			Engine.QuitRequested = true;
			Debug.Log ("Application.Quit");
		}
	}

	/// <summary>Typed values in memory; read from and written to the file the host names, if any.</summary>
	public static class PlayerPrefs {
		static readonly Dictionary<string, object> values = new Dictionary<string, object> ();
		static string file;

		public static bool HasKey (string key) { return values.ContainsKey (key); }
		public static int GetInt (string key) { return values.TryGetValue (key, out object v) && v is int i ? i : 0; }
		public static float GetFloat (string key, float defaultValue = 0f) { return values.TryGetValue (key, out object v) && v is float f ? f : defaultValue; }
		public static string GetString (string key) { return values.TryGetValue (key, out object v) && v is string s ? s : ""; }
		public static void SetInt (string key, int value) { values[key] = value; }
		public static void SetFloat (string key, float value) { values[key] = value; }
		public static void SetString (string key, string value) { values[key] = value; }

		internal static void Clear () { values.Clear (); file = null; }

		/// <summary>Host: reads the settings kept in this file, and keeps it for Save.</summary>
		public static void Open (string path) {
			file = path;
			if (!File.Exists (path)) return;
			foreach (string line in File.ReadAllLines (path)) {
				string[] p = line.Split ('\t');
				if (p.Length != 3) continue;
				if (p[0] == "int") values[p[1]] = int.Parse (p[2], CultureInfo.InvariantCulture);
				else if (p[0] == "float") values[p[1]] = float.Parse (p[2], CultureInfo.InvariantCulture);
				else values[p[1]] = p[2];
			}
		}
		public static void Save () {
			if (file == null) return;
			List<string> lines = new List<string> ();
			foreach (KeyValuePair<string, object> kv in values) {
				string type = kv.Value is int ? "int" : kv.Value is float ? "float" : "string";
				lines.Add (type + "\t" + kv.Key + "\t" + Convert.ToString (kv.Value, CultureInfo.InvariantCulture));
			}
			File.WriteAllLines (file, lines);
		}
	}

	public class TextAsset : Object {
		public string text { get; internal set; }
	}

	public static class Resources {
		/// <summary>The prefab the host registered under this path, else a text file under the output's Resources folder.</summary>
		public static Object Load (string path) {
			GameObject prefab = Engine.Prefab (path);
			if (prefab != null) return prefab;
			string dir = Path.Combine (AppContext.BaseDirectory, "Resources", Path.GetDirectoryName (path) ?? "");
			if (!Directory.Exists (dir)) return null;
			foreach (string f in Directory.GetFiles (dir, Path.GetFileName (path) + ".*"))
				return new TextAsset { name = Path.GetFileName (path), text = File.ReadAllText (f) };
			return null;
		}
	}
}

namespace UnityEngine.SceneManagement {
	public struct Scene {
		public string name;
	}
	public static class SceneManager {
		public static Scene GetActiveScene () { return new Scene { name = Engine.activeScene }; }
		/// <summary>Loads at the end of the frame: every object not kept is destroyed, then the scene is built.</summary>
		public static void LoadScene (string sceneName) { Engine.pendingScene = sceneName; }
	}
}
