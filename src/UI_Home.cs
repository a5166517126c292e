/*
 * On enable, shows buttonGPGS and hides buttonGC when gv.nStore is GooglePlay; other stores leave
 * both as the scene set them.
 */
using UnityEngine;

public class UI_Home : MonoBehaviour {

	public GameObject buttonGPGS;
	public GameObject buttonGC;
	
	private GV gv;
	
	void Awake ()
	{
		GameObject gameManagerObject = GameObject.FindGameObjectWithTag("GeneralVars");
		if (gameManagerObject != null)
		{
			gv = gameManagerObject.GetComponent <GV>();
		}	
	}

	/// <summary>
	/// Requires a GeneralVars-tagged object with GV to exist at Awake.
	/// </summary>
	void OnEnable()
	{
		if (gv.nStore == GV.store.GooglePlay) {
			buttonGPGS.SetActive (true);
			buttonGC.SetActive (false);
		}
	}
}
