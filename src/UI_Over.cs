/*
 * Runs the game-over screen. Go stops the player, counts the score up on screen, saves the level
 * best and the running total to PlayerPrefs, and reports to the leaderboards, signing in first if
 * needed. The exit and level buttons stay off from enable until the count-up ends. A successful
 * Facebook link share, after a login if one is needed, adds 1000 to the score and runs Go again.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using Facebook.Unity;
using System.Collections;
using UnityEngine.SceneManagement;

public class UI_Over : MonoBehaviour
{

	public Text points; 
	public Button exitB; 
	public Button buttonL; 
	/// <summary>
	/// Read once in Awake, so these hold the saved values from before this screen's first Go.
	/// </summary>
	private int scoresLevel;
	private int scoresCumulative;
	private float nTime;
	private GameObject transition;
	private AudioSource audioVol;

	void Awake(){
		audioVol = GetComponent<AudioSource> ();
		audioVol.volume = GV.fx;

		if(PlayerPrefs.HasKey("ScoreLevel"))
		{ 
			scoresLevel = PlayerPrefs.GetInt ("ScoreLevel") ; 
		}

		if(PlayerPrefs.HasKey("ScoreCumulative"))
		{ 
			scoresCumulative = PlayerPrefs.GetInt ("ScoreCumulative") ; 
		}
	}

	void OnEnable(){
		exitB.interactable = false;
		buttonL.interactable = false;
	}

	public void Go(){
		
		GV.playerVel = 0;

		// A share's recount replaces a count-up that is still running.
		StopAllCoroutines();
		StartCoroutine(GoScore());

		// Because scoresCumulative keeps its Awake value, a second Go after a share rewrites the
		// total rather than adding twice: a saved 5000 and a score of 300 give 5300, and after the
		// bonus 1300 gives 6300.
		PlayerPrefs.SetInt("ScoreCumulative",GV.score+scoresCumulative);

		if(scoresLevel < GV.score)
		{
			PlayerPrefs.SetInt("ScoreLevel",GV.score);
		}

		if(Social.localUser.authenticated)
		{
			SubmitScores();
		} 
		else 
		{
			Social.localUser.Authenticate((bool success) => 
				{
					if (success) 
					{
						SubmitScores();
					}
				}
			);
		}
	}

	IEnumerator GoScore ()
	{
		audioVol.Play();
		// This gives about 100 steps whatever the score: 250 gives a factor of 2 and counts 2, 4 …
		// 250, and below 100 the factor floors at 1.
		int factor = GV.score / 100;
		if(factor < 1)factor = 1;
		for(int i=0; i<GV.score; )
		{
			i+=factor;
			points.text = i.ToString();
			// Real time keeps each step at 25 ms even when the time scale is zero.
			nTime = Time.realtimeSinceStartup + 0.025f;
			while(Time.realtimeSinceStartup < nTime)
			{
				yield return null; 
			}
		}
		// Steps can overshoot, as 255 counting by 2 reaches 256, so the exact score is written
		// last; a score of 0 skips the loop.
		points.text = GV.score.ToString();

		audioVol.Stop();

		exitB.interactable = true;
		buttonL.interactable = true;
	}

	public void ShowLeaderboards(){
		Social.ShowLeaderboardUI();
	}

	void SubmitScores()
	{
		Social.ReportScore((long)(GV.score + scoresCumulative), "YOUR_LEADERBOARD_ID_GLOBAL", (bool success) => 
			{

			});
		Social.ReportScore((long)GV.score, "YOUR_LEADERBOARD_ID_COINS", (bool success) => 
			{

			});
	}

	public void ShareF()
	{
		if(FB.IsLoggedIn)
		{
			ShareGo();
		}else
		{
			var perms = new List<string>(){"public_profile", "email", "user_friends"};
			FB.LogInWithReadPermissions(perms, this.AuthCallback);
		}
	}

	private void AuthCallback (ILoginResult result) 
	{
		if (FB.IsLoggedIn) 
		{
			// AccessToken class will have session details
			var aToken = Facebook.Unity.AccessToken.CurrentAccessToken;
			// Print current access token's User ID
			Debug.Log(aToken.UserId);
			// Print current access token's granted permissions
			foreach (string perm in aToken.Permissions) 
			{
				Debug.Log(perm);
			}

			ShareGo();
		} 
		else 
		{
			Debug.Log("User cancelled login");
		}
	}

	void ShareCallback(IShareResult result)
	{
		if (result.Cancelled || !String.IsNullOrEmpty(result.Error))
		{
			Debug.Log("ShareLink Error: "+result.Error);
		}
		else
		{
			// With or without a post id, the share earns the 1000 points its text tells of.
			if (!String.IsNullOrEmpty(result.PostId))
			{
				// Print post identifier of the shared content
				Debug.Log(result.PostId);
			}
			GV.score += 1000;
			Go();
			Debug.Log("ShareLink success!");
		}
	}

	void ShareGo ()
	{
		string text = string.Empty;

		if(GV.nLanguage == "ENGLISH")
		{
			// The shown figure already includes the 1000 that ShareCallback adds on success; any
			// language other than these two shares empty text.
			text = "I've got " + (GV.score + 1000).ToString() + " points playing Deep Space Invaders";
		}else if(GV.nLanguage == "SPANISH")
		{
			text = "He conseguido " + (GV.score + 1000).ToString() + " puntos jugando a Invasores del Espacio Profundo";
		}

		FB.ShareLink(
			new System.Uri("https://play.google.com/store/apps/details?id=com.TorviTor.DeepSpaceInvaders"),
			"Deep Space Invaders",
			text,
			null,
			ShareCallback);
	}
}
