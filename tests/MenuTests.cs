// Jobs 2-5, 7, 9 and 10: the menus' language, navigation, options, armory, missions, store links and exit.
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests {
	static void Home (string language = "ENGLISH") {
		Play.Launch ();
		Play.Do ("Menu SetLanguage " + language, "wait 2");
	}
	/// <summary>
	/// Saving first writes the settings to the file. Launching again with the same path then reads
	/// them back, while Play.Launch resets every static value.
	/// </summary>
	static void Relaunch () {
		PlayerPrefs.Save ();
		Play.Launch (Play.Prefs);
	}
	static Image Img (string name) { return Play.Obj (name).GetComponent<Image> (); }
	/// <summary>
	/// Returns the indexes of the menu's active windows in ascending order. Index 9 appears
	/// alongside the windows that show a backdrop, and home is {1, 9}.
	/// </summary>
	static int[] Windows () {
		CanvasGroup[] w = Play.Get<UI_Menu> ().window;
		return Enumerable.Range (0, w.Length).Where (i => w[i].gameObject.activeSelf).ToArray ();
	}
	static int Stars () { return Enumerable.Range (0, 5).Count (i => Play.Shown ("Star" + i)); }

	[Fact]
	public void LanguageIsSavedReloadsTheMenusInItsWordsAndShowsTheFlag () {
		Home ("SPANISH");
		Assert.Equal (2, Play.Lines.Count (l => l == "== scene Menus"));
		Assert.Equal (new[] { 1, 9 }, Windows ());
		Assert.Contains ("[Play] Jugar", Play.Lines);
		Assert.Contains ("[Exit] Salir", Play.Lines);
		Assert.Equal ("FlagSpanish", Img ("LanguagesButton").sprite.name);
		Relaunch ();
		Assert.Equal ("SPANISH", GV.nLanguage);
		Assert.Equal (new[] { 1, 9 }, Windows ());
		Assert.Contains ("[Shop] Tienda", Play.Lines);
		Play.Do ("Menu LanguagesButton", "Menu SetLanguage ENGLISH", "wait 2");
		Assert.Contains ("[Play] Play", Play.Lines);
		Assert.Equal ("FlagEnglish", Img ("LanguagesButton").sprite.name);
	}

	[Fact]
	public void ASavedLanguageTheFileLacksFallsBackToEnglishAndAsksAgain () {
		Play.Launch ();
		PlayerPrefs.SetString ("Language", "FRENCH");
		Relaunch ();
		Assert.Equal (new[] { 0, 9 }, Windows ());
		Assert.Contains ("[Language] Language", Play.Lines);
	}

	[Fact]
	public void EveryMenuButtonOpensItsWindowWithTheBackdropAndBackReturnsHome () {
		Home ();
		var cases = new[] {
			("PlayButton", new[] { 2, 9 }, "BackPlayButton"), ("ShopButton", new[] { 3 }, "BackShoop"),
			("ArmoryButton", new[] { 4 }, "BackArmory"), ("HelpButton", new[] { 5 }, "BackHelp"),
			("OptionsButton", new[] { 6, 9 }, "BackOptions"), ("CreditsButton", new[] { 7 }, "BackCredits"),
			("ExitButton", new[] { 8, 9 }, "Fade 1"), ("PlayButton", new[] { 2, 9 }, "MercenaryMode"),
			(null, new[] { 10 }, "BackMercenary"), ("PlayButton", new[] { 2, 9 }, "MultiplayerMode"),
			(null, new[] { 9, 12 }, "BackMultiplayerMode"), ("LanguagesButton", new[] { 0, 9 }, null),
		};
		foreach (var (open, windows, next) in cases) {
			if (open != null) Play.Do ("Menu " + open);
			Assert.Equal (windows, Windows ());
			if (next != null) Play.Do ("Menu " + next);
			if (next != null && next.StartsWith ("Back")) Assert.Equal (new[] { 1, 9 }, Windows ());
		}
	}

	[Fact]
	public void EscapePressesTheShownBackButtonAtMostOnceASecond () {
		Home ();
		Play.Do ("Menu HelpButton", "key Escape");
		Assert.Equal (new[] { 1, 9 }, Windows ());
		Play.Do ("wait 0.5", "key Escape");
		Assert.Equal (new[] { 1, 9 }, Windows ());
		Play.Do ("wait 0.5", "key Escape");
		Assert.Equal (new[] { 8, 9 }, Windows ());
		Play.Do ("wait 1", "key Escape");
		Assert.Equal (new[] { 1, 9 }, Windows ());
	}

	[Fact]
	public void OptionsSlidersSetTheVolumesAtOnceAndBackSavesThemForTheNextLaunch () {
		Home ();
		Play.Do ("Menu OptionsButton");
		Assert.Equal (0.5f, Play.Obj ("MusicVol").GetComponent<Slider> ().value);
		Play.Do ("set MusicVol 0.2", "set FxVol 0.7");
		Assert.Equal (0.2f, Play.Obj ("Menu").GetComponent<AudioSource> ().volume);
		Assert.Equal (0.7f, GV.fx);
		Play.Do ("Menu BackOptions");
		Relaunch ();
		Assert.Equal (0.2f, GV.music);
		Assert.Equal (0.7f, GV.fx);
		Assert.Equal (0.2f, Play.Obj ("Menu").GetComponent<AudioSource> ().volume);
		Play.Do ("Menu OptionsButton");
		Assert.Equal (0.7f, Play.Obj ("FxVol").GetComponent<Slider> ().value);
		Play.Do ("set MusicVol 0", "Menu BackOptions", "Menu PlayButton", "Menu ArcadeMode", "wait 3");
		Assert.False (Play.Obj ("UI_Level").GetComponent<AudioSource> ().isPlaying);
	}

	[Fact]
	public void ArmoryOpensTheShopForAShipNotOwnedAndCyclesTheSavedBackground () {
		Home ();
		Play.Do ("Menu ArmoryButton", "Armory SelectShip_1");
		Assert.Equal (new[] { 3 }, Windows ());
		Assert.Equal ("Ship0", GV.shipName);
		Play.Do ("Menu BackShoop", "Menu ArmoryButton", "wait 0.3");
		Assert.True (Play.Shown ("BuyShip1") && Play.Shown ("OpenDamage") && Play.Shown ("OpenAOE"));
		Assert.Equal (Color.black, Img ("Ship1Icon").color);
		Play.Do ("Menu LvlBackButton");
		Assert.Equal (5, GV.lvlBack);
		Assert.True (Play.Shown ("LvlBack5") && !Play.Shown ("LvlBack0"));
		Play.Do ("Menu LvlNextButton", "Menu LvlNextButton");
		Assert.Equal (1, GV.lvlBack);
		Play.Do ("Menu BackArmory");
		Relaunch ();
		Assert.Equal (1, GV.lvlBack);
		Assert.True (Play.Shown ("LvlBack1") && !Play.Shown ("LvlBack0"));
	}

	[Fact]
	public void ArmorySelectsAnOwnedShipAndHidesWhatIsBought () {
		Home ();
		PlayerPrefs.SetInt ("BuyShip2", 1);
		PlayerPrefs.SetInt ("BuyDamage", 1);
		Relaunch ();
		Play.Do ("Menu ArmoryButton", "Armory SelectShip_2", "wait 0.3");
		Assert.Equal ("Ship2", GV.shipName);
		Assert.Equal (new[] { 4 }, Windows ());
		Assert.Equal ((Color)new Color32 (0, 255, 0, 255), Img ("SelectShip_2").color);
		Assert.False (Play.Shown ("BuyShip2") || Play.Shown ("OpenDamage"));
		Assert.True (Play.Shown ("BuyShip3") && Play.Shown ("OpenShield"));
		Assert.Equal (Color.white, Img ("DamageIcon").color);
		Relaunch ();
		Assert.Equal ("Ship2", GV.shipName);
	}

	[Fact]
	public void MissionListWrapsShowsRewardAndStarsAndStartsTheMission () {
		Home ();
		GV.misionTextHoy = new[] { 0, 1, 2, 3, 4 };
		GV.misionBackHoy = new[] { 0, 1, 2, 3, 5 };
		GV.misionDificultad = new[] { 4, 8, 12, 16, 20 };
		Play.Do ("Menu PlayButton", "Menu MercenaryMode");
		Assert.Equal ("Protects the civilian transport to the destination.", Play.Text ("MissionText"));
		Assert.Equal ("400", Play.Text ("Reward"));
		Assert.Equal (1, Stars ());
		Play.Do ("Missions Back");
		Assert.Equal ("Find and destroy the boss (Death Star).", Play.Text ("MissionText"));
		Assert.Equal ("2000", Play.Text ("Reward"));
		Assert.Equal (5, Stars ());
		Assert.Equal ("Zone5", Img ("GoMercenaryMode").sprite.name);
		Play.Do ("Missions Next", "Missions Next", "Missions Next");
		Assert.Equal ("1200", Play.Text ("Reward"));
		Assert.Equal (3, Stars ());
		Play.Do ("Menu GoMercenaryMode", "wait 1.5");
		Assert.Equal ("Game", SceneManager.GetActiveScene ().name);
		Assert.Equal (1, GV.gameMode);
		Assert.Equal (2, GV.misionBack);
	}

	[Fact]
	public void MissionTextIsSpanishAndACompletedMissionIsRerolled () {
		Home ("SPANISH");
		GV.misionTextHoy = new[] { 5, 0, 0, 0, 0 };
		GV.misionDificultad = new[] { 30, 30, 30, 30, 30 };
		Play.Do ("Menu PlayButton", "Menu MercenaryMode");
		Assert.Equal ("Encuentra y destruye la nave de carga alienígena.", Play.Text ("MissionText"));
		Play.Do ("Missions Next", "Missions Next", "Menu GoMercenaryMode", "wait 1.5");
		Play.Get<UI_Level> ().MissionComplet ();
		Host.Wait (6f);
		Play.Do ("UI_Level ExitGameOver", "wait 2", "Menu PlayButton", "Menu MercenaryMode");
		Assert.InRange (GV.misionDificultad[2], 4, 25);
		Assert.Equal (new[] { 30, 30, 30, 30 }, GV.misionDificultad.Where ((d, i) => i != 2));
	}

	[Fact]
	public void StoreLinksOpenAfterHalfASecondAndHomeFollowsTheStore () {
		Home ();
		Assert.Equal ("GooglePlayIcon", Img ("Market").sprite.name);
		Assert.True (Play.Shown ("ButtonGPGS") && !Play.Shown ("ButtonGC"));
		Play.Do ("Market Selected", "wait 0.4");
		Assert.DoesNotContain (Play.Lines, l => l.StartsWith ("OpenURL"));
		Play.Do ("wait 0.2", "Menu CreditsButton", "WWW OpenWWW", "wait 0.6");
		Assert.Equal (new[] { "OpenURL market://details?id=com.example.spaceshooter", "OpenURL https://example.com" },
			Play.Lines.Where (l => l.StartsWith ("OpenURL")));
		Play.Get<GV> ().nStore = GV.store.Amazon;
		Play.Do ("Menu BackCredits", "Menu LanguagesButton", "Menu SetLanguage ENGLISH", "wait 2");
		Assert.True (Play.Shown ("ButtonGC") && !Play.Shown ("ButtonGPGS"));
	}

	[Fact]
	public void ExitFadesTheMusicLoadsExitAndQuitsThreeSecondsLater () {
		Home ();
		Play.Do ("Menu ExitButton");
		Assert.Equal (new[] { 8, 9 }, Windows ());
		Play.Do ("Menu Exit");
		Assert.Contains ("Ad: exit", Play.Lines);
		AudioSource music = Play.Obj ("Menu").GetComponent<AudioSource> ();
		Play.Do ("wait 0.25");
		Assert.InRange (music.volume, 0.1f, 0.4f);
		Play.Do ("wait 0.5");
		Assert.Equal ("Exit", SceneManager.GetActiveScene ().name);
		Play.Do ("wait 2.5");
		Assert.False (Engine.QuitRequested);
		Play.Do ("wait 0.6");
		Assert.True (Engine.QuitRequested);
	}
}
