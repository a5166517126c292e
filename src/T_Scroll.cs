/*
 * While enabled, moves the main texture offset by t_Anim times 0.01 per second, e.g. (100, 0)
 * shifts it one full width per second; the offset is kept between enables.
 */
using UnityEngine;
using System.Collections;

public class T_Scroll : MonoBehaviour {

	public Vector2 t_Anim;
	Renderer thisR;
	Vector2 offset;

	void Awake () {
		thisR = GetComponent<Renderer>();
	}

	void OnEnable () {
		StartCoroutine(Play());
	}
	
	IEnumerator Play () {
		while(true) {
			offset += t_Anim * Time.deltaTime * 0.01f;
			thisR.material.mainTextureOffset = offset;
			yield return null;
		}
	}
	
}
