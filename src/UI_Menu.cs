using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class UI_Menu : MonoBehaviour {

	/// <summary>
	/// Fade and ActiveBack use indices up to 14, so this array needs at least 15 entries set in the
	/// inspector.
	/// </summary>
	public CanvasGroup[] window = new CanvasGroup[7];
	public GameObject[] lvlBackObj = new GameObject[6];

	GameObject transition;
	AudioSource music;
	float lookingTime;

	///<summary>
	/// Iniciar.
	///</summary>
	void Awake () {
		//Capturar transición
		transition = GameObject.FindGameObjectWithTag ("Transition");
		if(transition){
			transition.SetActive (true);
		}
		
		//Inicializar ventanas
		for (int i = 0; i < window.Length; i++) {
			window[i].blocksRaycasts = false;
			window[i].gameObject.SetActive (false);
		}

		//Actualizar valores por defecto
		GV.playerVel = 0.0f;

		//Iniciar audio
		music =  this.GetComponent<AudioSource> ();
		music.volume = GV.music;
	}
	void Start () {
		//Activar nivel de fondo seleccionado en armería
		SetBackLvL();
		for (int i = 0; i < lvlBackObj.Length; i++) {
			if (GV.lvlBack == i) {
				lvlBackObj[i].SetActive(true);
			} else {
				lvlBackObj[i].SetActive(false);
			}
		}
		//Activar ventana idioma o menú segun se haya seleccionado previamente
		if (GV.nLanguage == "ENGLISH" || GV.nLanguage == "SPANISH" || GV.nLanguage == "GERMAN" || GV.nLanguage == "KOREAN" || GV.nLanguage == "JAPANESE" || GV.nLanguage == "RUSSIAN") {
			Fade (1);
		} else {
			Fade (0);
		}
		music.Play ();
		StartCoroutine (Esperar ());
	}


	void FixedUpdate () {
		// While signed in, this checks for multiplayer invitations every half second.
		if (lookingTime < Time.time && Social.localUser.authenticated) {
			lookingTime = 0.5f + Time.time;
			GPGS_Manager.mp_Manager.LookInvitations ();
		}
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
	/// Cambiar Pantalla.
	///</summary>
	public void Fade (int on) {
		for (int i = 0; i < window.Length; i++) {
			if (i != on && i != 9) {
				window[i].blocksRaycasts = false;
				window[i].gameObject.SetActive (false);
			}
			else if (i == on) {
				window[i].gameObject.SetActive (true);
				ActiveBack(on);
				window[i].blocksRaycasts = true;
			}
		}
	}


	///<summary>
	/// Ventanas que no llevan imagen de fondo.
	///</summary>
	void ActiveBack (int num) {
		//Idioma, menú, modo de juego, opciones, salir, multijugador, conexión y error de conexión
		if (num == 0 || num == 1 || num == 2 || num == 6 || num == 8 || num == 12 || num == 13 || num == 14) {
			window [9].gameObject.SetActive (true);
			window [9].blocksRaycasts = true;
		}
		else {
			window [9].gameObject.SetActive (false);
		}
	}


	///<summary>
	/// Seleccionar lenguaje.
	///</summary>
	public void SetLanguage (string language) {
		GV.nLanguage = language;
		PlayerPrefs.SetString ("Language", language);
		// The menu scene is reloaded so the new language applies to every text.
		StartCoroutine (LoadLevel("Menus"));
	}


	///<summary>
	/// Botón jugar.
	///</summary>
	public void PlayButton () {
		Fade (2);
		if(AdmobIniBanner.AIB)
			AdmobIniBanner.AIB.InterstitialShow();
	}


	///<summary>
	/// Botón volver jugar.
	///</summary>
	public void BackPlayButton () {
		Fade (1);
		if(AdmobIniBanner.AIB)
			AdmobIniBanner.AIB.InterstitialShow();
	}


	///<summary>
	/// Botón tienda.
	///</summary>
	public void ShopButton () {
		Fade (3);
		if(AdmobIniBanner.AIB)
			AdmobIniBanner.AIB.InterstitialShow();
	}


	///<summary>
	/// Botón volver tienda.
	///</summary>
	public void BackShoop () {
		Fade (1);
		if(AdmobIniBanner.AIB)
			AdmobIniBanner.AIB.InterstitialShow();
	}


	///<summary>
	/// Botón Clasificación.
	///</summary>
	public void LeaderboardButton () {
		StartCoroutine(PressLeaderboard());
	}
	IEnumerator PressLeaderboard () {
		// The half-second wait lets the button press finish before the platform UI opens.
		yield return new WaitForSeconds(0.5f);
		if (Social.localUser.authenticated) {
			Social.ShowLeaderboardUI ();
		}
		else {
			// When the player is not signed in, sign-in is asked first and the board opens only if
			// that succeeds.
			Social.localUser.Authenticate ((bool success) => {
				if (success) {
					Social.ShowLeaderboardUI ();
				} 
			});
		}
	}


	///<summary>
	/// Botón logros.
	///</summary>
	public void ArchivementsButton () {
		StartCoroutine(PressArchivements());
	}
	IEnumerator PressArchivements () {
		yield return new WaitForSeconds(0.5f);
		if (Social.localUser.authenticated) {
			Social.ShowAchievementsUI ();
		}
		else {
			Social.localUser.Authenticate ((bool success) => {
				if (success) {
					Social.ShowAchievementsUI ();
				} 
			});
		}
	}


	///<summary>
	/// Botón armería.
	///</summary>
	public void ArmoryButton () {
		Fade (4);
		if(AdmobIniBanner.AIB)
			AdmobIniBanner.AIB.InterstitialShow();
	}


	///<summary>
	/// Botón seleccionar fondo nivel.
	///</summary>
	public void LvlNextButton () {
		// Background index cycles through 0..5 in both directions.
		if (GV.lvlBack < 5) {
			GV.lvlBack++;
		}
		else {
			GV.lvlBack = 0;
		}
		SetBackLvL();
	}


	///<summary>
	/// Botón seleccionar fondo nivel.
	///</summary>
	public void LvlBackButton () {
		if (GV.lvlBack > 0) {
			GV.lvlBack--;
		}
		else {
			GV.lvlBack = 5;
		}
		SetBackLvL();
	}


	///<summary>
	/// Botón volver armería.
	///</summary>
	public void BackArmory () {
		// The chosen background is saved only when the armory is left.
		PlayerPrefs.SetInt ("LvlBack", GV.lvlBack);
		Fade (1);
		if(AdmobIniBanner.AIB)
			AdmobIniBanner.AIB.InterstitialShow();
	}


	///<summary>
	/// Activar fondos por seleccion.
	///</summary>
	void SetBackLvL () {
		for (int i = 0; i < lvlBackObj.Length; i++) {
			if (GV.lvlBack == i) {
				lvlBackObj[i].SetActive(true);
			} else {
				lvlBackObj[i].SetActive(false);
			}
		}
	}


	///<summary>
	/// Botón ayuda.
	///</summary>
	public void HelpButton () {
		Fade (5);
		if(AdmobIniBanner.AIB)
			AdmobIniBanner.AIB.InterstitialShow();
	}


	///<summary>
	/// Botón volver ayuda.
	///</summary>
	public void BackHelp () {
		Fade (1);
		if(AdmobIniBanner.AIB)
			AdmobIniBanner.AIB.InterstitialShow();
	}


	///<summary>
	/// Botón opciones.
	///</summary>
	public void OptionsButton () {
		Fade (6);
		if(AdmobIniBanner.AIB)
			AdmobIniBanner.AIB.InterstitialShow();
	}


	///<summary>
	/// Botón volver opciones.
	///</summary>
	public void BackOptions () {
		//Guardar opciones
		PlayerPrefs.SetFloat ("Music", GV.music);
		PlayerPrefs.SetFloat ("Fx", GV.fx);
		Fade (1);
		if(AdmobIniBanner.AIB)
			AdmobIniBanner.AIB.InterstitialShow();
	}


	///<summary>
	/// Cambiar lenguaje.
	///</summary>
	public void LanguagesButton () {
		Fade (0);
	}

	
	///<summary>
	/// Botón créditos.
	///</summary>
	public void CreditsButton () {
		Fade (7);
		if(AdmobIniBanner.AIB)
			AdmobIniBanner.AIB.InterstitialShow();
	}


	///<summary>
	/// Botón volver créditos.
	///</summary>
	public void BackCredits () {
		Fade (1);
		if(AdmobIniBanner.AIB)
			AdmobIniBanner.AIB.InterstitialShow();
	}


	///<summary>
	/// Botón salir.
	///</summary>
	public void ExitButton () {
		Fade (8);
	}


	///<summary>
	/// Modo arcade.
	///</summary>
	public void ArcadeMode () {
		GV.gameMode = 0;
		StartCoroutine(LoadLevel("Game"));
	}


	///<summary>
	/// Modo mercenario.
	///</summary>
	public void MercenaryMode() {
		Fade (10);
		if(AdmobIniBanner.AIB)
			AdmobIniBanner.AIB.InterstitialShow();
	}


	///<summary>
	/// Botón volver mercenario.
	///</summary>
	public void BackMercenary () {
		Fade (1);
		if(AdmobIniBanner.AIB)
			AdmobIniBanner.AIB.InterstitialShow();
	}


	///<summary>
	/// Modo multijugador.
	///</summary>
	public void MultiplayerMode () {
		// The mode is set here so the level scene treats the match as multiplayer.
		GV.gameMode = 2;
		Fade (12);
	}
	public void GoMercenaryMode () {
		GV.gameMode = 1;
		StartCoroutine(LoadLevel("Game"));
	}


	///<summary>
	/// Botón volver multijugador.
	///</summary>
	public void BackMultiplayerMode () {
		Fade (1);
	}


	///<summary>
	/// Jugar rápido.
	///</summary>
	public void QuickPlay () {
		if (GPGS_Manager.mp_Manager) {
			GPGS_Manager.mp_Manager.QuickPlayGo ();
			Fade (13);
		}
	}


	///<summary>
	/// Invitar amigo.
	///</summary>
	public void InviteFirend () {
		if (GPGS_Manager.mp_Manager) {
			GPGS_Manager.mp_Manager.InviteFirendGo ();
			Fade (13);
		}
	}


	///<summary>
	/// Ver invitaciones.
	///</summary>
	public void Invitations () {
		if (GPGS_Manager.mp_Manager) {
			GPGS_Manager.mp_Manager.ShowInvitations ();
			Fade (13);
		}
	}


	///<summary>
	/// Volver de conectar.
	///</summary>
	public void BackConnecting () {
		// Leaving the room cancels a connection still in progress.
		GooglePlayGames.PlayGamesPlatform.Instance.RealTime.LeaveRoom ();
		Fade (1);
	}


	///<summary>
	/// Error de conexión.
	///</summary>
	public void ErrorMP () {
		Fade (14);
	}


	///<summary>
	/// Volver de Error de conexión.
	///</summary>
	public void BackErrorMp () {
		Fade (1);
	}


	///<summary>
	/// Salir.
	///</summary>
	public void Exit () {
		// The ad shutdown runs at once, while the scene loads after the music fades.
		StartCoroutine(LoadLevel("Exit"));
		if (AdmobIniBanner.AIB)
			AdmobIniBanner.AIB.Exit();
	}
	public void PlayMP () {
		GV.gameMode = 2;
		StartCoroutine(LoadLevel("Game"));
	}


	///<summary>
	/// Cargar Nivel.
	///</summary>
	IEnumerator LoadLevel (string lvl) {
		if(transition){
			transition.SetActive (true);
		}
		// Fades out 0.1 every 0.1 s, about one second from full volume.
		while (music.volume > 0.0f) {
			music.volume -= 0.1f;
			yield return new WaitForSeconds (0.1f);
		}
		SceneManager.LoadScene (lvl);
	}
}
