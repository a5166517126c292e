/*
 * On each enable, fills this object's Text with the word that the tagged Language object gives for
 * the object's name, and leaves the text unchanged if no such object exists.
 */
using UnityEngine;
using UnityEngine.UI;

public class UiGetLanguage : MonoBehaviour
{
	Language languageObj;
	Text textObj;

	void Awake()
	{
		GameObject LanguagenObj = GameObject.FindGameObjectWithTag("Language");
		if(LanguagenObj)languageObj = LanguagenObj.GetComponent<Language>();
		
		textObj = GetComponent<Text>();
	}
	
	 void OnEnable()
	{
		if(languageObj)textObj.text = languageObj.GetWords(gameObject.name);	
	}

}
