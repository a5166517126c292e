// Jobs 12-17 and 25: arcade play: control, shooting, enemies, pick-ups, damage, bomb and effects.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class ArcadeTests {
	static ShipMovement Ship { get { return ShipMovement.shipM; } }
	/// <summary>
	/// Shield and armour both get the given value after PlayButton and before ArcadeMode, so it is
	/// in place when the Game scene begins. The long-running tests pass 1e6.
	/// </summary>
	static void ToGame (float armor = 100) {
		Play.Launch ();
		Play.Do ("Menu SetLanguage ENGLISH", "wait 2", "Menu PlayButton");
		GV.armor = GV.shield = armor;
		Play.Do ("Menu ArcadeMode");
		// Stops as soon as the Game scene is active; after 200 frames it gives up without failing
		// here.
		for (int i = 0; i < 200 && SceneManager.GetActiveScene ().name != "Game"; i++) Host.Frame ();
		Host.Wait (4.2f);
	}
	/// <summary>
	/// float.Parse uses the current culture, so the shown text must parse in it.
	/// </summary>
	static float Num (string text) { return float.Parse (Play.Text (text)); }
	/// <summary>Starts EnemySpawn's own spawn of that kind, as its waves do.</summary>
	static void Spawn (int kind) {
		EnemySpawn spawn = Play.Get<EnemySpawn> ();
		// The non-public Spawn coroutine is reached by reflection and started on the EnemySpawn
		// itself, so it runs on that object's frames; the kind is its only argument.
		spawn.StartCoroutine ((IEnumerator)typeof (EnemySpawn).GetMethod ("Spawn", BindingFlags.NonPublic | BindingFlags.Instance).Invoke (spawn, new object[] { kind }));
	}
	/// <summary>
	/// Counts by clip name, once for each time the clip was played.
	/// </summary>
	static int Played (string clip) { return AudioFx.audioFX.audioVol.Played.Count (c => c.name == clip); }
	static void Place (params Transform[] t) {
		foreach (Transform x in t) { x.position = GV.playerPos; x.gameObject.SetActive (true); }
		// One frame runs after all the objects are placed, so their overlap with the ship is seen
		// together.
		Host.Frame ();
	}
	/// <summary>
	/// Treats each frame as 0.02 s, so 1.3 s is 65 frames. Returns, for each tag, the number of
	/// shots seen and the number of frames in which that tag fired (volleys).
	/// </summary>
	static Dictionary<string, (int shots, int volleys)> Fire (float seconds) {
		var fired = new Dictionary<string, (int shots, int volleys)> ();
		System.Func<Dictionary<GameObject, Vector3>> shots = () =>
			Engine.Objects.Where (g => g.layer == 8 && g.activeInHierarchy).ToDictionary (g => g, g => g.transform.position);
		var last = shots ();
		for (int f = 0; f < seconds / 0.02f; f++) {
			Host.Frame ();
			var now = shots ();
			// A layer-8 object counts as a new shot if it was not active last frame, or if it
			// jumped more than 30 units, as a pooled bullet reused within one frame does. For
			// example, four Bullet1 appearing in one frame add 4 shots and 1 volley.
			foreach (var tag in now.Keys.Where (g => !last.ContainsKey (g) || (last[g] - now[g]).magnitude > 30).GroupBy (g => g.tag)) {
				fired.TryGetValue (tag.Key, out var n);
				fired[tag.Key] = (n.shots + tag.Count (), n.volleys + 1);
			}
			last = now;
		}
		return fired;
	}

	[Fact] // Job 12
	public void ATouchMovesTheShipTiltsAndStretchesItsJetAndScrollsTheBackground () {
		ToGame ();
		Transform player = Play.Obj ("Player").transform, model = Play.Obj ("P1_Ship0(Clone)").transform;
		Transform scroll = Play.Obj ("Scroll").transform, still = Play.Obj ("Static").transform;
		Play.Do ("touch 240 600", "wait 0.2");
		// The velocity is read before the frame, because the scroll uses the value from that
		// frame's start.
		float y = scroll.position.y, v = GV.playerVel;
		Host.Frame ();
		// The background falls 0.2 a frame plus the ship's velocity. With v at -0.06, one frame
		// moves it by -0.26.
		Assert.Equal (y - 0.2f + v, scroll.position.y, 4);
		Assert.Equal (-0.06f, v);
		Assert.True (model.GetComponent<PlayerMove> ().jet[0].positions[1].y < -1.5f);
		Play.Do ("wait 1.5");
		Assert.Equal (new Vector3 (0, 50, 0), player.position);
		Assert.Equal (new Vector3 (0, 70, 0), GV.playerPos);
		// The still layer sits at -playerPos.y / 50, which is -70 / 50 = -1.4.
		Assert.Equal (-70 / 50f, still.position.y, 3);
		Play.Do ("touch 400 600", "wait 0.2");
		float quick = player.position.x;
		// A press right of centre (400 of 480 pixels) turns the model between 1 and 50 degrees
		// about y.
		Assert.InRange (model.eulerAngles.y, 1, 50);
		// The scroll layer moves sideways by -playerPos.x / 15.
		Assert.Equal (-GV.playerPos.x / 15, scroll.position.x, 3);
		Play.Do ("wait 1.5");
		GV.speedX = 1.5f;
		Play.Do ("touch 240 600", "wait 0.2");
		// Starting from x 40, the ship must cover at least one unit more in 0.2 s with speedX at
		// 1.5 than the distance it covered in the first 0.2 s before speedX was raised.
		Assert.InRange (40 - player.position.x, quick + 1, 40);
	}

	[Fact] // Job 13
	public void EveryWeaponLevelAndSideGunFiresFromThePoolsAndAKillScores () {
		ToGame ();
		EnemyAI_0 foe = SP.enemyType[0][7].GetComponent<EnemyAI_0> ();
		FieldInfo health = typeof (EnemyAI_0).GetField ("healt", BindingFlags.NonPublic | BindingFlags.Instance);
		GV.damageX = 1.5f; GV.score = 1000; GV.difficulty = 2;
		Play.Do ("touch 60 120");
		// Seeding Random fixes the rolls that follow, so the drop checked below comes out the same
		// on each run.
		Random.InitState (4);
		foe.gameObject.SetActive (true);
		while ((float)health.GetValue (foe) == 5) Host.Frame ();
		// One hit takes 3 × damageX from the foe's health: 5 - 3 × 1.5 leaves 0.5.
		Assert.Equal (5 - 3 * 1.5f, (float)health.GetValue (foe));
		while (foe.gameObject.activeSelf) Host.Frame ();
		// From 1000, the kill adds 7 with damageX 1.5 and difficulty 2, and the Score text shows
		// the same value.
		Assert.Equal ((1007, "1007"), (GV.score, Play.Text ("Score")));
		Assert.Equal (100, Social.Progress["ACHIEVEMENT_ID_GOOD"]);
		Assert.Contains (SP.drop, d => d.gameObject.activeSelf);
		Assert.True (Play.Obj ("Explosion20(Clone)").transform.position == foe.transform.position);

		string[] main = { "Bullet0", "Bullet1", "Bullet2" };
		for (int w = 0; w < 3; w++) {
			Ship.FireChangeShip (GV.w_Ship = w);
			int rate = 0;
			for (GV.w_LvlShip = 1; GV.w_LvlShip <= 3; GV.w_LvlShip++) {
				var fired = Fire (1.3f);
				int v = fired[main[w]].volleys, l = GV.w_LvlShip;
				// Weapon 0 fires Bullet0, and from level 2 also Bullet0Add. Weapons 1 and 2 fire
				// only their own bullet.
				Assert.Equal (w == 0 ? new[] { "Bullet0", "Bullet0Add" }.Take (l > 1 ? 2 : 1) : new[] { main[w] }, fired.Keys.OrderBy (k => k));
				// Weapon 1 fires 2 × level bullets per volley (6 at level 3). The other weapons
				// fire one main bullet per volley.
				Assert.Equal (w == 1 ? 2 * l * v : v, fired[main[w]].shots);
				if (w == 0 && l > 1) Assert.Equal (2 * (l - 1) * v, fired["Bullet0Add"].shots);
				// rate is reset for each weapon. Weapon 2 must fire more volleys at each level
				// than at the one before.
				if (w == 2) Assert.True (v > rate);
				rate = v;
			}
		}
		GV.w_LvlShip = 1;
		GV.w_Add = 0; Ship.FireChangeAdd ();
		var spread = Fire (1.1f)["Bullet3"];
		// Side gun 0 fires six Bullet3 per volley.
		Assert.Equal (6 * spread.volleys, spread.shots);
		GV.w_Add = 1; Ship.FireChangeAdd ();
		// Side gun 1 fires exactly one volley of two Bullet4 in 1.1 s.
		Assert.Equal ((2, 1), Fire (1.1f)["Bullet4"]);
		GV.w_Add = 2; Ship.FireChangeAdd ();
		Host.Wait (1);
		Transform mine = SP.mine[0];
		mine.position = GV.playerPos + new Vector3 (30, 30, 0);
		mine.gameObject.SetActive (true);
		// Waits up to 30 frames for the ray's hit effect to show.
		for (int i = 0; i < 30 && !Play.Shown ("Hit11(Clone)"); i++) Host.Frame ();
		// The ray's far end (position 1) must lie on the mine.
		Assert.True ((mine.position - Play.Obj ("Ray").GetComponent<LineRenderer> ().positions[1]).magnitude < 0.1f);
		Host.Wait (1);
		Assert.False (mine.gameObject.activeSelf);
	}

	[Fact] // Job 14
	public void EveryEnemyKindFliesFiresAtTheShipAndLeavesOrDies () {
		ToGame (1e6f);
		var start = new Dictionary<GameObject, Vector3> ();
		var moved = new HashSet<int> (); var left = new HashSet<int> (); var seen = new HashSet<string> ();
		var was = new HashSet<Transform> ();
		for (int f = 0; f < 2500; f++) {
			// Starts a new kind every 50 frames over the first 950 frames. The bomb presses near
			// the end clear what is still flying.
			if (f % 50 == 0 && f < 950) Spawn (f / 50);
			if (f == 2200 || f == 2300 || f == 2400) Play.Do ("AoeButton AOE");
			Host.Frame ();
			foreach (GameObject g in Engine.Objects.Where (g => g.activeInHierarchy && (g.layer == 10 || g.name.StartsWith ("Laser") || g.name.StartsWith ("EnemyMine"))))
				seen.Add (g.transform.root.name + "/" + g.name);
			for (int p = 0; p < 18; p++) {
				foreach (Transform t in SP.enemyType[p])
					if (t.gameObject.activeSelf) was.Add (t); else if (was.Remove (t)) left.Add (p);
				foreach (GameObject g in Engine.Objects.Where (g => g.tag == "ObjDestroy" && g.activeInHierarchy && SP.enemyType[p].Contains (g.transform.root))) {
					if (!start.ContainsKey (g)) start[g] = g.transform.position;
					// A kind counts as moving once an ObjDestroy part under one of its roots is
					// more than 5 units from where it was first seen.
					if ((g.transform.position - start[g]).magnitude > 5) moved.Add (p);
				}
			}
		}
		string[] fire = { "Bullet12", "Bullet13", "Bullet14", "Bullet15", "Bullet16", "Bullet17", "Bullet29", "Roket18", "Roket28",
			"FinalBullet0", "EnemyMine", "Enemy2(Clone)/Laser", "Enemy10(Clone)/Laser", "Enemy12(Clone)/Laser0", "Enemy18(Clone)/Laser" };
		Assert.All (fire, n => Assert.Contains (seen, x => x.Contains (n)));
		// All kinds except 5 and 6 are expected to move.
		Assert.Equal (Enumerable.Range (0, 18).Except (new[] { 5, 6 }), moved.OrderBy (p => p));
		// All kinds except 6 are expected to leave or die.
		Assert.Equal (Enumerable.Range (0, 18).Except (new[] { 6 }), left.OrderBy (p => p));
	}

	[Fact] // Job 15
	public void EachPickUpTakenByTheShipDoesItsJobBouncesOffTheWallsAndExpires () {
		ToGame ();
		Place (SP.mine.Take (8).ToArray ());
		// Eight hits empty the shield and leave 40 armour.
		Assert.Equal ((0f, 40f), (Num ("Shield"), Num ("Armor")));
		foreach (int i in new[] { 3, 4, 5, 2 }) Place (SP.drop[i]);
		// Drops 3, 4, 5 and 2 restore shield and armour, bring the Bombs text to 4 and raise the
		// level to 2.
		Assert.Equal ((100f, 100f, "4", 2), (Num ("Shield"), Num ("Armor"), Play.Text ("Bombs"), GV.w_LvlShip));
		foreach (Transform d in SP.drop.Take (2)) {
			d.position = new Vector3 (40, 60, 0);
			d.gameObject.SetActive (true);
			// Each of the first two drops is placed away from the ship and then taken after 2.1 s.
			Host.Wait (2.1f);
			Place (d);
		}
		Assert.Equal ((1, 1), (GV.w_Ship, GV.w_Add));
		Assert.True (Ship.fireShip[1].activeSelf && !Ship.fireShip[0].activeSelf && Play.Shown ("P1_ShipAdd1(Clone)"));
		// Six pick-ups in all: four, then two.
		Assert.Equal (6, Played ("pickUp"));
		Assert.DoesNotContain (SP.drop, d => d.gameObject.activeSelf);

		Play.Do ("touch 0 0");
		Transform drop = SP.drop[3];
		drop.position = new Vector3 (20, 40, 0);
		drop.gameObject.SetActive (true);
		for (int f = 0; f < 725; f++) {
			Host.Frame ();
			// Across 725 frames the drop stays inside the walls and keeps moving, then it expires
			// within 2.6 s more.
			Assert.InRange (drop.position.x, -70, 70);
			Assert.InRange (drop.position.y, -110, 110);
		}
		Assert.True (drop.gameObject.activeSelf && drop.position != new Vector3 (20, 40, 0));
		Host.Wait (2.6f);
		Assert.False (drop.gameObject.activeSelf);
	}

	[Fact] // Job 15: the level stops at 3
	public void PlusDropsRaiseTheLevelUpToThreeOnly () {
		ToGame ();
		for (int i = 1; i <= 4; i++) {
			Place (SP.drop[2]);
			// The level goes 2, 3, 3, 3.
			Assert.Equal (System.Math.Min (1 + i, 3), GV.w_LvlShip);
			Assert.False (SP.drop[2].gameObject.activeSelf);
		}
	}

	[Fact] // Job 16: shield, then armour; the shield regrows 4 a second
	public void HitsTakeTheShieldThenTheArmourAndTheShieldRegrows () {
		ToGame ();
		Place (SP.mine.Take (6).ToArray ());
		// Six hits empty the shield and leave 80 armour.
		Assert.Equal ((0f, 80f), (Num ("Shield"), Num ("Armor")));
		Assert.True (Play.Shown ("P1_Ship0Shield(Clone)"));
		Host.Wait (2f);
		// The shield regrows to 8 in 2 s.
		Assert.Equal ((8f, 80f), (Num ("Shield"), Num ("Armor")));
		Ship.DeductHealth (85);
		// 85 damage takes the 8 shield and then 77 armour, leaving 3.
		Assert.Equal ((0f, 3f), (Num ("Shield"), Num ("Armor")));
	}

	[Fact] // Job 16
	public void AtZeroTheShipExplodesDropsTheNukeResetsTheUpgradesAndOffersToContinue () {
		ToGame ();
		Place (SP.drop[2]);
		GV.w_Ship = 2; GV.w_Add = 1;
		Vector3 at = GV.playerPos;
		Place (SP.mine.Take (10).ToArray ());
		Assert.Equal ((0f, 0f), (Num ("Shield"), Num ("Armor")));
		Assert.Equal (at, Play.Obj ("PlayerExplosion(Clone)").transform.position);
		// The plus drop the ship took reappears where the ship blew up.
		Assert.True (SP.drop[2].gameObject.activeSelf && (SP.drop[2].position - at).magnitude < 1);
		Assert.Equal ((0, 1, 0), (GV.w_Ship, GV.w_LvlShip, GV.w_Add));
		Assert.False (Play.Shown ("Player"));
		Assert.Equal (1, Played ("shipExplosion"));
		Host.Wait (0.6f);
		Assert.True (Play.Shown ("Continue") && !Play.Shown ("HUD"));
		// The Continue screen runs with time slowed to 0.01.
		Assert.Equal (0.01f, Time.timeScale);
	}

	[Fact] // Job 17
	public void TheBombWaveKillsWhatItMeetsAndCountsDown () {
		ToGame ();
		Transform foe = SP.enemyType[4][0];
		foe.position = new Vector3 (30, 80, 0);
		foe.gameObject.SetActive (true);
		Play.Do ("AoeButton AOE");
		Assert.Equal (("2", 1), (Play.Text ("Bombs"), Played ("aoeBullet")));
		Assert.True (SP.shot5.gameObject.activeSelf && SP.shot5.position == GV.playerPos);
		Play.Do ("wait 1.5");
		Assert.True (!foe.gameObject.activeSelf && GV.score > 0 && !SP.shot5.gameObject.activeSelf);
	}

	[Fact] // Job 17: only the error sound while a wave is out or no bomb is left
	public void TheBombIsRefusedWhileOneIsOutOrNoneIsLeft () {
		ToGame ();
		// The second press comes while the first wave is out, so only the error sound plays.
		Play.Do ("AoeButton AOE", "AoeButton AOE");
		Assert.Equal ((1, 1, "2"), (Played ("aoeBullet"), Played ("error"), Play.Text ("Bombs")));
		// After three waves no bomb is left, so the last press sounds the error.
		Play.Do ("wait 1.6", "AoeButton AOE", "wait 1.6", "AoeButton AOE", "wait 1.6", "AoeButton AOE");
		Assert.Equal ((3, 2, "0"), (Played ("aoeBullet"), Played ("error"), Play.Text ("Bombs")));
	}

	[Fact] // Job 25
	public void TheEffectsRunOnTheirObjectsThroughPlayAndKills () {
		ToGame (1e6f);
		Transform cam = Play.Obj ("MainCamera").transform;
		Image flash = Play.Obj ("FlashExplosion").GetComponent<Image> ();
		Material jet = Play.Obj ("P1_Ship0(Clone)").GetComponent<PlayerMove> ().jet[0].material;
		var saw = new HashSet<string> ();
		var frames = new HashSet<Vector2> ();
		for (int f = 0; f < 3000; f++) {
			// From 50 s: a laser ship, with the ship kept under it and out of its reach, and the boss.
			if (f == 2500) {
				AudioSource music = Play.Obj ("UI_Level").GetComponent<AudioSource> ();
				Assert.True (music.isPlaying && music.clip.name == "song0");
				// With damageX at 0 the ship's hits take no health, as the 3 × damageX hit shown
				// earlier implies, so the spawned pair stay.
				GV.damageX = 0;
				Spawn (2);
				Spawn (17);
			}
			// Every 25 frames the press follows the laser ship's x, scaled by 4 around screen
			// centre 240.
			if (f > 2500 && f % 25 == 0 && SP.enemyType[2][0].gameObject.activeSelf) Input.Press (240 + 4 * SP.enemyType[2][0].position.x, 300);
			Host.Frame ();
			// Collects each distinct jet texture offset; exactly 8 are expected over the run.
			frames.Add (jet.mainTextureOffset);
			if (cam.position != new Vector3 (0, 0, 800)) saw.Add ("shake");
			if (flash.enabled) saw.Add ("flash");
			foreach (GameObject g in Engine.Objects.Where (g => g.activeInHierarchy)) {
				Transform t = g.transform;
				if (g.name == "Ring" && t.localScale.x > 5 && g.GetComponent<Renderer> ().material.color.a < 0.5f) saw.Add ("ring");
				if (g.name.StartsWith ("Remains") && t.localScale.x < 2 && t.localPosition.magnitude > 1) saw.Add ("debris");
				// The caution sign counts only while its alpha is between 0.25 and 0.75.
				if (g.name == "Caution" && g.GetComponent<Image> ().color.a is float a && a >= 0.25f && a <= 0.75f) saw.Add ("caution");
				if (g.name.StartsWith ("Hit6") && t.eulerAngles.z != 0) saw.Add ("spark");
				if (g.GetComponent<T_SurikenScale> () && t.localScale.x > 1) saw.Add ("scale");
				if (g.GetComponent<T_SurikenLookAt> () && t.localScale.x > 1) saw.Add ("lookat");
			}
		}
		Assert.Equal (new[] { "caution", "debris", "flash", "lookat", "ring", "scale", "shake", "spark" }, saw.OrderBy (x => x));
		Assert.Equal (8, frames.Count);
		// The plus drop's material shows the offset (0.5, 0.5).
		Assert.Equal (new Vector2 (0.5f, 0.5f), SP.drop[2].GetComponent<Renderer> ().material.mainTextureOffset);
		Assert.True (Played ("shipExplosion") > 0);
	}
}
