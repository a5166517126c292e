/*
 * Shows one tile of an amountX by amountY texture grid, at column posX and row posY counted from
 * the top, then removes the component.
 */
using UnityEngine;

public class T_Distributor : MonoBehaviour {

	public int amountX = 1;
	public int amountY = 1;
	public int posX = 1;
	public int posY = 1;
	
	void Awake () {
		Vector2 scale = new Vector2(1.0f / amountX, 1.0f / amountY);
		// Example: a 4 by 2 grid with posX 1 and posY 0 gives scale (0.25, 0.5) and offset (0.25,
		// 0.5), the second tile of the top row.
		Vector2 offset = new Vector2(posX * scale.x, 1 - scale.y - posY * scale.y);
		Renderer thisR = GetComponent<Renderer>();
		thisR.material.SetTextureOffset("_MainTex", offset);
		thisR.material.SetTextureScale("_MainTex", scale);
		Destroy (this);
	}
}
