/*
 * Tracks the remaining area-of-effect charges, starting from GV.w_AOE, and writes the count into
 * textAOE after every change.
 */
using UnityEngine;
using UnityEngine.UI;

public class AoeButton : MonoBehaviour {

	public Text textAOE;
	int aoeCount;

	void Awake () {
		aoeCount = GV.w_AOE;
	}

	void Start () {
		textAOE.text = aoeCount.ToString();
	}

	public void AOE () {
		// A charge is spent only when SP.shot5 is inactive and aoeCount is above zero; otherwise
		// the error sound plays and nothing changes.
		if(!SP.shot5.gameObject.activeSelf && aoeCount>0) {
			AudioFx.audioFX.AOE();
			SP.shot5.position = GV.playerPos;
			SP.shot5.gameObject.SetActive (true);
			
			if(GV.gameMode == 2) {
				GPGS_Manager.mp_Manager.SendInformation(8, 0);
			}
			
			aoeCount--;
			textAOE.text = aoeCount.ToString();
			
		} else {
			AudioFx.audioFX.Error();
		}
	}
	
	public void AddAOE () {
		aoeCount++;
		textAOE.text = aoeCount.ToString();
	}
}
