/*
 * Fires a silent main-gun pattern every 0.25 seconds, leveled by GPGS_Manager.mp_Manager.wLvl.
 * Levels stack: level 1 fires pool 0 from point 0, level 2 adds pool 1 from points 1 and 2, and
 * level 3 adds points 3 and 4.
 */
using UnityEngine;
using System.Collections;

public class Weapon0P2 : MonoBehaviour 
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
			// nTIme starts at 0, so the first volley fires on the first frame.
			if(nTIme < Time.time)
			{
				//SHOOT FAST
				nTIme = Time.time + 0.25f;

				//BULLETS FROM GV.w_LvLShip
				if(GPGS_Manager.mp_Manager.wLvl >= 1)
				{
					//SHOW YELLOW BULLET ON LEVEL 0
					SP.sp.ActiveObjPool(0, spawnPoint[0]);
				}
				
				if(GPGS_Manager.mp_Manager.wLvl >= 2)
				{
					//LEVEL 1 SYNCHRONIZED
					SP.sp.ActiveObjPool(1, spawnPoint[1]);
					SP.sp.ActiveObjPool(1, spawnPoint[2]);
				}
				
				// spawnPoint needs five entries once the level reaches 3.
				if(GPGS_Manager.mp_Manager.wLvl >= 3)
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
