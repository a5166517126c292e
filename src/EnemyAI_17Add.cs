/*
 * Controls a small fragment that falls straight down while spinning about a random diagonal axis,
 * and disappears after 30 seconds or once destroyed. It has 10 health and never awards score or
 * drops ammo. In mode 2 it still reports its deaths so the other peer removes its copy.
 */
using UnityEngine;
using System.Collections;

public class EnemyAI_17Add : MonoBehaviour {

    public int shipID;

    float Speed;
    Vector3 Dir;
    Transform thisT;
    int vel;

    float healt;

    void Awake()
    {
        thisT = transform;
        healt = 10;
        gameObject.SetActive(false);
    }

    void OnEnable()
    {
        GPGS_Manager.KillShip += KillShipNow;

        healt = 10;

        // Each axis gets -1 or +1 because the integer Random.Range(0, 2) returns 0 or 1, so the
        // spin follows one of eight diagonal directions.
        Dir = new Vector3(Random.Range(0, 2) * 2 - 1, Random.Range(0, 2) * 2 - 1, Random.Range(0, 2) * 2 - 1);
        if (GV.gameMode == 2)
        {
            Speed = 10;
        } else
        {
            Speed = Random.Range(6, 15);
        }
        // Integer range with an exclusive upper bound: 15 to 49 degrees per second on each axis.
        vel = Random.Range(15, 50);

        StartCoroutine(Deactivate());
        StartCoroutine(Move());
    }

    IEnumerator Move()
    {
        while (true)
        {
            // Applied as a local rotation delta each frame, scaled by frame time.
            Quaternion deltaRotation = Quaternion.Euler((Dir * vel) * Time.deltaTime);
            thisT.rotation = thisT.rotation * deltaRotation;
            // Falls at 30 units per second, capped at one unit per frame because the target is one
            // unit below.
            thisT.position = Vector3.MoveTowards(thisT.position, thisT.position + Vector3.down, 30f * Time.deltaTime);

            yield return null;
        }
    }

    void OnTriggerEnter(Collider other)
    {
        string tag = other.gameObject.tag;

        if (tag == "Ship")
        {
            if (ShipMovement.shipM)
            {
                // Ramming deals 20 damage to the player, less than the 50 dealt by the other enemy
                // ships.
                ShipMovement.shipM.DeductHealth(20);
            }

            if (GV.gameMode == 2)
            {
                GPGS_Manager.mp_Manager.SendShipKill(9, 2, shipID);
            }

            KillThis();
        }
        else if (tag == "Bullet0")
        {
            DeductHealth(GV.damageBullet0 * GV.damageX);
        }
        else if (tag == "Bullet0Add")
        {
            DeductHealth(GV.damageBulletAdd * GV.damageX);
        }
        else if (tag == "Bullet1")
        {
            DeductHealth(GV.damageBullet1 * GV.damageX);
        }
        else if (tag == "Bullet2")
        {
            DeductHealth(GV.damageBullet2 * GV.damageX);
        }
        else if (tag == "Bullet3")
        {
            DeductHealth(GV.damageBullet3 * GV.damageX);
        }
        else if (tag == "Bullet4")
        {
            DeductHealth(GV.damageBullet4 * GV.damageX);
        }
        else if (tag == "AOE_Bullet")
        {
            DeductHealth(GV.damageBulletAOE);
        }
        else if (tag == "AOE_Reload")
        {
            KillThis();
        }
    }

    /// <summary>
    /// Any remote kill for this ID only explodes the fragment; the action code is ignored.
    /// </summary>
    void KillShipNow(int action, int id)
    {
        if (id == shipID)
        {
            KillThis();
        }
    }

    public void DeductHealth(float damage)
    {
        healt -= damage;
        // Strictly below zero: 10 total damage leaves it alive at exactly 0.
        if (healt < 0)
        {
            if (GV.gameMode == 2)
            {
                GPGS_Manager.mp_Manager.SendShipKill(9, 1, shipID);
            }

            KillThis();
        }
    }

    public void Kill()
    {
        if (GV.gameMode == 2)
        {
            GPGS_Manager.mp_Manager.SendShipKill(9, 0, shipID);
        }

        KillThis();
    }

    void KillThis()
    {
        // Pool entry 20 is spawned where the fragment was.
        SP.sp.ActiveObjPoolPos(20, thisT.position);
        gameObject.SetActive(false);
    }

    IEnumerator Deactivate()
    {
        yield return new WaitForSeconds(30f);
        gameObject.SetActive(false);
    }

    void OnDisable()
    {
        GPGS_Manager.KillShip -= KillShipNow;
    }
}
