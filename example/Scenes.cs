// The scenes the scripts load, each a blank placeholder holding only the objects, tags,
// components and wiring that the scripts use (Scenes.Menus.cs, Scenes.Game.cs).
using UnityEngine;

public static partial class Scenes {
	public static void Register () {
		Engine.RegisterScene ("Intro", Intro);
		Engine.RegisterScene ("Menus", Menus);
		Engine.RegisterScene ("Game", Game);
		Engine.RegisterScene ("Exit", Exit);
	}
}
