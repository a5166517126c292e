/*
 * Pooled enemy projectile that flies along its forward axis for four seconds, then returns itself
 * to the SP pool under index num and deactivates. A "Ship" hit deducts damage from the player
 * ship. Hits on "Ship" or "Ship2" also spawn pool entry 24 where the bullet struck.
 */
using UnityEngine;
using System.Collections;

public class E_BulletBlue : MonoBehaviour 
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
		
		SP.sp.ActiveObjPoolPos(24,thisT.position); 
		SP.sp.AddObjPool(num,thisT );
		gameObject.SetActive(false); 
	}
	
	IEnumerator Run()
	{
		while ( nTime > Time.time)
		{
			// Lerping by deltaTime toward position + pos advances pos * deltaTime each frame,
			// which is 75 units per second, or about 1.25 units a frame at 60 fps.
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
