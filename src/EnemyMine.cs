/*
 * Drives a mine that drifts downward and blinks its lights once per second. It is removed on
 * contact with the ship, by bullet damage, by an AOE_Reload trigger, by a KillShip event carrying
 * its shipID, or by falling below y -115. In game mode 2 the ship-collision, damage and Kill paths
 * each send a kill message whose second argument is 2, 1 and 0 respectively. Falling and the event
 * path send nothing. The KillShip handler is added in OnEnable and removed in OnDisable, so only
 * active mines listen.
 */
using UnityEngine;
using System.Collections;

public class EnemyMine : MonoBehaviour
{
    public GameObject lightObj;
    public GameObject lightHalo;

    Transform thisT;

    /// <summary>
    /// Reset to 5 on each enable, and the mine dies only when health goes below zero, so exactly 5
    /// damage leaves it alive at 0.
    /// </summary>
    float healt = 5;

    /// <summary>
    /// Time of the next light toggle.
    /// </summary>
    float nTime;

    public int shipID = 0;

    void Awake()
    {
        thisT = transform;

        gameObject.SetActive(false);
    }

    void OnEnable ()
    {
        GPGS_Manager.KillShip += KillShipNow;

        healt = 5;

        StartCoroutine(Move());
    }

    IEnumerator Move ()
    {
        while(true)
        {
            // Moving toward a point 100 units below by Time.deltaTime gives a steady fall of 1
            // unit per second.
            thisT.position = Vector3.MoveTowards(thisT.position, thisT.position + new Vector3(0, -100, 0), Time.deltaTime);

            if (nTime < Time.time)
            {
                // The light and halo toggle together, so each stays on for one second and then off
                // for one second.
                nTime = Time.time + 1;

                if (!lightObj.activeSelf)
                {
                    lightObj.SetActive(true);
                    lightHalo.SetActive(true);
                }
                else
                {
                    lightObj.SetActive(false);
                    lightHalo.SetActive(false);
                }
            }

            // Falling off-screen only deactivates the mine, with no sound, effect or message.
            if (thisT.position.y < -115)
                gameObject.SetActive(false);

            yield return null;
        }
    }

    void OnTriggerEnter(Collider other)
    {
        string tag = other.gameObject.tag;

        if (tag == "Ship")
        {
            if (ShipMovement.shipM)
                ShipMovement.shipM.DeductHealth(20);

            if (GV.gameMode == 2)
                GPGS_Manager.mp_Manager.SendShipKill(9, 2, shipID);

            // On ship contact the mine is removed regardless of its health.
            Destroy();
        }
        else
        if (tag == "Bullet0")
        {
            DeductHealth(GV.damageBullet0 * GV.damageX);
        }
        else
        if (tag == "Bullet0Add")
        {
            DeductHealth(GV.damageBulletAdd * GV.damageX);
        }
        else
        if (tag == "Bullet1")
        {
            DeductHealth(GV.damageBullet1 * GV.damageX);
        }
        else
        if (tag == "Bullet2")
        {
            DeductHealth(GV.damageBullet2 * GV.damageX);
        }
        else
        if (tag == "Bullet3")
        {
            DeductHealth(GV.damageBullet3 * GV.damageX);
        }
        else
        if (tag == "Bullet4")
        {
            DeductHealth(GV.damageBullet4 * GV.damageX);
        }
        else
        if (tag == "AOE_Bullet")
        {
            // Unlike the other bullets, AOE damage is not multiplied by damageX.
            DeductHealth(GV.damageBulletAOE);
        }
        else
        if (tag == "AOE_Reload")
        {
            Destroy();
        }
    }

    void KillShipNow(int action, int id)
    {
        // The action argument is ignored, and only the id has to match.
        if (id == shipID)
            Destroy();
    }

    public void DeductHealth(float damage)
    {
        healt -= damage;

        if (healt < 0)
        {
            Destroy();

            if (GV.gameMode == 2)
                GPGS_Manager.mp_Manager.SendShipKill(9, 1, shipID);
        }
    }

    public void Kill()
    {
        Destroy();

        if (GV.gameMode == 2)
            GPGS_Manager.mp_Manager.SendShipKill(9, 0, shipID);
    }

    /// <summary>
    /// Plays the explosion sound, places pooled effect 19 at the mine, and deactivates the object
    /// so it can be reused. Nothing is actually destroyed.
    /// </summary>
    void Destroy ()
    {
        AudioFx.audioFX.RoketExp();
        SP.sp.ActiveObjPoolPos(19, thisT.position);
        gameObject.SetActive(false);
    }

    void OnDisable()
    {
        GPGS_Manager.KillShip -= KillShipNow;
    }
}
