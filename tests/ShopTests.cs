// Jobs 6 and 24: the shop's purchases, restores and panels, and the ads they turn off.
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

public class ShopTests {
	static readonly (string name, string sku)[] Products = {
		("Ship1", "0a3kh52hjd9_nave"), ("Ship2", "1a4kh25hjd1_nave"), ("Ship3", "2a4j45b56bj7_ship"), ("Damage", "9dg3jk46j3_damage"),
		("Shield", "4e3fs44kjh7_shiel"), ("Armor", "3b2ll36rts0_armor"), ("Speed", "9sgej345k3l_speed"), ("AOE", "2x7xx27asd1_aoe") };
	// Each product's own price, by its place in Purchaser's builder (armor before shield).
	static readonly string[] Prices = { "$0.99", "$1.98", "$2.97", "$3.96", "$5.94", "$4.95", "$6.93", "$7.92" };
	/// <summary>
	/// Reports, in the order of Products, whether the game values show each product as granted.
	/// </summary>
	static bool[] Owned () {
		return new[] { GV.shXeBOy1 == 1, GV.shXeBOy2 == 1, GV.shXeBOy3 == 1, GV.damageX == 1.5f, GV.shield == 200f, GV.armor == 200f, GV.speedX == 1.5f, GV.w_AOE == 6 };
	}
	static bool[] Buyable () {
		return Products.Select (p => Play.Obj ("PurchaseProduct" + p.name).GetComponent<Button> ().interactable).ToArray ();
	}
	static void OpenShop () {
		Play.Launch ();
		Play.Do ("Menu SetLanguage ENGLISH", "wait 2", "Menu ShopButton", "wait 0.1");
	}
	static int Ads () {
		return Play.Lines.Count (l => l == "Ad: interstitial");
	}

	// Job 6
	[Fact]
	public void ApprovedPurchasesAreGrantedSavedAndKeptByANewLaunch () {
		OpenShop ();
		Assert.True (Play.Shown ("PanelProducts"));
		for (int i = 0; i < Products.Length; i++) Assert.Equal (Prices[i], Play.Text ("Price" + Products[i].name));
		foreach ((string name, string sku) in Products) {
			UnityPurchasing.Approve (sku);
			Play.Do ("Purchaser PurchaseProduct " + name);
			Assert.Contains (Play.Lines, l => l.StartsWith ("Analytics: transaction " + sku + name + " "));
		}
		Host.Wait (0.3f);
		Assert.All (Owned (), Assert.True);
		Assert.All (Buyable (), Assert.False);
		Assert.Equal (112, GV.majakrias);
		PlayerPrefs.Save ();
		Play.Launch (Play.Prefs);
		Assert.All (Owned (), Assert.True);
		Play.Do ("Menu ArmoryButton", "wait 0.1");
		Assert.DoesNotContain (new[] { "BuyShip1", "BuyShip2", "BuyShip3", "OpenDamage", "OpenShield", "OpenArmor", "OpenSpeed", "OpenAOE" }, Play.Shown);
	}

	[Fact]
	public void UnpaidOrUnknownPurchasesGrantNothing () {
		OpenShop ();
		foreach ((string name, string sku) in Products) Play.Do ("Purchaser PurchaseProduct " + name);
		foreach ((string name, string sku) in Products) UnityPurchasing.Approve (sku);
		Play.Get<Purchaser> ().PurchaseProduct ("Ship4");
		Host.Wait (0.3f);
		Assert.All (Owned (), Assert.False);
		Assert.All (Buyable (), Assert.True);
		Assert.Equal (0, GV.majakrias);
		Assert.DoesNotContain (Products, p => PlayerPrefs.HasKey ("Buy" + p.name));
		Assert.DoesNotContain (Play.Lines, l => l.StartsWith ("Analytics"));
	}

	[Fact]
	public void ReceiptsFoundAtInitialisationRestoreTheirPurchasesOnly () {
		for (int half = 0; half < 2; half++) {
			Play.Launch (intro: 0.1f);
			for (int i = half; i < Products.Length; i += 2) UnityPurchasing.AddReceipt (Products[i].sku);
			Host.Wait (3f);
			bool[] owned = Owned ();
			for (int i = 0; i < Products.Length; i++) {
				Assert.Equal (i % 2 == half, owned[i]);
				Assert.Equal (i % 2 == half ? 1 : 0, PlayerPrefs.GetInt ("Buy" + Products[i].name));
			}
			Assert.Equal (112, PlayerPrefs.GetInt ("sMajakrias"));
			Assert.Equal (1, GV.restoreIAB);
		}
	}

	[Fact]
	public void ShopPanelFollowsTheStoreState () {
		Play.Launch (intro: 0.1f);
		UnityPurchasing.Unavailable = true;
		Play.Do ("wait 3", "Menu SetLanguage ENGLISH", "wait 2", "Menu ShopButton", "wait 0.1");
		string[] panels = { "PanelLoading", "PanelProducts", "PanelStoreError" };
		Assert.Equal (new[] { "PanelStoreError" }, panels.Where (Play.Shown));
		foreach ((int state, string panel) in new[] { (0, "PanelLoading"), (5, "PanelLoading"), (1, "PanelProducts") }) {
			GV.restoreIAB = state;
			Host.Wait (0.1f);
			Assert.Equal (new[] { panel }, panels.Where (Play.Shown));
		}
	}

	// Job 24
	[Fact]
	public void InterstitialsShowOnMenuChangesAndLevelLoadsUntilAPurchase () {
		Play.Launch ();
		AdmobIniBanner ad = AdmobIniBanner.AIB;
		Play.Do ("Menu SetLanguage ENGLISH", "wait 2", "Menu ShopButton", "Menu BackShoop", "Menu PlayButton");
		Assert.Equal (3, Ads ());
		Play.Do ("Menu ArcadeMode", "wait 2", "UI_Level ButtonPause", "UI_Level ExitPlay", "wait 1", "UI_Level ExitGameOver", "wait 2");
		Assert.Same (ad, AdmobIniBanner.AIB);
		Assert.True (Play.Shown ("AdmobIniBanner"));
		Assert.Equal (5, Ads ());
		Assert.Equal ("Ad: interstitial", Play.Lines[Play.Lines.LastIndexOf ("== scene Menus") - 1]);
		UnityPurchasing.Approve ("2x7xx27asd1_aoe");
		Play.Do ("Menu ShopButton", "Purchaser PurchaseProduct AOE", "Menu BackShoop", "Menu PlayButton");
		Assert.Equal (6, Ads ());
		PlayerPrefs.Save ();
		Play.Launch (Play.Prefs);
		Play.Do ("Menu ShopButton", "Menu BackShoop");
		Assert.Equal (112, GV.majakrias);
		Assert.Equal (0, Ads ());
	}
}
