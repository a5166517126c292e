/*
 * Every 0.25 seconds while GV.w_Add is 0, plays the add sound and fires pool 4 from three right
 * and three left points. At other values it keeps polling each frame without firing.
 */
using UnityEngine;
using System.Collections;

public class Weapon3 : MonoBehaviour 
{
	public Transform[] spawnPointL;
	public Transform[] spawnPointR;
	private float nTIme;
	
	void OnEnable () 
	{
		StartCoroutine(FireSpawn());
	}

	IEnumerator FireSpawn()
	{
		while (true)
		{
			if(nTIme < Time.time && GV.w_Add == 0)
			{
				//SHOOT FAST
				nTIme = Time.time + 0.25f;
				
				if(AudioFx.audioFX)
				{
					//AUDIO FX
					AudioFx.audioFX.AddBulletPlay();
				}

				//SHOOT SPREAD PRETTY WELL
				for(int a = 0; a < 3;a ++)
				{
					SP.sp.ActiveObjPool(4, spawnPointR[a]);
					SP.sp.ActiveObjPool(4, spawnPointL[a]);
				}
			}
			
			yield return null;	
		}
	}
}
