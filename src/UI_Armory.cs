/*
 * Drives the armory screen from shared GV state. The select handlers store a ship in GV.shipName
 * and the "Ship" PlayerPrefs key only if GV's flag for that ship is 1, and otherwise call
 * armory.Fade(3); the upgrade handlers call Fade(3) only while the upgrade is not owned. While
 * enabled, a coroutine repaints every ship and upgrade slot each 0.2 s from the same GV values
 * that the purchase code writes, so purchases and restores show up without any call from that
 * code.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UI_Armory : MonoBehaviour {

	public UI_Menu armory;
	public GameObject buyShip1;
	public GameObject buyShip2;
	public GameObject buyShip3;
	public GameObject buyDamage;
	public GameObject buyShield;
	public GameObject buyArmor;
	public GameObject buySpeed;
	public GameObject buyAOE;
	public Image ship0;
	public Image ship1;
	public Image ship2;
	public Image ship3;
	public Image ship1Icon;
	public Image ship2Icon;
	public Image ship3Icon;
	public Image damageIcon;
	public Image shieldIcon;
	public Image armorIcon;
	public Image speedIcon;
	public Image aoeIcon;
	public Image damage;
	public Image shield;
	public Image armor;
	public Image speed;
	public Image aoe;
	/// <summary>
	/// Slot tints: selectOn for the ship in use, yesBuy for an owned item, noBuy for one not owned.
	/// </summary>
	public Color32 selectOn;
	public Color32 yesBuy;
	public Color32 noBuy;

	/// <summary>
	/// The base ship has no ownership flag, so it can always be selected.
	/// </summary>
	public void SelectShip_0()
	{
		GV.shipName = "Ship0";
		PlayerPrefs.SetString ("Ship","Ship0");
	}

	/// <summary>
	/// GV.shXeBOy1 becomes 1 on purchase or on a restored receipt; until then the tap calls
	/// armory.Fade(3) instead of selecting.
	/// </summary>
	public void SelectShip_1()
	{
		if (GV.shXeBOy1 == 1) {
			GV.shipName = "Ship1";
			PlayerPrefs.SetString ("Ship","Ship1");
		} else {
			armory.Fade (3);
		}
	}

	public void SelectShip_2()
	{
		if (GV.shXeBOy2 == 1) {
			GV.shipName = "Ship2";
			PlayerPrefs.SetString ("Ship","Ship2");
		}else{
			armory.Fade (3);
		}
	}

	public void SelectShip_3()
	{
		if (GV.shXeBOy3 == 1) {
			GV.shipName = "Ship3";
			PlayerPrefs.SetString ("Ship","Ship3");
		}else{
			armory.Fade (3);
		}
	}

	/// <summary>
	/// Owned means damageX equals exactly 1.5f, the value the purchase code assigns; the exact
	/// float comparison holds because both sides use the same literal.
	/// </summary>
	public void OpenDamage()
	{
		if (GV.damageX != 1.5f) {
			armory.Fade (3);
		}
	}

	public void OpenShield()
	{
		if (GV.shield != 200f) {
			armory.Fade (3);
		}
	}

	public void OpenArmor()
	{
		if (GV.armor != 200f) {
			armory.Fade (3);
		}
	}

	public void OpenSpeed()
	{
		if (GV.speedX != 1.5f) {
			armory.Fade (3);
		}
	}

	public void OpenAOE()
	{
		if (GV.w_AOE != 6) {
			armory.Fade (3);
		}
	}

	/// <summary>
	/// Unity stops coroutines when the GameObject is deactivated, so each enable starts one fresh
	/// refresh loop.
	/// </summary>
	void OnEnable()
	{
		StartCoroutine (ActualizeShips());
	}

	IEnumerator ActualizeShips()
	{
		while (true) {

			//UPGRADES
			if (GV.damageX == 1.5f) {
				damage.color = yesBuy;
				damageIcon.color = Color.white;
				buyDamage.SetActive (false);
			} else {
				damage.color = noBuy;
				damageIcon.color = Color.black;
				buyDamage.SetActive (true);
			}
			if (GV.shield == 200f) {
				shield.color = yesBuy;
				shieldIcon.color = Color.white;
				buyShield.SetActive (false);
			} else {
				shield.color = noBuy;
				shieldIcon.color = Color.black;
				buyShield.SetActive (true);
			}
			if (GV.armor == 200f) {
				armor.color = yesBuy;
				armorIcon.color = Color.white;
				buyArmor.SetActive (false);
			} else {
				armor.color = noBuy;
				armorIcon.color = Color.black;
				buyArmor.SetActive (true);
			}
			if (GV.speedX == 1.5f) {
				speed.color = yesBuy;
				speedIcon.color = Color.white;
				buySpeed.SetActive (false);
			} else {
				speed.color = noBuy;
				speedIcon.color = Color.black;
				buySpeed.SetActive (true);
			}
			if (GV.w_AOE == 6) {
				aoe.color = yesBuy;
				aoeIcon.color = Color.white;
				buyAOE.SetActive (false);
			} else {
				aoe.color = noBuy;
				aoeIcon.color = Color.black;
				buyAOE.SetActive (true);
			}

			// Ships
			if (GV.shipName == "Ship0") {
				ship0.color = selectOn;
			} else {
				// Ship0 has no buy button, so it only switches between selectOn and yesBuy.
				ship0.color = yesBuy;
			}
			// Selection outranks ownership: the selected ship gets selectOn, an owned one gets
			// yesBuy, otherwise noBuy with a black icon and the buy button shown.
			if (GV.shipName == "Ship1") {
				ship1.color = selectOn;
				buyShip1.SetActive (false);
				ship1Icon.color = Color.white;
			} else if (GV.shXeBOy1 == 1) {
				ship1.color = yesBuy;
				buyShip1.SetActive (false);
				ship1Icon.color = Color.white;
			} else {
				ship1.color = noBuy;
				buyShip1.SetActive (true);
				ship1Icon.color = Color.black;
			}
			if (GV.shipName == "Ship2") {
				ship2.color = selectOn;
				buyShip2.SetActive (false);
				ship2Icon.color = Color.white;
			} else if (GV.shXeBOy2 == 1) {
				ship2.color = yesBuy;
				buyShip2.SetActive (false);
				ship2Icon.color = Color.white;
			} else {
				ship2.color = noBuy;
				buyShip2.SetActive (true);
				ship2Icon.color = Color.black;
			}
			if (GV.shipName == "Ship3") {
				ship3.color = selectOn;
				buyShip3.SetActive (false);
				ship3Icon.color = Color.white;
			} else if (GV.shXeBOy3 == 1) {
				ship3.color = yesBuy;
				buyShip3.SetActive (false);
				ship3Icon.color = Color.white;
			} else {
				ship3.color = noBuy;
				buyShip3.SetActive (true);
				ship3Icon.color = Color.black;
			}
			yield return new WaitForSeconds(0.2f);
		}
	}
}
