/*
 * Eases a follower object toward the second player's reported position and, after Deactivate,
 * eases it back to a parking spot below the play area before disabling it five seconds later. The
 * easing factor restarts at 2 on enable and on Deactivate, then grows by 0.1 per frame up to 20.
 * The follow therefore starts soft and tightens within about 180 frames.
 */
using UnityEngine;
using System.Collections;

public class AddSmothFollowP2 : MonoBehaviour {
	
	private Transform thisT;
	private float vel;
	private bool Off;
	
	private void Awake () {
		thisT = transform;
		thisT.position = new Vector3 (0,-120,0);
		Off = false;
		vel = 2f;
		gameObject.SetActive(false);
	}
	private void OnEnable () {
		vel = 2f;
		Off = false;
		// Snap sideways to the other player's x but start from the parked height, so the follower
		// rises into place instead of sliding in from the side.
		thisT.position = new Vector3 (GPGS_Manager.mp_Manager.posP2.x,-120,0);
		StartCoroutine("Play");
	}
	private IEnumerator Play () {
		while (true) {
			
			if (vel<20) {vel+= 0.1F;}
			
			if (Off) {
				thisT.position = Vector3.Lerp (thisT.position, new Vector3 (0,-120,0) ,vel*Time.deltaTime);
			} else {
				thisT.position = Vector3.Lerp (thisT.position, new Vector3 (GPGS_Manager.mp_Manager.posP2.x, GPGS_Manager.mp_Manager.posP2.y,0) ,vel*Time.deltaTime);
			}
			yield return null;
		}
	}
	public void Deactivate () {
		vel = 2f;
		Off = true;
		StartCoroutine("Disable");
	}
	private IEnumerator Disable () {
		yield return new WaitForSeconds (5f);
		thisT.position = new Vector3 (0,-120,0);
		gameObject.SetActive(false);
	}
}
