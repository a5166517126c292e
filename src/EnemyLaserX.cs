/*
 * Draws an enemy laser from this object to nextPoint that widens, holds for 2.5 seconds, narrows
 * and then disables itself along with its flash and beam objects. ActiveLaser owns the width and
 * lifetime. Each frame, GoRay aims at nextPoint, raycasts toward it, and ends the beam at the
 * first hit or at nextPoint. It also damages the ship through a 0.2 second cooldown. Both beam
 * ends keep z at 50. If nextObj goes inactive, GoRay hides the beam while ActiveLaser keeps
 * timing.
 */
using UnityEngine;
using System.Collections;

public class EnemyLaserX : MonoBehaviour
{
    public Transform sparksT;
    public LineRenderer laser;
    public Transform nextPoint;
    public GameObject nextObj;
    public GameObject flashObj;
    public GameObject LaserObj;

    Transform thisT;

    /// <summary>
    /// Earliest time of the next damage tick.
    /// </summary>
    float nTime;

    void Awake ()
    {
        thisT = transform;

        // Point 0 copies the world x and y with z forced to 50, and it is rewritten in OnEnable
        // and every frame because the object can move.
        laser.SetPosition(0, new Vector3(thisT.position.x, thisT.position.y, 50));
        laser.SetWidth(0, 0);
    }

    void OnEnable ()
    {
        laser.SetWidth(0, 0);
        laser.SetPosition(0, new Vector3(thisT.position.x, thisT.position.y, 50));

        StartCoroutine(ActiveLaser());
        StartCoroutine(GoRay());
    }

    IEnumerator GoRay ()
    {
        while (true)
        {
            // The beam is only aimed and drawn while the partner object is active.
            if(nextObj.activeSelf)
            {
                // LookAt turns forward toward nextPoint so the raycast follows the beam.
                thisT.LookAt(nextPoint);

                laser.SetPosition(0, new Vector3(thisT.position.x, thisT.position.y, 50));

                // Limiting the ray to this distance means colliders beyond nextPoint are ignored.
                float dis = Vector3.Distance(thisT.position, nextPoint.position);

                RaycastHit hit;
                // Mask 4096 is bit 12, so only layer 12 colliders stop the beam.
                if(Physics.Raycast(thisT.position, thisT.forward, out hit, dis, 4096))
                {
                    sparksT.gameObject.SetActive(true);

                    laser.SetPosition(1, new Vector3(hit.point.x, hit.point.y, 50));
                    sparksT.transform.position = new Vector3(hit.point.x, hit.point.y, 50);

                    if (hit.collider.tag == "Ship")
                    {
                        if (nTime < Time.time)
                        {
                            nTime = Time.time + 0.2f;

                            if (ShipMovement.shipM)
                                ShipMovement.shipM.DeductHealth(20);
                        }
                    }
                }
                else
                {
                    // With no hit, the beam reaches all the way to nextPoint.
                    laser.SetPosition(1, new Vector3(nextPoint.position.x, nextPoint.position.y, 50));
                    sparksT.gameObject.SetActive(false);
                }
            }
            else if(LaserObj.activeSelf)
            {
                // The activeSelf check above makes this hide happen once rather than every frame.
                sparksT.gameObject.SetActive(false);
                LaserObj.SetActive(false);
            }

            yield return null;
        }
    }

    IEnumerator ActiveLaser ()
    {
        flashObj.SetActive(true);
        LaserObj.SetActive(true);

        float nWidth = 0;

        // The width ramps by 0.05 per step up to about 4.9, then holds for 2.5 seconds.
        while (nWidth < 4.9f)
        {
            nWidth += 0.05f;

            yield return new WaitForSeconds(0.01f);

            laser.SetWidth(nWidth, nWidth);
        }

        yield return new WaitForSeconds(2.5f);

        while (nWidth > 0.1f)
        {
            nWidth -= 0.05f;

            yield return new WaitForSeconds(0.01f);

            laser.SetWidth(nWidth, nWidth);
        }

        sparksT.gameObject.SetActive(false);

        flashObj.SetActive(false);
        LaserObj.SetActive(false);
        gameObject.SetActive(false);
    }
}
