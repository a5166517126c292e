// Stand-in for the AdMob wrapper the scripts call (AdmobIniBanner): no ad network, an
// interstitial is a log line, and none is shown once a purchase set GV.majakrias to 112.
using UnityEngine;

public class AdmobIniBanner : MonoBehaviour {

	public static AdmobIniBanner AIB;

	void Awake () {
		AIB = this;
		DontDestroyOnLoad (gameObject);
	}

	public void InterstitialShow () {
		if (GV.majakrias == 112) {
			return;
		}
		Debug.Log ("Ad: interstitial");
	}

	public void Exit () {
		Debug.Log ("Ad: exit");
	}
}
