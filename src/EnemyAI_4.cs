/*
 * Drives a pooled enemy ship that flies to random points, plays its own shot sound and switches on
 * its bullet object at each, then leaves and deactivates. Targets come from TimeToFire offline,
 * from TimeToFireServer on a multiplayer host that broadcasts them, or from MoveEnemy events on
 * other peers. All three write pos, distance and vel, which Move reads every frame. It has 50
 * health, pays 50 plus difficulty points when shot down, and reports kills through SendShipKill
 * codes that KillShipNow mirrors.
 */
using UnityEngine;
using System.Collections;

public class EnemyAI_4 : MonoBehaviour {

	#region VARIABLES
	
	public float rangeX;
	public GameObject Bullet;

	AudioSource audioVol;
	
	Transform thisT;
	Vector3 pos;
	
	float vel = 0.0001f;
	float distance;
	float healt;
	int moveMP;

	#endregion
	
	
	public int shipID;

	void Awake(){
		
		audioVol = GetComponent<AudioSource>();
		// Volume is read from GV.fx once per instance, so later changes to GV.fx don't reach a
		// ship that has already woken.
		audioVol.volume = GV.fx;

		healt = 50;
		
		thisT = transform;
		pos = thisT.position;

		gameObject.SetActive(false);
	}



	void OnEnable(){
		
		GPGS_Manager.KillShip += KillShipNow;
		GPGS_Manager.MoveEnemy += TimeToFireClient;

		moveMP = 0;
		// Holding pos at the current spot keeps Move idle until the first target arrives.
		pos = thisT.position;
		vel = 0.0001f;
		distance = 0;
		healt = 50;

		if(GV.gameMode == 2){

			if(GPGS_Manager.mp_Manager.connecting == 1){
			
				StartCoroutine( TimeToFireServer());
			}
		}
		else{
			
			StartCoroutine( TimeToFire());
		}

		StartCoroutine(Move());
	}
	
	/// <summary>
	/// Speed gains 1 per frame while the ship is beyond the halfway distance and loses 1 per frame
	/// inside it, down to 2. A 60-unit leg speeds up for 30 units, then slows.
	/// </summary>
	IEnumerator Move(){
		
		while(true){
			
			float dis = Vector3.Distance(thisT.position, pos);
			if(dis > distance){
				
				vel++;
			}
			else if (vel > 2){
				
				vel--;
			}
			
			thisT.position = Vector3.MoveTowards(thisT.position, pos, vel * Time.deltaTime);
			yield return null;
		}
		
	}


	
	#region FIRE
	///AI FIRE
	IEnumerator TimeToFire(){
		
		// 2 plus difficulty legs; each fires 2 s after its target is set and then waits 4 to 5 s,
		// so a leg lasts 6 to 7 s.
		int dif = 2 + GV.difficulty;
		int i = 0;	
		
		while(i < dif){
			
			// x is drawn between 14 and 45 times rangeX.
			pos = new Vector3(Random.Range(rangeX * 14, rangeX * 45), Random.Range(70f, 30f), 0);
			distance = Vector3.Distance(thisT.position, pos) /2;
			vel = 0.0001f;
			float range = Random.Range(2f, 4);
			
			yield return new WaitForSeconds(2);
			
			audioVol.Play();
			Bullet.SetActive(true);
			
			range = Random.Range(4f, 5);
			yield return new WaitForSeconds(range);
			
			i ++;
		}
		
		
		//GOTO OUTSIDE SCREEN ABOVE
		pos = new Vector3(100 * rangeX, -30, 0);
		distance = Vector3.Distance(thisT.position, pos) /2;
		vel = 0.0001f;
		
		yield return new WaitForSeconds(5);
		
		// Reached after the last leg; it removes the ship without KillThis, so no score, drop or
		// pooled object is produced.
		gameObject.SetActive(false);
	}
	
	#endregion
	
	
	IEnumerator TimeToFireServer(){
		

		int i = 0;
		
		while(i < 4){
			
			pos = new Vector3(Random.Range(rangeX * 14, rangeX * 45), Random.Range(70f, 30f), 0);
			// Sent before moving so every peer flies the same four targets, followed by the exit
			// point.
			GPGS_Manager.mp_Manager.SendEnemyPositions(shipID, pos.x, pos.y);
			distance = Vector3.Distance(thisT.position, pos) /2;
			vel = 0.0001f;
			
			yield return new WaitForSeconds(3);
			
			audioVol.Play();
			Bullet.SetActive(true);
			
			// 3 s plus 4.5 s per leg, the same waits FireClient uses, so host and peers fire
			// together.
			yield return new WaitForSeconds(1.5f + 3);

			i ++;
		}
		
		
		//GOTO OUTSIDE SCREEN ABOVE
		pos = new Vector3(100 * rangeX, -30, 0);
		GPGS_Manager.mp_Manager.SendEnemyPositions(shipID, pos.x, pos.y);
		distance = Vector3.Distance(thisT.position, pos) /2;
		vel = 0.0001f;
		
		yield return new WaitForSeconds(5);
		
		gameObject.SetActive(false);
	}
	
	
	void TimeToFireClient(int ship, float posx, float posy){
		
		if(ship == shipID){
			StartCoroutine(FireClient(posx, posy));
		}
	}
	
	IEnumerator FireClient(float posx, float posy){
		
		// Four received targets are flown to and fired at. The fifth message, the host's exit
		// point, falls to the else branch, which uses this ship's own exit instead of the sent
		// coordinates.
		if(moveMP < 4){
			
			moveMP ++;
			
			pos = new Vector3(posx, posy, 0);
			distance = Vector3.Distance(thisT.position, pos) /2;
			vel = 0.0001f;

			yield return new WaitForSeconds(3);
			
			audioVol.Play();
			Bullet.SetActive(true);
			
			yield return new WaitForSeconds(1.5f + 3);
		}
		else{
			
			pos = new Vector3(100 * rangeX, -30, 0);
			distance = Vector3.Distance(thisT.position, pos) /2;
			vel = 0.0001f;
			
			yield return new WaitForSeconds(5);
			
			gameObject.SetActive(false);
		}
		
	}



	


	#region DAMAGE
	
	void OnTriggerEnter (Collider other) {
		
		string tag = other.gameObject.tag ;
		
		// Hitting the player deals it 50 and removes this ship without score or drop; peers get
		// action 2.
		if (tag == "Ship"){
			
			if(ShipMovement.shipM){
				
				ShipMovement.shipM.DeductHealth(50);
			}
			
			//MP
			if(GV.gameMode == 2){
				GPGS_Manager.mp_Manager.SendShipKill(9, 2, shipID);
			}
			KillThis();
		}
		
		//REGULAR
		if (tag == "Bullet0"){
			
			// Bullet damage is multiplied by GV.damageX. AOE_Bullet damage is not, and AOE_Reload
			// kills outright.
			DeductHealth(GV.damageBullet0 * GV.damageX);
		}
		
		if (tag == "Bullet0Add"){
			
			DeductHealth(GV.damageBulletAdd * GV.damageX);
		}
		
		else if (tag == "Bullet1"){
			
			DeductHealth(GV.damageBullet1 * GV.damageX);
		}
		
		else if (tag == "Bullet2"){
			
			DeductHealth(GV.damageBullet2 * GV.damageX);
		}
		
		else if (tag == "Bullet3"){
			
			DeductHealth(GV.damageBullet3 * GV.damageX);
		}
		
		else if (tag == "Bullet4"){
			
			DeductHealth(GV.damageBullet4 * GV.damageX);
		}
		
		else if (tag == "AOE_Bullet"){
			
			DeductHealth(GV.damageBulletAOE);
		}
		
		else if (tag == "AOE_Reload"){
			
			KillThis();
		}
	}
	
	/// <summary>
	/// Acts only when id matches. Action 1 scores 50 plus difficulty and drops ammo, 0 only drops,
	/// and other values only remove the ship, matching what DeductHealth, Kill and ramming send.
	/// </summary>
	void KillShipNow(int action, int id){
		
		if(id == shipID){
			
			if(action == 1){
				
				GV.score += 50 + GV.difficulty;
				DropSpawn.Drop.UpdateScores();
				DropSpawn.Drop.AmmoSpawn(new Vector3(thisT.position.x, thisT.position.y, 0));
			}
			else if (action == 0){
				
				DropSpawn.Drop.AmmoSpawn(new Vector3(thisT.position.x, thisT.position.y, 0));
			}
			
			KillThis();
		}
	}
	
	public void DeductHealth(float damage){
		
		healt -= damage;
		
		// Only health below zero kills: 50 damage on a fresh ship leaves it at 0 and alive.
		if(healt < 0){
			
			DropSpawn.Drop.AmmoSpawn(new Vector3(thisT.position.x, thisT.position.y, 0));

			GV.score += 50 + GV.difficulty;
			DropSpawn.Drop.UpdateScores();

			if(GV.gameMode == 2){
				GPGS_Manager.mp_Manager.SendShipKill(9, 1, shipID);
			}
			
			KillThis();
		}
	}
	
	public void Kill(){
		
		DropSpawn.Drop.AmmoSpawn(new Vector3(thisT.position.x, thisT.position.y, 0));
		
		if(GV.gameMode == 2){
			GPGS_Manager.mp_Manager.SendShipKill(9, 0, shipID);
		}
		KillThis();
	}
	
	/// <summary>
	/// Shared end of every kill path. The bullet object is switched off too, and disabling the ship
	/// stops Move and any firing coroutine.
	/// </summary>
	void KillThis(){
		
		SP.sp.ActiveObjPoolPos(21, thisT.position);
		Bullet.SetActive(false);
		gameObject.SetActive(false);
	}
	
	
	#endregion
	
	/// <summary>
	/// Pairs with the subscriptions in OnEnable so pooled reuse never stacks handlers.
	/// </summary>
	void OnDisable(){
		
		GPGS_Manager.KillShip -= KillShipNow;
		GPGS_Manager.MoveEnemy -= TimeToFireClient;
	}
}
