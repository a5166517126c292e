/*
 * Draws a beam from this object to the nearest tagged target and damages it. Every half second it
 * checks objects tagged ObjDestroy for one closer than distance; while a target is held and fire
 * is clear, it sends DeductHealth once, activates pool entry 11 at the target and starts Reset,
 * which clears the target and range 0.1 s later.
 */
using UnityEngine;
using System.Collections;

public class Weapon5P2 : MonoBehaviour {
	public float damage;
	LineRenderer thisLR;
	Transform thisT;
	float distance;
	Transform alienT;
	float nTime;
	bool fire;

	void Awake () {
		thisT = transform;
		alienT = thisT;
		thisLR = GetComponent<LineRenderer>();
	}

	void OnEnable () {
		fire = false;
		alienT = null;
		// Only objects nearer than 100 units can become the target.
		distance = 100;

		StartCoroutine(Play());
	}

	IEnumerator Play () {
		while(true) {
			// The search and the beam end only move while mp_Manager.add equals 2; with another
			// add-on the beam collapses onto the ship. Point 0 follows the ship every frame.
			if(GPGS_Manager.mp_Manager.add == 2) {
				if(nTime < Time.time) {
					nTime = Time.time + 0.5f;
					// Because Reset clears alienT after 0.1 s while searches come every 0.5 s, the
					// beam falls back to this object between a hit and the next search.
					GameObject[] aliens = GameObject.FindGameObjectsWithTag ("ObjDestroy");
					foreach (GameObject alien in aliens) {
						Transform alienFindT = alien.GetComponent<Transform>();
						float dis = Vector3.Distance(alienFindT.position, thisT.position);
						if(dis < distance) {
							alienT = alienFindT;
							distance = dis;
						}
					}
				}
				if(alienT) {
					if(!fire) {
						fire = true;
						// The damage is scaled by GV.damageX, and an object with no DeductHealth
						// receiver ignores the message.
						alienT.SendMessage("DeductHealth", damage * GV.damageX, SendMessageOptions.DontRequireReceiver);
						SP.sp.ActiveObjPool(11, alienT);
						StartCoroutine(Reset());
					}
					thisLR.SetPosition(1, alienT.position);
				} else {
					thisLR.SetPosition(1, thisT.position);
				}
			} else {
				thisLR.SetPosition(1, thisT.position);
			}
			thisLR.SetPosition(0, thisT.position);
			yield return null;
		}
	}

	IEnumerator Reset () {
		yield return new WaitForSeconds(0.1f);
		fire = false;
		alienT = null;
		distance = 100;
	}
	
}
