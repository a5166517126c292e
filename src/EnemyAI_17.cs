/*
 * Runs an enemy that sinks at a steady rate, fires shots aimed at a player on a timer that
 * shortens with difficulty, and removes itself after 30 seconds if it is not destroyed first. In
 * mode 2 each shot targets whichever player is nearer. Damage, scoring and remote kills follow the
 * same rules as the other enemy ships, with pool entry 22 spawned on death.
 */
using UnityEngine;
using System.Collections;

public class EnemyAI_17 : MonoBehaviour {

    public Transform spawnPos;
    public int shipID;

    float healt;
    float nTime;

    Transform thisT;

    void Awake()
    {
        healt = 100 + GV.difficulty;
        thisT = transform;
        gameObject.SetActive(false);
    }

    void OnEnable()
    {
        GPGS_Manager.KillShip += KillShipNow;

        healt = 100 + GV.difficulty;

        // Lifetime timer; deactivation stops it, so it restarts with every activation.
        StartCoroutine(Deactivate());

        // The first shot comes 5 seconds after activation.
        nTime = 5f + Time.time;

        StartCoroutine(Move());
    }

    IEnumerator Move()
    {
        while (true)
        {
            // The target is one unit below, so the ship moves 15 units per second while a frame
            // takes at most 1/15 s; longer frames are capped at one unit.
            thisT.position = Vector3.MoveTowards(thisT.position, thisT.position + (Vector3.down), 15f * Time.deltaTime);

            if (nTime < Time.time)
            {
                // The interval shrinks with difficulty and is clamped to 0.25 s: difficulty 10
                // gives 1.5 s, and difficulty 30 gives -0.5, which becomes 0.25.
                float fireT = 2.5f - GV.difficulty / 10;
                if(fireT < 0.25f)
                {
                    fireT = 0.25f;
                }
                nTime = fireT + Time.time;
                Fire();
            }

            yield return null;
        }
    }

    void Fire()
    {
        if (GV.gameMode == 2)
        {
           // On an exact tie between the two distances the shot goes to posP2.
           float dis1 = Vector3.Distance(thisT.position, GV.playerPos);
           float dis2 = Vector3.Distance(thisT.position, GPGS_Manager.mp_Manager.posP2);

            if (dis1 < dis2)
            {
                // Pool entry 13 is spawned at the muzzle and turned toward the chosen position.
                SP.sp.ActiveObjPoolLookAt(13, spawnPos.position, GV.playerPos);
            }
            else
            {
                SP.sp.ActiveObjPoolLookAt(13, spawnPos.position, GPGS_Manager.mp_Manager.posP2);
            }
        }
        else
        {
            SP.sp.ActiveObjPoolLookAt(13, spawnPos.position, GV.playerPos);
        }
        AudioFx.audioFX.EnemyPlasm();
    }

    void OnTriggerEnter(Collider other)
    {
        string tag = other.gameObject.tag;

        // Ramming costs the player 50 health and removes the ship with no score; mode 2 reports
        // action 2.
        if (tag == "Ship")
        {
            if (ShipMovement.shipM)
            {
                ShipMovement.shipM.DeductHealth(50);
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
    /// Remote kill: action 1 awards 100 plus difficulty and drops ammo, action 0 only drops ammo,
    /// other actions only explode the ship.
    /// </summary>
    void KillShipNow(int action, int id)
    {
        if (id == shipID)
        {
            if (action == 1)
            {
                GV.score += 100 + GV.difficulty;
                DropSpawn.Drop.UpdateScores();
                DropSpawn.Drop.AmmoSpawn(new Vector3(thisT.position.x, thisT.position.y, 0f));
            }
            else if (action == 0)
            {
                DropSpawn.Drop.AmmoSpawn(new Vector3(thisT.position.x, thisT.position.y, 0f));
            }

            KillThis();
        }
    }

    public void DeductHealth(float damage)
    {
        healt -= damage;
        // Strictly below zero, so a hit leaving exactly 0 health does not kill.
        if (healt < 0)
        {
            DropSpawn.Drop.AmmoSpawn(new Vector3(thisT.position.x, thisT.position.y, 0f));
            GV.score += 100 + GV.difficulty;
            DropSpawn.Drop.UpdateScores();

            if (GV.gameMode == 2)
            {
                GPGS_Manager.mp_Manager.SendShipKill(9, 1, shipID);
            }

            KillThis();
        }
    }

    public void Kill()
    {
        DropSpawn.Drop.AmmoSpawn(new Vector3(thisT.position.x, thisT.position.y, 0f));

        if (GV.gameMode == 2)
        {
            GPGS_Manager.mp_Manager.SendShipKill(9, 0, shipID);
        }

        KillThis();
    }

    void KillThis()
    {
        SP.sp.ActiveObjPoolPos(22, thisT.position);
        gameObject.SetActive(false);
    }

    /// <summary>
    /// After 30 seconds the ship is switched off regardless of health, with no score, drop or
    /// report.
    /// </summary>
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
