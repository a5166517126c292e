/*
 * Builds scene-wide object sets at startup: one pooled list per objPool prefab, bullet objects,
 * enemy instances grouped by type in enemyType, sixteen mines and six drop objects, all spawned at
 * y 160 or 200. Each enemy that gets a shipID takes the next value of
 * GPGS_Manager.mp_Manager.idCount, so creation order fixes the IDs. The ActiveObjPool methods take
 * the first spare pooled instance, or instantiate a fresh one when the list is empty, and
 * AddObjPool puts instances back. Static fields expose everything, and sp points to the last SP to
 * run Awake.
 */
using UnityEngine;
using System.Collections.Generic;

public class SP : MonoBehaviour {
	/// <summary>
	/// Set in Awake; if more than one SP wakes, it refers to the last one.
	/// </summary>
	public static SP sp;
	/// <summary>
	/// Parallel to objPool: entry i holds the spare instances of objPool[i], and the num taken by
	/// the pool methods indexes both arrays, so a num at or beyond objPool.Length throws.
	/// </summary>
	ObjListClass[]  arrayListObj;
	public Transform[] objPool = new Transform[1];
	public static Transform shot5, shot6;
	public static Transform P2shot5, P2shot6;
	public static int enemySide = 0;
	/// <summary>
	/// Jagged array indexed by enemy type; the inner sizes set in Awake decide how many instances
	/// the loops create, and the hand-filled groups need at least as many slots as the indices
	/// assigned to them, with any extra slots left null.
	/// </summary>
	public static Transform[][] enemyType;
	/// <summary>
	/// Its length of 16 sets how many mines Awake creates.
	/// </summary>
	public static Transform[] mine = new Transform[16];
	public static int mineCount;
	/// <summary>
	/// Filled in Awake at fixed indices 0 through 5 in prefab order.
	/// </summary>
	public static Transform[] drop = new Transform[6];
	public class ObjListClass{
		public List<Transform> objList;
	}
	void Awake(){
		sp = this;
		// IDs restart at zero on every Awake and then follow creation order;
		// GPGS_Manager.mp_Manager must already be set, or this line throws before anything is
		// built.
		GPGS_Manager.mp_Manager.idCount = 0;
		arrayListObj = new ObjListClass[objPool.Length];
		for (int i=0; i<arrayListObj.Length; i++){
			// Each pool starts with one instance at y 200; its active state is whatever the prefab
			// has, since nothing here deactivates it.
			Transform next = (Transform)Instantiate(objPool[i],new Vector3(0,200,0),Quaternion.identity);
			arrayListObj[i] = new ObjListClass();
			arrayListObj[i].objList = new List<Transform>();
			arrayListObj[i].objList.Add(next);
		}
		GameObject obj = (GameObject)Instantiate(Resources.Load("Ammo/Bullet5"),new Vector3(0,160,0),Quaternion.identity);
		shot5 = obj.transform;
		obj = (GameObject)Instantiate(Resources.Load("Ammo/Bullet6"),new Vector3(0,160,0),Quaternion.identity);
		shot6 = obj.transform;
		// Second-player bullets are built only when GV.gameMode is 2; otherwise the static P2
		// fields are left unchanged by this Awake.
		if(GV.gameMode == 2){
			obj = (GameObject)Instantiate(Resources.Load("Ammo/Bullet5"),new Vector3(0,160,0),Quaternion.identity);
			P2shot5 = obj.transform;
			obj = (GameObject)Instantiate(Resources.Load("Ammo/Bullet6"),new Vector3(0,160,0),Quaternion.identity);
			P2shot6 = obj.transform;
		}
		enemyType = new Transform[18][];
		enemyType[0] = new Transform[8];
		enemyType[1] = new Transform[1];
		enemyType[2] = new Transform[2];
		enemyType[3] = new Transform[2];
		enemyType[4] = new Transform[1];
		enemyType[5] = new Transform[1];
		// Type 6 gets an empty array, so nothing is created for it.
		enemyType[6] = new Transform[0];
		enemyType[7] = new Transform[8];
		enemyType[8] = new Transform[1];
		enemyType[9] = new Transform[8];
		enemyType[10] = new Transform[1];
		enemyType[11] = new Transform[10];
		enemyType[12] = new Transform[1];
		enemyType[13] = new Transform[1];
		enemyType[14] = new Transform[8];
		enemyType[15] = new Transform[11];
		enemyType[16] = new Transform[11];
		enemyType[17] = new Transform[1];
		// Worked IDs with idCount starting at 0: the eight Enemy0 ships get 0 to 7, Enemy2 and
		// Enemy3 get 8 and 9, Enemy4 and Enemy5 get 10 and 11, Enemy6 and Enemy7 get 12 and 13.
		for (int i=0; i<enemyType[0].Length; i++){
			obj = (GameObject)Instantiate(Resources.Load("Enemys/Enemy0"),new Vector3(0,160,0),Quaternion.identity);
			obj.GetComponent<EnemyAI_0>().shipID = GPGS_Manager.mp_Manager.idCount;
			GPGS_Manager.mp_Manager.idCount += 1;
			enemyType[0][i] = obj.transform;
		}
		// Types 2 and 3 each hold two different prefabs that share one AI script, EnemyAI_2 and
		// EnemyAI_4 respectively.
		obj = (GameObject)Instantiate(Resources.Load("Enemys/Enemy2"),new Vector3(0,160,0),Quaternion.identity);
		obj.GetComponent<EnemyAI_2>().shipID = GPGS_Manager.mp_Manager.idCount;
		GPGS_Manager.mp_Manager.idCount += 1;
		enemyType[2][0] = obj.transform;
		obj = (GameObject)Instantiate(Resources.Load("Enemys/Enemy3"),new Vector3(0,160,0),Quaternion.identity);
		obj.GetComponent<EnemyAI_2>().shipID = GPGS_Manager.mp_Manager.idCount;
		GPGS_Manager.mp_Manager.idCount += 1;
		enemyType[2][1] = obj.transform;
		obj = (GameObject)Instantiate(Resources.Load("Enemys/Enemy4"),new Vector3(0,160,0),Quaternion.identity);
		obj.GetComponent<EnemyAI_4>().shipID = GPGS_Manager.mp_Manager.idCount;
		GPGS_Manager.mp_Manager.idCount += 1;
		enemyType[3][0] = obj.transform;
		obj = (GameObject)Instantiate(Resources.Load("Enemys/Enemy5"),new Vector3(0,160,0),Quaternion.identity);
		obj.GetComponent<EnemyAI_4>().shipID = GPGS_Manager.mp_Manager.idCount;
		GPGS_Manager.mp_Manager.idCount += 1;
		enemyType[3][1] = obj.transform;
		obj = (GameObject)Instantiate(Resources.Load("Enemys/Enemy6"),new Vector3(0,160,0),Quaternion.identity);
		obj.GetComponent<EnemyAI_6>().shipID = GPGS_Manager.mp_Manager.idCount;
		GPGS_Manager.mp_Manager.idCount += 1;
		enemyType[4][0] = obj.transform;
		obj = (GameObject)Instantiate(Resources.Load("Enemys/Enemy7"),new Vector3(0,160,0),Quaternion.identity);
		obj.GetComponent<EnemyAI_7>().shipID = GPGS_Manager.mp_Manager.idCount;
		GPGS_Manager.mp_Manager.idCount += 1;
		enemyType[5][0] = obj.transform;
		// The eight Enemy9 instances take IDs 14 to 21.
		for (int i=0; i<enemyType[7].Length; i++){
			obj = (GameObject)Instantiate(Resources.Load("Enemys/Enemy9"),new Vector3(0,160,0),Quaternion.identity);
			obj.GetComponent<EnemyAI_9>().shipID = GPGS_Manager.mp_Manager.idCount;
			GPGS_Manager.mp_Manager.idCount += 1;
			enemyType[7][i] = obj.transform;
		}
		// Enemy10 gets no shipID and does not advance idCount, so the Enemy11 group that follows
		// starts at 22.
		obj = (GameObject)Instantiate(Resources.Load("Enemys/Enemy10"),new Vector3(0,160,0),Quaternion.identity);
		enemyType[8][0] = obj.transform;
		for (int i=0; i<enemyType[9].Length; i++){
			obj = (GameObject)Instantiate(Resources.Load("Enemys/Enemy11"),new Vector3(0,160,0),Quaternion.identity);
			obj.GetComponent<EnemyAI_11>().shipID = GPGS_Manager.mp_Manager.idCount;
			GPGS_Manager.mp_Manager.idCount += 1;
			enemyType[9][i] = obj.transform;
		}
		obj = (GameObject)Instantiate(Resources.Load("Enemys/Enemy12"),new Vector3(0,160,0),Quaternion.identity);
		obj.GetComponent<EnemyAI_12>().shipID = GPGS_Manager.mp_Manager.idCount;
		GPGS_Manager.mp_Manager.idCount += 1;
		enemyType[10][0] = obj.transform;
		// Ten Enemy13 instances take IDs 31 to 40, after Enemy12 takes 30.
		for (int i=0; i<enemyType[11].Length; i++){
			obj = (GameObject)Instantiate(Resources.Load("Enemys/Enemy13"),new Vector3(0,160,0),Quaternion.identity);
			obj.GetComponent<EnemyAI_13>().shipID = GPGS_Manager.mp_Manager.idCount;
			GPGS_Manager.mp_Manager.idCount += 1;
			enemyType[11][i] = obj.transform;
		}
		obj = (GameObject)Instantiate(Resources.Load("Enemys/Enemy14"),new Vector3(0,160,0),Quaternion.identity);
		obj.GetComponent<EnemyAI_14>().shipID = GPGS_Manager.mp_Manager.idCount;
		GPGS_Manager.mp_Manager.idCount += 1;
		enemyType[12][0] = obj.transform;
		obj = (GameObject)Instantiate(Resources.Load("Enemys/Enemy15"),new Vector3(0,160,0),Quaternion.identity);
		obj.GetComponent<EnemyAI_15>().shipID = GPGS_Manager.mp_Manager.idCount;
		GPGS_Manager.mp_Manager.idCount += 1;
		enemyType[13][0] = obj.transform;
		// After Enemy14 at 41 and Enemy15 at 42, the eight Enemy16 instances take 43 to 50.
		for (int i=0; i<enemyType[14].Length; i++){
			obj = (GameObject)Instantiate(Resources.Load("Enemys/Enemy16"),new Vector3(0,160,0),Quaternion.identity);
			obj.GetComponent<EnemyAI_16>().shipID = GPGS_Manager.mp_Manager.idCount;
			GPGS_Manager.mp_Manager.idCount += 1;
			enemyType[14][i] = obj.transform;
		}
		// Type 15 mixes the Add variants with the Enemy17 ship at slots 3 and 8, giving IDs 51 to
		// 61 across its eleven slots.
		obj = (GameObject)Instantiate(Resources.Load("Enemys/Enemy17Add0"),new Vector3(0,160,0),Quaternion.identity);
		obj.GetComponent<EnemyAI_17Add>().shipID = GPGS_Manager.mp_Manager.idCount;
		GPGS_Manager.mp_Manager.idCount += 1;
		enemyType[15][0] = obj.transform;
		obj = (GameObject)Instantiate(Resources.Load("Enemys/Enemy17Add1"),new Vector3(0,160,0),Quaternion.identity);
		obj.GetComponent<EnemyAI_17Add>().shipID = GPGS_Manager.mp_Manager.idCount;
		GPGS_Manager.mp_Manager.idCount += 1;
		enemyType[15][1] = obj.transform;
		obj = (GameObject)Instantiate(Resources.Load("Enemys/Enemy17Add2"),new Vector3(0,160,0),Quaternion.identity);
		obj.GetComponent<EnemyAI_17Add>().shipID = GPGS_Manager.mp_Manager.idCount;
		GPGS_Manager.mp_Manager.idCount += 1;
		enemyType[15][2] = obj.transform;
		obj = (GameObject)Instantiate(Resources.Load("Enemys/Enemy17"),new Vector3(0,160,0),Quaternion.identity);
		obj.GetComponent<EnemyAI_17>().shipID = GPGS_Manager.mp_Manager.idCount;
		GPGS_Manager.mp_Manager.idCount += 1;
		enemyType[15][3] = obj.transform;
		obj = (GameObject)Instantiate(Resources.Load("Enemys/Enemy17Add3"),new Vector3(0,160,0),Quaternion.identity);
		obj.GetComponent<EnemyAI_17Add>().shipID = GPGS_Manager.mp_Manager.idCount;
		GPGS_Manager.mp_Manager.idCount += 1;
		enemyType[15][4] = obj.transform;
		obj = (GameObject)Instantiate(Resources.Load("Enemys/Enemy17Add4"),new Vector3(0,160,0),Quaternion.identity);
		obj.GetComponent<EnemyAI_17Add>().shipID = GPGS_Manager.mp_Manager.idCount;
		GPGS_Manager.mp_Manager.idCount += 1;
		enemyType[15][5] = obj.transform;
		obj = (GameObject)Instantiate(Resources.Load("Enemys/Enemy17Add0"),new Vector3(0,160,0),Quaternion.identity);
		obj.GetComponent<EnemyAI_17Add>().shipID = GPGS_Manager.mp_Manager.idCount;
		GPGS_Manager.mp_Manager.idCount += 1;
		enemyType[15][6] = obj.transform;
		obj = (GameObject)Instantiate(Resources.Load("Enemys/Enemy17Add1"),new Vector3(0,160,0),Quaternion.identity);
		obj.GetComponent<EnemyAI_17Add>().shipID = GPGS_Manager.mp_Manager.idCount;
		GPGS_Manager.mp_Manager.idCount += 1;
		enemyType[15][7] = obj.transform;
		obj = (GameObject)Instantiate(Resources.Load("Enemys/Enemy17"),new Vector3(0,160,0),Quaternion.identity);
		obj.GetComponent<EnemyAI_17>().shipID = GPGS_Manager.mp_Manager.idCount;
		GPGS_Manager.mp_Manager.idCount += 1;
		enemyType[15][8] = obj.transform;
		obj = (GameObject)Instantiate(Resources.Load("Enemys/Enemy17Add2"),new Vector3(0,160,0),Quaternion.identity);
		obj.GetComponent<EnemyAI_17Add>().shipID = GPGS_Manager.mp_Manager.idCount;
		GPGS_Manager.mp_Manager.idCount += 1;
		enemyType[15][9] = obj.transform;
		obj = (GameObject)Instantiate(Resources.Load("Enemys/Enemy17Add3"),new Vector3(0,160,0),Quaternion.identity);
		obj.GetComponent<EnemyAI_17Add>().shipID = GPGS_Manager.mp_Manager.idCount;
		GPGS_Manager.mp_Manager.idCount += 1;
		enemyType[15][10] = obj.transform;
		// Type 16 repeats the pattern with Enemy18 at slot 3, which takes no ID, so its ten other
		// slots use 62 to 71.
		obj = (GameObject)Instantiate(Resources.Load("Enemys/Enemy17Add0"),new Vector3(0,160,0),Quaternion.identity);
		obj.GetComponent<EnemyAI_17Add>().shipID = GPGS_Manager.mp_Manager.idCount;
		GPGS_Manager.mp_Manager.idCount += 1;
		enemyType[16][0] = obj.transform;
		obj = (GameObject)Instantiate(Resources.Load("Enemys/Enemy17Add1"),new Vector3(0,160,0),Quaternion.identity);
		obj.GetComponent<EnemyAI_17Add>().shipID = GPGS_Manager.mp_Manager.idCount;
		GPGS_Manager.mp_Manager.idCount += 1;
		enemyType[16][1] = obj.transform;
		obj = (GameObject)Instantiate(Resources.Load("Enemys/Enemy17Add2"),new Vector3(0,160,0),Quaternion.identity);
		obj.GetComponent<EnemyAI_17Add>().shipID = GPGS_Manager.mp_Manager.idCount;
		GPGS_Manager.mp_Manager.idCount += 1;
		enemyType[16][2] = obj.transform;
		obj = (GameObject)Instantiate(Resources.Load("Enemys/Enemy18"),new Vector3(0,160,0),Quaternion.identity);
		enemyType[16][3] = obj.transform;
		obj = (GameObject)Instantiate(Resources.Load("Enemys/Enemy17Add3"),new Vector3(0,160,0),Quaternion.identity);
		obj.GetComponent<EnemyAI_17Add>().shipID = GPGS_Manager.mp_Manager.idCount;
		GPGS_Manager.mp_Manager.idCount += 1;
		enemyType[16][4] = obj.transform;
		obj = (GameObject)Instantiate(Resources.Load("Enemys/Enemy17Add4"),new Vector3(0,160,0),Quaternion.identity);
		obj.GetComponent<EnemyAI_17Add>().shipID = GPGS_Manager.mp_Manager.idCount;
		GPGS_Manager.mp_Manager.idCount += 1;
		enemyType[16][5] = obj.transform;
		obj = (GameObject)Instantiate(Resources.Load("Enemys/Enemy17Add0"),new Vector3(0,160,0),Quaternion.identity);
		obj.GetComponent<EnemyAI_17Add>().shipID = GPGS_Manager.mp_Manager.idCount;
		GPGS_Manager.mp_Manager.idCount += 1;
		enemyType[16][6] = obj.transform;
		obj = (GameObject)Instantiate(Resources.Load("Enemys/Enemy17Add1"),new Vector3(0,160,0),Quaternion.identity);
		obj.GetComponent<EnemyAI_17Add>().shipID = GPGS_Manager.mp_Manager.idCount;
		GPGS_Manager.mp_Manager.idCount += 1;
		enemyType[16][7] = obj.transform;
		obj = (GameObject)Instantiate(Resources.Load("Enemys/Enemy17Add2"),new Vector3(0,160,0),Quaternion.identity);
		obj.GetComponent<EnemyAI_17Add>().shipID = GPGS_Manager.mp_Manager.idCount;
		GPGS_Manager.mp_Manager.idCount += 1;
		enemyType[16][8] = obj.transform;
		obj = (GameObject)Instantiate(Resources.Load("Enemys/Enemy17Add3"),new Vector3(0,160,0),Quaternion.identity);
		obj.GetComponent<EnemyAI_17Add>().shipID = GPGS_Manager.mp_Manager.idCount;
		GPGS_Manager.mp_Manager.idCount += 1;
		enemyType[16][9] = obj.transform;
		obj = (GameObject)Instantiate(Resources.Load("Enemys/Enemy17Add4"),new Vector3(0,160,0),Quaternion.identity);
		obj.GetComponent<EnemyAI_17Add>().shipID = GPGS_Manager.mp_Manager.idCount;
		GPGS_Manager.mp_Manager.idCount += 1;
		enemyType[16][10] = obj.transform;
		// The transporter spawns at y 200 rather than 160 and takes ID 72.
		obj = (GameObject)Instantiate(Resources.Load("Enemys/Transporter"),new Vector3(0,200,0),Quaternion.identity);
		obj.GetComponent<EnemyTransporter>().shipID = GPGS_Manager.mp_Manager.idCount;
		GPGS_Manager.mp_Manager.idCount += 1;
		enemyType[17][0] = obj.transform;
		// Type 1 is filled after the transporter, so its ship takes ID 73 even though its slot
		// comes earlier in the array.
		obj = (GameObject)Instantiate(Resources.Load("Enemys/EnemyFinal0"),new Vector3(0,160,0),Quaternion.identity);
		obj.GetComponent<EnemyFinalAI_0>().shipID = GPGS_Manager.mp_Manager.idCount;
		GPGS_Manager.mp_Manager.idCount += 1;
		enemyType[1][0] = obj.transform;
		// The sixteen mines take 74 to 89, leaving idCount at 90 when Awake ends; adding or
		// removing any ID-bearing instance above shifts every later ID.
		for (int i=0; i<mine.Length; i++){
			obj = (GameObject)Instantiate(Resources.Load("Enemys/EnemyMine"),new Vector3(0,160,0),Quaternion.identity);
			obj.GetComponent<EnemyMine>().shipID = GPGS_Manager.mp_Manager.idCount;
			GPGS_Manager.mp_Manager.idCount += 1;
			mine[i] = obj.transform;
		}
		// Drop objects are single instances with no shipID, so they leave idCount alone.
		obj = (GameObject)Instantiate(Resources.Load("Ammo/Drop_WeaponP"),new Vector3(0,160,0),Quaternion.identity);
		drop[0] = obj.transform;
		obj = (GameObject)Instantiate(Resources.Load("Ammo/Drop_WeaponS"),new Vector3(0,160,0),Quaternion.identity);
		drop[1] = obj.transform;
		obj = (GameObject)Instantiate(Resources.Load("Ammo/Drop_Plus"),new Vector3(0,160,0),Quaternion.identity);
		drop[2] = obj.transform;
		obj = (GameObject)Instantiate(Resources.Load("Ammo/Drop_Energy"),new Vector3(0,160,0),Quaternion.identity);
		drop[3] = obj.transform;
		obj = (GameObject)Instantiate(Resources.Load("Ammo/Drop_Armor"),new Vector3(0,160,0),Quaternion.identity);
		drop[4] = obj.transform;
		obj = (GameObject)Instantiate(Resources.Load("Ammo/Drop_AOE"),new Vector3(0,160,0),Quaternion.identity);
		drop[5] = obj.transform;
	}
	/// <summary>
	/// Reuses the first spare instance of pool num, copying objT's position and rotation before
	/// activating it, and takes it out of the list so later calls skip it until AddObjPool returns
	/// it.
	/// </summary>
	public void ActiveObjPool(int num, Transform objT){
		if (arrayListObj[num].objList.Count > 0){
			arrayListObj[num].objList[0].position = objT.position;
			arrayListObj[num].objList[0].rotation = objT.rotation;
			arrayListObj[num].objList[0].gameObject.SetActive(true);
			arrayListObj[num].objList.Remove(arrayListObj[num].objList[0]);
		}else{
			Transform obj = (Transform)Instantiate(objPool[num],objT.position,objT.rotation);
			obj.gameObject.SetActive(true);
		}
	}
	/// <summary>
	/// Sets the position before LookAt so the facing is computed from the new spot toward look; a
	/// fresh instance starts at identity and is then turned the same way.
	/// </summary>
	public void ActiveObjPoolLookAt(int num, Vector3 pos, Vector3 look){
		if (arrayListObj[num].objList.Count > 0){
			arrayListObj[num].objList[0].position = pos;
			arrayListObj[num].objList[0].LookAt(look);
			arrayListObj[num].objList[0].gameObject.SetActive(true);
			arrayListObj[num].objList.Remove(arrayListObj[num].objList[0]);
		}else{
			Transform obj = (Transform)Instantiate(objPool[num],pos,Quaternion.identity);
			obj.LookAt(look);
			obj.gameObject.SetActive(true);
		}
	}
	/// <summary>
	/// Only the position is set: a recycled instance keeps whatever rotation it last had, while a
	/// fresh one gets identity.
	/// </summary>
	public void ActiveObjPoolPos(int num, Vector3 pos){
		if (arrayListObj[num].objList.Count > 0){
			arrayListObj[num].objList[0].position = pos;
			arrayListObj[num].objList[0].gameObject.SetActive(true);
			arrayListObj[num].objList.Remove(arrayListObj[num].objList[0]);
		}else{
			Transform obj = (Transform)Instantiate(objPool[num],pos,Quaternion.identity);
			obj.gameObject.SetActive(true);
		}
	}
	/// <summary>
	/// Returns an instance to pool num for reuse; there is no duplicate check, so an instance added
	/// twice sits in the list twice and can be handed out by two later calls.
	/// </summary>
	public void AddObjPool(int num, Transform obj){
		arrayListObj[num].objList.Add(obj);
	}
}
