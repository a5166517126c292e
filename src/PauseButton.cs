/*
 * Animates a pause button by moving its texture window across an atlas, then tells the level UI to
 * pause.
 */
using UnityEngine;
using System.Collections;

public class PauseButton : MonoBehaviour {

	Renderer plane;
	GameObject MainMenu;

	void Awake () {
		plane = GetComponent<Renderer> ();
		plane.material.SetTextureOffset ("_MainTex", new Vector2 (0.375f, 0.75f));
		// Each frame is an eighth of the texture in each direction; offset 0.375 is the idle frame
		// and 0.5 is the pressed one.
		plane.material.SetTextureScale ("_MainTex", new Vector2 (0.125f, 0.125f));
		MainMenu = GameObject.FindGameObjectWithTag ("UI_Level");
	}
	void OnEnable() {
		plane.material.SetTextureOffset ("_MainTex", new Vector2 (0.375f, 0.75f));
	}

	public void Pause () {
		StartCoroutine (Press ());
	}

	IEnumerator Press () {
		AudioFx.audioFX.Button ();
		plane.material.SetTextureOffset ("_MainTex", new Vector2 (0.5f, 0.75f));
		// Holds the pressed frame for about 0.1 s counted with realtimeSinceStartup, so the time
		// scale does not change the delay before ButtonPause is sent.
		var pauseTime = Time.realtimeSinceStartup + 0.1f;
		while (Time.realtimeSinceStartup < pauseTime) {
			yield return new WaitForSeconds(0.0f);
		}

		plane.material.SetTextureOffset ("_MainTex", new Vector2 (0.375f, 0.75f));
		MainMenu.SendMessage ("ButtonPause");
	}
}
