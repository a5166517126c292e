/*
 * Mirrors the second player in multiplayer. Awake loads the ship model, shield, three follower
 * add-ons and an explosion from Resources, choosing the ship by the remote ship index. Between
 * OnEnable and OnDisable, GPGS_Manager events drive weapon changes, add-on changes and explosions.
 * The collider is off from an explosion until the Reload blink finishes, so the remote ship cannot
 * trigger during its respawn. The add-ons are not parented, so OnDestroy removes them.
 */
using UnityEngine;
using System.Collections;

public class P2Movement : MonoBehaviour {
	
	private GameObject shield;
	
	private Transform shipExplosion;
	
	private GameObject ship;
	
	public GameObject[] fireShip = new GameObject[3];
	
	/// <summary>
	/// The add-ons are created unparented, parked below the field and disabled; ChangeAddGo enables
	/// them.
	/// </summary>
	private AddSmothFollowP2[] fireAdd = new AddSmothFollowP2[3];
	
	private Collider col;
	
	private void Awake () {
		col = GetComponent<Collider>();
		
		//+++ins ship ++++
		ship = Instantiate (Resources.Load ("Player/P2_Ship"+GPGS_Manager.mp_Manager.shipP2), new Vector3 (transform.position.x, transform.position.y, transform.position.z-5), transform.rotation)as GameObject;
		ship.transform.parent = transform;
		//+++ins shield ++++
		Vector3 tempS = new Vector3 (transform.position.x, transform.position.y, transform.position.z+14);
		shield = Instantiate (Resources.Load ("Player/P2_Ship"+GPGS_Manager.mp_Manager.shipP2+"Shield"), tempS, Quaternion.identity)as GameObject;
		shield.transform.parent = transform;
		//+++ins add ++++
		for (int i=0; i<fireAdd.Length; i++) {
			GameObject tempAdd = Instantiate (Resources.Load ("Add/P2_ShipAdd"+i), new Vector3 (0,-150,0), Quaternion.identity)as GameObject;
			fireAdd[i] = tempAdd.GetComponent<AddSmothFollowP2>();
			fireAdd[i].gameObject.SetActive(false);
		}
		//+++ins explosion ++++
		GameObject tempPlayer = Instantiate (Resources.Load ("Ammo/PlayerExplosionP2"), GV.playerPos, Quaternion.identity)as GameObject;
        shipExplosion = tempPlayer.transform;
	}
	private void OnEnable () {
		GPGS_Manager.ChangeWeapon += ChangeW;
		GPGS_Manager.ChangeAdd += ChangeAddGo;
		GPGS_Manager.Explosion += ExplosionGo;
		GPGS_Manager.mp_Manager.add = 0;
		GPGS_Manager.mp_Manager.wLvl = 1;
		
		fireShip[0].SetActive(true);
		fireShip[1].SetActive(false);
		fireShip[2].SetActive(false);
		
		StartCoroutine("Reload");
	}
	
	/// <summary>
	/// An argument of 0 means the remote player respawned and starts the blink. Any other value
	/// plays the explosion at the remote position and hides the add-ons, weapons and model.
	/// </summary>
	private void ExplosionGo (int num) {
		if (num == 0) {
			StartCoroutine("Reload");
		} else {
			col.enabled = false;
            shipExplosion.position = GPGS_Manager.mp_Manager.posP2;
            shipExplosion.gameObject.SetActive(true);
            AudioFx.audioFX.ShipExp();
            //desactivar add
            fireAdd[0].gameObject.SetActive(false);
			fireAdd[1].gameObject.SetActive(false);
			fireAdd[2].gameObject.SetActive(false);
			//desactivar weapons
			fireShip[0].SetActive(false);
			fireShip[1].SetActive(false);
			fireShip[2].SetActive(false);
			ship.SetActive(false);
		}
	}
	
	private void OnTriggerEnter (Collider other) {
		// The shield is only ever shown here, and only while the remote health value is above
		// zero.
		if (GPGS_Manager.mp_Manager.sendInfoPj2.h > 0) {
			shield.SetActive(true);
		}
	}
	
	/// <summary>
	/// Resets the remote add-on and weapon level to their defaults and shows weapon 0. It then
	/// toggles the model eight times at 0.5 s steps, about 4 s in all, so it ends visible, and only
	/// then re-enables the collider.
	/// </summary>
	public IEnumerator Reload () {
		GPGS_Manager.mp_Manager.add = 0;
		GPGS_Manager.mp_Manager.wLvl = 1;
		
		fireShip[0].SetActive(true);
		fireShip[1].SetActive(false);
		fireShip[2].SetActive(false);
		ship.SetActive(false);
		
		//wait
		yield return new WaitForSeconds(0.5f);
		ship.SetActive(true);
		yield return new WaitForSeconds(0.5f);
		ship.SetActive(false);
		yield return new WaitForSeconds(0.5f);
		ship.SetActive(true);
		yield return new WaitForSeconds(0.5f);
		ship.SetActive(false);
		yield return new WaitForSeconds(0.5f);
		ship.SetActive(true);
		yield return new WaitForSeconds(0.5f);
		ship.SetActive(false);
		yield return new WaitForSeconds(0.5f);
		ship.SetActive(true);
		yield return new WaitForSeconds(0.5f);
		col.enabled = true;
	}
	
	/// <summary>
	/// Shows the weapon at num and hides the others; an out-of-range num hides all three.
	/// </summary>
	private void ChangeW (int num) {
		for (int i=0; i<fireShip.Length; i++) {
			if (i == num) {
				fireShip[i].SetActive(true);
			} else {
				fireShip[i].SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// The chosen add-on is enabled at once, and its OnEnable snaps it under the remote player. Any
	/// other active add-on is sent through Deactivate, so it slides away and switches off after 5
	/// s. A num other than 0, 1 or 2 changes nothing.
	/// </summary>
	public void ChangeAddGo (int num) {
		if (num == 0) {
			fireAdd[0].gameObject.SetActive(true);
			if (fireAdd[1].gameObject.activeSelf) {
				fireAdd[1].Deactivate();
			}
			if (fireAdd[2].gameObject.activeSelf) {
				fireAdd[2].Deactivate();
			}
		} else if (num == 1) {
			if (fireAdd[0].gameObject.activeSelf) {
				fireAdd[0].Deactivate();
			}
			fireAdd[1].gameObject.SetActive(true);
			if (fireAdd[2].gameObject.activeSelf) {
				fireAdd[2].Deactivate();
			}
		} else if (num == 2) {
			if (fireAdd[0].gameObject.activeSelf) {
				fireAdd[0].Deactivate();
			}
			if (fireAdd[1].gameObject.activeSelf) {
				fireAdd[1].Deactivate();
			}
			fireAdd[2].gameObject.SetActive(true);
		}
	}
	/// <summary>
	/// Unsubscribing mirrors OnEnable, so a disabled avatar receives no manager events.
	/// </summary>
	private void OnDisable () {
		GPGS_Manager.ChangeWeapon -= ChangeW;
		GPGS_Manager.ChangeAdd -= ChangeAddGo;
		GPGS_Manager.Explosion -= ExplosionGo;
	}
	private void OnDestroy () {
		// The null checks cover add-ons already destroyed, for example during scene teardown.
		if (fireAdd[0] != null) {
			Destroy (fireAdd[0].gameObject);
		}
		if (fireAdd[1] != null) {
			Destroy (fireAdd[1].gameObject);
		}
		if (fireAdd[2] != null) {
			Destroy (fireAdd[2].gameObject);
		}
	}
}
