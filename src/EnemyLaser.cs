/*
 * Draws a beam along the object's negative up axis for 1 s after each enable, ending it at the
 * first collider on layer 12 within 220 units with the flash there, or drawing it full length with
 * the flash hidden.
 */
using System.Collections;
using UnityEngine;

public class EnemyLaser : MonoBehaviour {

    public Transform flash;

    LineRenderer laser;
    Transform thisT;
    float nTime;

    void Awake() {
        laser = GetComponent<LineRenderer>();
        thisT = transform;
    }

    void OnEnable() {
        StartCoroutine(GoDisable());
        StartCoroutine(GoRay());
    }

    IEnumerator GoRay() {
        while (true) {
            RaycastHit hit;
            if (Physics.Raycast(thisT.position, -thisT.up, out hit, 220f, (1 << 12))) {
                flash.gameObject.SetActive(true);
                laser.SetPosition(1, new Vector3(0, -hit.distance, 0));
                flash.localPosition = new Vector3(0, -hit.distance, 15);
                // The ship takes 20 per hit, at most once every 0.2 s while the beam stays on it.
                if (hit.collider.tag == "Ship" && nTime < Time.time) {
                    nTime = Time.time + 0.2f;
                    if (ShipMovement.shipM)
                        ShipMovement.shipM.DeductHealth(20);
                }
            } else {
                laser.SetPosition(1, new Vector3(0, -220f, 0));
                flash.gameObject.SetActive(false);
            }
            yield return null;
        }
    }

    IEnumerator GoDisable() {
        yield return new WaitForSeconds(1f);
        gameObject.SetActive(false);
    }
}
