/*
 * Runs the in-game screen: Awake spawns a background prefab picked by game mode, hides all windows
 * and resets per-run globals, then OnEnable fades in window 0. Handlers swap windows by pairing
 * FadeOn for the new index with FadeOff for the old one, and index 3 hands off to UI_Over and 4 to
 * UI_MissionCompleted. Menus usually slow Time.timeScale to 0.01 rather than 0 (pause and continue
 * skip this in mode 2), so FadeOn waits on unscaled time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class UI_Level : MonoBehaviour {

	public GameObject player;		//Jugador
	public Transform backPos;		//Posición del fondo

	public CanvasGroup[] window = new CanvasGroup[6];

	GameObject transition;
	AudioSource audioVol;


	///<summary>
	/// Iniciar.
	///</summary>
	void Awake () {
		//Filtrar por modo de juego el escenario
		if (GV.gameMode == 0 || GV.gameMode==2) {
			// Modes 0 and 2 take the background chosen in the armory, loaded from
			// LevelsBack/<n>_LvlBack, so lvlBack 3 loads LevelsBack/3_LvlBack.
			Instantiate (Resources.Load ("LevelsBack/" + GV.lvlBack + "_LvlBack"), backPos.position, backPos.rotation);
		} else if (GV.gameMode == 1) {
			// Mission mode uses the background of the selected mission slot, set by
			// UI_LevelSelection; values outside 0 to 5 spawn no background.
			if (GV.misionBack == 0) {
				Instantiate (Resources.Load ("LevelsBack/" + 0 + "_LvlBack"), backPos.position, backPos.rotation);
			} else if (GV.misionBack == 1) {
				Instantiate (Resources.Load ("LevelsBack/" + 1 + "_LvlBack"), backPos.position, backPos.rotation);
			} else if (GV.misionBack == 2) {
				Instantiate (Resources.Load ("LevelsBack/" + 2 + "_LvlBack"), backPos.position, backPos.rotation);
			} else if (GV.misionBack == 3) {
				Instantiate (Resources.Load ("LevelsBack/" + 3 + "_LvlBack"), backPos.position, backPos.rotation);
			} else if (GV.misionBack == 4) {
				Instantiate (Resources.Load ("LevelsBack/" + 4 + "_LvlBack"), backPos.position, backPos.rotation);
			}
			else if (GV.misionBack == 5) {
				Instantiate (Resources.Load ("LevelsBack/" + 5 + "_LvlBack"), backPos.position, backPos.rotation);
			}
		}

		//Capturar transición
		transition = GameObject.FindGameObjectWithTag ("Transition");
		if(transition){
			transition.SetActive (true);
		}

		//Inicializar ventanas
		for (int i = 0; i < window.Length; i++) {
			window [i].blocksRaycasts = false;
			window [i].gameObject.SetActive (false);
		}

		//Capturar Audio
		audioVol =  this.GetComponent<AudioSource> ();
		audioVol.volume = GV.music;

		//Actualizar valores por defecto
		GV.playerVel = 0.0f;
		GV.difficulty = 0;
		GV.w_Ship = 0;
		GV.w_LvlShip = 1;
		GV.w_Add = 0;
		GV.score = 0;
	}


	///<summary>
	/// Ventanas.
	///</summary>
	void OnEnable () {
		StartCoroutine (FadeOn (0));
	}


	///<summary>
	/// Inicializar.
	///</summary>
	void Start () {
		//Capturar logros si estamos autenticados
		if (Social.localUser.authenticated) {
			//Logro de primera misión
			GooglePlayGames.PlayGamesPlatform.Instance.IncrementAchievement ("YOUR_ACHIEVEMENT_ID_1", 1, 
				(bool success) => {
					// The callback ignores the result; each start of this scene while signed in
					// adds one step to each of the three achievements.
					return;
				});

			//Logro de 10 misiones
			GooglePlayGames.PlayGamesPlatform.Instance.IncrementAchievement ("YOUR_ACHIEVEMENT_ID_2", 1, 
				(bool success) => {
					return;
				});
			

			//Logro de 3 por hoy
			GooglePlayGames.PlayGamesPlatform.Instance.IncrementAchievement ("YOUR_ACHIEVEMENT_ID_3", 1, 
				(bool success) => {
					return;
				});
		}
		StartCoroutine (Esperar ());
	}


	///<summary>
	/// Esperar.
	///</summary>
	IEnumerator Esperar () {
		yield return new WaitForSeconds(0.5f);
		if(transition){
			transition.SetActive (false);
		}
	}


	///<summary>
	/// Pausa
	///</summary>
	public void ButtonPause () {
		if (GV.gameMode != 2) {
			// Pause leaves mode 2 running at full speed; other modes crawl at 1% speed instead of
			// stopping, so the unscaled wait in FadeOn still finishes.
			Time.timeScale = 0.01f;
			if (AdmobIniBanner.AIB)
				AdmobIniBanner.AIB.InterstitialShow ();
		}
		StartCoroutine (FadeOn (2));
		StartCoroutine (FadeOff (0));
	}


	//Botón back de pausa
	public void BackPause () {
		Time.timeScale = 1.0f;
		StartCoroutine (FadeOn (0));
		StartCoroutine (FadeOff (2));
	}


	//Botón continuar
	public void ButtonContinue () {
		if (GV.gameMode != 2) {
			Time.timeScale = 0.01f;
		}
		StartCoroutine (FadeOn (1));
		StartCoroutine (FadeOff (0));
	}


	//Botón sí de continuar
	public void YesContinue () {
		// Cost is 100 credits per difficulty step, never under 100: difficulty 0 costs 100 and
		// difficulty 7 costs 700, paid out of GV.score.
		int price = 100 * GV.difficulty;
		if (price < 100) {
			price = 100;
		}
		if (GV.score < price) {
			// With too few credits only an error sound plays and the continue window stays up.
			AudioFx.audioFX.Error ();
		} else {
			AudioFx.audioFX.ButtonC ();
			GV.score -= price;
			Time.timeScale = 1.0f;
			DropSpawn.Drop.UpdateScores ();
			player.SetActive (true);
			AudioFx.audioFX.AOE ();
			// SP.shot6 is placed at the last stored player position and turned on together with
			// the revived player.
			SP.shot6.position = GV.playerPos;
			SP.shot6.gameObject.SetActive (true);

			//Enviar que hemos continuado
			if (GV.gameMode == 2) {
				GPGS_Manager.mp_Manager.SendInformation (7, 0);
			}
			StartCoroutine (FadeOn (0));
			StartCoroutine (FadeOff (1));
		}
	}


	//Botón no de continuar
	public void NoContinue () {
		if (GV.gameMode == 2) {
			Time.timeScale = 0.01f;
			// Leaving multiplayer drops the room and sets gameMode to 0 before the game-over
			// window (3) opens.
			GPGS_Manager.mp_Manager.connecting = 0;
			GV.gameMode = 0;
			GooglePlayGames.PlayGamesPlatform.Instance.RealTime.LeaveRoom ();
		}
		StartCoroutine (FadeOn (3));
		StartCoroutine (FadeOff (1));
	}


	//Salir del juego desde pausa
	public void ExitPlay () {
		if (GV.gameMode == 2) {
			Time.timeScale = 0.01f;
			GooglePlayGames.PlayGamesPlatform.Instance.RealTime.LeaveRoom ();
			GPGS_Manager.mp_Manager.connecting = 0;
			GV.gameMode = 0;
			GameObject go = GameObject.FindGameObjectWithTag ("Player2");
			if (go) {
				Destroy (go);
			}
		}
		// This runs after the block above has already set mode 2 to 0, so only mission mode (1)
		// gets window 5 and every other mode gets window 3.
		if (GV.gameMode == 1) {
			StartCoroutine (FadeOn (5));
			StartCoroutine (FadeOff (2));
		} else {
			StartCoroutine (FadeOn (3));
			StartCoroutine (FadeOff (2));
		}
	}


	//Salir del juego desde game over
	public void ExitGameOver () {
		// LoadLevel waits in scaled time, so speed must be back to 1 first; at 0.01 each 0.1 s
		// step of its fade would take 10 real seconds.
		Time.timeScale = 1;
		StartCoroutine (LoadLevel ("Menus"));
	}


	///<summary>
	/// Cambiar Pantalla.
	///</summary>
	IEnumerator FadeOn (int num) {
		window [num].gameObject.SetActive (true);
		// Real time is used because timeScale may be 0.01 here, where a scaled 0.5 s wait would
		// last 50 real seconds.
		float time = Time.realtimeSinceStartup + 0.5f;
		while (Time.realtimeSinceStartup < time) {
			yield return null;
		}
		window [num].blocksRaycasts = true;

		//Capturar si es pantalla de fin de juego
		if (num == 3) {
			window [num].gameObject.GetComponent<UI_Over>().Go();
		}


		//Capturar si es pantalla de nivel completado
		if (num == 4) {
			window [num].gameObject.GetComponent<UI_MissionCompleted>().Go();
		}
	}
	IEnumerator FadeOff (int num) {
		window [num].blocksRaycasts = false;
		yield return new WaitForSeconds(0f);
		window [num].gameObject.SetActive (false);
	}

	//Ver Invitaciones
	public void Invitations() {
		if (GPGS_Manager.mp_Manager) {
			GPGS_Manager.mp_Manager.ShowInvitations ();
		}
	}


	///<summary>
	/// Cargar Nivel.
	///</summary>
	IEnumerator LoadLevel (string lvl) {
		if(transition){
			transition.SetActive (true);
		}
		// Volume drops by 0.1 every 0.1 s of scaled time, so full volume takes about 10 steps,
		// roughly one second at normal speed.
		while (audioVol.volume > 0.0f) {
			audioVol.volume -= 0.1f;
			yield return new WaitForSeconds (0.1f);
		}
		if(AdmobIniBanner.AIB)
			AdmobIniBanner.AIB.InterstitialShow();
		SceneManager.LoadScene (lvl);
	}


	///<summary>
	/// Misión Completada.
	///</summary>
	public void MissionComplet () {
		StartCoroutine (GoComplet ());
	}
	IEnumerator GoComplet () {
		// Four seconds of scaled time pass before the end-of-mission window opens, and timeScale
		// is lowered only after that.
		yield return new WaitForSeconds(4f);
		Time.timeScale = 0.01f;
		StartCoroutine (FadeOn (4));
		StartCoroutine (FadeOff (0));
	}


	///<summary>
	/// Misión Fallada.
	///</summary>
	public void MissionFailed () {
		StartCoroutine (GoFailed ());
	}
	IEnumerator GoFailed () {
		yield return new WaitForSeconds(4f);
		Time.timeScale = 0.01f;
		StartCoroutine (FadeOn (5));
		StartCoroutine (FadeOff (0));
	}
}
