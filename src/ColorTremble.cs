/*
 * While enabled, sets this Image to white each frame with a random alpha from 0.25 to 0.75, so it
 * flickers.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ColorTremble : MonoBehaviour {
	
	Image thisI;

	void Awake () {
		thisI = GetComponent <Image>();
	}

	void OnEnable () {
		StartCoroutine(Play ());
	}

	IEnumerator Play() {
		// Only alpha varies, so any tint set on the Image is replaced by white.
		Color colorI = Color.white;
		while(true) {
			float rgbValue = Random.Range(0.25f, 0.75f);
			colorI.a = rgbValue;
			thisI.color = colorI;
			yield return null;
		}
	}

}
