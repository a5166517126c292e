/*
 * Loads the string table for the saved language from an XML resource and looks words up in it by
 * element name; any name outside the six listed falls back to ENGLISH.
 */
using UnityEngine;
using System.Xml;

public class Language : MonoBehaviour {

	XmlNodeList wordsXML;

	void Awake() {
		if (PlayerPrefs.HasKey ("Language")) {
			GV.nLanguage = PlayerPrefs.GetString ("Language");
		}
		TextAsset languageXML = Resources.Load ("Languages/LanguagesXML") as TextAsset;
		XmlDocument _xmlDocument = new XmlDocument ();
		_xmlDocument.LoadXml (languageXML.text);

		XmlNodeList nodeLanguage;
		if (GV.nLanguage == "ENGLISH" || GV.nLanguage == "SPANISH" || GV.nLanguage == "GERMAN" || GV.nLanguage == "KOREAN" || GV.nLanguage == "JAPANESE" || GV.nLanguage == "RUSSIAN") {
			nodeLanguage = _xmlDocument.GetElementsByTagName (GV.nLanguage);
		} else {
			nodeLanguage = _xmlDocument.GetElementsByTagName ("ENGLISH");
		}
		// If several elements match the language, the children of the last one are kept.
		foreach (XmlNode nLanguage in nodeLanguage) {
			wordsXML = nLanguage.ChildNodes;
		}
	}

	public string GetWords (string name) {
		string words = string.Empty;

		if (wordsXML != null) {
			foreach (XmlNode word in wordsXML) {
				// With duplicate names the last match wins; no match, or no table, returns an
				// empty string.
				if (word.Name == name) {
					words = word.InnerText;
				}
			}
		}

		return words;
	}
}
