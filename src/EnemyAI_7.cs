/*
 * Runs a pooled enemy whose path is an animation clip chosen by SP.enemySide, not steering code.
 * Once enabled it drops eight mines, alternating between its left and right spawn points, from a
 * ring of sixteen shared SP.mine objects. It removes itself after six seconds whether or not it
 * was hit. It has 40 health, scores 40 plus difficulty when shot down, and reports kills with the
 * same action codes its KillShipNow handles.
 */
using UnityEngine;
using System.Collections;

public class EnemyAI_7 : MonoBehaviour {
	
	#region VARIABLES
	
	public Transform spawnL;
	public Transform spawnR;
	

	float healt;
	Transform thisT;

	public int shipID;
	
	#endregion
	
	void Awake(){
		
		thisT = transform;
		healt = 40;
		
		gameObject.SetActive(false);
	}
	
	
	void OnEnable(){
		
		// Only the kill event is subscribed; this ship takes no targets from MoveEnemy.
		GPGS_Manager.KillShip += KillShipNow;

		// SP.enemySide 1 plays Path_8; any other value plays Path_7.
		if(SP.enemySide == 1){

			GetComponent<Animation>().Play("Path_8");
		}
		else{

			GetComponent<Animation>().Play("Path_7");
		}
		
		healt = 40;
		
		StartCoroutine(StartMine());	
		// Runs alongside StartMine and disables the ship at 6 s, after the last mine at 4.25 s.
		StartCoroutine(Deactivate());
	}



#region DAMAGE
	
	void OnTriggerEnter (Collider other) {
		
		string tag = other.gameObject.tag ;
		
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
	
	void KillShipNow(int action, int id){
		
		if(id == shipID){
			
			if(action == 1){
				
				GV.score += 40 + GV.difficulty;
				DropSpawn.Drop.UpdateScores();
				DropSpawn.Drop.AmmoSpawn(new Vector3(thisT.position.x, thisT.position.y, 0));
			}
			else if (action == 0){
				
				DropSpawn.Drop.AmmoSpawn(new Vector3(thisT.position.x, thisT.position.y, 0));
			}
			
			KillThis();
		}
	}
	
	/// <summary>
	/// After 0.25 s, four rounds each place a left mine after 0.5 s and a right mine after another
	/// 0.5 s: mines at 0.75, 1.25, up to 4.25 s, eight in all.
	/// </summary>
	IEnumerator StartMine(){
		
		yield return new WaitForSeconds(0.25f);
		
		int i = 0;
		while(i < 4){
			
			yield return new WaitForSeconds(0.5f);
			
			Fire(spawnL);
			
			yield return new WaitForSeconds(0.5f);

			Fire(spawnR);
			
			i ++;
		}
	}
	
	void Fire(Transform spawn){
		
		// SP.mine and SP.mineCount are static and shared by every such ship, so mines from all of
		// them cycle through the same 16 slots; the 17th placed reactivates slot 0 at the new
		// position.
		SP.mine[SP.mineCount].position = new Vector3(spawn.position.x, spawn.position.y, 0);
		SP.mine[SP.mineCount].gameObject.SetActive(true);
		
		SP.mineCount ++;
		
		if(SP.mineCount >= 16){
			
			SP.mineCount = 0;
		}
		
	}
	
	public void DeductHealth(float damage){
		
		healt -= damage;
		
		// Below zero only: a fresh ship survives a 40-point hit at 0.
		if(healt < 0){
			
			DropSpawn.Drop.AmmoSpawn(new Vector3(thisT.position.x, thisT.position.y, 0));

			GV.score += 40 + GV.difficulty;
			DropSpawn.Drop.UpdateScores();

			if(GV.gameMode == 2){
				GPGS_Manager.mp_Manager.SendShipKill(9, 1, shipID);
			}
			KillThis();
		}
	}

	void KillThis(){
		
		SP.sp.ActiveObjPoolPos(21, thisT.position);
		gameObject.SetActive(false);
	}

	public void Kill(){
		
		DropSpawn.Drop.AmmoSpawn(new Vector3(thisT.position.x, thisT.position.y, 0));
		
		if(GV.gameMode == 2){
			GPGS_Manager.mp_Manager.SendShipKill(9, 0, shipID);
		}
		KillThis();
	}

	/// <summary>
	/// Timed exit that skips KillThis, so it gives no score, drop or pooled object.
	/// </summary>
	IEnumerator Deactivate(){
		
		yield return new WaitForSeconds(6);
		
		gameObject.SetActive(false);
	}
	
	#endregion
	
	void OnDisable(){
		
		GPGS_Manager.KillShip -= KillShipNow;
	}
	
	
}
