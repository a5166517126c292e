/*
 * Pooled enemy projectile that travels forward at 75 units per second for four seconds and then
 * goes back to the pool under index num. Touching "Ship" deducts damage, touching "Ship" or
 * "Ship2" spawns pool entry 26, and every other trigger only repools it.
 */
using UnityEngine;
using System.Collections;

public class E_BulletOrange : MonoBehaviour 
{
	public float damage;
	public int num;

	private Transform thisT;
	private float nTime;
	private Vector3 pos;

	void Awake()
	{
		thisT = transform;
		gameObject.SetActive(false);
	}
	
	void OnEnable()
	{

		nTime = Time.time + 4;
		pos = thisT.forward * 75;
		StartCoroutine ( Run() );
	}
	
	void Kill()
	{
		
		SP.sp.ActiveObjPoolPos(26,thisT.position); 
		SP.sp.AddObjPool(num,thisT );
		// Deactivating stops the Run coroutine, so the timeout path cannot pool the same bullet a
		// second time.
		gameObject.SetActive(false); 

	}
	
	IEnumerator Run()
	{
		while ( nTime > Time.time)
		{
			thisT.position = Vector3.Lerp( thisT.position,thisT.position + pos,Time.deltaTime  ); 
			yield return null;	
		}
		SP.sp.AddObjPool(num,thisT );
		gameObject.SetActive(false);
	}
	
	void OnTriggerEnter(Collider other) 
	{
		string tagName = other.gameObject.tag; 
		
		if(tagName == "Ship")
		{
			if ( ShipMovement.shipM)
			{
				ShipMovement.shipM.DeductHealth(damage); 
			} 
			
			Kill();
		}else if (tagName == "Ship2")
		{ 
			Kill(); 
		}else{
				
				SP.sp.AddObjPool(num,thisT );
				gameObject.SetActive(false);
				}
	}
}
