/*
 * Enemy ship that drifts along y, fires three paired volleys of pool entry 14 from its two spawn
 * points one second apart, then shuts itself off on a timer. The first volley comes after 3.5
 * seconds in mode 2, or after a random 2 to 5 seconds otherwise. Health, scoring and kill
 * reporting match the other enemies, with 30 health and 30 + difficulty points. The KillShip
 * handler is added in OnEnable and removed in OnDisable.
 */
using UnityEngine; 
using System.Collections; 

public class EnemyAI_11 : MonoBehaviour
{
	public int shipID; 
	public Transform[] spawnPos = new Transform[2];
		
	private float healt;
	private Transform thisT; 
	private int vel; 
	private Vector3 target; 
	
	void Awake()
	{
		healt = 30; 
		thisT = transform; 
		vel = 0;
		gameObject.SetActive(false); 
	}

	void OnEnable()
	{
		GPGS_Manager.KillShip += KillShipNow;
		healt = 30; 
		
		if (GV.gameMode == 2)
		{	
			// Mode 2 uses a fixed speed and a fixed delay instead of random ones, so every
			// activation gets the same values.
			vel = -20;
			StartCoroutine(TimeToFireMP()); 
		}else{
			vel = Random.Range(-10,-30);
			StartCoroutine(TimeToFire()); 
			 }
			
		StartCoroutine(Deactivate());
		StartCoroutine(Move()); 
	}
	
	IEnumerator TimeToFireMP()
	{
		yield return new WaitForSeconds(3.5f);
		
		int i = 0; 
		
		while ( i < 3)
		{
			Fire(0); 
			AudioFx.audioFX.EnemyLaser(); 
			Fire(1); 
			yield return new WaitForSeconds(1);
			i++;
		}
		yield return new WaitForSeconds(15);
		gameObject.SetActive(false);
	}
	
	IEnumerator TimeToFire()
	{
		float range = Random.Range(2f,5f);
		yield return new WaitForSeconds(range);
		int i = 0; 
		
		while ( i < 3)
		{
			Fire(0); 
			AudioFx.audioFX.EnemyLaser(); 
			Fire(1); 
			yield return new WaitForSeconds(1);
			i++;
		}
		// This timeline ends 15 seconds after the last volley. Deactivate's 20-second timer starts
		// at the same moment, so it fires first in mode 2 (3.5 + 3 + 15 = 21.5 seconds) and no
		// later than this one otherwise (at least 2 + 3 + 15 = 20 seconds).
		yield return new WaitForSeconds(15);
		gameObject.SetActive(false);
	}
	
	void Fire(int pos)
	{
		SP.sp.ActiveObjPool(14,spawnPos[pos]) ;  
	}
	
	IEnumerator Move()
	{
		while (true)
		{
			// Each frame moves at most 30 * deltaTime toward a point vel units away along y. While
			// |vel| exceeds that step the speed is 30 units per second, which is 0.5 units a frame
			// at 60 fps.
			thisT.position = Vector3.MoveTowards(thisT.position,thisT.position + new Vector3(0,vel,0),30 * Time.deltaTime ); 
			yield return null; 
		}
	}

	void OnTriggerEnter(Collider other) 
	{
		string tagName = other.gameObject.tag;
		
		if(tagName == "Ship")
		{
			if ( ShipMovement.shipM)
			{
				ShipMovement.shipM.DeductHealth(50);
			} 
			
			if (GV.gameMode == 2)
			{
				GPGS_Manager.mp_Manager.SendShipKill(9,2,shipID);
			}
			
			KillThis();
			
		}else if (tagName == "Bullet0")
		{
			DeductHealth(GV.damageBullet0 * GV.damageX);
		}else if (tagName == "Bullet0Add")
		{
			DeductHealth(GV.damageBulletAdd * GV.damageX);
		}else if (tagName == "Bullet1")
		{
			DeductHealth(GV.damageBullet1 * GV.damageX); 
		}else if (tagName == "Bullet2")
		{
			DeductHealth(GV.damageBullet2 * GV.damageX);  
		}else if (tagName == "Bullet3")
		{
			DeductHealth(GV.damageBullet3 * GV.damageX);  
		}else if (tagName == "Bullet4")
		{
			DeductHealth(GV.damageBullet4 * GV.damageX);  
		}else if (tagName == "AOE_Bullet")
		{
			DeductHealth(GV.damageBulletAOE);  
		}else if (tagName == "AOE_Reload")
		{
			KillThis();
		}
	}
	
	/// <summary>
	/// Receives kill reports for this shipID: action 1 awards score and a drop, action 0 gives only
	/// a drop, and any other code just removes the ship.
	/// </summary>
	void KillShipNow(int action, int id)
	{
		if (id == shipID)
		{	
			if (action == 1)
			{	
				GV.score = GV.score + (30 + GV.difficulty); 
				DropSpawn.Drop.UpdateScores();
				DropSpawn.Drop.AmmoSpawn (new Vector3(thisT.position.x,thisT.position.y,0)) ;
			}else if (action == 0)
			{
				DropSpawn.Drop.AmmoSpawn (new Vector3(thisT.position.x,thisT.position.y,0));
			}
			KillThis();
		}
	}

	public void DeductHealth(float damage)
	{
		healt = healt - damage; 
		
		// The test is strictly below zero, so 30 health survives a hit of exactly 30.
		if (healt < 0 )
		{	
			DropSpawn.Drop.AmmoSpawn (new Vector3(thisT.position.x,thisT.position.y,0)); 
			GV.score = GV.score + (30 + GV.difficulty); 
			DropSpawn.Drop.UpdateScores();
			
			if (GV.gameMode == 2)
			{
				GPGS_Manager.mp_Manager.SendShipKill(9,1,shipID);
			}
			KillThis();
		}
	}
	
	public void Kill()
	{
		DropSpawn.Drop.AmmoSpawn (new Vector3(thisT.position.x,thisT.position.y,0)); 
		
		if (GV.gameMode == 2)
		{
			GPGS_Manager.mp_Manager.SendShipKill(9,0,shipID);
		}
		KillThis();
	}
	
	/// <summary>
	/// Every death path ends here: it spawns pool entry 21 and deactivates, which also stops all
	/// three coroutines.
	/// </summary>
	void KillThis()
	{
			SP.sp.ActiveObjPoolPos(21,thisT.position);
			gameObject.SetActive(false);
	}
	
	IEnumerator Deactivate()
	{
		yield return new WaitForSeconds(20);
		gameObject.SetActive(false);
	}
	
	void OnDisable()
	{
		GPGS_Manager.KillShip -= KillShipNow;
	}
}
