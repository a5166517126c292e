// Drives the example's host as a user would, from a fresh launch: the stand-in's reset, a
// settings file, and the scripts' static values as a new process has them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

static class Play {
	public static readonly List<string> Lines = new List<string> ();
	public static string Prefs;
	static readonly List<(FieldInfo field, object value)> statics = typeof (GV).Assembly.GetTypes ()
		.Where (t => t.Namespace == null && !t.IsGenericTypeDefinition)
		.SelectMany (t => t.GetFields (BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
		.Where (f => !f.IsLiteral && !f.IsInitOnly)
		.Select (f => (f, Copy (f.GetValue (null)))).ToList ();
	static object Copy (object v) { return v is Array a ? a.Clone () : v; }

	/// <summary>A new launch up to "Menus"; the same settings file keeps what was saved.</summary>
	public static void Launch (string prefs = null, float intro = 3f) {
		foreach ((FieldInfo f, object v) in statics) f.SetValue (null, Copy (v));
		Lines.Clear ();
		Host.Print = Lines.Add;
		Prefs = prefs ?? Path.Combine (Path.GetTempPath (), "game-test-" + Guid.NewGuid () + ".txt");
		Host.Start (Prefs);
		Host.Wait (intro);
	}

	/// <summary>Runs input lines; a button that is not shown fails the test.</summary>
	public static void Do (params string[] lines) {
		foreach (string line in lines) {
			Host.Command (line);
			Assert.DoesNotContain (Lines, l => l.StartsWith ("no button") || l.StartsWith ("no slider"));
		}
	}

	public static GameObject Obj (string name) { return Host.Find (name); }
	public static bool Shown (string name) { return Obj (name) != null; }
	public static T Get<T> () where T : Component { return Engine.Objects.Select (g => g.GetComponent<T> ()).FirstOrDefault (c => c != null); }
	public static string Text (string name) { return Engine.Objects.First (g => g.name == name).GetComponent<UnityEngine.UI.Text> ().text; }
}
