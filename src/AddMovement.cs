/*
 * Play starts a new Movement sampler every frame; each compares the position across 0.1 seconds,
 * sizing the jet lines from vertical change and yawing from horizontal change.
 */
using UnityEngine;
using System.Collections;

public class AddMovement : MonoBehaviour {
	public LineRenderer[] jet;
	Transform thisT;

	void Awake () {
		thisT = transform;
	}

	void OnEnable () {
		StartCoroutine(Play());
	}
	IEnumerator Play () {
		while(true){
			StartCoroutine(Movement());
			yield return null;
		}
	}
	IEnumerator Movement () {
		float Y = thisT.position.y;
		float X = thisT.position.x;
		yield return new WaitForSeconds(0.1f);
		float Dif = Y - thisT.position.y;
		if (Y > thisT.position.y){
			// Falling 1 unit gives -1.5 + 0.5 = -1.0; the endpoint is capped at -0.5.
			if (-1.5f + Dif/2 > -0.5f){
				Scale(-0.5f);
			}else{
				Scale(-1.5f + Dif/2);
			}
		}else if (Y < thisT.position.y){
			Scale(-1.5f + Dif/4);
		}else{
			Scale(-1.5f);
		}
		// A 10 unit move to the right gives a 30 degree yaw.
		float Angle = (thisT.position.x - X)*3;
		if (Angle < 50 && Angle > -50){
			thisT.eulerAngles = new Vector3(0, Angle, 0);
		}
	}
	void Scale (float ScaleJet) {
		for (int i = 0; i < jet.Length; i++) {
			jet[i].SetPosition(1, new Vector3(0, ScaleJet, 0));
		}
	}
}
