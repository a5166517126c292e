/*
 * Each enable, shows 100 × GV.difficulty on this Text, raised to at least 100.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextContinueAmount : MonoBehaviour {
	
	void OnEnable () {
		int cAmount = 100 * GV.difficulty;
		if (cAmount < 100) {
			cAmount = 100;
		}
		GetComponent <Text> ().text = cAmount.ToString ();
	}

}
