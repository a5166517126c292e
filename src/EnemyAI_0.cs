/*
 * Enemy ship that follows one of two mirrored six-point paths, chosen from SP.enemySide, and fires
 * pool entry 12 bullets at a player every one to three seconds until it nears the end of the path.
 * Tagged projectiles drain its health. Death, ramming the player or an outside Kill report to
 * GPGS_Manager in mode 2 with an action code, and the KillShip event removes this ship locally
 * when a report names its shipID. The handler is added in OnEnable and removed in OnDisable, so
 * reuse from the pool does not stack handlers.
 */
using UnityEngine; 
using System.Collections; 

public class EnemyAI_0 : MonoBehaviour
{
	public Transform spawnPos; 
	public int shipID; 
	
	private float healt; 
	private Transform thisT; 
	private int pos; 
	private float nTime; 
	
	 private int side; 
	
	/// <summary>
	/// Indexed as [side][waypoint]; the two rows are mirror images across x.
	/// </summary>
	private Vector3[][] posE = new Vector3[2][]; 
	 
	 
	void Awake()
	{
		posE[0] = new Vector3[]{new Vector3(45,150,0),new Vector3(45,65,0),new Vector3(30,40,0),new Vector3(-34,15,0),new Vector3(-45,-10,0),new Vector3(-45,-130,0) }; 
		posE[1] = new Vector3[]{new Vector3(-45,150,0),new Vector3(-45,65,0),new Vector3(-30,40,0),new Vector3(34,15,0),new Vector3(45,-10,0),new Vector3(45,-130,0) }; 
		thisT = transform; 
		healt = 5; 
		gameObject.SetActive(false); 
	}
	
	void OnEnable()
	{
		pos = 0; 
		healt = 5; 
		nTime = Time.time + Random.Range(1f,3f);
		GPGS_Manager.KillShip += KillShipNow;
		
		// An enemySide of 1 selects row 0 and any other value selects row 1; the ship always
		// starts on waypoint 0.
		if (SP.enemySide == 1)
		{
			side = 0; 
		}else{side = 1; }
		
		thisT.position = posE[side][pos];
	
		StartCoroutine(TimeToFire()); 
		StartCoroutine(TurnOff()); 
	}
	
	IEnumerator TimeToFire()
	{
		while (true)
		{
			float dis = Vector3.Distance(thisT.position,posE[side][pos]);
			
			// Advances only once the ship is within 0.25 units and never past index 5, so the ship
			// parks on the last waypoint.
			if (dis < 0.25f &&  pos < 5)
			{
				pos++; 
			}
			
			// The ship moves at most 50 units per second toward the current waypoint.
			thisT.position = Vector3.MoveTowards(thisT.position,posE[side][pos],50 * Time.deltaTime ); 
			
			// Firing stops once pos reaches 4, so the ship is silent on its last two legs.
			if (nTime < Time.time && pos <  4)
			{
				nTime = Time.time + Random.Range(1f,3f);
				AudioFx.audioFX.EnemyBullet();
				
				if (GV.gameMode == 2)
				{
					float disP1 = Vector3.Distance(thisT.position, GV.playerPos);
					float disP2 = Vector3.Distance(thisT.position, GPGS_Manager.mp_Manager.posP2);
					
					// In mode 2 the bullet is aimed at the nearer of the two players, and a tie
					// goes to posP2.
					if (disP1 < disP2)
					{
						SP.sp.ActiveObjPoolLookAt(12,thisT.position,GV.playerPos);
					}else{
						SP.sp.ActiveObjPoolLookAt(12,thisT.position,GPGS_Manager.mp_Manager.posP2);
					}
				}else{
						SP.sp.ActiveObjPoolLookAt(12,thisT.position,GV.playerPos);
					}
			}
		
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
				// Ramming costs the player 50 health and reports action 2, which KillShipNow
				// treats as neither score nor drop.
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
	/// Receives kill reports: action 1 awards score and a drop, action 0 gives only a drop, and any
	/// other code just removes the ship. Reports for other ids are ignored.
	/// </summary>
	void KillShipNow(int action, int id)
	{
		if (id == shipID)
		{	
			if (action == 1)
			{	
				GV.score = GV.score + (5 + GV.difficulty); 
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
		
		// The test is strictly below zero, so with 5 health a single hit of exactly 5 leaves the
		// ship alive at 0.
		if (healt < 0 )
		{	
			DropSpawn.Drop.AmmoSpawn (new Vector3(thisT.position.x,thisT.position.y,0)); 
			// The score gain is 5 plus difficulty, for example 7 at difficulty 2.
			GV.score = GV.score + (5 + GV.difficulty); 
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
	/// Every death path ends here: it spawns pool entry 20 at the ship and deactivates, which also
	/// stops both coroutines.
	/// </summary>
	void KillThis()
	{
			SP.sp.ActiveObjPoolPos(20,thisT.position);
			gameObject.SetActive(false);
		
	}
	
	IEnumerator TurnOff()
	{
		// If nothing kills the ship, it switches itself off 7 seconds after enabling, with no
		// score, drop or network report.
		yield return new WaitForSeconds(7);
		gameObject.SetActive(false);
	}
	
	void OnDisable()
	{
		GPGS_Manager.KillShip -= KillShipNow;
	}
}
