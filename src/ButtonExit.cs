/*
 * While enabled, pressing Escape clicks this object's Button; GV.nExitTime is shared, so a press
 * within a second of the last accepted one is ignored.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class ButtonExit : MonoBehaviour {
	
	Button button;
	
	void Awake () {
		button = gameObject.GetComponent<Button>();
	}

	void OnEnable () {
		StartCoroutine(Play());
	}

	IEnumerator Play () {
		while(true) {
			if(Input.GetKeyDown (KeyCode.Escape) && GV.nExitTime < Time.realtimeSinceStartup) {
				GV.nExitTime = Time.realtimeSinceStartup + 1;
				button.onClick.Invoke();
			}
			yield return null;
		}
	}
}
