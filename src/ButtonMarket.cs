/*
 * Opens the store link that matches gv.nStore half a second after Selected is called. Awake looks
 * up gv once, through the object tagged GeneralVars, and leaves it unset if no such object exists.
 */
using UnityEngine;
using System.Collections;

public class ButtonMarket : MonoBehaviour {

	public string googlePlay;
	public string samsung;
	public string amazon;
	public string getJar;
	public string slideMe;
	public string playPhone;
	public string  tstore;
	public string iOS;
	
	GV gv;

	void Awake () {
		GameObject generalVars = GameObject.FindGameObjectWithTag ("GeneralVars");
		if(generalVars) {
			gv = generalVars.GetComponent <GV>();
		}
	}

	public void Selected () {
		StartCoroutine (Press());
	}

	IEnumerator Press () {
		// WaitForSeconds counts scaled game time, so the delay stretches or stops with
		// Time.timeScale.
		yield return new WaitForSeconds(0.5f);
		// A store value with no branch below opens nothing.
		if(gv.nStore == GV.store.GooglePlay) {
			Application.OpenURL (googlePlay);
		} else if(gv.nStore == GV.store.Samsung) {
			Application.OpenURL (samsung);
		} else if(gv.nStore == GV.store.Amazon) {
			Application.OpenURL (amazon);
		} else if(gv.nStore == GV.store.GetJar) {
			Application.OpenURL (getJar);
		} else if(gv.nStore == GV.store.SlideMe) {
			Application.OpenURL (slideMe);
		} else if(gv.nStore == GV.store.PlayPhone) {
			Application.OpenURL (playPhone);
		} else if(gv.nStore == GV.store.Tstore) {
			Application.OpenURL (tstore);
		}
	}
}
