// The prefabs the scripts pass to Resources.Load, each a blank placeholder template
// (Prefabs.Player.cs: Player/, Add/, LevelsBack/; Prefabs.Enemies.cs: Enemys/, Ammo/ and SP's pools).
using UnityEngine;

public static partial class Prefabs {
	public static void Register () {
		RegisterPlayer ();
		RegisterEnemies ();
	}
}
