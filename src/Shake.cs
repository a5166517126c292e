/*
 * Steps the object through fixed positions from posCamera 0.05 seconds apart when ShakeExp is
 * called, then returns it to the position captured in Awake.
 */
using UnityEngine;
using System.Collections;

public class Shake : MonoBehaviour {
	public static Shake shake;
	Transform thisT;
	Vector3 originalPos;
	Vector3[] posCamera = new Vector3[]{
		new Vector3(-0.1f, 0.3f, 800), new Vector3(-0.4f, 0, 800.2f), new Vector3(-0.3f, 0, 800), new Vector3(-0.2f, 0.2f, 799.8f),
		new Vector3(0.1f, 0, 799.8f), new Vector3(-0.1f, -0.1f, 800.2f), new Vector3(0.1f, 0, 799.8f), new Vector3(-0.1f, -0.1f, 800.2f),
		new Vector3(0.3f, -0.4f, 799.9f), new Vector3(-0.4f, 0, 800.5f), new Vector3(-0.7f, 0, 800), new Vector3(-0.2f, 0.3f, 799.9f),
		new Vector3(0.2f, 0, 799.6f), new Vector3(-0.4f, -0.2f, 800.5f), new Vector3(0.1f, 0, 799.7f), new Vector3(-0.3f, -0.4f, 800.3f)
		};

	void Awake () {
		shake = this;
		thisT = transform;
		originalPos = thisT.position;
	}

	public void ShakeExp(){
		StartCoroutine(ShakePlay());
	}
	IEnumerator ShakePlay () {
		// Only entries 0 to 14 of the sixteen are used.
		for(int i=0; i<15; i++){
			// Entries are absolute positions, not offsets; a second ShakeExp mid-shake runs
			// alongside the first, and both restore originalPos at the end.
			thisT.position = posCamera[i];
			yield return new WaitForSeconds(0.05f);
		}
		thisT.position = originalPos;
	}
}
