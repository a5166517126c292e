/*
 * Plays index frames from one sheet row at 0.02 s each on every enable, while planeT is turned by
 * a random angle and grows 0.05 per frame in x and y; afterwards planeT's scale is restored and
 * the object deactivates. Frames are drawn on thisR, and both fields are set from outside.
 */
using UnityEngine;
using System.Collections;

public class T_SurikenScaleRotate : MonoBehaviour {
	public Transform planeT;
	public Renderer thisR;
	public Vector2 dim;
	public int line;
	public int index;
	
	Vector2[] offset;
	
	void Awake () {
		offset = new Vector2[index];
		Vector2 scale= new Vector2 (1.0f / dim.x, 1.0f / dim.y);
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
		float scale = planeT.localScale.x;
		// The random turn is multiplied onto the current rotation and not reset, so turns add up
		// over plays.
		planeT.rotation *= Quaternion.Euler (0, 0, Random.Range(0f, 360f));
		for(int i=0; i<index; i++) {
			thisR.material.SetTextureOffset ("_MainTex", offset[i]);
			planeT.localScale += new Vector3 (0.05f, 0.05f, 0);
			yield return new WaitForSeconds (0.02f);
		}
		planeT.localScale = new Vector3(scale, scale, 1);
		gameObject.SetActive (false);
	}	
}
