/*
 * Each time it is enabled, sets this Image's sprite to the one matching gv.nStore, using the GV
 * and Image references cached in Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_ImageMarketChange : MonoBehaviour {

	public Sprite googlePlay;
	public Sprite samsung;
	public Sprite amazon;
	public Sprite getJar;
	public Sprite slideMe;
	public Sprite playPhone;
	public Sprite tstore;
	public Sprite iOS;

	private GV gv;
	private Image icon;

	/// <summary>
	/// Awake runs before the first OnEnable, so both references are ready; a GeneralVars-tagged GV
	/// object and an Image on this object are required.
	/// </summary>
	void Awake () {
		GameObject gameManagerObject = GameObject.FindGameObjectWithTag("GeneralVars");
		if (gameManagerObject != null)
		{
			gv = gameManagerObject.GetComponent <GV>();
		}	
		icon = GetComponent <Image>();
	}

	/// <summary>
	/// Stores without a branch here keep whatever sprite the Image already has.
	/// </summary>
	void OnEnable()
	{
		if (gv.nStore == GV.store.GooglePlay) {
			icon.sprite = googlePlay;
		}
		else if (gv.nStore == GV.store.Samsung) {
			icon.sprite = samsung;
		}
		else if (gv.nStore == GV.store.Amazon) {
			icon.sprite = amazon;
		}
		else if (gv.nStore == GV.store.GetJar) {
			icon.sprite = getJar;
		}
		else if (gv.nStore == GV.store.SlideMe) {
			icon.sprite = slideMe;
		}
		else if (gv.nStore == GV.store.PlayPhone) {
			icon.sprite = playPhone;
		}
		else if (gv.nStore == GV.store.Tstore) {
			icon.sprite = tstore;
		}
	}
}
