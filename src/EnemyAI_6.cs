/*
 * Drives a heavier pooled enemy that flies between random points and fires at each one: a ten-shot
 * fan of pooled bullets, then later two three-rocket volleys. When done it climbs off the top and
 * deactivates. OnEnable chooses the target source (TimeToFire offline, TimeToFireServer on a
 * multiplayer host that broadcasts targets, or MoveEnemy events through TimeToFireClient
 * elsewhere) and starts Move, which steers toward whatever pos these last set. Health starts at
 * 100 plus difficulty, and damage, FireClient's exit, collisions and remote kill events all end in
 * KillThis or a direct deactivation.
 */
using UnityEngine;
using System.Collections;

public class EnemyAI_6 : MonoBehaviour {
	
	#region VARIABLES
	public Transform roketPosL;
	public Transform roketPosR;
	public Transform bulletPos;
	
	Transform thisT;

	
	Vector3 pos;
	
	float vel = 0.0001f;
	float distance;
	float healt;
	
	int moveMP;

	public int shipID;

	#endregion
	
	
	void Awake(){
		
		healt = 100 + GV.difficulty;
		
		thisT = transform;
		gameObject.SetActive(false);
	}

	void OnEnable(){
		
		GPGS_Manager.KillShip += KillShipNow;
		GPGS_Manager.MoveEnemy += TimeToFireClient;

		moveMP = 0;
		// Difficulty adds to health: at difficulty 3 the ship has 103.
		healt = 100 + GV.difficulty;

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
	/// Speed grows by 1 each frame until the ship is within half the leg's length of pos, then
	/// shrinks by 1 a frame while above 2; MoveTowards stops exactly on pos.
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
	
#region FROZEN
	
	///AI
	IEnumerator TimeToFire(){
		
		// 5 plus difficulty legs. Each waits 6 to 8 s, starts the bullet fan, waits another 6 to 8
		// s and starts both rocket volleys, which keep running while the next leg begins.
		int dif = 5 + GV.difficulty;
		int i = 0;	
		
		while(i < dif){
			
			pos = new Vector3(Random.Range(-45f, 45f), Random.Range(65f, 20f), 0);
			distance = Vector3.Distance(thisT.position, pos) /2;
			vel = 0.0001f;
			float range = Random.Range(6f, 8f);
			
			yield return new WaitForSeconds(range);
			
			//OTHERS
			StartCoroutine(LaunchBullet());
			
			range = Random.Range(6f, 8f);
			yield return new WaitForSeconds(range);
			
			StartCoroutine(LaunchRoketL());
			StartCoroutine(LaunchRoketR());



			i ++;
		}
		
		
		//GOTO OUTSIDE SCREEN ABOVE
		pos = new Vector3(thisT.position.x, 120, 0);
		// The exit keeps the current x and climbs to y 120 instead of using a rangeX point.
		distance = Vector3.Distance(thisT.position, pos) /2;
		vel = 0.0001f;
		
		yield return new WaitForSeconds(6);
		
		gameObject.SetActive(false);
	}

		IEnumerator TimeToFireServer(){
			

			int i = 0;
			
			while(i < 6){
				
				pos = new Vector3(Random.Range(-45f, 45f), Random.Range(65f, 20f), 0);
				// Broadcast before moving so peers fly the same six targets and then this exit.
				GPGS_Manager.mp_Manager.SendEnemyPositions(shipID, pos.x, pos.y);
				distance = Vector3.Distance(thisT.position, pos) /2;
				vel = 0.0001f;
				
				yield return new WaitForSeconds(7);
				
				//OTHERS
				StartCoroutine(LaunchBullet());
				
				// A host leg is 7 s to the fan plus 7 s to the rockets, 14 s in all.
				yield return new WaitForSeconds(6 + 1);

				StartCoroutine(LaunchRoketL());
				StartCoroutine(LaunchRoketR());
				
				
				
				i ++;
			}
			
			
			//GOTO OUTSIDE SCREEN ABOVE
			pos = new Vector3(thisT.position.x, 120, 0);
			GPGS_Manager.mp_Manager.SendEnemyPositions(shipID, pos.x, pos.y);
			distance = Vector3.Distance(thisT.position, pos) /2;
			vel = 0.0001f;
			
			yield return new WaitForSeconds(6);
			
			gameObject.SetActive(false);
	}
	
	
	void TimeToFireClient(int ship, float posx, float posy){
		
		if(ship == shipID){
			StartCoroutine(FireClient(posx, posy));
		}
	}
	
	IEnumerator FireClient(float posx, float posy){
		
		// Six received targets are flown to. The seventh message, the host's exit, lands in the
		// else branch, which climbs from the current x and ignores posx and posy. Here the fan
		// starts 5 s after a target and the rockets 7 s later.
		if(moveMP < 6){
			
			moveMP ++;
			
			pos = new Vector3(posx, posy, 0);
			distance = Vector3.Distance(thisT.position, pos) /2;
			vel = 0.0001f;
			
			yield return new WaitForSeconds(5);
			
			//OTHERS
			StartCoroutine(LaunchBullet());
			
			yield return new WaitForSeconds(6 + 1);
			
			StartCoroutine(LaunchRoketL());
			StartCoroutine(LaunchRoketR());

		}
		else{
			
			pos = new Vector3(thisT.position.x, 120, 0);
			distance = Vector3.Distance(thisT.position, pos) /2;
			vel = 0.0001f;
			
			yield return new WaitForSeconds(6);
			
			gameObject.SetActive(false);
		}
		
	}

	
	/// <summary>
	/// Three rockets leave from the left point one second apart. Only this side plays the rocket
	/// sound, so each left-right pair is heard once.
	/// </summary>
	IEnumerator LaunchRoketL(){
		
		
		int i = 0;	
		
		while(i < 3){
			
			AudioFx.audioFX.RoketFire();
			SP.sp.ActiveObjPool(28, roketPosL);
			
			yield return new WaitForSeconds(1);

			i ++;
		}
	}
	
	IEnumerator LaunchRoketR(){
		
		
		int i = 0;	
		
		while(i < 3){
			

			SP.sp.ActiveObjPool(28, roketPosR);
			
			yield return new WaitForSeconds(1);
			
			i ++;
		}
	}
	
	/// <summary>
	/// Sweeps the pitch of bulletPos. rot starts at 40 and gains 11 before each of the 10 shots, so
	/// bullets leave at 51, 62, up to 150 degrees, 0.35 s apart, for a fan of about 3.5 s.
	/// </summary>
	IEnumerator LaunchBullet(){
		
		float rot = 40;
		bulletPos.eulerAngles = new Vector3(rot, 270, 0);
		
		int i = 0;
		while(i < 10){
			
			AudioFx.audioFX.EnemyBullet();

			rot += 11;
			bulletPos.eulerAngles = new Vector3(rot, 270, 0);
			SP.sp.ActiveObjPool(12, bulletPos);
			
			yield return new WaitForSeconds(0.35f);
			
			i ++;
		}
	}
#endregion


	#region DAMAGE
	
	void OnTriggerEnter (Collider other) {
		
		string tag = other.gameObject.tag ;
		
		// Ramming the player deals it 50 and removes this ship without score; action 2 goes to
		// peers.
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
			
			// Bullet damage is multiplied by GV.damageX; AOE_Bullet is unscaled and AOE_Reload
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
	/// Only for this shipID. Action 1 adds 100 plus difficulty and drops ammo, 0 drops only, and
	/// other values just remove the ship, as DeductHealth, Kill and ramming report.
	/// </summary>
	void KillShipNow(int action, int id){
		
		if(id == shipID){
			
			if(action == 1){
				
				GV.score += 100 + GV.difficulty;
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
		
		// Kills only below zero: with 103 health, a 103-point hit leaves the ship alive at 0.
		if(healt < 0){
			
			DropSpawn.Drop.AmmoSpawn(new Vector3(thisT.position.x, thisT.position.y, 0));

			GV.score += 100 + GV.difficulty;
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
	/// Every kill path ends here, placing pooled object 22. Disabling also stops Move, the firing
	/// loop and any running fan or rocket coroutines.
	/// </summary>
	void KillThis(){
		
		SP.sp.ActiveObjPoolPos(22, thisT.position);
		gameObject.SetActive(false);
	}
	
	
	#endregion
	
	/// <summary>
	/// Matches the two subscriptions made in OnEnable so reuse from the pool doesn't stack
	/// handlers.
	/// </summary>
	void OnDisable(){
		
		GPGS_Manager.KillShip -= KillShipNow;
		GPGS_Manager.MoveEnemy -= TimeToFireClient;
	}
}
