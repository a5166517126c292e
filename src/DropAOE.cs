/*
 * A pickup drifts at a random speed and bounces off walls tagged Lateral or Horizontal. When the
 * ship touches it, it plays the pickup sound, adds one AOE charge through the button found by tag,
 * and disappears. Otherwise, after 15 seconds the Deactivate coroutine blinks it and disables it.
 * Move and Deactivate run side by side from OnEnable.
 */
using UnityEngine;
using System.Collections;

public class DropAOE : MonoBehaviour {
	
	private Transform thisT;
	private Renderer thisR;
	private Vector3 dir;
	private AoeButton aoe = null;
	private float vel;
	
	private void Awake () {
		GameObject temp = GameObject.FindGameObjectWithTag("AOE_Text");
		if (temp) {
			aoe = temp.GetComponent<AoeButton>();
		}
		
		thisT = transform;
		thisR = GetComponent<Renderer>();
		gameObject.SetActive(false);
	}
	private void OnEnable () {
		thisR.enabled = true ;
		// Both components fall in 0..359, so every drop sets off toward the upper right. The
		// vector is not normalized, so the step is vel*deltaTime unless dir is shorter than that;
		// with both components 0 the drop does not move.
		dir = new Vector3(Random.Range(0,360), Random.Range(0,360), 0);
		
		//velocidad
		vel = Random.Range(12,50);
		
		//desactivar
		StartCoroutine("Deactivate");
		
		//moverse
		StartCoroutine("Move");
	}
	private IEnumerator Move () {
		while (true) {
			dir.z=0;
			// The target is one whole dir ahead, so in practice the drop moves vel units per
			// second; int Random.Range(12,50) makes that 12 to 49.
			thisT.position = Vector3.MoveTowards(thisT.position, thisT.position + dir, vel*Time.deltaTime);
			yield return null;
		}
	}
	private void OnTriggerEnter (Collider other) {
		if (other.gameObject.tag == "Ship") {
            AudioFx.audioFX.PickUp();
            if (aoe) {
				aoe.AddAOE();
			}
			gameObject.SetActive(false);
		}
		//sentido
		if (other.gameObject.tag == "Lateral") {
			dir.x *= -1;
		}
		if (other.gameObject.tag == "Horizontal") {
			dir.y *= -1;
		}
	}
	//++++ desactivar ++++++
	private IEnumerator Deactivate () {
		yield return new WaitForSeconds(15);
		//efecto
		for (int i=0; i< 10; i++) {
			thisR.enabled = false;
			yield return new WaitForSeconds(0.1f);
			thisR.enabled = true;
			yield return new WaitForSeconds(0.1f);
		}
		gameObject.SetActive(false);
	}
}
