/*
 * One of the group ships run by EnemyAI_10. Each round it eases toward
 * posFiling[enemyRoot.filing], shows its laser objects, asks the root to play the sound and calls
 * Reload, so the root can pick a new position once all four have reported. After 3 + difficulty
 * rounds, or six rounds in mode 2, it flies down to y = -150 and the root deactivates the whole
 * group. Damage, scoring and kill reporting follow the other enemies with 25 health, and every
 * death notifies the root through DisableCount.
 */
using UnityEngine; 
using System.Collections; 

public class EnemyAI_10Add : MonoBehaviour
{
	public Vector3 posIni; 
	public GameObject laserSparks;
	public GameObject laserRay;
	public GameObject laserObj;
	
	public EnemyAI_10 enemyRoot; 
	public int shipID; 
	
	private Transform thisT; 
	private float healt;
	/// <summary>
	/// Play raises or lowers this speed every frame, and it restarts near zero at the start of each
	/// leg, so every move begins slowly.
	/// </summary>
	private float vel = 0.0001f; 
	private bool goOut;
	/// <summary>
	/// Half the length of the current leg, measured when the leg starts. Play accelerates while the
	/// ship is farther away than this and decelerates once it is closer.
	/// </summary>
	private float distance;

	public Vector3[] posFiling  = new Vector3[6];
	 
	void Awake()
	{
		thisT = transform;  
		thisT.position = posIni;
		healt = 25; 
	}

	void OnEnable()
	{
		GPGS_Manager.KillShip += KillShipNow;
		
		laserSparks.SetActive(false);
		laserRay.SetActive(false);
		laserObj.SetActive(false);
		goOut = false; 
		thisT.position = posIni;
		healt = 25; 
		
		if (GV.gameMode == 2)
		{	
			StartCoroutine(TimeToGoMP()); 
		}else{
			StartCoroutine(TimeToGo()); 
		}
		
		StartCoroutine(Play()); 
	}

	
	IEnumerator Play()
	{
		while (true)
		{	float dis = 0;
			if (!goOut)
			{
					dis = Vector3.Distance(thisT.position, posFiling[enemyRoot.filing]); 
				thisT.position = Vector3.MoveTowards(thisT.position,posFiling[enemyRoot.filing],vel * Time.deltaTime );
			}else{
					dis = Vector3.Distance(thisT.position, new Vector3(posIni.x,-150,0)); 
				thisT.position = Vector3.MoveTowards(thisT.position,new Vector3(posIni.x,-150,0),vel * Time.deltaTime );	
				}
			
			// Worked case: a 100-unit leg sets distance to 50. vel then gains 1 per frame until 50
			// units remain, and after that loses 1 per frame while it is above 2, which gives a
			// speed-up followed by a slow-down.
			if (dis > distance)
			{
				vel++; 
			}else if (vel > 2)
			{
				vel--; 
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
	/// Receives kill reports for this shipID: action 1 adds 25 plus difficulty and a drop, action 0
	/// gives only a drop, and any other code just removes the ship.
	/// </summary>
	void KillShipNow(int action, int id)
	{
		if (id == shipID)
		{	
			if (action == 1)
			{	
				GV.score = GV.score + (25 + GV.difficulty); 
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
		
		// The test is strictly below zero, so 25 health survives a hit of exactly 25.
		if (healt < 0 )
		{	
			DropSpawn.Drop.AmmoSpawn (new Vector3(thisT.position.x,thisT.position.y,0)); 
			GV.score = GV.score + (25 + GV.difficulty); 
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
	
	IEnumerator TimeToGo()
	{
		int i = 0;
		
		// The round count grows with difficulty, for example 5 rounds at difficulty 2, each taking
		// 8.5 seconds of waits plus one frame.
		while (i < (3 + GV.difficulty))
		{
			vel = 0.0001f; 
			distance = Vector3.Distance(thisT.position, posFiling[enemyRoot.filing]) / 2; 
			yield return new WaitForSeconds(4);
			// The laser objects stay on through later rounds; OnEnable is where they are reset to
			// off.
			laserSparks.SetActive(true);
			laserRay.SetActive(true);
			laserObj.SetActive(true);
			yield return new WaitForSeconds(0.5f);
			enemyRoot.PlaySound(); 
			yield return new WaitForSeconds(4);
			// Volley done; once all four ships have reported, the root picks the next position,
			// so the distance to it is taken a frame later.
			enemyRoot.Reload();
			yield return null;
			i++;
		}
		
		// On the exit leg, Play targets (posIni.x, -150, 0) with the same ease-in and ease-out,
		// and after 5 seconds the root switches off all four ships.
		goOut = true; 
		vel = 0.0001f;  
		distance = Vector3.Distance(thisT.position, new Vector3(posIni.x,-150,0)) / 2; 
		yield return new WaitForSeconds(5);
		enemyRoot.Deactivate();
	}	
	
	IEnumerator TimeToGoMP()
	{
		int i = 0;
		
		// Mode 2 runs one round per posFiling entry, six in all, paired with the root stepping
		// filing up by one instead of choosing at random.
		while (i < posFiling.Length)
		{
			vel = 0.0001f; 
			distance = Vector3.Distance(thisT.position, posFiling[enemyRoot.filing]) / 2; 
			yield return new WaitForSeconds(4);
			laserSparks.SetActive(true);
			laserRay.SetActive(true);
			laserObj.SetActive(true);
			yield return new WaitForSeconds(0.5f);
			enemyRoot.PlaySound(); 
			yield return new WaitForSeconds(4);
			enemyRoot.Reload();
			yield return null;
			i++;
		}
		
		goOut = true; 
		vel = 0.0001f;  
		distance = Vector3.Distance(thisT.position, new Vector3(posIni.x,-150,0)) / 2; 
		yield return new WaitForSeconds(5);
		enemyRoot.Deactivate();
	}	

	
	/// <summary>
	/// Reports the death to the root before deactivating, so four deaths end the group.
	/// </summary>
	void KillThis()
	{
		SP.sp.ActiveObjPoolPos(20,thisT.position);
		enemyRoot.DisableCount();
		gameObject.SetActive(false);
	}
	
	void OnDisable()
	{
		GPGS_Manager.KillShip -= KillShipNow;
	}
}
