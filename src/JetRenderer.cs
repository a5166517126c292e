/*
 * Animates a jet flame from a sprite sheet and can blink it on and off. Awake scales the texture
 * to one cell of a 16 by 8 grid and precomputes eight offsets along its top row. Play steps
 * through those offsets every 0.02 s and wraps around. The frame index is kept between enables.
 */
using UnityEngine;
using System.Collections;

public class JetRenderer : MonoBehaviour {
	
	private Vector2[] offset;
	private Renderer thisR;
	
	private int num;
	
	private void Awake () {
		offset = new Vector2[8];
		thisR = GetComponent<Renderer>();
		//material
		Vector2 temp;
		temp.x = 0.0625F;
		temp.y = 0.125F;
		for (int i=0; i<8; i++) {
			// Offsets are i/16 across and 0.875 up, which selects cells 0..7 of the top row.
			offset[i].x = (i)*temp.x;
			offset[i].y = (1F-temp.y)-(0*temp.y);
		}
		thisR.material.SetTextureScale("_MainTex", temp);
	}
	private void OnEnable () {
		StartCoroutine("Reload");
		StartCoroutine("Play");
	}
	
	private IEnumerator Play () {
		while (true) {
			
			thisR.material.SetTextureOffset("_MainTex", offset[num]);
			
			num ++;
			if (num >= offset.Length) {num =0;}
			
			yield return new WaitForSeconds(0.02F);
		}
	}
	
	/// <summary>
	/// Four 1-second off/on cycles make a 4 s blink, which runs alongside Play.
	/// </summary>
	public IEnumerator Reload () {
		for (int i=0; i<4; i++) {
			thisR.enabled = false;
			yield return new WaitForSeconds(0.5f);
			thisR.enabled = true;
			yield return new WaitForSeconds(0.5f);
		}
	}
}
