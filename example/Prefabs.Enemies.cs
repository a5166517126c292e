// The enemies (Enemys/), the bombs, pick-ups and player blast (Ammo/) and SP's pools, each a blank
// placeholder template: the AI and effect scripts, colliders (what the player shoots is tagged
// "ObjDestroy"), the renderers, lines, sounds and children their fields reference.
using System;
using UnityEngine;

public static partial class Prefabs {
	// Layers: player shots 8, enemies 9, enemy shots and beams 10, pick-ups 11, ships 12 and 15.
	const int LShot = 8, LFoe = 9, LFoeShot = 10, LPick = 11, Pools = 30;

	static void RegisterEnemies () {
		// The layer collision matrix: player shots meet only enemies, enemy shots only the ships,
		// pick-ups neither shots nor enemies (so the ship and the walls).
		for (int l = 0; l < 32; l++) {
			if (l != LFoe) Physics.IgnoreLayerCollision (LShot, l);
			if (l != 12 && l != 15) Physics.IgnoreLayerCollision (LFoeShot, l);
		}
		Physics.IgnoreLayerCollision (LFoe, LFoe);
		Physics.IgnoreLayerCollision (LPick, LFoe);
		Physics.IgnoreLayerCollision (LPick, LPick);
		// SP's pooled templates, built as prefabs under their pool index.
		for (int i = 0; i < Pools; i++) { int k = i; Engine.RegisterPrefab ("Pool/" + k, () => Pool (k)); }

		Engine.RegisterPrefab ("Ammo/Bullet5", () => Wave<ShotAOE> ("Bullet5", "AOE_Bullet"));
		Engine.RegisterPrefab ("Ammo/Bullet6", () => Wave<ShotReloadAOE> ("Bullet6", "AOE_Reload"));
		Engine.RegisterPrefab ("Ammo/Drop_WeaponP", () => Drop<DropChangeP> ("Drop_WeaponP", 0));
		Engine.RegisterPrefab ("Ammo/Drop_WeaponS", () => Drop<DropChangeS> ("Drop_WeaponS", 1));
		Engine.RegisterPrefab ("Ammo/Drop_Plus", () => Drop<DropPlus> ("Drop_Plus", 2));
		Engine.RegisterPrefab ("Ammo/Drop_Energy", () => Drop<DropEnergy> ("Drop_Energy", 3));
		Engine.RegisterPrefab ("Ammo/Drop_Armor", () => Drop<DropArmor> ("Drop_Armor", 4));
		Engine.RegisterPrefab ("Ammo/Drop_AOE", () => Drop<DropAOE> ("Drop_AOE", 5));
		Engine.RegisterPrefab ("Ammo/PlayerExplosion", () => Blast<PlayerExplosion> ("PlayerExplosion"));
		Engine.RegisterPrefab ("Ammo/PlayerExplosionP2", () => Blast<PlayerExplosionP2> ("PlayerExplosionP2"));

		Engine.RegisterPrefab ("Enemys/Enemy0", () => { GameObject g = Foe ("Enemy0", 6); Host.Add<EnemyAI_0> (g, a => a.spawnPos = Pt (g, 0, -6)); return g; });
		Engine.RegisterPrefab ("Enemys/Enemy2", () => Enemy2 ("Enemy2", -1));
		Engine.RegisterPrefab ("Enemys/Enemy3", () => Enemy2 ("Enemy3", 1));
		Engine.RegisterPrefab ("Enemys/Enemy4", () => Enemy4 ("Enemy4", -1));
		Engine.RegisterPrefab ("Enemys/Enemy5", () => Enemy4 ("Enemy5", 1));
		Engine.RegisterPrefab ("Enemys/Enemy6", () => {
			GameObject g = Foe ("Enemy6", 12);
			Host.Add<EnemyAI_6> (g, a => { a.roketPosL = Pt (g, -10, 0, -60); a.roketPosR = Pt (g, 10, 0, 60); a.bulletPos = Pt (g, 0, -10); });
			return g;
		});
		// Its path is an animation clip (art: it stays where it is); it lays mines from both sides.
		Engine.RegisterPrefab ("Enemys/Enemy7", () => {
			GameObject g = Foe ("Enemy7", 8);
			Host.Add<Animation> (g);
			Host.Add<EnemyAI_7> (g, a => { a.spawnL = Pt (g, -6, 0); a.spawnR = Pt (g, 6, 0); });
			return g;
		});
		Engine.RegisterPrefab ("Enemys/Enemy9", () => { GameObject g = Foe ("Enemy9", 5); Host.Add<EnemyAI_9> (g, a => a.spawnPos = Pt (g, 0, -5)); return g; });
		Engine.RegisterPrefab ("Enemys/Enemy10", Enemy10);
		Engine.RegisterPrefab ("Enemys/Enemy11", () => { GameObject g = Foe ("Enemy11", 6); Host.Add<EnemyAI_11> (g, a => a.spawnPos = new[] { Pt (g, -4, -5), Pt (g, 4, -5) }); return g; });
		Engine.RegisterPrefab ("Enemys/Enemy12", Enemy12);
		Engine.RegisterPrefab ("Enemys/Enemy13", () => { GameObject g = Foe ("Enemy13", 6); Host.Add<EnemyAI_13> (g, a => a.spawnPos = Pt (g, 0, -6)); return g; });
		Engine.RegisterPrefab ("Enemys/Enemy14", () => {
			GameObject g = Host.Obj ("Enemy14");
			EnemyAI_14 ai = Host.Add<EnemyAI_14> (g);
			for (int i = 0; i < 3; i++) {
				GameObject a = Foe ("Gun" + i, 7, g.transform, 15 * i - 15, i == 1 ? -5 : 0);
				int id = 120 + i;
				Host.Add<EnemyAI_14Add> (a, x => { x.spawnPos = Pt (a, 0, -7); x.AI = ai; x.shipID = id; });
			}
			return g;
		});
		Engine.RegisterPrefab ("Enemys/Enemy15", () => {
			GameObject g = Foe ("Enemy15", 12);
			Host.Add<EnemyAI_15> (g, a => { for (int i = 0; i < 4; i++) a.spawnPos[i] = Pt (g, 6 * i - 9, -10); });
			return g;
		});
		Engine.RegisterPrefab ("Enemys/Enemy16", () => { GameObject g = Foe ("Enemy16", 7); Host.Add<EnemyAI_16> (g, a => { a.spawnPosL = Pt (g, -5, -6); a.spawnPosR = Pt (g, 5, -6); }); return g; });
		Engine.RegisterPrefab ("Enemys/Enemy17", () => { GameObject g = Foe ("Enemy17", 12); Host.Add<EnemyAI_17> (g, a => a.spawnPos = Pt (g, 0, -12)); return g; });
		for (int i = 0; i < 5; i++) {
			int k = i;
			// Rocks of five sizes, each showing its own cell of the sheet.
			Engine.RegisterPrefab ("Enemys/Enemy17Add" + k, () => {
				GameObject g = Foe ("Enemy17Add" + k, 4 + k);
				Host.Add<Renderer> (g);
				Host.Add<T_Distributor> (g, d => { d.amountX = 8; d.amountY = 8; d.posX = k; });
				Host.Add<EnemyAI_17Add> (g);
				return g;
			});
		}
		Engine.RegisterPrefab ("Enemys/Enemy18", Enemy18);
		Engine.RegisterPrefab ("Enemys/Transporter", () => {
			GameObject g = Foe ("Transporter", 12);
			Host.Add<EnemyTransporter> (g);
			LineRenderer[] j = Flames (g, 4);
			Host.Add<EnemyMovementX> (g, m => { m.JetY_Plus = j[0]; m.JetY_Less = j[1]; m.JetX_Plus = j[2]; m.JetX_Less = j[3]; });
			return g;
		});
		Engine.RegisterPrefab ("Enemys/EnemyFinal0", EnemyFinal0);
		// The boss's big shot (never pooled: it only turns itself off).
		Engine.RegisterPrefab ("Enemys/EnemyFinalBullet0", () => {
			GameObject g = Host.Obj ("EnemyFinalBullet0");
			Host.Col (g, 4, LFoeShot);
			Sheet<T_SurikenSimple> (g);
			Host.Add<E_BulletBlueNoColl> (g, b => b.damage = 60);
			return g;
		});
		Engine.RegisterPrefab ("Enemys/EnemyMine", () => {
			GameObject g = Foe ("EnemyMine", 3);
			GameObject light = Host.Obj ("Light", g.transform);
			Host.Add<Renderer> (light);
			GameObject halo = Flash<EnemyHaloLaser> (g, 0, h => { h.pos = g.transform; h.line = 2; });
			Host.Add<EnemyMine> (g, m => { m.lightObj = light; m.lightHalo = halo; });
			Host.Add<ObjectRotate> (g, o => { o.Speed = 90; o.Dir = Vector3.forward; });
			return g;
		});
	}

	/// <summary>SP's objPool: at each index the template its callers mean (see Pool).</summary>
	public static Transform[] ObjPool () {
		Transform[] t = new Transform[Pools];
		for (int i = 0; i < Pools; i++) t[i] = Host.Prefab ("Pool/" + i).transform;
		return t;
	}

	/// <summary>
	/// Pool k: 0-1 Weapon0's main and extra shots, 2-4 Weapon1-3's, 5 Weapon4's homing rocket; 6-9 their
	/// hits, 10 the rocket's blast, 11 Weapon5's ray hit; enemy shots 12 (EnemyAI_0, 6, 12Add), 13
	/// (9, 17), 14 (11), 15 (14Add), 16 (15), 17 (16), 18 rockets (13); blasts 19 mine, 20 small, 21
	/// medium, 22 big, 23 rocket; 24-27 hits of the blue, green, orange and pink shots; 28 rockets
	/// (6); 29 the boss's plasma. Each returns itself to index k.
	/// </summary>
	static GameObject Pool (int k) {
		switch (k) {
		case 0: return Shot<ShootBullet0> (k, "Bullet0");
		case 1: return Shot<ShootBullet0> (k, "Bullet0Add");
		case 2: return Shot<ShootBullet1> (k, "Bullet1");
		case 3: return Shot<ShootBullet2> (k, "Bullet2");
		case 4: return Shot<ShootBullet3> (k, "Bullet3");
		case 5: GameObject r = Shot<ShootBulletFollow> (k, "Bullet4"); Trail (r.GetComponent<ShootBulletFollow> ()); return r;
		case 10: case 19: case 23: return Blast<DeactivateTimePool> ("Blast" + k, d => { d.num = k; d.nTime = 0.6f; });
		case 20: case 21: case 22: return Explosion (k);
		case 12: case 29: return FoeShot<E_BulletBlue> (k, 10, 1.5f, Blue);
		case 13: return FoeShot<E_BulletGreen> (k, 15, 1.5f, Green);
		case 14: case 17: return FoeShot<E_BulletPink> (k, 10, 1.5f, Pink);
		case 15: case 16: return FoeShot<E_BulletOrange> (k, 25, 3, Orange);
		case 18: case 28: GameObject m = Host.Obj ("Roket" + k); Host.Col (m, 2, LFoeShot); Trail (Host.Add<EnemyRoket> (m, e => e.num = k)); return m;
		default: return Hit (k, k == 24 ? Blue : k == 25 ? Green : k == 26 ? Orange : k == 27 ? Pink : new Color32 (255, 220, 90, 255));
		}
	}
	static readonly Color32 Blue = new Color32 (80, 160, 255, 255), Green = new Color32 (90, 255, 120, 255),
		Orange = new Color32 (255, 150, 40, 255), Pink = new Color32 (255, 90, 200, 255);

	/// <summary>Sets a public field by name when the component has it with that type.</summary>
	static void Set (Component c, string field, object value) {
		var f = c.GetType ().GetField (field);
		if (f != null && f.FieldType.IsInstanceOfType (value)) f.SetValue (c, value);
	}

	/// <summary>A player shot on layer 8 with the tag the enemies read as its damage.</summary>
	static GameObject Shot<T> (int k, string tag) where T : Component, new () {
		GameObject g = Host.Obj (tag, null, tag);
		Host.Col (g, 1.5f, LShot);
		Set (Host.Add<T> (g), "num", k);
		return g;
	}
	static void Trail (Component c) { Set (c, "tail", Host.Add<TrailRenderer> (c.gameObject)); }
	/// <summary>An enemy shot on layer 10, tinted, returning to pool k.</summary>
	static GameObject FoeShot<T> (int k, float damage, float r, Color32 tint) where T : Component, new () {
		GameObject g = Host.Obj ("EnemyBullet" + k);
		Host.Col (g, r, LFoeShot);
		Host.Add<Renderer> (g);
		Host.Add<T_Color> (g, c => c.color = tint);
		T b = Host.Add<T> (g);
		Set (b, "num", k);
		Set (b, "damage", damage);
		return g;
	}
	/// <summary>A hit spark: a looping, spinning sheet row, back to pool k after 0.3 s.</summary>
	static GameObject Hit (int k, Color32 tint) {
		GameObject g = Host.Obj ("Hit" + k);
		Host.Add<DeactivateTimePool> (g, d => { d.num = k; d.nTime = 0.3f; });
		Sheet<T_SurikenSimple> (g, k % 4);
		Host.Add<T_Color> (g, c => c.color = tint);
		Host.Add<RotateRandomZ> (g);
		return g;
	}
	/// <summary>An object with T (PlayerExplosion, DeactivateTimePool...) and a growing, fading ring.</summary>
	static GameObject Blast<T> (string name, Action<T> init = null) where T : Component, new () {
		GameObject g = Host.Obj (name);
		Host.Add<T> (g, init);
		GameObject ring = Host.Obj ("Ring", g.transform);
		Host.Add<Renderer> (ring);
		Host.Add<ObjectScaleRotate> (ring);
		return g;
	}
	/// <summary>An enemy's explosion (sound, flash, shake) with its ring and three pieces of debris.</summary>
	static GameObject Explosion (int k) {
		GameObject g = Blast<Enemy_explosion> ("Explosion" + k, e => e.num = k);
		for (int i = 0; i < 3; i++) {
			GameObject d = Host.Obj ("Remains" + i, g.transform);
			int cell = i;
			Host.Add<Renderer> (d);
			Host.Add<T_Distributor> (d, t => { t.amountX = 4; t.amountY = 4; t.posX = cell; });
			Host.Add<Enemy_Remains> (d);
		}
		return g;
	}
	/// <summary>A bomb wave on layer 8: its tag tells the enemies what it does.</summary>
	static GameObject Wave<T> (string name, string tag) where T : Component, new () {
		GameObject g = Host.Obj (name, null, tag);
		Host.Col (g, 0.5f, LShot);
		Host.Add<Renderer> (g);
		Host.Add<T> (g);
		return g;
	}
	/// <summary>A pick-up on layer 11 showing its sheet cell; the weapon ones cycle three icons.</summary>
	static GameObject Drop<T> (string name, int cell) where T : Component, new () {
		GameObject g = Host.Obj (name);
		Host.Col (g, 4, LPick);
		Host.Add<Renderer> (g);
		Host.Add<T_Distributor> (g, d => { d.amountX = 4; d.amountY = 4; d.posX = cell; });
		GameObject[] icons = new GameObject[3];
		if (cell < 2)
			for (int i = 0; i < 3; i++) {
				int n = i;
				icons[i] = Host.Obj ("Icon" + i, g.transform);
				Host.Add<Renderer> (icons[i]);
				Host.Add<T_Distributor> (icons[i], d => { d.amountX = 4; d.amountY = 4; d.posX = n; d.posY = 1 + cell; });
			}
		Set (Host.Add<T> (g), "wObj", icons);
		return g;
	}

	/// <summary>A part the player can shoot: tag "ObjDestroy", layer 9.</summary>
	static GameObject Foe (string name, float r, Transform parent = null, float x = 0, float y = 0) {
		GameObject g = Host.Obj (name, parent, "ObjDestroy");
		Host.Col (g, r, LFoe);
		g.transform.localPosition = new Vector3 (x, y, 0);
		return g;
	}
	/// <summary>A spawn point at (x, y) whose forward, the way enemy shots fly, points down turned by a degrees.</summary>
	static Transform Pt (GameObject parent, float x, float y, float a = 0) {
		Transform t = Host.Obj ("SpawnPos", parent.transform).transform;
		t.localPosition = new Vector3 (x, y, 0);
		t.localRotation = Quaternion.Euler (90 + a, 270, 0);
		return t;
	}
	/// <summary>Jet flames (lines) under an enemy.</summary>
	static LineRenderer[] Flames (GameObject g, int n) {
		LineRenderer[] j = new LineRenderer[n];
		for (int i = 0; i < n; i++) j[i] = Host.Add<LineRenderer> (Host.Obj ("Jet" + i, g.transform));
		return j;
	}
	/// <summary>A beam: a line whose texture scrolls.</summary>
	static GameObject Beam (string name, Transform parent, bool active = true) {
		GameObject g = Host.Obj (name, parent, "Untagged", active);
		Host.Add<LineRenderer> (g);
		Host.Add<T_Scroll> (g, s => s.t_Anim = new Vector2 (-200, 0));
		return g;
	}
	/// <summary>A renderer playing one row of a 4 x 4 sheet (T_Suriken*, EnemyHaloLaser: dim, line, index).</summary>
	static T Sheet<T> (GameObject g, int line = 0) where T : Component, new () {
		Host.Add<Renderer> (g);
		T s = Host.Add<T> (g);
		Set (s, "dim", new Vector2 (4, 4));
		Set (s, "line", line);
		Set (s, "index", 4);
		return s;
	}
	static GameObject Flash<T> (GameObject parent, float y = 0, Action<T> init = null) where T : Component, new () {
		GameObject f = Host.Obj ("Flash", parent.transform);
		f.transform.localPosition = new Vector3 (0, y, 0);
		T sheet = Sheet<T> (f);
		init?.Invoke (sheet);
		return f;
	}

	/// <summary>Enemy2 / Enemy3 (EnemyAI_2, left / right): a 1 s laser straight down at each stop.</summary>
	static GameObject Enemy2 (string name, float side) {
		GameObject g = Foe (name, 7);
		Host.Add<EnemyMovement> (g, m => m.jet = Flames (g, 2));
		GameObject laser = Beam ("Laser", g.transform, false);
		GameObject flash = Flash<T_SurikenScale> (laser);
		Host.Add<RotateRandomZ> (flash);
		Host.Add<EnemyLaser> (laser, l => l.flash = flash.transform);
		Host.Add<EnemyAI_2> (g, a => { a.rangeX = side; a.spawnPos = Pt (g, 0, -6); a.Bullet = laser; });
		return g;
	}

	/// <summary>Enemy4 / Enemy5 (EnemyAI_4, left / right): a sweeping laser at each stop.</summary>
	static GameObject Enemy4 (string name, float side) {
		GameObject g = Foe (name, 8);
		Host.Add<AudioSource> (g);
		Host.Add<EnemyMovement> (g, m => m.jet = Flames (g, 2));
		GameObject laser = Beam ("Laser", g.transform);
		Host.Add<EnemyLaserRot> (laser, l => {
			l.laserT = laser.GetComponent<LineRenderer> ();
			l.flashT = Flash<T_SurikenDistributor> (laser, 0, d => {
				d.PlaneText = d.transform; d.myRenderer = d.GetComponent<Renderer> ();
				d.dimX = 4; d.dimY = 4; d.line = new[] { 0, 1 }; d.index = 8;
			}).transform;
		});
		Host.Add<EnemyAI_4> (g, a => { a.rangeX = side; a.Bullet = laser; });
		return g;
	}

	/// <summary>
	/// Enemy10: four guns (EnemyAI_10Add) fly into one of six shapes and link with lasers
	/// (EnemyLaserX) to the next one. Their sparks sit first, so they wake and hide before the guns.
	/// </summary>
	static GameObject Enemy10 () {
		GameObject g = Host.Obj ("Enemy10");
		Host.Add<AudioSource> (g);
		EnemyAI_10 ai = Host.Add<EnemyAI_10> (g);
		GameObject[] sparks = new GameObject[4], guns = new GameObject[4];
		for (int i = 0; i < 4; i++) { int n = i; sparks[i] = Flash<EnemyHaloLaser> (g, 0, h => h.line = n); }
		for (int i = 0; i < 4; i++) guns[i] = Foe ("Gun" + i, 6, g.transform, 30 * i - 45, 130);
		for (int i = 0; i < 4; i++) {
			GameObject a = guns[i], next = guns[(i + 1) % 4];
			GameObject ray = Beam ("Ray", a.transform, false);
			GameObject laser = Host.Obj ("Laser", a.transform, "Untagged", false);
			GameObject hit = Host.Obj ("Sparks", laser.transform);
			Host.Add<Renderer> (hit);
			Host.Add<RotateRandomZ> (hit);
			Host.Add<EnemyLaserX> (laser, x => {
				x.sparksT = hit.transform; x.laser = ray.GetComponent<LineRenderer> (); x.nextPoint = next.transform;
				x.nextObj = next; x.flashObj = Flash<T_SurikenSimple> (laser); x.LaserObj = ray;
			});
			sparks[i].GetComponent<EnemyHaloLaser> ().pos = a.transform;
			int n = i;
			Host.Add<EnemyAI_10Add> (a, x => {
				x.posIni = a.transform.position;
				for (int f = 0; f < 6; f++) {
					x.posFiling[f] = Quaternion.Euler (0, 0, 90 * n + 15 * f) * new Vector3 (20 + 4 * f, 0, 0) + new Vector3 (0, 40, 0);
				}
				x.laserSparks = sparks[n]; x.laserRay = ray; x.laserObj = laser; x.enemyRoot = ai; x.shipID = 100 + n;
			});
		}
		ai.addObj = guns;
		return g;
	}

	/// <summary>
	/// Enemy12: a spinning cross of four guns (EnemyAI_12Add) shooting outwards, each with two beams
	/// (EnemyLaserO). The beams sit before the guns, so they wake and hide before a gun hides them.
	/// </summary>
	static GameObject Enemy12 () {
		GameObject g = Host.Obj ("Enemy12");
		Host.Add<AudioSource> (g);
		EnemyAI_12 ai = Host.Add<EnemyAI_12> (g);
		GameObject flash = Flash<T_SurikenSimple> (g);
		Host.Add<DeactivateStart> (flash);
		GameObject[] lasers = new GameObject[8];
		for (int i = 0; i < 8; i++) {
			float ang = 90 * (i / 2);
			lasers[i] = Beam ("Laser" + i, g.transform);
			lasers[i].transform.localPosition = Quaternion.Euler (0, 0, ang) * new Vector3 (12, 0, 0);
			lasers[i].transform.localRotation = Quaternion.Euler (0, 0, ang + (i % 2 == 0 ? 60 : 120));
			GameObject l = lasers[i];
			Host.Add<EnemyLaserO> (l, o => o.flashT = Flash<T_SurikenScaleRotate> (l, 0, s => { s.planeT = s.transform; s.thisR = s.GetComponent<Renderer> (); }).transform);
		}
		for (int i = 0; i < 4; i++) {
			float ang = 90 * i;
			Vector3 p = Quaternion.Euler (0, 0, ang) * new Vector3 (12, 0, 0);
			GameObject a = Foe ("Gun" + i, 6, g.transform, p.x, p.y);
			int n = i;
			ai.Add[i] = Host.Add<EnemyAI_12Add> (a, x => {
				Vector3 o = p.normalized * 5;
				x.spawnPoint = new[] { Pt (a, o.x, o.y, ang + 90) };
				x.AI = ai; x.laserIzq = lasers[2 * n]; x.laserDer = lasers[2 * n + 1]; x.shipID = 110 + n;
			});
		}
		ai.flash = flash;
		return g;
	}

	/// <summary>
	/// Enemy18: two pylons (EnemyAI_18Add) with the beam between them (EnemyLaserL, a trigger on
	/// layer 10) and its drawn line (E_LineRender from the left pylon to the right one).
	/// </summary>
	static GameObject Enemy18 () {
		GameObject g = Host.Obj ("Enemy18");
		EnemyAI_18 ai = Host.Add<EnemyAI_18> (g);
		GameObject[] pylon = { Foe ("PylonL", 7, g.transform, -30), Foe ("PylonR", 7, g.transform, 30) };
		for (int i = 0; i < 2; i++) { int id = 130 + i; Host.Add<EnemyAI_18Add> (pylon[i], x => { x.eAI18 = ai; x.shipID = id; }); }
		GameObject laser = Host.Obj ("Laser", g.transform);
		Host.Col (laser, 5, LFoeShot);
		Host.Add<LineRenderer> (laser);
		Host.Add<AudioSource> (laser);
		GameObject flash = Host.Obj ("Flash", laser.transform);
		Host.Add<Renderer> (flash);
		Host.Add<DeactivateTime> (flash, d => d.nTime = 0.1f);
		Host.Add<EnemyLaserL> (laser, l => l.flash = flash.transform);
		ai.laserObj = laser;
		GameObject line = Host.Obj ("Line", g.transform);
		Host.Add<Renderer> (line);
		Host.Add<ObjectParent> (line, o => o.Pos = pylon[0].transform);
		Host.Add<E_LineRender> (line, e => e.fin = pylon[1].transform);
		return g;
	}

	/// <summary>
	/// EnemyFinal0 (EnemyFinalAI_0): five guns round its lower half (EnemyFinalAI_0Add, two
	/// materials), five plasma muzzles, the big gun, their flashes and its line (EnemyFinal0Line).
	/// </summary>
	static GameObject EnemyFinal0 () {
		GameObject g = Foe ("EnemyFinal0", 20);
		Host.Add<Animation> (g);
		EnemyFinalAI_0Add[] add = new EnemyFinalAI_0Add[5];
		for (int i = 0; i < 5; i++) {
			Vector3 p = Quaternion.Euler (0, 0, 180 + 45 * i) * new Vector3 (28, 0, 0);
			GameObject a = Foe ("Gun" + i, 7, g.transform, p.x, p.y);
			Renderer r = Host.Add<Renderer> (a, x => x.materials = new[] { new Material (), new Material () });
			Host.Add<T_ColorNum> (a, c => c.color = new Color32 (110, 110, 130, 255));
			int id = 140 + i;
			add[i] = Host.Add<EnemyFinalAI_0Add> (a, x => { x.addR = r; x.shipID = id; });
		}
		GameObject line = Host.Obj ("Line", g.transform);
		Host.Add<Renderer> (line);
		Host.Add<EnemyFinal0Line> (line);
		Host.Add<EnemyFinalAI_0> (g, f => {
			for (int e = 0; e < 5; e++) f.w1Pos[e] = Pt (g, 8 * e - 16, -16, 20 * e - 40);
			f.add = add;
			f.w1Flahs = Flash<T_SurikenLookAt> (g, -16);
			f.w0Flash = Flash<T_SurikenSimple> (g, -20);
			f.w0Pos = Pt (g, 0, -20);
		});
		return g;
	}
}
