/*
 * Once per second while GPGS_Manager.mp_Manager.add is 1, silently fires pool 5 from the left and
 * right points. Otherwise it polls each frame without firing.
 */
using UnityEngine;
using System.Collections;

public class Weapon4P2 : MonoBehaviour
{
	public Transform spawnPointL;
	public Transform spawnPointR;
	private float nTime;
	
	void OnEnable()
	{
		StartCoroutine(FireSpawn());
	}
	
	IEnumerator FireSpawn()
	{
		while(true)
		{
			if(nTime < Time.time && GPGS_Manager.mp_Manager.add == 1)
			{
				//SHOOT NOT REALLY FAST
				nTime = Time.time + 1f;

				//FREE ENEMY SHOOTS
				SP.sp.ActiveObjPool(5, spawnPointL);
				SP.sp.ActiveObjPool(5, spawnPointR);
			}
			
			yield return null;	
		}
	}
}
