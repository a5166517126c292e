// "Game": cameras, sounds, screen effects, the drop walls, the pools (SP), UI_Level with
// EnemySpawn and its six windows (0 HUD, 1 continue, 2 pause, 3 game over, 4 mission completed,
// 5 mission failed), the score (DropSpawn) and the player. Objects wake in creation order: SP
// wakes while the HUD (with "AOE_Text") is shown and before EnemySpawn makes the second player;
// the player wakes last, after UI_Level reset the weapon values. Buttons are pressed by the name
// of the object their method belongs to: UI_Level, AoeButton, PauseButton, GameOver, MissionCompleted.
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes {
	static void Game () {
		Host.Add<Camera> (Host.Obj ("GuiCamera", null, "GuiCamera"));
		GameObject cam = Host.Obj ("MainCamera", null, "MainCamera");
		cam.transform.position = new Vector3 (0, 0, 800);
		Host.Add<Camera> (cam);
		Host.Add<Shake> (cam);
		GameObject fx = Host.Obj ("AudioFx");
		Host.Add<AudioSource> (fx);
		Clips (Host.Add<AudioFx> (fx));
		GameObject flash = Host.Obj ("FlashExplosion");
		Host.Add<Image> (flash);
		Host.Add<FlashExplosion> (flash);
		Host.Obj ("Transition", null, "Transition");
		// Walls the drops bounce off: big circles just outside the screen's sides, top and bottom.
		for (int s = -1; s <= 1; s += 2) {
			Host.Col (Host.Obj ("Lateral", null, "Lateral"), 1000).transform.position = new Vector3 (s * 1066, 0, 0);
			Host.Col (Host.Obj ("Horizontal", null, "Horizontal"), 1000).transform.position = new Vector3 (0, s * 1106, 0);
		}
		GameObject caution = Host.Obj ("Caution");
		Host.Add<Image> (caution);
		Host.Add<ColorTremble> (caution);

		Host.Add<SP> (Host.Obj ("SP"), p => p.objPool = Prefabs.ObjPool ());

		GameObject lv = Host.Obj ("UI_Level", null, "UI_Level");
		Host.Add<AudioSource> (lv);
		UI_Level level = Host.Add<UI_Level> (lv, l => l.backPos = Host.Obj ("BackPos").transform);
		Host.Add<EnemySpawn> (lv, e => e.difficulty = caution);
		Clips (Host.Add<AudioGame> (lv));
		string[] names = { "HUD", "Continue", "Pause", "GameOver", "MissionCompleted", "MissionFailed" };
		Transform[] w = new Transform[6];
		for (int i = 0; i < 6; i++) {
			level.window[i] = Host.Add<CanvasGroup> (Host.Obj (names[i], null, "Untagged", i == 0));
			w[i] = level.window[i].transform;
		}

		// 0 HUD: score, armour and shield, bomb, pause, mission bar, score icon.
		Text score = Host.Txt ("Score", w[0]), armor = Host.Txt ("Armor", w[0]), shield = Host.Txt ("Shield", w[0]);
		GameObject aoe = Host.Obj ("AoeButton", w[0], "AOE_Text");
		Host.Btn ("AOE", aoe.transform, Host.Add<AoeButton> (aoe, a => a.textAOE = Host.Txt ("Bombs", aoe.transform)), "AOE");
		Host.Btn ("ButtonPause", w[0], level, "ButtonPause");
		GameObject pause = Host.Obj ("PauseButton", w[0]);
		Host.Add<Renderer> (pause);
		Host.Btn ("Pause", pause.transform, Host.Add<PauseButton> (pause), "Pause");
		GameObject bar = Host.Obj ("MissionBar", w[0]);
		Host.Add<Slider> (bar);
		Host.Add<MissionBar> (bar);
		GameObject icon = Host.Obj ("ScoreIcon", w[0]);
		Host.Add<Image> (icon);
		Host.Add<UI_ScoreIcon> (icon, u => { u.score = new Sprite { name = "ScoreIcon" }; u.credits = new Sprite { name = "CreditsIcon" }; });

		// 1 continue: a 10 s count, its price, Yes and No (Escape).
		Host.Add<Continue> (w[1].gameObject, c => {
			c.textCount = Host.Txt ("ContinueCount", w[1]);
			c.amount = Host.Txt ("ContinueAmount", w[1]);
			Host.Add<TextContinueAmount> (c.amount.gameObject);
			c.buttonYes = Host.Btn ("Yes", w[1], level, "YesContinue");
			c.buttonNo = Exit (Host.Btn ("No", w[1], level, "NoContinue"));
			c.col = new Color32 (0, 200, 0, 255);
		});

		// 2 pause: back (Escape) and exit.
		Exit (Host.Btn ("BackPause", w[2], level, "BackPause"));
		Host.Btn ("ExitPlay", w[2], level, "ExitPlay");

		// 3 game over: the score counting up, exit (Escape), leaderboards, share, invitations.
		Host.Add<AudioSource> (w[3].gameObject);
		UI_Over over = Host.Add<UI_Over> (w[3].gameObject, o => o.points = Host.Txt ("Points", w[3]));
		over.exitB = Exit (Host.Btn ("ExitGameOver", w[3], level, "ExitGameOver"));
		over.buttonL = Host.Btn ("ShowLeaderboards", w[3], over, "ShowLeaderboards");
		Host.Btn ("ShareF", w[3], over, "ShareF");
		Host.Btn ("Invitations", w[3], level, "Invitations");

		// 4 mission completed: reward, credits counting up, stars, exit (Escape), leaderboards, share.
		Host.Add<AudioSource> (w[4].gameObject);
		UI_MissionCompleted done = Host.Add<UI_MissionCompleted> (w[4].gameObject, m => {
			m.missionCredits = Host.Txt ("MissionCredits", w[4]);
			m.credits = Host.Txt ("Credits", w[4]);
			for (int i = 0; i < 5; i++) m.stars[i] = Host.Obj ("Star" + i, w[4], "Untagged", false);
		});
		done.exitB = Exit (Host.Btn ("ExitGameOver", w[4], level, "ExitGameOver"));
		done.buttonL = Host.Btn ("ShowLeaderboards", w[4], done, "ShowLeaderboards");
		Host.Btn ("ShareF", w[4], done, "ShareF");

		// 5 mission failed: exit (Escape).
		Exit (Host.Btn ("ExitGameOver", w[5], level, "ExitGameOver"));

		Host.Add<DropSpawn> (Host.Obj ("DropSpawn"), d => d.scoreText = score);

		// The player: Joystick moves the root under the finger; the ship (tag "Ship", layer 12, the
		// enemies' target) sits 20 above it, at GV.playerPos, with the three main weapons.
		GameObject player = Host.Obj ("Player");
		player.transform.position = new Vector3 (0, -90, 0);
		Host.Add<Joystick> (player);
		GameObject ship = Host.Obj ("Ship", player.transform, "Ship");
		ship.transform.localPosition = new Vector3 (0, 20, 0);
		Host.Col (ship, 5f, 12);
		GameObject[] guns = Prefabs.Guns (ship.transform);
		Host.Add<Weapon0> (guns[0], c => c.spawnPoint = Prefabs.Gun0 (guns[0].transform));
		Host.Add<Weapon1> (guns[1], c => c.spawnPoint = Prefabs.Gun1 (guns[1].transform));
		Host.Add<Weapon2> (guns[2], c => c.spawnPoint = Prefabs.Points (guns[2].transform, 0, 10, 0)[0]);
		Host.Add<ShipMovement> (ship, s => { s.armorTextMesh = armor; s.shieldTextMesh = shield; s.pj = player; s.fireShip = guns; });
		Host.Add<WeaponsActivate> (ship);
		level.player = player;
	}

	/// <summary>Escape presses this button (ButtonExit).</summary>
	static Button Exit (Button b) { Host.Add<ButtonExit> (b.gameObject); return b; }

	/// <summary>Gives every AudioClip field (and array slot) of a component a blank clip named after it.</summary>
	static void Clips (Component c) {
		foreach (FieldInfo f in c.GetType ().GetFields ()) {
			if (f.FieldType == typeof (AudioClip)) f.SetValue (c, new AudioClip { name = f.Name });
			if (f.GetValue (c) is AudioClip[] a) for (int i = 0; i < a.Length; i++) a[i] = new AudioClip { name = f.Name + i };
		}
	}
}
