/*
 * Tints this renderer's material with color once in Awake, then removes the component.
 */
using UnityEngine;

public class T_Color : MonoBehaviour {

	public Color32 color;

	void Awake () {
		Renderer thisR = GetComponent<Renderer>();
		thisR.material.color = color;
		Destroy(this);
	}
}
