/*
 * While enabled, loops index frames of one sheet row without end, one frame per rendered frame;
 * unlike the one-shot players it stays active after Awake.
 */
using UnityEngine;
using System.Collections;

public class T_SurikenSimple : MonoBehaviour {

	public Vector2 dim;
	public int line;
	public int index;

	Vector2[] offset;

	Renderer thisR;

	/// <summary>
	/// Keeps its value across disable and enable, so playback resumes at the frame where it
	/// stopped.
	/// </summary>
	int num;

	void Awake () {
		offset = new Vector2[index];
		thisR = GetComponent<Renderer>();
		Vector2 scale= new Vector2 (1.0f / dim.x, 1.0f / dim.y);
		for(int i=0; i<index; i++) {
			offset[i] = new Vector2 (i * scale.x, 1 - scale.y - line * scale.y);
		}
		thisR.material.SetTextureScale ("_MainTex", scale);
	}

	void OnEnable () {
		StartCoroutine (Play());
	}

	IEnumerator Play () {
		while(true) {
			thisR.material.SetTextureOffset ("_MainTex", offset[num]);
			num++;
			// Wraps after the last frame, e.g. index 4 shows frames 0, 1, 2, 3, 0.
			if(num >= index) {
				num = 0;
			}
			yield return null;
		}
	}
	
}
