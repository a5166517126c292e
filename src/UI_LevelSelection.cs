/*
 * Shows one of five mission slots kept in GV arrays (text index, background index, difficulty) and
 * lets the player page through them with wrap-around. OnEnable first rerolls the slot just played
 * if a mission was completed, then resets the view to slot 0. Actualize draws the selected slot
 * and copies its background index to GV.misionBack, which UI_Level reads in mission mode.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_LevelSelection : MonoBehaviour {

	//Sprites de fondos
	public Sprite[] zones;

	//Captura de texto y botones
	public Text textMis;
	public Text reward;
	public Image buttonMis;
	public GameObject[] stars = new GameObject[5];

	//Base de datos
	string[] [] missions = new string[2] [];


	///<summary>
	/// Iniciar
	///</summary>
	void Awake () {
		//Inicializar misiones base de datos
		// The selection is kept for OnEnable, which rerolls the slot just played, then shows slot 0.
		GV.misionBack = GV.misionSelection;

		//Array mensaje de misiones
		missions[0] = new string[7];
		// Row 0 holds Spanish and row 1 English; Actualize picks the row from GV.nLanguage, so
		// both rows must keep seven entries in the same order.
		missions[0] [0] = "Protege el transporte de civiles hasta su destino.";
		missions[0] [1] = "Protege el transporte de mercancías hasta su destino.";
		missions[0] [2] = "Recupera la información robada por la nave alienígena.";
		missions[0] [3] = "Defiende nuestra posición del ataque de naves alienígenas.";
		missions[0] [4] = "Encuentra y destruye el jefe (Estrella de la muerte).";
		missions[0] [5] = "Encuentra y destruye la nave de carga alienígena.";
		missions[0] [6] = "Transporta la información confidencial a la base militar.";
		missions [1] = new string[7];
		missions[1] [0] = "Protects the civilian transport to the destination.";
		missions[1] [1] = "Protect the cargo spaceship to the destination.";
		missions[1] [2] = "Retrieves information stolen by the alien ship.";
		missions[1] [3] = "Defend your position of alíen spaceships attacks.";
		missions[1] [4] = "Find and destroy the boss (Death Star).";
		missions[1] [5] = "Find and destroy the alien cargo spaceship.";
		missions[1] [6] = "Transport confidential information to the military base.";

		//Desactivar estrellas de misión
		stars[0].SetActive (false);
		stars[1].SetActive (false);
		stars[2].SetActive (false);
		stars[3].SetActive (false);
		stars[4].SetActive (false);
	}
	void OnEnable () {
		//Actualizar misiones si se han completado
		if (GV.misionComplet) {
			// Clearing the flag here makes the reroll happen once per completed mission.
			GV.misionComplet = false;
			// Integer Random.Range excludes its upper bound: text 0 to 6 matches the seven
			// messages, background 0 to 5 needs six zone sprites, and difficulty falls in 4 to 25.
			GV.misionTextHoy [GV.misionSelection] = Random.Range (0, 7);
			GV.misionBackHoy [GV.misionSelection] = Random.Range (0, 6);
			GV.misionDificultad [GV.misionSelection] = Random.Range (4, 26);
		}

		//Inicializar misiones
		GV.misionSelection = 0;
		Actualize ();
	}


	//Botón de siguiente misión
	public void Next () {
		GV.misionSelection++;
		// There are five slots, 0 to 4; Next past 4 wraps to 0 and Back below 0 wraps to 4.
		if (GV.misionSelection >= 5) {
			GV.misionSelection = 0;
		}
		Actualize ();
	}


	//Botón de anterior misión
	public void Back () {
		GV.misionSelection--;
		if (GV.misionSelection < 0) {
			GV.misionSelection = 4;
		}
		Actualize ();
	}


	///<summary>
	/// Actualizar Misiones
	///</summary>
	void Actualize () {
		//Actualizar texto fondo y recompensa
		buttonMis.sprite = zones[GV.misionBackHoy [GV.misionSelection]];
		GV.misionBack = GV.misionBackHoy [GV.misionSelection];
		// Any language other than these two leaves the previous mission text in place.
		if (GV.nLanguage == "SPANISH") {
			textMis.text = missions [0] [GV.misionTextHoy [GV.misionSelection]];
		}
		if (GV.nLanguage == "ENGLISH") {
			textMis.text = missions [1] [GV.misionTextHoy [GV.misionSelection]];
		}
		// Reward is difficulty times 100, so difficulty 14 shows 1400.
		reward.text = (GV.misionDificultad [GV.misionSelection] * 100).ToString ();
		
		//Actualizar estrellas de dificultad
		if (GV.misionDificultad[GV.misionSelection] >= 20) {
			// One star lights per four difficulty points from 4, up to five: 14 lights three and
			// 25 lights all five.
			stars[0].SetActive(true);
			stars[1].SetActive(true);
			stars[2].SetActive(true);
			stars[3].SetActive(true);
			stars[4].SetActive(true);
		}
		else if (GV.misionDificultad[GV.misionSelection] >= 16) {
			stars[0].SetActive(true);
			stars[1].SetActive(true);
			stars[2].SetActive(true);
			stars[3].SetActive(true);
			stars[4].SetActive(false);
		}
		else if (GV.misionDificultad[GV.misionSelection] >= 12) {
			stars[0].SetActive(true);
			stars[1].SetActive(true);
			stars[2].SetActive(true);
			stars[3].SetActive(false);
			stars[4].SetActive(false);
		}
		else if (GV.misionDificultad[GV.misionSelection] >= 8) {
			stars[0].SetActive(true);
			stars[1].SetActive(true);
			stars[2].SetActive(false);
			stars[3].SetActive(false);
			stars[4].SetActive(false);
		}
		else if (GV.misionDificultad[GV.misionSelection] >= 4) {
			stars[0].SetActive(true);
			stars[1].SetActive(false);
			stars[2].SetActive(false);
			stars[3].SetActive(false);
			stars[4].SetActive(false);
		}
	}
}
