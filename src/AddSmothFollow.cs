/*
 * Eases the object toward GV.playerPos each frame with a Lerp rate that climbs from 2 by 0.1 per
 * frame to about 20; Deactivate resets the rate, retargets y -120 and hides the object after five
 * seconds.
 */
using UnityEngine;
using System.Collections;

public class AddSmothFollow : MonoBehaviour {
	Transform thisT;
	float vel;
	bool Off;

	void Awake () {
		thisT = transform;
		thisT.position = new Vector3(0, -120, 0);
		Off = false;
		vel = 2;
		gameObject.SetActive(false);
	}
	void OnEnable () {
		vel = 2;
		Off = false;
		thisT.position = new Vector3(GV.playerPos.x, -120, 0);
		StartCoroutine(Play());
	}
	IEnumerator Play () {
		while(true){
			// At rate 20 and 60 fps, each frame closes a third of the remaining gap.
			if (vel < 20){
				vel += 0.1f;
			}
			if (Off){
				thisT.position = Vector3.Lerp(thisT.position, new Vector3(0, -120, 0), vel*Time.deltaTime);
			}else{
				thisT.position = Vector3.Lerp(thisT.position, GV.playerPos, vel*Time.deltaTime);
			}
			yield return null;
		}
	}
	public void Deactivate () {
		vel = 2;
		Off = true;
		StartCoroutine(Disable());
	}
	IEnumerator Disable () {
		yield return new WaitForSeconds(5);
		thisT.position = new Vector3(0, -120, 0);
		gameObject.SetActive(false);
	}
}
