using UnityEngine;

public class ScaleToScreenResolution : MonoBehaviour {
	void Awake () {
		// Width is scaled relative to a 0.6 aspect; a 16:9 landscape screen (1.78) stretches x by
		// about 2.96.
		float fixedScreenWidth = 0.6f; // use your device aspect ratio number here
		float screenAspect = (float)Screen.width / (float)Screen.height;
		transform.localScale = new Vector3( transform.localScale.x * screenAspect / fixedScreenWidth,transform.localScale.y,  transform.localScale.z );
	}
}
