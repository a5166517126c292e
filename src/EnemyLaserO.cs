/*
 * Draws a beam that widens, holds and narrows before disabling itself, using the same layer 12
 * raycast as EnemyLaser but dealing 15 to the ship at most every 0.2 s.
 */
using System.Collections;
using UnityEngine;

public class EnemyLaserO : MonoBehaviour {
    public Transform flashT;

    Transform thisT;
    float nTime;
    LineRenderer laserT;

    void Awake() {
        laserT = GetComponent<LineRenderer>();
        laserT.SetWidth(0f, 0f);
        thisT = transform;
        gameObject.SetActive(false);
    }

    void OnEnable() {

        laserT.SetWidth(0f, 0f);
        StartCoroutine(Wait());
        StartCoroutine(GoRay());
    }

    IEnumerator Wait() {
        float count = 0;
        // Width grows 0.05 every 0.01 s to about 4.9, roughly 98 steps and at least 1 s, holds 3
        // s, then shrinks to about 0.1 before the object is disabled.
        while (count < 4.9f) {
            count += 0.05f;
            yield return new WaitForSeconds(0.01f);
            laserT.SetWidth(count, count);
        }
        yield return new WaitForSeconds(3f);
        while (count > 0.1f) {
            count -= 0.05f;
            yield return new WaitForSeconds(0.01f);
            laserT.SetWidth(count, count);
        }
        gameObject.SetActive(false);
    }
    IEnumerator GoRay() {
        while (true) {
            RaycastHit hit;
            if (Physics.Raycast(thisT.position, -thisT.up, out hit, 220f, (1 << 12))) {
                flashT.gameObject.SetActive(true);
                laserT.SetPosition(1, new Vector3(0, -hit.distance, 0));
                flashT.localPosition = new Vector3(0, -hit.distance, 15);
                if (hit.collider.tag == "Ship" && nTime < Time.time) {
                    nTime = Time.time + 0.2f;
                    if (ShipMovement.shipM)
                        ShipMovement.shipM.DeductHealth(15);
                }
            } else {
                laserT.SetPosition(1, new Vector3(0, -220f, 0));
                flashT.gameObject.SetActive(false);
            }
            yield return null;
        }
    }
}
