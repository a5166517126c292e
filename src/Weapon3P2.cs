/*
 * Every 0.25 seconds while GPGS_Manager.mp_Manager.add is 0, silently fires pool 4 from three
 * right and three left points. Each array needs at least three entries.
 */
using UnityEngine;
using System.Collections;

public class Weapon3P2 : MonoBehaviour 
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
			if(nTIme < Time.time && GPGS_Manager.mp_Manager.add == 0)
			{
				//SHOOT FAST
				nTIme = Time.time + 0.25f;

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
