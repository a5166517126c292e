using UnityEngine;
using System.Collections;

/// <summary>
/// The second player's copy of Weapon2, timed by the opponent's wLvl and without sound.
/// </summary>
public class Weapon2P2 : MonoBehaviour
{
	public Transform spawnPoint;
	private float nTime;
	
	void OnEnable()
	{
		StartCoroutine(FireSpawn());
	}
	
	IEnumerator FireSpawn()
	{
		while(true)
		{
			if(nTime < Time.time)
			{
				//FIREEE 0.3f is a good shoot, try with your own damage
				nTime = Time.time + 0.3f / GPGS_Manager.mp_Manager.wLvl;

				SP.sp.ActiveObjPool(3, spawnPoint);
			}
			
			yield return null;	
		}
	}
}
