/*
 * Fires a silent pool-2 pattern every 0.2 seconds, leveled by GPGS_Manager.mp_Manager.wLvl. Level
 * 1 fires from points 0 and 5, level 2 adds points 1 and 2, and level 3 adds points 3 and 4.
 */
using UnityEngine;
using System.Collections;

public class Weapon1P2 : MonoBehaviour 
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
			if(nTIme < Time.time)
			{
				//SHOOT FAST
				nTIme = Time.time + 0.2f;

				// Point 5 is used from level 1, so spawnPoint needs six entries even at the lowest
				// level.
				if(GPGS_Manager.mp_Manager.wLvl >= 1)
				{
					//SHOW YELLOW BULLET ON LEVEL 0
					SP.sp.ActiveObjPool(2, spawnPoint[0]);
					SP.sp.ActiveObjPool(2, spawnPoint[5]);
				}
				
				if(GPGS_Manager.mp_Manager.wLvl >= 2)
				{
					//LEVEL 1 SYNCHRONIZED
					SP.sp.ActiveObjPool(2, spawnPoint[1]);
					SP.sp.ActiveObjPool(2, spawnPoint[2]);
				}
				
				if(GPGS_Manager.mp_Manager.wLvl >= 3)
				{
					//LEVEL 2 SYNCHRONIZED
					SP.sp.ActiveObjPool(2, spawnPoint[3]);
					SP.sp.ActiveObjPool(2, spawnPoint[4]);
				}
			}
			
			yield return null;	
		}
	}
}
