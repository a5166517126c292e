/*
 * Opens the www link half a second of scaled game time after OpenWWW is called.
 */
using UnityEngine;
using System.Collections;

public class ButtonWWW : MonoBehaviour {

	public string www;

	public void OpenWWW () {
		StartCoroutine (Go());
	}

	IEnumerator Go () {
		yield return new WaitForSeconds (0.5f);
		Application.OpenURL(www);
	}
}
