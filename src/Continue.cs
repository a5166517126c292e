/*
 * Runs a continue prompt: on enable it shows the price, tints the Yes button by whether the score
 * can pay, and counts down, clicking No when time runs out.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class Continue : MonoBehaviour {
	
	public Text textCount;
	public Text amount;
	public Button buttonYes;
	public Button buttonNo;
	public Color32 col;

	public void Awake () {
		ColorBlock buttonCol = buttonYes.colors;
		buttonCol.normalColor = col;
		buttonYes.colors = buttonCol;
	}

	public void OnEnable (){
		// The price is 100 per GV.difficulty with a floor of 100, e.g. difficulty 0 or 1 gives 100
		// and difficulty 3 gives 300.
		int value = 100*GV.difficulty;
		if(value < 100) {
			value = 100;
		}
		amount.text = value.ToString ();
		// The Yes button is tinted red when the score can't pay, and col when it can.
		if(GV.score < value) {
			ColorBlock buttonCol = buttonYes.colors;
			buttonCol.normalColor = Color.red;
			buttonYes.colors = buttonCol;
		} else {
			// Calling Awake applies col again, which clears a red tint left from an earlier
			// enable.
			Awake ();
		}
		StartCoroutine(Press());
	}

	IEnumerator Press () {
		int i = 10;
		textCount.text = i.ToString();
		// Each pass waits one second of real time, so the text counts from 10 down to 0.
		for(int j=0; j<10; j++) {
			if(i > 0) {
				if(AudioFx.audioFX) {
					AudioFx.audioFX.BackCount();
				}
				float pauseTime = Time.realtimeSinceStartup + 1;
				while(Time.realtimeSinceStartup < pauseTime) {yield return new WaitForSeconds(0);}				
				i--;
				textCount.text = i.ToString();
			}
		}
		if(AudioFx.audioFX) {
			AudioFx.audioFX.BackCount();
		}
		// After 0 is shown one more second passes before No is clicked, so the prompt lasts eleven
		// seconds in all.
		float pause = Time.realtimeSinceStartup + 1;
		while(Time.realtimeSinceStartup < pause) {yield return new WaitForSeconds(0);}
		buttonNo.onClick.Invoke ();
	}
}
