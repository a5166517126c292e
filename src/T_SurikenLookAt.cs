/*
 * On every enable turns to face GV.playerPos and plays index frames from one sheet row at 0.02 s
 * each, growing 0.05 per frame on all axes, then resets the scale and deactivates; Awake works out
 * the frames and leaves the object inactive.
 */
using UnityEngine;
using System.Collections;

public class T_SurikenLookAt : MonoBehaviour {
	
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
		thisT.LookAt (GV.playerPos);
	}
	
	IEnumerator Play () {
		Vector3 scale = thisT.localScale;
		for(int i=0; i<index; i++) {
			thisR.material.SetTextureOffset ("_MainTex", offset[i]);
			thisT.localScale += new Vector3 (0.05f, 0.05f, 0.05f);
			yield return new WaitForSeconds (0.02f);
		}
		thisT.localScale = scale;
		gameObject.SetActive (false);
	}	
}
