/*
 * Blinks this Image twice, 0.05 seconds on and 0.05 off each time, when Flash is called through
 * the static fX; the Image starts hidden.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class FlashExplosion : MonoBehaviour {

	/// <summary>
	/// Set in Awake, so the instance that woke last receives the Flash calls.
	/// </summary>
	public static FlashExplosion fX;
	Image thisR;

	void Awake () {
		fX = this;
		thisR = GetComponent<Image>();
		thisR.enabled = false;
	}
	
	public void Flash () {
		StartCoroutine(FlashPlay());
	}
	
	IEnumerator FlashPlay () {
		thisR.enabled = true;
		yield return new WaitForSeconds(0.05f);
		thisR.enabled = false;
		yield return new WaitForSeconds(0.05f);
		thisR.enabled = true;
		yield return new WaitForSeconds(0.05f);
		thisR.enabled = false;
	}
}
