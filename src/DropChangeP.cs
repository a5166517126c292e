/*
 * A drifting pickup cycles through three weapon icons every two seconds. If the ship touches it,
 * the weapon whose icon is showing becomes the ship weapon. dropN always matches the single wObj
 * child that ChangeW left active, so the pickup takes whatever the player sees. In mode 2 the
 * choice is also sent to the other player before the local ship is told. The icon sequence
 * 0,1,2,0,1,2 takes 10 s, followed by a 2 s blink of the last icon, and then the drop disables
 * itself.
 */
using UnityEngine;
using System.Collections;

public class DropChangeP : MonoBehaviour{
	
	private Transform thisT;
	private Vector3 dir;
	private int dropN;
	private ShipMovement weapon;
	private float vel;
	public GameObject[] wObj = new GameObject[3];
	
	private void Awake () {
		thisT = transform;
		
		// The ship is looked up once in Awake; if no object carries the Ship tag, a pickup still
		// sets GV.w_Ship and plays the sound but changes nothing on the ship.
		GameObject temp = GameObject.FindGameObjectWithTag("Ship");
		if (temp) {
			weapon = temp.GetComponent<ShipMovement>();
		}
		
		gameObject.SetActive(false);
	}
	private void OnEnable () {
		ChangeW(0);
		
		dir = new Vector3(Random.Range(0,360), Random.Range(0,360), 0);
		
		//velocidad
		vel = Random.Range(12,50);
		
		//Change
		StartCoroutine("Change");
		//moverse
		StartCoroutine("Move");
	}
	private IEnumerator Move () {
		while (true) {
			dir.z=0;
			thisT.position = Vector3.MoveTowards(thisT.position, thisT.position + dir, vel*Time.deltaTime);
			yield return null;
		}
	}
	private void OnTriggerEnter (Collider other) {
		if (other.gameObject.tag == "Ship") {
            AudioFx.audioFX.PickUp();
			GV.w_Ship = dropN;
			//player
			if (weapon) {
				if (GV.gameMode == 2) {
					// Message code 1 carries the weapon index so the remote copy of this ship can
					// switch its weapon too.
					GPGS_Manager.mp_Manager.SendInformation (1,dropN);
				}
				weapon.FireChangeShip(GV.w_Ship);
			}
			gameObject.SetActive(false);
		}
		//sentido
		if (other.gameObject.tag == "Lateral") {
			dir.x *= -1;
		}
		if (other.gameObject.tag == "Horizontal") {
			dir.y *= -1;
		}
	}
	//++++ desactivar ++++++
	private IEnumerator Change () {
		dropN = 0;
		ChangeW (dropN);
		yield return new WaitForSeconds(2);
		dropN = 1;
		ChangeW (dropN);
		yield return new WaitForSeconds(2);
		dropN = 2;
		ChangeW (dropN);
		yield return new WaitForSeconds(2);
		dropN = 0;
		ChangeW (dropN);
		yield return new WaitForSeconds(2);
		dropN = 1;
		ChangeW (dropN);
		yield return new WaitForSeconds(2);
		dropN = 2;
		ChangeW (dropN);
		//efecto
		for (int i=0; i< 10; i++) {
			wObj[dropN].SetActive(false);
			yield return new WaitForSeconds(0.1f);
			wObj[dropN].SetActive(true);
			yield return new WaitForSeconds(0.1f);
		}
		gameObject.SetActive(false);
	}
	/// <summary>
	/// Shows only the child at num and hides the rest; a num outside 0..Length-1 hides every icon.
	/// </summary>
	private void ChangeW (int num) {
		for (int i=0; i < wObj.Length; i++) {
			if (i == num) {
				wObj[i].SetActive(true);
			} else {
				wObj[i].SetActive(false);
			}
		}
	}
}
