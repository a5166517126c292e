// "Intro" (the managers kept across loads), "Menus" (UI_Menu's windows 0..14 with their buttons,
// texts and scripts) and "Exit". Buttons are named after their method (plus argument); the user
// presses them by the name of the object the method belongs to: Menu, Armory, Missions, Purchaser,
// Market, WWW (see README).
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes {
	/// <summary>
	/// Sets up the objects the later scenes rely on, and marks the store in use as Google Play
	/// through the setter passed with GV.
	/// </summary>
	static void Intro () {
		Host.Add<GV> (Host.Obj ("GeneralVars", null, "GeneralVars"), g => g.nStore = GV.store.GooglePlay);
		Host.Add<GPGS_Manager> (Host.Obj ("GPGS_Manager"));
		Host.Add<AdmobIniBanner> (Host.Obj ("AdmobIniBanner"));
		Host.Add<UI_Intro> (Host.Obj ("Intro"));
		// Intro, Menus and Game each create their own object tagged "Transition".
		Host.Obj ("Transition", null, "Transition");
	}

	/// <summary>
	/// The Exit scene holds only the UI_Exit object.
	/// </summary>
	static void Exit () {
		Host.Add<UI_Exit> (Host.Obj ("Exit"));
	}

	static void Menus () {
		Host.Add<Language> (Host.Obj ("Language", null, "Language"));
		Host.Obj ("Transition", null, "Transition");
		GameObject root = Host.Obj ("Menu", null, "Menu");
		AudioSource music = Host.Add<AudioSource> (root);
		UI_Menu menu = Host.Add<UI_Menu> (root);
		// Each name's position is its window number, which the numbered comments below use;
		// Backdrop (9) and Window11 (11) get no buttons or texts.
		string[] names = { "Languages", "Home", "Modes", "Shop", "Armory", "Help", "Options", "Credits", "ExitMenu", "Backdrop", "Missions", "Window11", "Multiplayer", "Connecting", "ErrorMp" };
		menu.window = new CanvasGroup[names.Length];
		Transform[] w = new Transform[names.Length];
		for (int i = 0; i < names.Length; i++) {
			menu.window[i] = Host.Add<CanvasGroup> (Host.Obj (names[i], root.transform));
			w[i] = menu.window[i].transform;
		}
		// Six level backdrops, LvlBack0 to LvlBack5, parented to the menu root rather than to a
		// window.
		for (int i = 0; i < 6; i++) menu.lvlBackObj[i] = Host.Obj ("LvlBack" + i, root.transform);

		// 0 language
		Word ("Language", w[0]);
		// Each language gets its own button, named after the method and language, such as
		// "SetLanguageSPANISH". It has no label word, so the language is passed as the argument.
		foreach (string l in new[] { "ENGLISH", "SPANISH", "GERMAN", "KOREAN", "JAPANESE", "RUSSIAN" }) B (w[0], menu, "SetLanguage", null, l);

		// 1 home
		UI_Home home = Host.Add<UI_Home> (w[1].gameObject);
		// Passed false, as the Game scene does for the windows it does not show at first. The two
		// buttons below are its children, so they appear and hide with it.
		home.buttonGPGS = Host.Obj ("ButtonGPGS", w[1], "Untagged", false);
		home.buttonGC = Host.Obj ("ButtonGC", w[1]);
		B (home.buttonGPGS.transform, menu, "LeaderboardButton");
		B (home.buttonGPGS.transform, menu, "ArchivementsButton");
		B (w[1], menu, "PlayButton", "Play");
		B (w[1], menu, "ShopButton", "Shop");
		B (w[1], menu, "ArmoryButton", "Armory");
		B (w[1], menu, "HelpButton", "Help");
		B (w[1], menu, "OptionsButton", "Options");
		B (w[1], menu, "CreditsButton", "Credits");
		// Escape presses the home window's Exit button.
		Host.Add<ButtonExit> (B (w[1], menu, "ExitButton", "Exit").gameObject);
		Button flag = B (w[1], menu, "LanguagesButton");
		Host.Add<ButtonLanguageIcon> (flag.gameObject, i => {
			i.languageImage = flag.GetComponent<Image> ();
			i.spanish = new Sprite { name = "FlagSpanish" };
			i.english = new Sprite { name = "FlagEnglish" };
		});
		GameObject market = Host.Obj ("Market", w[1]);
		Host.Add<Image> (market);
		Host.Add<UI_ImageMarketChange> (market, m => m.googlePlay = new Sprite { name = "GooglePlayIcon" });
		// The target is the ButtonMarket component, so the button is named "Selected" and is
		// pressed through the Market object.
		B (market.transform, Host.Add<ButtonMarket> (market, m => m.googlePlay = "market://details?id=com.example.spaceshooter"), "Selected");

		// 2 game modes
		B (w[2], menu, "ArcadeMode", "Arcade");
		B (w[2], menu, "MercenaryMode", "Mercenary");
		B (w[2], menu, "MultiplayerMode", "Multiplayer");
		Back (w[2], menu, "BackPlayButton");

		// 3 shop: UI_Shoop's panels (waiting, products, store failed) and Purchaser's products
		Word ("Shop", w[3]);
		UI_Shoop shoop = Host.Add<UI_Shoop> (w[3].gameObject);
		UiBuyActualize bought = Host.Add<UiBuyActualize> (w[3].gameObject);
		string[] panels = { "Loading", "Products", "StoreError" };
		// The panels are indexed 0 waiting, 1 products, 2 store failed; the buy buttons go under
		// panel 1.
		for (int i = 0; i < 3; i++) shoop.window[i] = Host.Obj ("Panel" + panels[i], w[3]);
		Word ("Loading", shoop.window[0].transform);
		Word ("StoreError", shoop.window[2].transform);
		Purchaser shop = Host.Add<Purchaser> (Host.Obj ("Purchaser"));
		string[] products = { "Ship1", "Ship2", "Ship3", "Damage", "Shield", "Armor", "Speed", "AOE" };
		Text[] price = new Text[products.Length];
		for (int i = 0; i < products.Length; i++) {
			// The buttons are named "PurchaseProduct" plus the product, such as
			// "PurchaseProductShip1". They share their index with products, and each price text is
			// a child of its button.
			bought.buyButton[i] = B (shoop.window[1].transform, shop, "PurchaseProduct", null, products[i]);
			price[i] = Host.Txt ("Price" + products[i], bought.buyButton[i].transform);
		}
		shop.priceT0 = price[0]; shop.priceT1 = price[1]; shop.priceT2 = price[2]; shop.priceT3 = price[3];
		// priceT0 to priceT7 follow the products order, except that priceT4 takes the Armor price
		// and priceT5 the Shield price.
		shop.priceT4 = price[5]; shop.priceT5 = price[4]; shop.priceT6 = price[6]; shop.priceT7 = price[7];
		Back (w[3], menu, "BackShoop");

		// 4 armory
		Word ("Armory", w[4]);
		UI_Armory a = Host.Add<UI_Armory> (w[4].gameObject, x => {
			x.armory = menu;
			x.selectOn = new Color32 (0, 255, 0, 255);
			x.yesBuy = new Color32 (255, 255, 255, 255);
			x.noBuy = new Color32 (100, 100, 100, 255);
		});
		// Each ship image is the Image that GetComponent finds on its select button.
		a.ship0 = B (w[4], a, "SelectShip_0").GetComponent<Image> ();
		a.ship1 = B (w[4], a, "SelectShip_1").GetComponent<Image> ();
		a.ship2 = B (w[4], a, "SelectShip_2").GetComponent<Image> ();
		a.ship3 = B (w[4], a, "SelectShip_3").GetComponent<Image> ();
		a.ship1Icon = Img ("Ship1Icon", w[4]); a.buyShip1 = Host.Obj ("BuyShip1", w[4]);
		a.ship2Icon = Img ("Ship2Icon", w[4]); a.buyShip2 = Host.Obj ("BuyShip2", w[4]);
		a.ship3Icon = Img ("Ship3Icon", w[4]); a.buyShip3 = Host.Obj ("BuyShip3", w[4]);
		a.buyDamage = B (w[4], a, "OpenDamage").gameObject; a.damageIcon = Img ("DamageIcon", w[4]); a.damage = Img ("DamageBar", w[4]);
		a.buyShield = B (w[4], a, "OpenShield").gameObject; a.shieldIcon = Img ("ShieldIcon", w[4]); a.shield = Img ("ShieldBar", w[4]);
		a.buyArmor = B (w[4], a, "OpenArmor").gameObject; a.armorIcon = Img ("ArmorIcon", w[4]); a.armor = Img ("ArmorBar", w[4]);
		a.buySpeed = B (w[4], a, "OpenSpeed").gameObject; a.speedIcon = Img ("SpeedIcon", w[4]); a.speed = Img ("SpeedBar", w[4]);
		a.buyAOE = B (w[4], a, "OpenAOE").gameObject; a.aoeIcon = Img ("AOEIcon", w[4]); a.aoe = Img ("AOEBar", w[4]);
		B (w[4], menu, "LvlNextButton");
		B (w[4], menu, "LvlBackButton");
		Back (w[4], menu, "BackArmory");

		// 5 help
		Word ("Help", w[5]);
		Back (w[5], menu, "BackHelp");

		// 6 options
		Word ("Options", w[6]);
		// The music slider drives the AudioSource on the menu root, the one created before
		// UI_Menu.
		UI_Options o = Host.Add<UI_Options> (w[6].gameObject, x => x.music = music);
		// Moving a slider calls the named UI_Options method.
		o.musicVol = Host.Sld ("MusicVol", w[6], o, "UpdateMusicVol");
		o.fxVol = Host.Sld ("FxVol", w[6], o, "UpdateFxVol");
		Word ("Music", o.musicVol.transform);
		Word ("Effects", o.fxVol.transform);
		Back (w[6], menu, "BackOptions");

		// 7 credits
		Word ("Credits", w[7]);
		B (w[7], Host.Add<ButtonWWW> (Host.Obj ("WWW", w[7]), x => x.www = "https://example.com"), "OpenWWW");
		Back (w[7], menu, "BackCredits");

		// 8 exit: yes leaves, back returns home
		Word ("ExitAsk", w[8]);
		B (w[8], menu, "Exit", "Exit");
		// The back button calls Fade with "1", so it is named "Fade1". Like every Back button,
		// Escape presses it.
		Back (w[8], menu, "Fade", "1");

		// 10 mercenary missions
		Word ("Mercenary", w[10]);
		UI_LevelSelection ls = Host.Add<UI_LevelSelection> (w[10].gameObject);
		ls.zones = new Sprite[6];
		// Six zone sprites, Zone0 to Zone5, one per backdrop index.
		for (int i = 0; i < 6; i++) ls.zones[i] = new Sprite { name = "Zone" + i };
		ls.textMis = Host.Txt ("MissionText", w[10]);
		ls.reward = Host.Txt ("Reward", w[10]);
		// The mission button's Image is kept so the level selection can change it.
		ls.buttonMis = B (w[10], menu, "GoMercenaryMode").GetComponent<Image> ();
		for (int i = 0; i < 5; i++) ls.stars[i] = Host.Obj ("Star" + i, w[10]);
		B (w[10], ls, "Next");
		B (w[10], ls, "Back");
		Back (w[10], menu, "BackMercenary");

		// 12 multiplayer, 13 connecting, 14 connection error
		B (w[12], menu, "QuickPlay", "QuickPlay");
		// The method name is used as it stands for both the button name and the call; only the
		// label word differs.
		B (w[12], menu, "InviteFirend", "InviteFriend");
		B (w[12], menu, "Invitations", "Invitations");
		Back (w[12], menu, "BackMultiplayerMode");
		Word ("Connecting", w[13]);
		Back (w[13], menu, "BackConnecting");
		Word ("ConnectionError", w[14]);
		Back (w[14], menu, "BackErrorMp");
	}

	/// <summary>A button named after its method and argument, labelled with a word from LanguagesXML if given.</summary>
	static Button B (Transform parent, Component target, string method, string word = null, string arg = null) {
		// A null arg concatenates as empty, so ("PlayButton", no arg) is named "PlayButton" and
		// ("SetLanguage", "GERMAN") is named "SetLanguageGERMAN". Two buttons with the same method
		// and argument under one parent would share a name.
		Button b = Host.Btn (method + arg, parent, target, method, arg);
		// The label is a child text named after the word, and UiGetLanguage fills it.
		if (word != null) Word (word, b.transform);
		return b;
	}
	/// <summary>A window's back button: Escape presses it (ButtonExit).</summary>
	static void Back (Transform parent, Component target, string method, string arg = null) {
		// Every back button is labelled with the word "Back", and ButtonExit makes Escape press
		// it.
		Host.Add<ButtonExit> (B (parent, target, method, "Back", arg).gameObject);
	}
	/// <summary>A text showing the word LanguagesXML holds under its name.</summary>
	static void Word (string name, Transform parent) {
		// The text object carries the key name, which UiGetLanguage looks up.
		Host.Add<UiGetLanguage> (Host.Txt (name, parent).gameObject);
	}
	static Image Img (string name, Transform parent) {
		// A bare Image under parent, used for the armory's icons and bars.
		return Host.Add<Image> (Host.Obj (name, parent));
	}
}
