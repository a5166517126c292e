/*
 * Holds game-wide state in static fields that scenes read and write directly. On Awake it loads
 * saved settings and purchases from PlayerPrefs and rolls five daily missions. The component
 * survives scene loads, and the statics keep their values whether or not an instance exists.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Xml;
using System.Runtime.Serialization.Formatters.Binary;

public class GV : MonoBehaviour {

	public enum store { GooglePlay, Samsung, Amazon, GetJar, SlideMe, PlayPhone, Tstore }

	public static Vector3 playerPos;
	public static float playerVel;

	/// <summary>
	/// 1 turns on MissionBar and 2 marks a multiplayer match, set when the handshake in
	/// GPGS_Manager finishes; leaving a room sets it back to 0.
	/// </summary>
	public static int gameMode = 0;
	public static int misionSelection = 0;
	public static int misionBack = 0;
	public static bool misionComplet = false;
	/// <summary>
	/// These three arrays have five slots each, matching the Awake loop; index k across all three
	/// describes mission k.
	/// </summary>
	public static int[] misionTextHoy = new int[5];
	public static int[] misionBackHoy = new int[5];
	public static int[] misionDificultad = new int[5];
	XmlNodeList wordsXML;

	public static int shXeBOy1;
	public static int shXeBOy2;
	public static int shXeBOy3;

	public static float nExitTime;
	public GV.store nStore;

	/// <summary>
	/// MissionBar compares this with Time.time, so it holds the moment the mission ends, not a
	/// duration.
	/// </summary>
	public static float missionTime = 0;
	public static string nLanguage = string.Empty;
	public static int lvlBack = 0; //Seleccion de fondo del nivel
	public static string shipName = "Ship0"; //Seleccion de nave
	public static float damageX = 1f, armor = 100, shield = 100, speedX = 1f; //Seleccion de mejora
	public static int w_AOE = 3; //Seleccion de mejora

	public static int difficulty = 0;
	public static int score = 0;
	public static int w_Ship = 0; //Tipo de arma
	public static int w_LvlShip = 1; //Nivel de arma
	public static int w_Add = 0; //Seleccion de power up

	public static float damageBullet0 = 3, damageBulletAdd = 3, damageBullet1 = 1.8f, damageBullet2 = 3.0f, damageBullet3 = 1.5f, damageBullet4 = 5, damageBulletAOE = 100000;

	//Opciones
	public static float music = 0.5f, fx = 0.5f;

	public static int restoreIAB = 0;

	public static int majakrias = 0;

	void Awake () {
		DontDestroyOnLoad (this);
		restoreIAB = 0;
		// Random.Range with ints excludes the maximum, giving text 0 to 6, background 0 to 5 and
		// difficulty 4 to 25; every Awake rolls them again.
		for (int i = 0; i < 5; i++) {
			misionTextHoy [i] = UnityEngine.Random.Range (0, 7);
			misionBackHoy [i] = UnityEngine.Random.Range (0, 6);
			misionDificultad [i] = UnityEngine.Random.Range (4, 26);
		}

		if (PlayerPrefs.HasKey ("sMajakrias")) {
			majakrias = PlayerPrefs.GetInt ("sMajakrias");
		}

		// Whether or not "Rescue" exists, the value comes from "Music"; without that key the
		// default stays.
		if (PlayerPrefs.HasKey ("Rescue")) {
			music = PlayerPrefs.GetFloat ("Music", music);
		}
		if (PlayerPrefs.HasKey ("Music")) {
			music = PlayerPrefs.GetFloat ("Music");
		}
		if (PlayerPrefs.HasKey ("Fx")) {
			fx = PlayerPrefs.GetFloat ("Fx");
		}
		if (PlayerPrefs.HasKey ("Ship")) {
			shipName = PlayerPrefs.GetString ("Ship");
		}
		if (PlayerPrefs.HasKey ("BuyShip1")) {
			shXeBOy1 = PlayerPrefs.GetInt ("BuyShip1");
		}
		if (PlayerPrefs.HasKey ("BuyShip2")) {
			shXeBOy2 = PlayerPrefs.GetInt ("BuyShip2");
		}
		if (PlayerPrefs.HasKey ("BuyShip3")) {
			shXeBOy3 = PlayerPrefs.GetInt ("BuyShip3");
		}
		// Each purchase flag upgrades only when it is stored as 1, and any other value keeps the
		// default; for example, BuyArmor 1 raises armor from 100 to 200.
		if (PlayerPrefs.HasKey ("BuyDamage")) {
			int damage = PlayerPrefs.GetInt ("BuyDamage");
			if (damage == 1) {
				GV.damageX = 1.5f;
			}
		}
		if (PlayerPrefs.HasKey ("BuyArmor")) {
			int Armor = PlayerPrefs.GetInt ("BuyArmor");
			if (Armor == 1) {
				GV.armor = 200;
			}
		}
		if (PlayerPrefs.HasKey ("BuyShield")) {
			int buyShield = PlayerPrefs.GetInt ("BuyShield");
			if (buyShield == 1) {
				GV.shield = 200;
			}
		}
		if (PlayerPrefs.HasKey ("BuySpeed")) {
			int buyspeed = PlayerPrefs.GetInt ("BuySpeed");
			if (buyspeed == 1) {
				GV.speedX = 1.5f;
			}
		}
		if (PlayerPrefs.HasKey ("BuyAOE")) {
			int buyAoe = PlayerPrefs.GetInt ("BuyAOE");
			if (buyAoe == 1) {
				GV.w_AOE = 6;
			}
		}
		if (PlayerPrefs.HasKey ("LvlBack")) {
			lvlBack = PlayerPrefs.GetInt ("LvlBack");
		}


	}
}
