/*
 * Tints material slot num of this renderer with color in Awake, then removes the component.
 */
using UnityEngine;

public class T_ColorNum : MonoBehaviour {

	public Color32 color;
	public int num;

	void Awake () {
		Color targetColor = color;
		GetComponent<Renderer>().materials[num].color = targetColor;
		Destroy(this);
	}
}
