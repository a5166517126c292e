using UnityEngine;
using System.Collections;

/// <summary>
/// Fires every 0.2 seconds, always from spawn points 0 and 5, plus 2 per extra level: 2, 4 or 6
/// shots in all.
/// </summary>
public class Weapon1 : MonoBehaviour 
{
	public Transform[] spawnPoint;
	private float nTIme;
	
	void OnEnable () 
	{
		StartCoroutine(FireSpawn());
	}

	IEnumerator FireSpawn()
	{
		while (true)
		{
			// The timer starts at 0, so the first shot fires immediately on enable.
			if(nTIme < Time.time)
			{
				//NEW FIRE 0.25 is more fast
				nTIme = Time.time + 0.2f;
				
				if(AudioFx.audioFX)
				{
					//AUDIO FX
					AudioFx.audioFX.BulletPlay();
				}
				
				//NEW FIRE
				if(GV.w_LvlShip >= 1)
				{
					//LEVEL 0
					//IF YOU SET THE LEVEL AT MENU 3 UPGRADE YOU CAN USE THE INITIAL SURROUND
					SP.sp.ActiveObjPool(2, spawnPoint[0]);
					// spawnPoint needs 6 entries, because index 5 is used from level 1 onward.
					SP.sp.ActiveObjPool(2, spawnPoint[5]);
				}
				
				if(GV.w_LvlShip >= 2)
				{
					//LEVEL 1 
					SP.sp.ActiveObjPool(2, spawnPoint[1]);
					SP.sp.ActiveObjPool(2, spawnPoint[2]);
				}
				
				if(GV.w_LvlShip >= 3)
				{
					//LEVEL 2
					SP.sp.ActiveObjPool(2, spawnPoint[3]);
					SP.sp.ActiveObjPool(2, spawnPoint[4]);
				}
			}
			
			yield return null;	
		}
	}
}
