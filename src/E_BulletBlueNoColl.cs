/*
 * Enemy projectile with the same flight as the pooled bullets but at 90 units per second, and it
 * never calls AddObjPool: on timeout or any hit it only deactivates. A "Ship" hit deducts damage,
 * and hits on "Ship" or "Ship2" spawn pool entry 24.
 */
using UnityEngine;
using System.Collections;

public class E_BulletBlueNoColl : MonoBehaviour 
{
	public float damage;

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
		pos = thisT.forward * 90;
		StartCoroutine ( Run() );
	}
	
	void Kill()
	{
		
		SP.sp.ActiveObjPoolPos(24,thisT.position); 
		gameObject.SetActive(false); 
	}
	
	IEnumerator Run()
	{
		while ( nTime > Time.time)
		{
			thisT.position = Vector3.Lerp( thisT.position,thisT.position + pos,Time.deltaTime  ); 
			yield return null;	
		}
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
				gameObject.SetActive(false);
				}
	}
}
