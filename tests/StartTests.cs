// Jobs 1 and 11: the start through "Intro" to "Menus", and an arcade level's start.
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class StartTests {
	[Fact]
	public void IntroLoadsMenusAfterTwoAndAHalfSecondsAndKeepsTheManagers () {
		// The launch runs 2.4 s of the intro, just short of the 2.5 s named in the test, so the
		// scene must still be "Intro".
		Play.Launch (intro: 2.4f);
		Assert.Equal ("Intro", SceneManager.GetActiveScene ().name);
		Assert.True (Facebook.Unity.FB.IsInitialized);
		// Waiting 0.2 s more brings the total to 2.6 s, which is past the 2.5 s mark, so "Menus"
		// must now be active.
		Host.Wait (0.2f);
		Assert.Equal ("Menus", SceneManager.GetActiveScene ().name);
		Assert.True (Play.Get<GV> () && GPGS_Manager.mp_Manager && AdmobIniBanner.AIB);
		Assert.True (Play.Shown ("Languages"));
		Assert.All (GV.misionDificultad, d => Assert.InRange (d, 4, 25));
	}

	[Fact]
	public void ArcadeLevelBuildsTheShipAndPlaysTheOpeningWaves () {
		Play.Launch ();
		Play.Do ("Menu SetLanguage ENGLISH", "wait 2", "Menu PlayButton", "Menu ArcadeMode");
		// Polls at most 200 frames so that a scene that never loads fails the next assert instead
		// of hanging the test.
		for (int i = 0; i < 200 && SceneManager.GetActiveScene ().name != "Game"; i++) Host.Frame ();
		Assert.Equal ("Game", SceneManager.GetActiveScene ().name);
		Assert.True (ShipMovement.shipM && SP.sp);
		Assert.Equal (0, GV.score);
		Assert.Equal (1, GV.w_LvlShip);
		Assert.Contains (Engine.Objects, g => g.name == "P1_Ship0(Clone)");
		Assert.Contains (Engine.Objects, g => g.name == "P1_Ship0Shield(Clone)");
		Assert.Equal (3, Engine.Objects.Count (g => g.name.StartsWith ("P1_ShipAdd")));
		// The opening: kinds 0, 1 (pool 0), 2 (pool 2), 3 (pool 3), 2, 10 s after the start and then every 9 s.
		int[] pools = { 0, 0, 2, 3, 2 };
		// At 9.5 s the first wave, due at 10 s, has not yet come, so no pool 0 enemy may be
		// active.
		Host.Wait (9.5f);
		Assert.DoesNotContain (SP.enemyType[0], e => e.gameObject.activeSelf);
		for (int k = 0; k < 5; k++) {
			// Checks at 11, 20, 29, 38 and 47 s, each 1 s after a wave due at 10, 19, 28, 37 and
			// 46 s.
			Host.Wait (k == 0 ? 1.5f : 9f);
			Assert.Contains (SP.enemyType[pools[k]], e => e.gameObject.activeSelf);
		}
		Assert.Equal (1, GV.difficulty);
		Host.Wait (60f);
		Assert.True (GV.difficulty > 1);
		Assert.Contains (Play.Lines, l => l.StartsWith ("[Score]"));
	}
}
