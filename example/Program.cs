// The start: builds the engine's part (Host), loads "Intro", then plays the user's input lines.
using System;
using UnityEngine;

public static class Program {
	public static void Main (string[] args) {
		Host.Start (args.Length > 0 ? args[0] : System.IO.Path.Combine (System.IO.Path.GetTempPath (), "game-settings.txt"));
		// Each launch rolls anew, as on a device; the tests keep the stand-in's fixed seed.
		UnityEngine.Random.InitState (Environment.TickCount);
		Host.Wait (3f);
		string line;
		while (!Engine.QuitRequested && (line = Console.ReadLine ()) != null) {
			try {
				Host.Command (line);
			} catch (Exception e) {
				Console.WriteLine ("error: " + (e.InnerException ?? e).Message);
			}
		}
	}
}
