/*
 * On each enable shows the spanish or english sprite to match GV.nLanguage; any other value leaves
 * the sprite unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonLanguageIcon : MonoBehaviour {
	
	public Image languageImage;
	public Sprite spanish;
	public Sprite english;

	void OnEnable () {
		if(GV.nLanguage == "SPANISH") {
			languageImage.sprite = spanish;
		} else if(GV.nLanguage == "ENGLISH") {
			languageImage.sprite = english;
		}
	}
}
