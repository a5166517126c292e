/*
 * Once per second while GV.w_Add is 1, plays the add sound and fires pool 5 from the left and
 * right points. Otherwise the coroutine just polls each frame.
 */
using UnityEngine;
using System.Collections;

public class Weapon4 : MonoBehaviour 
{
	public Transform spawnPointL;
	public Transform spawnPointR;
	private float nTime;
	
	void OnEnable () 
	{
		StartCoroutine(FireSpawn());
	}

	IEnumerator FireSpawn()
	{
		while (true)
		{
			if(nTime < Time.time && GV.w_Add == 1)
			{
				//SHOOT NOT REALLY FAST
				nTime = Time.time + 1f;
				
				if(AudioFx.audioFX)
				{
					//AUDIO FX
					AudioFx.audioFX.AddBulletPlay();
				}
				
				//FREE ENEMY SHOOTS
				SP.sp.ActiveObjPool(5, spawnPointL);
				SP.sp.ActiveObjPool(5, spawnPointR);
			}
			
			yield return null;	
		}
	}
}
