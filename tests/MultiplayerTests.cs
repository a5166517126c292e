// Job 23: two players over the Play Games room stand-in.
using System;
using System.Linq;
using System.Reflection;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MultiplayerTests {
	static GooglePlayGames.BasicApi.Multiplayer.RealTimeMultiplayerClient Room => PlayGamesPlatform.Instance.RealTime;
	static GPGS_Manager Mp => GPGS_Manager.mp_Manager;
	/// <summary>
	/// Reads the first three 32-bit integers (bytes 0, 4 and 8) of every packet this side has sent.
	/// It keeps only the rows whose first integer, the record kind, equals n.
	/// </summary>
	static int[][] Sent (int n) => Room.Sent.Select (b => new[] { BitConverter.ToInt32 (b, 0), BitConverter.ToInt32 (b, 4), BitConverter.ToInt32 (b, 8) }).Where (r => r[0] == n).ToArray ();
	static void ToRoom (string entry = "QuickPlay") {
		Play.Launch ();
		Play.Do ("Menu SetLanguage ENGLISH", "wait 1.5", "Menu PlayButton", "Menu MultiplayerMode", "Menu " + entry, "wait 0.1");
	}
	/// <summary>
	/// Enters the room, then plays the opponent's two opening records: kind 0 with 1, and kind 5
	/// with the given number. It waits two seconds for the game scene. The tests pass -1 as the
	/// number, which makes this side the first one.
	/// </summary>
	static void ToGame (int number) {
		ToRoom ();
		Room.OpponentSends (Host.Record (0, 1));
		Room.OpponentSends (Host.Record (5, number));
		Host.Wait (2);
	}

	[Fact]
	public void MatchRunsFromMenusWithPositionsWavesAndKills () {
		ToRoom ();
		Assert.Single (Play.Lines, "Play Games: waiting room");
		Assert.Equal (new[] { 0, 5 }, Room.Sent.Select (b => BitConverter.ToInt32 (b, 0)));
		Assert.Equal (Mp.numClient, Sent (5)[0][1]);
		Room.OpponentSends (Host.Record (2, 1));
		Assert.Equal (1, Mp.add);
		Room.OpponentSends (Host.Record (0, 1));
		Room.OpponentSends (Host.Record (5, -1));
		Assert.Equal (1, Mp.connecting);
		Host.Wait (2);
		Assert.Equal ("Game", SceneManager.GetActiveScene ().name);
		Assert.Equal (2, GV.gameMode);
		Assert.Contains (Engine.Objects, g => g.name == "P2_Ship1(Clone)");

		Room.OpponentSends (Host.Record (11, 0, 0, 50, 30));
		Play.Do ("touch 240 200", "wait 0.5", "release");
		Assert.True (Vector3.Distance (new Vector3 (50, 10, 0), Play.Obj ("PlayerP2(Clone)").transform.position) < 0.1f);
		Assert.Contains (Room.Sent, b => BitConverter.ToInt32 (b, 0) == 11 && BitConverter.ToSingle (b, 16) == GV.playerPos.y);

		Host.Wait (8.2f);
		int[] wave = Assert.Single (Sent (6));
		Assert.Equal (0, wave[1]);
		Transform e = SP.enemyType[0][0];
		Assert.True (e.gameObject.activeSelf);
		int score = GV.score;
		Room.OpponentSends (Host.Record (9, e.GetComponent<EnemyAI_0> ().shipID, 1));
		Assert.False (e.gameObject.activeSelf);
		Assert.Equal (score + 5 + GV.difficulty, GV.score);
		Host.Wait (3);
		Assert.Contains (Sent (9), k => k[2] == 1 && k[1] > 0 && k[1] < wave[2]);
	}

	[Fact]
	public void EveryReceivedRecordActsOnTheOpponentAndShortPacketsAreIgnored () {
		ToGame (-1);
		P2Movement p2 = Play.Get<P2Movement> ();
		Room.OpponentSends (Host.Record (11, 0, 0, -40, 20));
		Room.OpponentSends (Host.Record (1, 2));
		Room.OpponentSends (Host.Record (1, 0).Take (19).ToArray ());
		Room.OpponentSends (new byte[0]);
		Assert.True (p2.fireShip[2].activeSelf && !p2.fireShip[0].activeSelf);
		Room.OpponentSends (Host.Record (2, 1));
		Assert.True (Play.Shown ("P2_ShipAdd1(Clone)") && !Play.Shown ("P2_ShipAdd0(Clone)"));
		Room.OpponentSends (Host.Record (2, 2));
		LineRenderer ray = Play.Get<Weapon5P2> ().GetComponent<LineRenderer> ();
		SP.mine[0].position = ray.transform.position + new Vector3 (20, 20, 0);
		SP.mine[0].gameObject.SetActive (true);
		for (int i = 0; i < 30 && !Play.Shown ("Hit11(Clone)"); i++) Host.Frame ();
		Room.OpponentSends (Host.Record (2, 1));
		Host.Frame ();
		Assert.Equal (ray.transform.position, ray.positions[1]);
		Room.OpponentSends (Host.Record (4, 3));
		Assert.Equal (3, Mp.wLvl);
		Room.OpponentSends (Host.Record (7, 0));
		Room.OpponentSends (Host.Record (8, 0));
		Assert.True (SP.P2shot6.gameObject.activeSelf && SP.P2shot6.position == new Vector3 (-40, 20, 0));
		Assert.True (SP.P2shot5.gameObject.activeSelf && SP.P2shot5.position == new Vector3 (-40, 20, 0));
		Room.OpponentSends (Host.Record (13, 4));
		Assert.Equal (4, GV.difficulty);
		Host.Frame ();
		Assert.True (Play.Shown ("Caution"));

		Room.OpponentSends (Host.Record (3, 1));
		Assert.False (Play.Shown ("P2_Ship1(Clone)") || Play.Shown ("P2_ShipAdd1(Clone)"));
		Assert.True (Play.Shown ("PlayerExplosionP2(Clone)"));
		Room.OpponentSends (Host.Record (3, 0));
		Host.Wait (4.2f);
		Assert.True (Play.Shown ("P2_Ship1(Clone)") && p2.fireShip[0].activeSelf);
		Assert.Equal (1, Mp.wLvl);

		// Each drop is moved onto the player for one frame so it is collected. Drops 0, 1 and 2
		// each send one record of kinds 1, 2 and 4.
		foreach (int d in new[] { 0, 1, 2 }) {
			SP.drop[d].position = GV.playerPos;
			SP.drop[d].gameObject.SetActive (true);
			Host.Frame ();
		}
		Assert.Equal (new[] { GV.w_Ship, GV.w_Add, 2 }, new[] { 1, 2, 4 }.Select (n => Sent (n).Single ()[1]));
		Play.Do ("AoeButton AOE");
		Assert.Single (Sent (8));
		Host.Wait (42);
		Assert.Equal (5, Sent (13).First ()[1]);
	}

	[Fact]
	public void RemoteKillsScoreAndDropAsTheLocalKillsDo () {
		ToGame (-1);
		FieldInfo kills = typeof (DropSpawn).GetField ("enemyCount", BindingFlags.NonPublic | BindingFlags.Instance);
		int Kills () => (int)kills.GetValue (DropSpawn.Drop);
		foreach (int kind in new[] { 12, 10, 1 }) SP.enemyType[kind][0].gameObject.SetActive (true);
		int score = GV.score, counted = Kills ();
		Room.OpponentSends (Host.Record (9, Play.Get<EnemyAI_14Add> ().shipID, 1));
		Assert.Equal ((score + 35 + GV.difficulty, counted + 1), (GV.score, Kills ()));
		Room.OpponentSends (Host.Record (9, Play.Get<EnemyAI_12Add> ().shipID, 1));
		Assert.Equal ((score + 75 + 2 * GV.difficulty, counted + 1), (GV.score, Kills ()));
		Room.OpponentSends (Host.Record (9, SP.enemyType[1][0].GetComponent<EnemyFinalAI_0> ().shipID, 0));
		Assert.Equal (counted + 2, Kills ());
	}

	[Fact]
	public void TiedElectionDrawsAgainAndSideTwoMirrorsTheWaves () {
		ToRoom ();
		int first = Mp.numClient;
		Room.OpponentSends (Host.Record (5, first));
		Assert.NotEqual (first, Mp.numClient);
		Assert.Equal (Mp.numClient, Sent (5).Last ()[1]);
		Host.Wait (2);
		Assert.Equal ("Menus", SceneManager.GetActiveScene ().name);
		Room.OpponentSends (Host.Record (5, 1001));
		Assert.Equal (2, Mp.connecting);
		Host.Wait (2);
		Assert.Equal ("Game", SceneManager.GetActiveScene ().name);

		Host.Wait (11);
		Assert.Empty (Sent (6));
		Assert.DoesNotContain (SP.enemyType[0], t => t.gameObject.activeSelf);
		Room.OpponentSends (Host.Record (6, 0, 3));
		Room.OpponentSends (Host.Record (6, 2, 0, 30));
		Assert.True (SP.enemyType[0][0].gameObject.activeSelf);
		Assert.Equal (new Vector3 (-30, 120, 0), SP.enemyType[2][0].position);
		Transform e = SP.enemyType[2][1];
		Assert.Equal (new Vector3 (30, 120, 0), e.position);
		Room.OpponentSends (Host.Record (12, e.GetComponent<EnemyAI_2> ().shipID, 0, 20, 50));
		Host.Wait (3);
		Assert.True (Vector3.Distance (new Vector3 (20, 50, 0), e.position) < 1);
	}

	[Fact]
	public void NoOpponentOrRefusedSignInOpensTheErrorWindowAndAnInvitationIsAccepted () {
		foreach (string entry in new[] { "QuickPlay", "InviteFirend", "Invitations" }) {
			Play.Launch ();
			Room.OpponentAvailable = false;
			Play.Do ("Menu SetLanguage ENGLISH", "wait 1.5", "Menu PlayButton", "Menu MultiplayerMode", "Menu " + entry, "wait 0.1");
			Assert.True (Play.Shown ("ErrorMp"));
			Assert.Empty (Room.Sent);
		}
		Play.Launch ();
		Play.Do ("Menu SetLanguage ENGLISH", "wait 1.5");
		Room.OpponentInvites ();
		Host.Wait (0.1f);
		Assert.True (Room.InRoom);
		Assert.Equal (new[] { 0, 5 }, Room.Sent.Select (b => BitConverter.ToInt32 (b, 0)));
		Room.OpponentSends (Host.Record (5, -1));
		Host.Wait (2f);
		Assert.Equal ("Game", SceneManager.GetActiveScene ().name);
		Assert.Equal (2, GV.gameMode);

		Play.Launch (intro: 0.02f);
		Social.RefuseSignIn = true;
		Host.Wait (3);
		Play.Do ("Menu SetLanguage ENGLISH", "wait 1.5", "Menu PlayButton", "Menu MultiplayerMode", "Menu QuickPlay", "wait 0.1");
		Assert.True (Play.Shown ("ErrorMp"));
		Assert.False (Social.localUser.authenticated);
	}

	[Fact]
	public void InvitationsOnGameOverStartsAMatch () {
		Play.Launch ();
		Play.Do ("Menu SetLanguage ENGLISH", "wait 1.5", "Menu PlayButton", "Menu ArcadeMode", "wait 3");
		ShipMovement.shipM.DeductHealth (1e6f);
		Play.Do ("wait 0.5", "UI_Level NoContinue", "wait 1", "UI_Level Invitations", "wait 0.1");
		Assert.Equal (new[] { 0, 5 }, Room.Sent.Select (b => BitConverter.ToInt32 (b, 0)));
		Room.OpponentSends (Host.Record (0, 1));
		Room.OpponentSends (Host.Record (5, -1));
		Host.Wait (2);
		Assert.Equal ((2, 1f), (GV.gameMode, Time.timeScale));
		Assert.Contains (Engine.Objects, g => g.name == "P2_Ship1(Clone)");
	}

	[Fact]
	public void FocusLossExitPlayNoContinueAndTheOpponentLeavingLeaveTheRoomAndGoOnAlone () {
		foreach (string way in new[] { "focus", "exit", "no", "leaves" }) {
			ToGame (-1);
			if (way == "focus") Engine.Focus (false);
			else if (way == "leaves") Room.OpponentLeaves ();
			else if (way == "exit") Play.Do ("UI_Level ButtonPause", "UI_Level ExitPlay");
			else {
				ShipMovement.shipM.DeductHealth (1000);
				Assert.Equal (new[] { 3, 1 }, Sent (3).Last ().Take (2));
				Host.Wait (4);
				Play.Do ("UI_Level NoContinue");
			}
			Host.Wait (1);
			Assert.False (Room.InRoom);
			Assert.Equal (0, GV.gameMode);
			Assert.Equal (0, Mp.connecting);
			Assert.False (Play.Shown ("PlayerP2(Clone)"));
		}
	}
}
