/*
 * In mission mode, shows progress from scene start to GV.missionTime as a slider updated once a
 * second; in any other mode it hides itself.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class MissionBar : MonoBehaviour {
	Slider bar;

	// Use this for initialization
	void Start () {
		bar = GetComponent<Slider> ();
		if (GV.gameMode == 1) {
			bar.minValue = Time.time; //Inicio de mision
			bar.maxValue = GV.missionTime; //Fin de mision
			bar.value = Time.time;
			StartCoroutine (Play ());
		} else {
			gameObject.SetActive (false);
		}
	}

	IEnumerator Play (){
		while (true) {
			// Stops advancing once the end time has passed, leaving the bar at its last value.
			if (GV.missionTime > Time.time) {
				bar.value = Time.time;
			}
			yield return new WaitForSeconds(1f);
		}
	}
}
