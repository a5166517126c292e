/*
 * Plays song[0] first, then every 63 seconds starts a randomly chosen clip from song, which may be
 * the same one again.
 */
using UnityEngine;
using System.Collections;

public class AudioGame : MonoBehaviour {
	
	public AudioClip[] song = new AudioClip[4];
	float nTime;

	IEnumerator Start () {
		// With music off the component is removed and nothing is played.
		if(GV.music == 0) {
			Destroy (this);
			yield break;
		}
		GetComponent<AudioSource>().clip = song[0];
		GetComponent<AudioSource>().Play();
		// The interval runs on real time, so the next switch is not delayed when Time.timeScale
		// changes.
		nTime = Time.realtimeSinceStartup + 63;
		while(true) {
			if(nTime < Time.realtimeSinceStartup) {
				nTime = Time.realtimeSinceStartup + 63;	
				int soundToPlay = Random.Range(0,song.Length);
				GetComponent<AudioSource>().clip = song[soundToPlay];
				GetComponent<AudioSource>().Play();
			}
			yield return null;
		}
	}
}
