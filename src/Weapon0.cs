using UnityEngine;
using System.Collections;

/// <summary>
/// The first ship weapon, firing every 0.25 seconds. Each level adds two more shots: level 1 fires
/// 1 shot, level 2 fires 3 and level 3 fires 5.
/// </summary>
public class Weapon0 : MonoBehaviour 
{
	//SPAWN POINTS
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
				//SHOOT FAST
				nTIme = Time.time + 0.25f;
				
				if(AudioFx.audioFX)
				{
					//AUDIO FX FROM BULLETS
					AudioFx.audioFX.BulletPlay();
				}
				
				//BULLETS FROM GV.w_LvLShip
				if(GV.w_LvlShip >= 1)
				{
					//SHOW YELLOW BULLET ON LEVEL 0
					SP.sp.ActiveObjPool(0, spawnPoint[0]);
				}
				
				// spawnPoint needs at least 5 entries once the level reaches 3.
				if(GV.w_LvlShip >= 2)
				{
					//LEVEL 1 SYNCHRONIZED
					SP.sp.ActiveObjPool(1, spawnPoint[1]);
					SP.sp.ActiveObjPool(1, spawnPoint[2]);
				}
				
				if(GV.w_LvlShip >= 3)
				{
					//LEVEL 2 SYNCHRONIZED
					SP.sp.ActiveObjPool(1, spawnPoint[3]);
					SP.sp.ActiveObjPool(1, spawnPoint[4]);
				}
			}
			
			yield return null;	
		}
	}
}
