/*
 * Plays a sprite-sheet animation once per enable. Awake works out the frame offsets for the sheet
 * rows listed in line and deactivates the object; each enable turns PlaneText by a random angle,
 * steps through index frames every 0.04 s while growing it, then restores its scale and
 * deactivates again.
 */
using UnityEngine;
using System.Collections;

public class T_SurikenDistributor : MonoBehaviour {

	public Transform PlaneText;
	public Renderer myRenderer;
	public int dimX;
	public int dimY;
	public int[] line;
	public int index;
	
	Vector2[] offset;
	
	void Awake () {
		offset = new Vector2[index];
		Vector2 scale = new Vector2 (1.0f / dimX, 1.0f / dimY);
		for(int j=0; j<line.Length; j++) {
			for(int i=0; i<dimX; i++) {
				// Frame i+dimX*j is column i of sheet row line[j], e.g. dimX 4 and line {0,2} make
				// frames 0 to 3 from the top row and 4 to 7 from row 2, so index must be at least
				// line.Length times dimX.
				offset[i+dimX*j] = new Vector2 (i * scale.x, 1 - scale.y - line [j] * scale.y);
			}
		}
		myRenderer.material.SetTextureScale ("_MainTex", scale);
		gameObject.SetActive (false);
	}
	
	void OnEnable () {
		StartCoroutine(Play());
	}

	IEnumerator Play () {
		Vector3 scale = PlaneText.localScale;
		PlaneText.rotation *= Quaternion.Euler(0,0, Random.Range(0f, 360f));
		for(int i=0; i<index; i++) {
			myRenderer.material.SetTextureOffset ("_MainTex", offset[i]);
			PlaneText.localScale += new Vector3(0.2f, 0.2f, 0);
			yield return new WaitForSeconds(0.04f);
		}
		PlaneText.localScale = scale;
		gameObject.SetActive (false);
	}	
}
