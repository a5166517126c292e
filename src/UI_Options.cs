/*
 * Keeps both sliders in step with GV.music and GV.fx: values load on enable, changes write back,
 * and music applies live.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_Options : MonoBehaviour {

	public Slider musicVol;
	public Slider fxVol;
	public AudioSource music;


	///<summary>
	/// Ventanas.
	///</summary>
	void OnEnable () {
		musicVol.value = GV.music;
		fxVol.value = GV.fx;
	}
	public void UpdateMusicVol () {
		GV.music = musicVol.value;
		music.volume =GV.music;
	}
	public void UpdateFxVol () {
		GV.fx = fxVol.value;
	}
}
