/*
 * Starts or reuses the Facebook SDK, hides the Transition-tagged object, then after 2 s shows it
 * again and 0.5 s later loads the Menus scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Facebook.Unity;
using System.Collections;

public class UI_Intro : MonoBehaviour {

	private GameObject transition;

	void Awake()
	{
		if( !FB.IsInitialized ){
			FB.Init( InitCallback ,OnHideUnity  );
		}else{
			FB.ActivateApp( );
		}
	}

	private void InitCallback ()
	{
		if (FB.IsInitialized) {
			FB.ActivateApp();
		} else {
			Debug.Log("Failed to Initialize the Facebook SDK");
		}
	}
	
	/// <summary>
	/// Pauses game time while the Facebook overlay hides the game and resumes it when shown.
	/// </summary>
	private void OnHideUnity (bool isGameShown)
	{
		if (!isGameShown) {
			Time.timeScale = 0;
		}else{
			Time.timeScale = 1;
		}
	}

	void Start()
	{
		transition = GameObject.FindGameObjectWithTag ("Transition");
		if (transition != null) {
			transition.SetActive (false);
		}
		
		StartCoroutine (Esperar ());
	}
	
	IEnumerator Esperar()
	{
		yield return new WaitForSeconds (2f);
		
		if (transition != null) {
			transition.SetActive (true);
		}

		yield return new WaitForSeconds (0.5f);
		SceneManager.LoadScene ("Menus");
	}

}
