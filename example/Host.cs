// The engine's part for the game's scripts: registers the scenes and prefabs, runs frames at a
// fixed step and turns the user's input lines into button presses, slider drags, touches and keys.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host {
	/// <summary>Buttons by (target object, method, argument); sliders by object name.</summary>
	static readonly List<(GameObject target, string method, string arg, Button button)> buttons = new List<(GameObject, string, string, Button)> ();
	static readonly List<(Slider slider, Action changed)> sliders = new List<(Slider, Action)> ();
	static readonly Dictionary<Text, string> shown = new Dictionary<Text, string> ();
	public static Action<string> Print = Console.WriteLine;

	/// <summary>A fresh start: scenes and prefabs registered, "Intro" loading at the first frame.</summary>
	public static void Start (string prefsFile = null) {
		Engine.Reset ();
		buttons.Clear (); sliders.Clear (); shown.Clear ();
		Engine.Output = line => Print (line);
		Engine.SceneLoaded = name => Print ("== scene " + name);
		if (prefsFile != null) PlayerPrefs.Open (prefsFile);
		Scenes.Register ();
		Prefabs.Register ();
		SceneManager.LoadScene ("Intro");
	}

	/// <summary>Runs frames for this many seconds of the host's clock.</summary>
	public static void Wait (float seconds) {
		int frames = Math.Max (1, (int)Math.Round (seconds / Engine.StepSeconds));
		for (int i = 0; i < frames && !Engine.QuitRequested; i++) Frame ();
	}

	public static void Frame () {
		Engine.Step ();
		foreach (GameObject g in Engine.Objects.ToList ()) {
			Text t = g.GetComponent<Text> ();
			if (t == null || !g.activeInHierarchy) continue;
			if (!shown.TryGetValue (t, out string before) || before != t.text) {
				shown[t] = t.text;
				if (t.text != "") Print ("[" + g.name + "] " + t.text);
			}
		}
	}

	/// <summary>One input line: "obj Method [arg]", "set obj value", "touch x y", "release", "key Escape", "wait s",
	/// "focus on|off", "opponent n i [a x y]|invites|leaves", "where obj".</summary>
	public static void Command (string line) {
		string[] p = line.Split (new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (p.Length == 0) return;
		switch (p[0]) {
		case "wait": Wait (Num (p[1])); return;
		case "touch": Input.Press (Num (p[1]), Num (p[2])); Frame (); return;
		case "release": Input.Release (); Frame (); return;
		case "key": Input.KeyDown ((KeyCode)Enum.Parse (typeof (KeyCode), p[1])); Frame (); return;
		case "where":
			GameObject g = Find (p[1]);
			Print (g == null ? "no object " + p[1] : p[1] + " at " + g.transform.position);
			return;
		case "focus": Engine.Focus (p[1] == "on"); Frame (); return;
		case "opponent":
			var room = GooglePlayGames.PlayGamesPlatform.Instance.RealTime;
			if (p[1] == "invites") room.OpponentInvites ();
			else if (p[1] == "leaves") room.OpponentLeaves ();
			else {
				Func<int, string> v = k => k < p.Length ? p[k] : "0";
				room.OpponentSends (Record (int.Parse (v (1)), int.Parse (v (2)), int.Parse (v (3)), Num (v (4)), Num (v (5))));
			}
			Frame ();
			return;
		case "set":
			var s = sliders.FirstOrDefault (x => x.slider && x.slider.name == p[1] && x.slider.gameObject.activeInHierarchy);
			if (s.slider == null) { Print ("no slider " + p[1]); return; }
			s.slider.value = Num (p[2]);
			s.changed ();
			Frame ();
			return;
		}
		if (p.Length < 2 || !Press (p[0], p[1], p.Length > 2 ? p[2] : null)) Print ("no button " + line);
		Frame ();
	}
	static float Num (string s) { return float.Parse (s, CultureInfo.InvariantCulture); }
	/// <summary>The 20-byte record GPGS_Manager reads: n, i, a, x, y.</summary>
	public static byte[] Record (int n, int i, int a = 0, float x = 0, float y = 0) {
		var m = new System.IO.MemoryStream ();
		var w = new System.IO.BinaryWriter (m);
		w.Write (n); w.Write (i); w.Write (a); w.Write (x); w.Write (y);
		return m.ToArray ();
	}
	/// <summary>The shown object of that name.</summary>
	public static GameObject Find (string name) { return Engine.Objects.FirstOrDefault (g => g.name == name && g.activeInHierarchy); }

	/// <summary>Presses the shown, interactable button wired to that method of that object.</summary>
	public static bool Press (string target, string method, string arg = null) {
		var b = buttons.FirstOrDefault (x => x.button && x.target && x.target.name == target && x.method == method
			&& x.arg == arg && x.button.gameObject.activeInHierarchy && x.button.interactable);
		if (b.button == null) return false;
		b.button.onClick.Invoke ();
		return true;
	}

	// Scene building helpers.

	public static GameObject Obj (string name, Transform parent = null, string tag = "Untagged", bool active = true) {
		GameObject g = new GameObject (name) { tag = tag };
		if (parent != null) g.transform.parent = parent;
		g.SetActive (active);
		return g;
	}
	public static T Add<T> (GameObject g, Action<T> init = null) where T : Component, new () {
		T c = g.AddComponent<T> ();
		init?.Invoke (c);
		return c;
	}
	public static Collider Col (GameObject g, float radius, int layer = 0) {
		g.layer = layer;
		return Add<Collider> (g, c => c.radius = radius);
	}
	public static Text Txt (string name, Transform parent, string text = "") {
		return Add<Text> (Obj (name, parent), t => t.text = text);
	}
	/// <summary>A button that calls target's method (with the argument, if any) when pressed.</summary>
	public static Button Btn (string name, Transform parent, Component target, string method, string arg = null) {
		Button b = Add<Button> (Obj (name, parent));
		Add<Image> (b.gameObject);
		MethodInfo m = target.GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		object[] args = m.GetParameters ().Length == 0 ? null : new object[] { Convert.ChangeType (arg, m.GetParameters ()[0].ParameterType, CultureInfo.InvariantCulture) };
		b.onClick.AddListener (() => m.Invoke (target, args));
		buttons.Add ((target.gameObject, method, arg, b));
		return b;
	}
	public static Slider Sld (string name, Transform parent, Component target, string method) {
		Slider s = Add<Slider> (Obj (name, parent));
		MethodInfo m = target.GetType ().GetMethod (method);
		sliders.Add ((s, () => m.Invoke (target, null)));
		return s;
	}
	public static GameObject Prefab (string path) { return (GameObject)Resources.Load (path); }
}
