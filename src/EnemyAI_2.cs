/*
 * Drives one pooled enemy ship that flies to a series of target points, fires its bullet object at
 * each, then leaves the screen and deactivates itself. OnEnable resets state and picks the target
 * source: TimeToFire offline, TimeToFireServer on a multiplayer host (gameMode 2, connecting 1)
 * that broadcasts each target, or MoveEnemy events reaching TimeToFireClient on any other peer.
 * All three only write pos, distance and vel, which the endless Move coroutine reads each frame to
 * steer. Every kill path ends in KillThis, and kills are reported with action codes that
 * KillShipNow branches on.
 */
using UnityEngine;
using System.Collections;

public class EnemyAI_2 : MonoBehaviour {

	#region VARIABLES
	public Transform spawnPos;
	public float rangeX;
	
	public GameObject Bullet;
	
	public int shipID;
	
	Transform thisT;
	Vector3 pos;
	
	/// <summary>
	/// Speed in units per second used by Move; each new target resets it to near zero, so every leg
	/// starts from rest.
	/// </summary>
	float vel = 0.0001f;
	/// <summary>
	/// Half the straight-line length of the current leg; Move speeds up while farther than this
	/// from pos and slows down once closer.
	/// </summary>
	float distance;
	float healt;
	/// <summary>
	/// Count of targets taken from the network; FireClient uses it to decide when the ship leaves.
	/// </summary>
	int moveMP;

	#endregion


	void Awake(){

		healt = 35;
		
		thisT = transform;
		// Ships start disabled and are reused by activation, so per-spawn state is reset in
		// OnEnable rather than here.
		gameObject.SetActive(false);
	}

	void OnEnable(){
		
		// Added on every enable and removed in OnDisable, so a reused ship never holds two
		// subscriptions.
		GPGS_Manager.KillShip += KillShipNow;
		GPGS_Manager.MoveEnemy += TimeToFireClient;

		// Aiming at the current position keeps Move still until a firing coroutine sets a real
		// target.
		pos = thisT.position;

		Bullet.SetActive(false);
		vel = 0.0001f;
		distance = 0;
		healt = 35;
		moveMP = 0;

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
	/// Each frame vel rises by 1 until the ship is within distance of pos, then falls by 1 while
	/// above 2; a 40-unit leg speeds up over its first 20 units and slows over the last 20.
	/// MoveTowards never passes pos, and the loop ends only when the object is disabled.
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
		
		// Number of fly-and-fire legs: at difficulty 2 the ship makes 5. Each fires 3.15 to 5.15 s
		// after its target is set, then lingers 1 to 2 s.
		int dif = 3 + GV.difficulty;
		int i = 0;	
		
		while(i < dif){
			
			pos = new Vector3(Random.Range(rangeX * 8, rangeX * 45), Random.Range(70f, 30f), 0);
			distance = Vector3.Distance(thisT.position, pos) /2;
			vel = 0.0001f;
			float range = Random.Range(3f, 5f);
			
			yield return new WaitForSeconds(range);
			yield return new WaitForSeconds(0.15f);
			
			Fire ();
			
			range = Random.Range(1f, 2f);
			yield return new WaitForSeconds(range);

			i ++;
		}
		
		
		//GOTO OUTSIDE SCREEN ABOVE
		pos = new Vector3(100 * rangeX, -30, 0);
		distance = Vector3.Distance(thisT.position, pos) /2;
		vel = 0.0001f;
		
		yield return new WaitForSeconds(5);
		
		// This exit skips KillThis, so leaving the screen gives no score, drop or pooled object.
		gameObject.SetActive(false);
	}
	
	#endregion


	
	IEnumerator TimeToFireServer(){
		
		int i = 0;	
		
		while(i < 4){
			
			pos = new Vector3(Random.Range(rangeX * 8, rangeX * 45), Random.Range(70f, 30f), 0);
			// The target is sent before this host moves, so peers receive the same four targets
			// and then the exit point.
			GPGS_Manager.mp_Manager.SendEnemyPositions(shipID, pos.x, pos.y);
			distance = Vector3.Distance(thisT.position, pos) /2;
			vel = 0.0001f;
			
			yield return new WaitForSeconds(4);

			Fire ();

			// 4 s plus 1.75 s per leg, the same waits FireClient uses, which keeps host and peer
			// shots in step.
			yield return new WaitForSeconds(1 + 0.75f);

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

		// The first four received targets are flown to and fired at. The fifth message, the host's
		// exit, takes the else branch, where its coordinates are ignored in favour of this ship's
		// own exit point.
		if(moveMP < 4){

			moveMP ++;

			pos = new Vector3(posx, posy, 0);
			distance = Vector3.Distance(thisT.position, pos) /2;
			vel = 0.0001f;
			
			yield return new WaitForSeconds(4);
			Fire ();
			yield return new WaitForSeconds(1 + 0.75f);
		}
		else{
		
			pos = new Vector3(100 * rangeX, -30, 0);
			distance = Vector3.Distance(thisT.position, pos) /2;
			vel = 0.0001f;
			
			yield return new WaitForSeconds(5);

			gameObject.SetActive(false);
		}

	}

	void Fire(){

		AudioFx.audioFX.LaserShoot();
		Bullet.SetActive(true);
	}
	
	#region DAMAGE

	void OnTriggerEnter (Collider other) {
		
		string tag = other.gameObject.tag ;
		
		// Ramming the player costs it 50 health and destroys this ship with no score or drop;
		// action 2 reports the same to peers.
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
			
			// Player bullets scale by GV.damageX. AOE_Bullet below does not, and AOE_Reload kills
			// with no score or drop.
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
	/// Acts only on this shipID. Action 1 adds score and a drop, 0 adds a drop only, and any other
	/// value just removes the ship; these match what DeductHealth (1), Kill (0) and ramming (2)
	/// send.
	/// </summary>
	void KillShipNow(int action, int id){

		if(id == shipID){

			if(action == 1){

				GV.score += 35 + GV.difficulty;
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

		// Strictly below zero: a fresh ship at 35 survives a 35-damage hit at 0 and dies on the
		// next hit.
		if(healt < 0){
			
			DropSpawn.Drop.AmmoSpawn(new Vector3(thisT.position.x, thisT.position.y, 0));

			GV.score += 35 + GV.difficulty;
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
	/// Places pooled object 20 at the ship, then disables it, which also stops Move and any firing
	/// coroutine.
	/// </summary>
	void KillThis(){
		
		SP.sp.ActiveObjPoolPos(20, thisT.position);
		gameObject.SetActive(false);
	}

	
	#endregion
	
	void OnDisable(){
		
		GPGS_Manager.KillShip -= KillShipNow;
		GPGS_Manager.MoveEnemy -= TimeToFireClient;
	}
}
