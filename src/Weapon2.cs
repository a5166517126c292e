using UnityEngine;
using System.Collections;

public class Weapon2 : MonoBehaviour 
{
	public Transform spawnPoint;
	private float nTime;
	
	void OnEnable () 
	{
		StartCoroutine(FireSpawn());
	}

	IEnumerator FireSpawn()
	{
		while (true)
		{
			if(nTime < Time.time)
			{
				//FIREEE 0.3f is a good shoot, try with your own damage
				nTime = Time.time + 0.3f / GV.w_LvlShip;
				
				if(AudioFx.audioFX)
				{
					AudioFx.audioFX.BulletPlay();
				}
				
				// This is a single shot; a higher level only makes it fire faster.
				SP.sp.ActiveObjPool(3, spawnPoint);
			}
			
			yield return null;	
		}
	}
}
