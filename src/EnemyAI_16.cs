/*
 * Flies one enemy along a fixed zigzag of nine points down the screen, fires paired shots at each
 * of the last seven, then leaves below the screen and switches itself off. TimeToMove is the
 * script: it rewrites the shared pos and distance fields and waits, while Move eases the ship
 * toward whatever pos currently holds. It does not subscribe to MoveEnemy, so in mode 2 each peer
 * runs this route on its own, and only kills are exchanged through GPGS_Manager.KillShip. Health
 * is a flat 40 and the score award is 40 plus difficulty.
 */
using UnityEngine;
using System.Collections;

public class EnemyAI_16 : MonoBehaviour {

    public Transform spawnPosL, spawnPosR;

    public int shipID;

    float vel = 0.0001f;
    float healt;

    Transform thisT;
    Vector3 pos;
    float distance;

    void Awake()
    {
        thisT = transform;
        healt = 40;
        gameObject.SetActive(false);
    }

    void OnEnable()
    {
        GPGS_Manager.KillShip += KillShipNow;

        distance = 0;
        vel = 0.0001f;

        healt = 40;

        // TimeToMove runs up to its first yield before Move starts, so the first target is already
        // set when Move takes its first step.
        StartCoroutine(TimeToMove());
        StartCoroutine(Move());
    }

    IEnumerator Move()
    {
        while (true)
        {
            float dis = Vector3.Distance(thisT.position, pos);
            // vel rises by one per frame until the ship is within half the leg's starting
            // distance, then falls by one per frame while above 2. Example: a leg starting 60
            // units away accelerates for 30 units and slows for the rest.
            if (dis > distance)
            {
                vel++;
            }
            else if(vel > 2)
            {
                vel--;
            }

            thisT.position = Vector3.MoveTowards(thisT.position, pos, vel * Time.deltaTime);

            yield return null;
        }
    }

    /// <summary>
    /// One volley is pool entry 17 at both muzzles; spawnPosL and spawnPosR must be assigned.
    /// </summary>
    void Fire()
    {
        AudioFx.audioFX.EnemyLaser();
        SP.sp.ActiveObjPool(17, spawnPosL);
        SP.sp.ActiveObjPool(17, spawnPosR);
    }

    IEnumerator TimeToMove()
    {
        // The first two legs are 3-second moves with no firing.
        pos = new Vector3(40f, 80f, 0f);
        distance = Vector3.Distance(thisT.position, pos) / 2;
        vel = 0.0001f;
        yield return new WaitForSeconds(3f);

        pos = new Vector3(-45f, 60f, 0f);
        distance = Vector3.Distance(thisT.position, pos) / 2;
        vel = 0.0001f;
        yield return new WaitForSeconds(3f);

        // From here each stop takes 5.5 seconds: 0.5 s to settle, three volleys 2 s apart, and 0.5
        // s before the next leg. The x coordinate alternates sign at each stop while y drops by
        // 20, from 40 down to -80.
        pos = new Vector3(43f, 40f, 0f);
        distance = Vector3.Distance(thisT.position, pos) / 2;
        vel = 0.0001f;
        yield return new WaitForSeconds(0.5f);
        Fire();
        yield return new WaitForSeconds(2f);
        Fire();
        yield return new WaitForSeconds(2f);
        Fire();
        yield return new WaitForSeconds(0.5f);

        pos = new Vector3(-40f, 20f, 0f);
        distance = Vector3.Distance(thisT.position, pos) / 2;
        vel = 0.0001f;
        yield return new WaitForSeconds(0.5f);
        Fire();
        yield return new WaitForSeconds(2f);
        Fire();
        yield return new WaitForSeconds(2f);
        Fire();
        yield return new WaitForSeconds(0.5f);

        pos = new Vector3(42f, 0f, 0f);
        distance = Vector3.Distance(thisT.position, pos) / 2;
        vel = 0.0001f;
        yield return new WaitForSeconds(0.5f);
        Fire();
        yield return new WaitForSeconds(2f);
        Fire();
        yield return new WaitForSeconds(2f);
        Fire();
        yield return new WaitForSeconds(0.5f);

        pos = new Vector3(-38f, -20f, 0f);
        distance = Vector3.Distance(thisT.position, pos) / 2;
        vel = 0.0001f;
        yield return new WaitForSeconds(0.5f);
        Fire();
        yield return new WaitForSeconds(2f);
        Fire();
        yield return new WaitForSeconds(2f);
        Fire();
        yield return new WaitForSeconds(0.5f);

        pos = new Vector3(41f, -40f, 0f);
        distance = Vector3.Distance(thisT.position, pos) / 2;
        vel = 0.0001f;
        yield return new WaitForSeconds(0.5f);
        Fire();
        yield return new WaitForSeconds(2f);
        Fire();
        yield return new WaitForSeconds(2f);
        Fire();
        yield return new WaitForSeconds(0.5f);

        pos = new Vector3(-45f, -60f, 0f);
        distance = Vector3.Distance(thisT.position, pos) / 2;
        vel = 0.0001f;
        yield return new WaitForSeconds(0.5f);
        Fire();
        yield return new WaitForSeconds(2f);
        Fire();
        yield return new WaitForSeconds(2f);
        Fire();
        yield return new WaitForSeconds(0.5f);

        pos = new Vector3(37f, -80f, 0f);
        distance = Vector3.Distance(thisT.position, pos) / 2;
        vel = 0.0001f;
        yield return new WaitForSeconds(0.5f);
        Fire();
        yield return new WaitForSeconds(2f);
        Fire();
        yield return new WaitForSeconds(2f);
        Fire();
        yield return new WaitForSeconds(0.5f);

        // Exit at x = 0, y = -150; 4 seconds later the ship deactivates. An unharmed ship lives 3
        // + 3 + 7 × 5.5 + 4 = 48.5 seconds and fires 21 volleys.
        pos = new Vector3(0f, -150f, 0f);
        distance = Vector3.Distance(thisT.position, pos) / 2;
        vel = 0.0001f;

        yield return new WaitForSeconds(4f);
        gameObject.SetActive(false);
    }

    void OnTriggerEnter(Collider other)
    {
        string tag = other.gameObject.tag;

        // Ramming costs the player 50 health and removes this ship with no score or drop; mode 2
        // reports action 2.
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
            // Weapon damage is scaled by GV.damageX, except AOE_Bullet, which applies
            // GV.damageBulletAOE unscaled.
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
            // AOE_Reload removes the ship with no score, drop or network report.
            KillThis();
        }
    }

    /// <summary>
    /// Kill reported by the other peer: action 1 gives 40 plus difficulty points and an ammo drop,
    /// action 0 only the drop, any other action only the explosion; nothing is sent back.
    /// </summary>
    void KillShipNow(int action, int id)
    {
        if (id == shipID)
        {
            if (action == 1)
            {
                GV.score += 40 + GV.difficulty;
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
        // Strictly below zero: 40 damage leaves exactly 0 health and the ship survives until the
        // next hit.
        if (healt < 0)
        {
            DropSpawn.Drop.AmmoSpawn(new Vector3(thisT.position.x, thisT.position.y, 0f));
            GV.score += 40 + GV.difficulty;
            DropSpawn.Drop.UpdateScores();

            if (GV.gameMode == 2)
            {
                GPGS_Manager.mp_Manager.SendShipKill(9, 1, shipID);
            }

            KillThis();
        }
    }

    /// <summary>
    /// Public removal: ammo drop and an action-0 report, no score.
    /// </summary>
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
        // Pool entry 21 is spawned at the ship's position; deactivating then stops both coroutines
        // and runs OnDisable.
        SP.sp.ActiveObjPoolPos(21, thisT.position);
        gameObject.SetActive(false);
    }

    void OnDisable()
    {
        // Only KillShip was subscribed in OnEnable, so it is the only handler removed.
        GPGS_Manager.KillShip -= KillShipNow;
    }
}
