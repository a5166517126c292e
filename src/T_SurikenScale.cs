/*
 * On every enable plays index frames from one sheet row at 0.02 s each, growing x and y by 0.05
 * per frame, then restores the scale and deactivates; Awake works out the frame offsets and leaves
 * the object inactive.
 */
using UnityEngine;
using System.Collections;

public class T_SurikenScale : MonoBehaviour {

	public Vector2 dim;
	public int line;
	public int index;

	Renderer thisR;
	Vector2[] offset;
	Transform thisT;

	void Awake () {
		thisT = transform;
		thisR = GetComponent<Renderer>();
		offset = new Vector2[index];
		Vector2 scale = new Vector2 (1.0f / dim.x, 1.0f / dim.y);
		for(int i=0; i<index; i++) {
			offset[i] = new Vector2 (i * scale.x, 1 - scale.y - line * scale.y);
		}
		thisR.material.SetTextureScale ("_MainTex", scale);
		gameObject.SetActive (false);
	}

	void OnEnable () {
		StartCoroutine (Play());
	}
	
	IEnumerator Play () {
		float scale = thisT.localScale.x;
		for(int i=0; i<index; i++) {
			thisR.material.SetTextureOffset ("_MainTex", offset[i]);
			thisT.localScale += new Vector3 (0.05f, 0.05f, 0);
			yield return new WaitForSeconds (0.02f);
		}
		// The restored scale is square, built from the starting x alone, with z set to 1.
		thisT.localScale = new Vector3(scale, scale, 1);
		gameObject.SetActive (false);
	}	
}
