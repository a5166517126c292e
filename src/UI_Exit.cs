/*
 * Quits the application three seconds after this object's Start runs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UI_Exit : MonoBehaviour {
	
	void Start () {
		StartCoroutine (Exit());
	}
	
	IEnumerator Exit()
	{
		yield return new WaitForSeconds (3f);
		Application.Quit ();
	}
}
