/*
 * Runs the mission-complete window. UI_Level calls Go once the window is shown: it flags the
 * mission done for UI_LevelSelection's reroll, shows the reward and difficulty stars, starts the
 * credit count-up, stores the running credit total and reports scores and achievements. A
 * successful Facebook share adds 1000 to GV.score and calls Go again, which restarts the count-up
 * and re-reports scores while the counted flag keeps achievements from being incremented twice.
 * The exit and leaderboard buttons stay disabled from OnEnable until the count-up ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Facebook.Unity;


public class UI_MissionCompleted : MonoBehaviour {

	public Text missionCredits;
	public Text credits;
	public Button exitB;
	public Button buttonL;

	//Estrellas
	public GameObject[] stars = new GameObject[5];

	AudioSource audioVol;
	/// <summary>
	/// Holds credits saved by earlier sessions, read once in Awake and not changed afterwards.
	/// </summary>
	int cumulative;
	/// <summary>
	/// Set once the achievements count this mission, so a share's recount does not count it again.
	/// </summary>
	bool counted;

	
	///<summary>
	/// Iniciar.
	///</summary>
	void Awake () {
		//Capturar audio
		audioVol =  this.GetComponent<AudioSource> ();
		audioVol.volume = GV.fx;
		if (PlayerPrefs.HasKey ("CreditsCumulative")) {
			cumulative = PlayerPrefs.GetInt ("CreditsCumulative");
		}
	}


	///<summary>
	/// Refrescar botones.
	///</summary>
	void OnEnable () {
		exitB.interactable = false;
		buttonL.interactable = false;
	}
	public void Go () {
		GV.misionComplet = true;
		GV.playerVel = 0.0f;
		// A share's recount replaces a count-up that is still running.
		StopAllCoroutines ();
		StartCoroutine (GoScore());
		missionCredits.text = "+ " + (GV.misionDificultad [GV.misionSelection] * 100).ToString ();
		//Actualizar estrellas de dificultad
		if (GV.misionDificultad[GV.misionSelection] >= 20) {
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
		// Since cumulative is not updated here, a second Go after a share overwrites the saved
		// total instead of adding twice: with 4000 saved and score 500 the save is 4500, then 5500
		// after the share.
		PlayerPrefs.SetInt ("CreditsCumulative", GV.score + cumulative);
		if (Social.localUser.authenticated) {
			SubmitCredits ();
		} else {
			Social.localUser.Authenticate ((bool success) => {
				if (success) {
					SubmitCredits ();
				} 
			});
		}
	}
	///<summary>
	/// Puntuación.
	///</summary>
	IEnumerator GoScore () {
		audioVol.Play ();
		// Step size is a hundredth of the score, at least 1, so the count takes about 100 ticks of
		// 0.025 s real time, about 2.5 s even at timeScale 0.01.
		int n = GV.score / 100;
		if (n < 1) {
			n = 1;
		}
		int i = 0;
		int misionScore = GV.misionDificultad [GV.misionSelection] * 100;
		// A score of 0 skips the loop; otherwise the last step can pass the score (2350 with step
		// 23 reaches 2369), so the line after the loop writes the exact total.
		while (i < GV.score) {
			i += n;
			// The shown value is the mission reward plus the score, so difficulty 10 with score
			// 500 counts up toward 1500.
			credits.text = (misionScore + i).ToString();
			float time = Time.realtimeSinceStartup + 0.025f;
			while (Time.realtimeSinceStartup < time) {
				yield return null;
			}
		}
		credits.text = (misionScore + GV.score).ToString();
		audioVol.Stop ();
		exitB.interactable = true;
		buttonL.interactable = true;
	}


	///<summary>
	/// Ver puntuaciones.
	///</summary>
	public void ShowLeaderboards () {
		Social.ShowLeaderboardUI ();
	}


	///<summary>
	/// Enviar puntuaciones y logros.
	///</summary>
	void SubmitCredits () {
		// The first leaderboard gets the saved running total plus this score, the second this
		// score alone, and both are sent again after a share.
		Social.ReportScore(GV.score + cumulative, "YOUR_LEADERBOARD_ID_1", 
			(bool success) => {
				return;
			});
		Social.ReportScore(GV.score, "YOUR_LEADERBOARD_ID_2", 
			(bool success) => {
				return;
			});
		if (counted) {
			return;
		}
		counted = true;

		//Logro de 100 misiones
		GooglePlayGames.PlayGamesPlatform.Instance.IncrementAchievement (
			"YOUR_ACHIEVEMENT_ID_4", 1, (bool success) => {
				return;
			});

		//Logro de 100 enemigos
		GooglePlayGames.PlayGamesPlatform.Instance.IncrementAchievement (
			"YOUR_ACHIEVEMENT_ID_5", 1, (bool success) => {
				return;
			});

		//Logro de 10 jefes
		GooglePlayGames.PlayGamesPlatform.Instance.IncrementAchievement (
			"YOUR_ACHIEVEMENT_ID_6", 1, (bool success) => {
				return;
			});
	}


	///<summary>
	/// Facebook
	///</summary>
	public void ShareF () {
		if (FB.IsLoggedIn) {
			ShareGo ();
		} else {
			var perms = new List<string> () { "public_profile", "email", "user_friends" };
			FB.LogInWithReadPermissions (perms, AuthCallback);
		}
	}
	private void AuthCallback (ILoginResult result) {
		if (FB.IsLoggedIn) {
			// AccessToken class will have session details
			var aToken = AccessToken.CurrentAccessToken;
			// Print current access token's User ID
			Debug.Log (aToken.UserId);
			// Print current access token's granted permissions
			foreach (string perm in aToken.Permissions) {
				Debug.Log (perm);
			}
			ShareGo ();
		} else {
			Debug.Log ("User cancelled login");
		}
	}
	private void ShareCallback (IShareResult result) {
		if (result.Cancelled || !string.IsNullOrEmpty (result.Error)) {
			Debug.Log ("ShareLink Error: " + result.Error);
		} else {
			// With or without a post id, the share earns the 1000 points its text tells of.
			if (!string.IsNullOrEmpty (result.PostId)) {
				Debug.Log (result.PostId);
			}
			GV.score += 1000;
			Go ();
			Debug.Log ("ShareLink success!");
		}
	}
	void ShareGo () {
		string b = string.Empty;
		if (GV.nLanguage == "ENGLISH") {
			// The text quotes score plus 1000 because the bonus is only added in ShareCallback
			// after the share succeeds; other languages send an empty description.
			b = "Mission Complete ¡¡ I've got " + (GV.score + 1000).ToString () + " points playing Deep Space Invaders";
		}
		else if (GV.nLanguage == "SPANISH") {
			b = "Misión Completa ¡¡ He conseguido " + (GV.score + 1000).ToString () + " puntos jugando a Invasores del Espacio Profundo";
		}
		FB.ShareLink (new System.Uri ("https://play.google.com/store/apps/details?id=com.TorviTor.DeepSpaceInvaders"), "Deep Space Invaders", b, null, ShareCallback);
	}
}
