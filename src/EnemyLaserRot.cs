/*
 * Runs a sweeping enemy laser that widens, swings across and then narrows before turning itself
 * off. Each enable picks a random start angle of +50 or -50 degrees. Wait drives the beam width
 * and lifetime and flips the shared angle field. Meanwhile, GoRay turns toward that angle every
 * frame, raycasts along the object's negative up axis to size the beam, and damages the ship on a
 * cooldown.
 */
using UnityEngine;
using System.Collections;

public class EnemyLaserRot : MonoBehaviour
{
    public Transform flashT;
    public LineRenderer laserT;

    /// <summary>
    /// Earliest time of the next damage tick, so the ship loses health at most once every 0.2
    /// seconds.
    /// </summary>
    float nTime;
    float angle;
    Transform thisT;

    void Awake ()
    {
        laserT.SetWidth(0, 0);
        thisT = transform;
        // The object starts inactive, and activating it later runs OnEnable, which starts the
        // beam.
        gameObject.SetActive(false);
    }

    void OnEnable ()
    {
        // A previous run stops once width falls to about 0.1, so the width is reset to zero before
        // growing again.
        laserT.SetWidth(0, 0);
        StartCoroutine(Wait());
        StartCoroutine(GoRay());
    }

    IEnumerator Wait ()
    {
        float nWidth = 0;

        // The integer Range(0, 2) returns 0 or 1, so range is -1 or 1 and angleIni is -50 or 50.
        int range = UnityEngine.Random.Range(0, 2) * 2 - 1;

        float angleIni = 50 * range;
        thisT.eulerAngles = new Vector3(0, 0, angleIni);
        angle = angleIni;

        // The width rises by 0.05 per step, so about 98 steps take it from 0 to 4.9.
        while (nWidth < 4.9f)
        {
            nWidth += 0.05f;

            yield return new WaitForSeconds(0.01f);

            laserT.SetWidth(nWidth, nWidth);
        }

        // Flipping the target makes GoRay sweep 100 degrees at 50 degrees per second, which takes
        // about the 2 seconds of the hold below.
        angle *= -1;

        yield return new WaitForSeconds(2);

        while (nWidth > 0.1f)
        {
            nWidth -= 0.05f;

            yield return new WaitForSeconds(0.01f);

            laserT.SetWidth(nWidth, nWidth);
        }

        // Deactivating also stops GoRay, since the object's coroutines end with it.
        gameObject.SetActive(false);
    }

    IEnumerator GoRay ()
    {
        while (true)
        {
            Quaternion rot = Quaternion.Euler(new Vector3(0, 0, angle));
            thisT.rotation = Quaternion.RotateTowards(thisT.rotation, rot, Time.deltaTime * 50.0f);

            RaycastHit hit;
            // Mask 4096 is bit 12, so only layer 12 colliders within 220 units end the beam.
            if (Physics.Raycast(thisT.position, -thisT.up, out hit, 220, 4096))
            {
                flashT.gameObject.SetActive(true);

                laserT.SetPosition(1, new Vector3(0, -hit.distance, 0));

                flashT.localPosition = new Vector3(0, -hit.distance, 15);

                if (hit.collider.tag == "Ship")
                {
                    // Each tick costs the ship 15 health.
                    if (nTime < Time.time)
                    {
                        nTime = Time.time + 0.2f;

                        if (ShipMovement.shipM)
                            ShipMovement.shipM.DeductHealth(15);
                    }
                }
            }
            else
            {
                laserT.SetPosition(1, new Vector3(0, -220, 0));
                flashT.gameObject.SetActive(false);
            }

            yield return null;
        }
    }
}
