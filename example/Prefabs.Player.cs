// The player's prefabs: ship models and shields (P1 and P2), the second player (PlayerP2), the
// side guns (Add/) and the level backgrounds (LevelsBack/).
using UnityEngine;

public static partial class Prefabs {
	static void RegisterPlayer () {
		for (int i = 0; i < 4; i++) {
			string p1 = "P1_Ship" + i, p2 = "P2_Ship" + i;
			// P1's model tilts and stretches its jet and sets GV.playerVel (PlayerMove); P2's only tilts (AddMovement).
			Engine.RegisterPrefab ("Player/" + p1, () => { GameObject g = Host.Obj (p1); Host.Add<PlayerMove> (g, m => m.jet = Jets (g)); return g; });
			Engine.RegisterPrefab ("Player/" + p2, () => { GameObject g = Host.Obj (p2); Host.Add<AddMovement> (g, m => m.jet = Jets (g)); return g; });
			foreach (string s in new[] { p1, p2 })
				Engine.RegisterPrefab ("Player/" + s + "Shield", () => { GameObject g = Host.Obj (s + "Shield"); Host.Add<Renderer> (g); Host.Add<Shield> (g); return g; });
		}
		Engine.RegisterPrefab ("Player/PlayerP2", () => {
			// P2Position moves the root 20 below the opponent's position; the ship sits at it.
			GameObject root = Host.Obj ("PlayerP2", null, "Player2");
			Host.Add<P2Position> (root);
			GameObject ship = Host.Obj ("Ship2", root.transform, "Ship2");
			ship.transform.localPosition = new Vector3 (0, 20, 0);
			Host.Col (ship, 5f, 15); // the second ship's layer: some enemies aim at 12 and 15, lasers hit 12 only
			GameObject[] w = Guns (ship.transform);
			Host.Add<Weapon0P2> (w[0], c => c.spawnPoint = Gun0 (w[0].transform));
			Host.Add<Weapon1P2> (w[1], c => c.spawnPoint = Gun1 (w[1].transform));
			Host.Add<Weapon2P2> (w[2], c => c.spawnPoint = Points (w[2].transform, 0, 10, 0)[0]);
			Host.Add<P2Movement> (ship, c => c.fireShip = w);
			return root;
		});
		Engine.RegisterPrefab ("Add/P1_ShipAdd0", () => { GameObject g = AddGun<AddSmothFollow> ("P1_ShipAdd0"); Host.Add<Weapon3> (g, c => { c.spawnPointL = SpreadL (g.transform); c.spawnPointR = SpreadR (g.transform); }); return g; });
		Engine.RegisterPrefab ("Add/P2_ShipAdd0", () => { GameObject g = AddGun<AddSmothFollowP2> ("P2_ShipAdd0"); Host.Add<Weapon3P2> (g, c => { c.spawnPointL = SpreadL (g.transform); c.spawnPointR = SpreadR (g.transform); }); return g; });
		Engine.RegisterPrefab ("Add/P1_ShipAdd1", () => { GameObject g = AddGun<AddSmothFollow> ("P1_ShipAdd1"); Transform[] p = Points (g.transform, -12, 6, 0, 12, 6, 0); Up (p); Host.Add<Weapon4> (g, c => { c.spawnPointL = p[0]; c.spawnPointR = p[1]; }); return g; });
		Engine.RegisterPrefab ("Add/P2_ShipAdd1", () => { GameObject g = AddGun<AddSmothFollowP2> ("P2_ShipAdd1"); Transform[] p = Points (g.transform, -12, 6, 0, 12, 6, 0); Up (p); Host.Add<Weapon4P2> (g, c => { c.spawnPointL = p[0]; c.spawnPointR = p[1]; }); return g; });
		// The ray gun: a line from the gun to the nearest "ObjDestroy" enemy.
		Engine.RegisterPrefab ("Add/P1_ShipAdd2", () => { GameObject g = AddGun<AddSmothFollow> ("P1_ShipAdd2"); GameObject r = Host.Obj ("Ray", g.transform); Host.Add<LineRenderer> (r); Host.Add<Weapon5> (r, c => c.damage = 5); return g; });
		Engine.RegisterPrefab ("Add/P2_ShipAdd2", () => { GameObject g = AddGun<AddSmothFollowP2> ("P2_ShipAdd2"); GameObject r = Host.Obj ("Ray", g.transform); Host.Add<LineRenderer> (r); Host.Add<Weapon5P2> (r, c => c.damage = 5); return g; });
		for (int i = 0; i < 6; i++) {
			string name = i + "_LvlBack";
			// A parallax layer and a layer scrolling down (with the player's speed), wrapping at -208.
			Engine.RegisterPrefab ("LevelsBack/" + name, () => {
				GameObject g = Host.Obj (name);
				Host.Add<ScaleToScreenResolution> (g);
				Host.Add<BackgroundScrollStatic> (Host.Obj ("Static", g.transform));
				Host.Add<BackgroundScroller> (Host.Obj ("Scroll", g.transform), s => s.ySpeed = -0.2f);
				return g;
			});
		}
	}

	/// <summary>The three main weapons under a ship, only the first active: fireShip of ShipMovement / P2Movement.</summary>
	public static GameObject[] Guns (Transform ship) {
		GameObject[] g = { Host.Obj ("Weapon0", ship), Host.Obj ("Weapon1", ship, active: false), Host.Obj ("Weapon2", ship, active: false) };
		foreach (GameObject w in g) w.transform.localPosition = Vector3.zero;
		return g;
	}
	/// <summary>Weapon0's spawn points: the centre, then a pair per level.</summary>
	public static Transform[] Gun0 (Transform w) { return Points (w, 0, 10, 0, -3, 9, 5, 3, 9, -5, -6, 8, 10, 6, 8, -10); }
	/// <summary>Weapon1's six: 0 and 5 from level 1, 1-2 from level 2, 3-4 from level 3.</summary>
	public static Transform[] Gun1 (Transform w) { return Points (w, -2, 10, 0, -5, 9, 5, 5, 9, -5, -8, 8, 10, 8, 8, -10, 2, 10, 0); }
	static Transform[] SpreadL (Transform g) { return Points (g, -12, 6, 0, -12, 6, 15, -12, 6, 30); }
	static Transform[] SpreadR (Transform g) { return Points (g, 12, 6, 0, 12, 6, -15, 12, 6, -30); }

	/// <summary>Spawn points under the parent, one per (x, y, angle about z) triple; shots fly along their up.</summary>
	public static Transform[] Points (Transform parent, params float[] xya) {
		Transform[] p = new Transform[xya.Length / 3];
		for (int i = 0; i < p.Length; i++) {
			p[i] = Host.Obj ("Spawn" + i, parent).transform;
			p[i].localPosition = new Vector3 (xya[3 * i], xya[3 * i + 1], 0);
			p[i].localRotation = Quaternion.Euler (0, 0, xya[3 * i + 2]);
		}
		return p;
	}

	/// <summary>Homing rockets fly along their forward: point it up the screen.</summary>
	static void Up (Transform[] p) { foreach (Transform t in p) t.localRotation = Quaternion.Euler (-90, 0, 0); }

	/// <summary>A jet flame under the model: a line with the sheet animation.</summary>
	static LineRenderer[] Jets (GameObject g) {
		GameObject j = Host.Obj ("Jet", g.transform);
		Host.Add<JetRenderer> (j);
		return new[] { Host.Add<LineRenderer> (j) };
	}

	/// <summary>A side gun that follows the ship (T) with a jet.</summary>
	static GameObject AddGun<T> (string name) where T : Component, new () {
		GameObject g = Host.Obj (name);
		Host.Add<T> (g);
		Host.Add<AddMovement> (g, m => m.jet = Jets (g));
		return g;
	}
}
