// Jobs 8 and 18-22: leaderboards, pause, continue, game over, mercenary missions, the share.
using System.Linq;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class FlowTests {
	/// <summary>
	/// Starts a fresh launch, sets the language, then opens play and arcade mode. It steps frames
	/// until the active scene is "Game", stopping after 200 frames. It then waits one more second
	/// so the level's start-up has run before the test touches it.
	/// </summary>
	static void Arcade (string language = "ENGLISH") {
		Play.Launch ();
		Play.Do ("Menu SetLanguage " + language, "wait 2", "Menu PlayButton", "Menu ArcadeMode");
		for (int i = 0; i < 200 && SceneManager.GetActiveScene ().name != "Game"; i++) Host.Frame ();
		Host.Wait (1f);
	}
	/// <summary>
	/// Opens the mercenary mission list and moves with "Missions Next" from the first slot to index
	/// 1. That is why index 1 of both mission arrays is overwritten. The writes happen after the
	/// list is opened and before GoMercenaryMode, so the mission started is the one with the given
	/// type and difficulty.
	/// </summary>
	static void Mission (int type, int difficulty) {
		Play.Launch ();
		Play.Do ("Menu SetLanguage ENGLISH", "wait 2", "Menu PlayButton", "Menu MercenaryMode", "Missions Next");
		GV.misionTextHoy[1] = type;
		GV.misionDificultad[1] = difficulty;
		Play.Do ("Menu GoMercenaryMode");
		for (int i = 0; i < 200 && SceneManager.GetActiveScene ().name != "Game"; i++) Host.Frame ();
		Host.Wait (1f);
	}
	/// <summary>
	/// Deducts an amount far above any armor or shield these tests reach, then waits 0.6 s so the
	/// death handling has shown its window.
	/// </summary>
	static void Die () {
		ShipMovement.shipM.DeductHealth (1e6f);
		Host.Wait (0.6f);
	}
	/// <summary>
	/// Keeps the ship alive by restoring armor and shield every half second until Time.time reaches
	/// the target. It stops early as soon as the HUD is hidden, for instance when a result window
	/// replaces it.
	/// </summary>
	static void PlayUntil (float time) {
		while (Time.time < time && Play.Shown ("HUD")) {
			ShipMovement.shipM.RestoreArmor ();
			ShipMovement.shipM.RestoreShield ();
			Host.Wait (0.5f);
		}
	}
	/// <summary>
	/// Counts how many times the audio log recorded a clip of this name.
	/// </summary>
	static int Played (string clip) { return AudioFx.audioFX.audioVol.Played.Count (c => c.name == clip); }

	[Fact] // Job 8
	public void LeaderboardsAndAchievementsShowAfterHalfASecondOnlyWhenSignedIn () {
		Play.Launch ();
		Play.Do ("Menu SetLanguage ENGLISH", "wait 2", "Menu LeaderboardButton", "Menu ArchivementsButton", "wait 0.4");
		Assert.DoesNotContain (Play.Lines, l => l.StartsWith ("Leaderboards") || l.StartsWith ("Achievements"));
		Host.Wait (0.2f);
		Assert.Contains ("Leaderboards:", Play.Lines);
		Assert.Contains ("Achievements:", Play.Lines);
		// Refusing sign-in is set before signing out, so any new sign-in attempt the buttons make
		// also fails.
		Social.RefuseSignIn = true;
		GooglePlayGames.PlayGamesPlatform.Instance.SignOut ();
		int shown = Play.Lines.Count;
		Play.Do ("Menu LeaderboardButton", "Menu ArchivementsButton", "wait 1");
		// An unchanged line count means the buttons printed nothing at all while signed out, not
		// even an error line.
		Assert.Equal (shown, Play.Lines.Count);
	}

	[Fact] // Job 18
	public void PauseSlowsTimeOpensThePauseWindowAndBackResumes () {
		Arcade ();
		Play.Do ("PauseButton Pause", "wait 0.2");
		Assert.Equal (0.01f, Time.timeScale);
		Assert.True (Play.Shown ("BackPause") && !Play.Shown ("HUD"));
		Play.Do ("wait 0.5", "UI_Level BackPause", "wait 0.1");
		Assert.Equal (1f, Time.timeScale);
		Assert.True (Play.Shown ("HUD") && !Play.Shown ("BackPause"));
		Play.Do ("UI_Level ButtonPause", "wait 0.1");
		Assert.Equal (0.01f, Time.timeScale);
		Assert.True (Play.Shown ("BackPause"));
	}

	[Fact] // Job 19
	public void ContinueYesPaysTheDifficultyPriceAndRevivesTheShipWithTheBlast () {
		Arcade ();
		GV.score = 500;
		GV.difficulty = 3;
		Die ();
		Assert.True (Play.Shown ("Continue") && !ShipMovement.shipM.gameObject.activeInHierarchy);
		Assert.Equal ("300", Play.Text ("ContinueAmount"));
		Play.Do ("wait 0.5", "UI_Level YesContinue", "wait 0.1");
		Assert.Equal (200, GV.score);
		Assert.Equal (1f, Time.timeScale);
		Assert.True (ShipMovement.shipM.gameObject.activeInHierarchy && SP.shot6.gameObject.activeSelf);
		Assert.Equal ("100", Play.Text ("Armor"));
		Assert.True (Play.Shown ("HUD") && !Play.Shown ("Continue"));
	}

	[Fact] // Job 19: too little score, then the count presses No
	public void ContinueWithTooLittleScoreOnlyErrsAndTheCountEndsInGameOver () {
		Arcade ();
		GV.score = 99;
		Die ();
		Assert.Equal ("100", Play.Text ("ContinueAmount"));
		Play.Do ("wait 0.5", "UI_Level YesContinue");
		Assert.Equal (1, Played ("error"));
		Assert.Equal (99, GV.score);
		Assert.True (Play.Shown ("Continue") && !ShipMovement.shipM.gameObject.activeInHierarchy);
		Host.Wait (9f);
		Assert.Equal ("1", Play.Text ("ContinueCount"));
		Assert.False (Play.Shown ("GameOver"));
		Host.Wait (2f);
		Assert.True (Play.Shown ("GameOver") && !Play.Shown ("Continue"));
		Assert.Contains ("[ContinueCount] 0", Play.Lines);
	}

	[Fact] // Job 20
	public void GameOverCountsUpSavesTheBestAndTotalReportsThemAndReturnsToMenus () {
		Arcade ();
		GV.score = 2537;
		Die ();
		Play.Do ("wait 0.5", "UI_Level NoContinue", "wait 1");
		Assert.True (Play.Shown ("GameOver"));
		Assert.False (Host.Press ("GameOver", "ShowLeaderboards"));
		Host.Wait (5f);
		Assert.Contains ("[Points] 25", Play.Lines);
		Assert.Equal ("2537", Play.Text ("Points"));
		Assert.Equal (2537, PlayerPrefs.GetInt ("ScoreLevel"));
		Play.Do ("GameOver ShowLeaderboards");
		Assert.Contains ("Leaderboards: YOUR_LEADERBOARD_ID_GLOBAL=2537 YOUR_LEADERBOARD_ID_COINS=2537", Play.Lines);
		Play.Do ("UI_Level ExitGameOver", "wait 2");
		Assert.Equal ("Menus", SceneManager.GetActiveScene ().name);
		Play.Do ("Menu PlayButton", "Menu ArcadeMode", "wait 3");
		GV.score = 1000;
		Die ();
		Play.Do ("wait 0.5", "UI_Level NoContinue", "wait 6");
		Assert.Equal (2537, PlayerPrefs.GetInt ("ScoreLevel"));
		Assert.Equal (3537, PlayerPrefs.GetInt ("ScoreCumulative"));
		Assert.Equal (3537, Social.Scores["YOUR_LEADERBOARD_ID_GLOBAL"]);
		Assert.Equal (1000, Social.Scores["YOUR_LEADERBOARD_ID_COINS"]);
		GooglePlayGames.PlayGamesPlatform.Instance.SignOut ();
		int shown = Play.Lines.Count;
		Play.Do ("GameOver ShowLeaderboards");
		// Only lines printed after the sign-out are checked, so the first round's leaderboard line
		// does not count.
		Assert.DoesNotContain (Play.Lines.Skip (shown), l => l.StartsWith ("Leaderboards"));
	}

	[Fact] // Job 21, and job 22's share from mission completed
	public void TimerMissionCompletesTwentySecondsAfterTheDeadlineWithRewardStarsAndCredits () {
		Mission (0, 13);
		Assert.Equal (9, GV.difficulty);
		Slider bar = Play.Obj ("MissionBar").GetComponent<Slider> ();
		Assert.Equal (GV.missionTime, bar.maxValue);
		Assert.InRange (GV.missionTime - bar.minValue, 110f, 150f);
		PlayUntil (GV.missionTime + 23.5f);
		Assert.InRange (bar.value, GV.missionTime - 1f, GV.missionTime);
		Assert.True (Play.Shown ("HUD") && !Play.Shown ("MissionCompleted"));
		Host.Wait (6f);
		Assert.True (Play.Shown ("MissionCompleted"));
		Assert.Equal ("+ 1300", Play.Text ("MissionCredits"));
		Assert.True (GV.score > 0);
		Assert.Equal ((1300 + GV.score).ToString (), Play.Text ("Credits"));
		Assert.Equal (new[] { true, true, true, false, false }, Enumerable.Range (0, 5).Select (i => Play.Shown ("Star" + i)));
		int score = GV.score;
		Assert.Equal (score, PlayerPrefs.GetInt ("CreditsCumulative"));
		Assert.Equal (score, Social.Scores["YOUR_LEADERBOARD_ID_1"]);
		Play.Do ("MissionCompleted ShareF");
		Assert.Contains ("Mission Complete ¡¡ I've got " + (score + 1000) + " points", FB.SharedLinks.Single ().ContentDescription);
		Host.Wait (6f);
		Assert.Equal ((1300 + score + 1000).ToString (), Play.Text ("Credits"));
		Assert.Equal (score + 1000, PlayerPrefs.GetInt ("CreditsCumulative"));
		Assert.Equal (1, GooglePlayGames.PlayGamesPlatform.AchievementSteps["YOUR_ACHIEVEMENT_ID_4"]);
	}

	[Fact] // Job 21: the boss ending, and death
	public void BossMissionEndsOnlyWhenTheBossIsKilledAndDeathFailsIt () {
		Mission (4, 8);
		PlayUntil (GV.missionTime + 25f);
		EnemyFinalAI_0 boss = SP.enemyType[1][0].GetComponent<EnemyFinalAI_0> ();
		Assert.True (boss.gameObject.activeSelf && Play.Shown ("HUD"));
		boss.DeductHealth (1000f);
		boss.DeductHealth (1000f);
		Host.Wait (4.6f);
		Assert.True (Play.Shown ("MissionCompleted"));
		Mission (3, 8);
		Die ();
		Host.Wait (4.6f);
		Assert.True (Play.Shown ("MissionFailed") && !Play.Shown ("Continue"));
	}

	[Fact] // Job 22
	public void GameOverShareInSpanishLogsInAndAddsAThousandWithoutAPostId () {
		Arcade ("SPANISH");
		GV.score = 500;
		Die ();
		Play.Do ("wait 0.5", "UI_Level NoContinue", "wait 1.5");
		FB.RefuseLogIn = true;
		Play.Do ("GameOver ShareF");
		Assert.Contains ("User cancelled login", Play.Lines);
		Assert.Empty (FB.SharedLinks);
		FB.RefuseLogIn = false;
		FB.SharePostId = null;
		int shared = Play.Lines.Count;
		Play.Do ("GameOver ShareF");
		Assert.Contains ("local_user", Play.Lines);
		Assert.Contains ("He conseguido 1500 puntos", FB.SharedLinks.Single ().ContentDescription);
		Host.Wait (6f);
		Assert.Equal ("1500", Play.Text ("Points"));
		// Each "[Points] " line printed after the share is parsed from character 9 on. The next
		// assertion checks that the count-up only ever rises.
		int[] counted = Play.Lines.Skip (shared).Where (l => l.StartsWith ("[Points] ")).Select (l => int.Parse (l.Substring (9))).ToArray ();
		Assert.Equal (counted.OrderBy (n => n), counted);
		Assert.Equal (1500, PlayerPrefs.GetInt ("ScoreLevel"));
		Assert.Contains ("ShareLink success!", Play.Lines);
	}
}
