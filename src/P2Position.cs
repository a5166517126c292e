/*
 * Eases an object toward a point 20 units below the second player's reported position. Each frame
 * it moves a 20*deltaTime fraction of the remaining gap, so it follows closely but smoothly.
 */
using UnityEngine;
using System.Collections;

public class P2Position : MonoBehaviour {
	
	private Transform thisT;
	
	private void Awake () {
		thisT = transform;
	}
	private void OnEnable () {
		StartCoroutine("Play");
	}
	
	private IEnumerator Play () {
		while (true) {
			
			thisT.position = Vector3.Lerp (thisT.position, new Vector3 (GPGS_Manager.mp_Manager.posP2.x, GPGS_Manager.mp_Manager.posP2.y-20,0) ,20*Time.deltaTime);
			
			yield return null;
		}
	}
}
