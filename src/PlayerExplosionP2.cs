/*
 * Shows the second player's explosion by flashing the screen and disabling itself after 0.5 s. It
 * makes no UI calls, so the remote death does not end the local game.
 */
using UnityEngine;
using System.Collections;

public class PlayerExplosionP2 : MonoBehaviour {

	private void Awake () {
		gameObject.SetActive(false);
	}
	private void OnEnable () {
		FlashExplosion.fX.Flash();
		StartCoroutine("Play");
	}
	private IEnumerator Play () {
		
		yield return new WaitForSeconds(0.5f);
		
		gameObject.SetActive(false);
	}
}
