/*
 * Drives one enemy ship that eases toward a series of target points, checks once a second for
 * anything on layers 12 or 15 below it and fires a four-barrel burst on a hit, takes damage from
 * tagged colliders, and finally retreats off the bottom and switches itself off. OnEnable picks
 * where targets come from: a local random schedule in single player, a schedule that is also
 * broadcast when mp_Manager.connecting is 1 in mode 2, and otherwise targets received through
 * GPGS_Manager.MoveEnemy. Move reads the pos and distance fields those routines write. Remote
 * kills arrive through GPGS_Manager.KillShip, and every removal path ends in KillThis.
 */
using UnityEngine;
using System.Collections;

public class EnemyAI_15 : MonoBehaviour {

    public int shipID;

    public Transform[] spawnPos = new Transform[4];

    float nTime;
    float vel = 0.0001f;
    float healt;

    Transform thisT;
    Vector3 pos;
    float distance;

    int moveMP;

    LayerMask layerMask;

    void Awake()
    {
        // Only colliders on layers 12 and 15 can satisfy the downward raycast in Move.
        layerMask = layerMask |  1 << 12;
        layerMask = layerMask | 1 << 15;
        thisT = transform;

        healt = 100 + GV.difficulty;

        // Starts inactive; nothing runs until another script activates the object, which triggers
        // OnEnable.
        gameObject.SetActive(false);
    }

    void OnEnable()
    {
        GPGS_Manager.KillShip += KillShipNow;
        GPGS_Manager.MoveEnemy += TimeToFireClient;

        moveMP = 0;
        distance = 0;
        vel = 0.0001f;

        // Health, speed and the received-move counter are reset because the same object is reused
        // across activations.
        healt = 100 + GV.difficulty;

        // In mode 2 a peer whose connecting value is not 1 starts no schedule and moves only when
        // MoveEnemy messages arrive.
        if(GV.gameMode == 2)
        {
            if (GPGS_Manager.mp_Manager.connecting == 1)
            {
                StartCoroutine(TimeToFireServer());
            }
        }
        else
        {
            StartCoroutine(TimeToFire());
        }
        
        // Started after the schedule, whose first step runs up to its first yield, so in single
        // player and on the sending peer pos and distance already hold the first target.
        StartCoroutine(Move());
    }

    IEnumerator Move()
    {
        while (true)
        {
            RaycastHit hit;
            float dis = Vector3.Distance(thisT.position, pos);
            // vel grows by one per frame until the ship is within half the leg's starting gap,
            // then shrinks by one per frame while above 2. Example: a target 40 units away gives
            // distance 20, so the ship speeds up over the first 20 units and slows over the last
            // 20. Because vel changes per frame, the ramp depends on frame rate.
            if (dis > distance)
            {
                vel++;
            }
            else if (vel > 2)
            {
                vel--;
            }

            thisT.position = Vector3.MoveTowards(thisT.position, pos, vel * Time.deltaTime);

            // nTime limits the raycast to at most one check per second.
            if (nTime < Time.time)
            {
                nTime = Time.time + 1f;

                if (Physics.Raycast(thisT.position, -thisT.up, out hit, 200, layerMask))
                {
                    if (hit.collider)
                    {
                        AudioFx.audioFX.LaserLarge();
                        // spawnPos must hold four assigned transforms; pool entry 16 is spawned at
                        // each.
                        for (int i = 0; i < 4; i++)
                        {
                            SP.sp.ActiveObjPool(16, spawnPos[i]);
                        }
                    }
                }
            }

            yield return null;
        }
    }

    IEnumerator TimeToFire()
    {
        // The stop count grows with difficulty: difficulty 5 gives 15 stops, each held for a
        // random 4 to 8 seconds.
        int dif = 10 + GV.difficulty;

        for (int i = 0; i < dif; i++)
        {
            pos = new Vector3(Random.Range(30f, -30f), Random.Range(70f, 30f), 0);
            distance = Vector3.Distance(thisT.position, pos) / 2;
            // Resetting vel makes each leg start from rest and go through the acceleration phase
            // again.
            vel = 0.0001f;

            float range = Random.Range(4f, 8f);
            yield return new WaitForSeconds(range);
        }

        //exit point
        pos = new Vector3(thisT.position.x, -150f, 0f);

        //set move
        distance = Vector3.Distance(thisT.position, pos) / 2;
        vel = 0.0001f;

        // The ship has 5 seconds to head toward y = -150 before it is switched off.
        yield return new WaitForSeconds(5f);
        gameObject.SetActive(false);
    }

    IEnumerator TimeToFireServer()
    {
        // Always 10 targets, so the receiving peer, which counts messages in moveMP, treats the
        // eleventh as the exit.
        for (int i = 0; i < 10; i++)
        {
            pos = new Vector3(Random.Range(30f, -30f), Random.Range(70f, 30f), 0);
            // Sent with shipID so only the matching instance on the other peer follows it.
            GPGS_Manager.mp_Manager.SendEnemyPositions(shipID, pos.x, pos.y);
            
            distance = Vector3.Distance(thisT.position, pos) / 2;
            vel = 0.0001f;

            yield return new WaitForSeconds(6f);
        }

        pos = new Vector3(thisT.position.x, -150f, 0f);
        GPGS_Manager.mp_Manager.SendEnemyPositions(shipID, pos.x, pos.y);

        distance = Vector3.Distance(thisT.position, pos) / 2;
        vel = 0.0001f;

        yield return new WaitForSeconds(5f);
        gameObject.SetActive(false);
    }

    void TimeToFireClient(int ship, float posx, float posy)
    {
        // MoveEnemy reaches every subscribed enemy, so the ID check keeps only this ship's
        // messages.
        if (ship == shipID)
        {
            StartCoroutine(FireClient(posx, posy));
        }
    }

    IEnumerator FireClient(float posx, float posy)
    {
        // Messages 1 to 10 become waypoints; on the eleventh, moveMP is already 10, so the
        // received coordinates are ignored and the ship heads to y = -150 at its own x, then
        // deactivates 5 seconds later.
        if (moveMP < 10)
        {
            moveMP++;
            pos = new Vector3(posx, posy, 0f);

            distance = Vector3.Distance(thisT.position, pos) / 2;
            vel = 0.0001f;

            yield return new WaitForSeconds(6f);
        }
        else
        {
            pos = new Vector3(thisT.position.x, -150f, 0f);

            distance = Vector3.Distance(thisT.position, pos) / 2;
            vel = 0.0001f;

            yield return new WaitForSeconds(5f);
            gameObject.SetActive(false);
        }
    }

    void OnTriggerEnter(Collider other)
    {
        string tag = other.gameObject.tag;

        // Ramming costs the player 50 health and removes this ship with no score or ammo drop;
        // mode 2 reports action 2.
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
            KillThis();
        }
    }

    /// <summary>
    /// Applies a kill reported by the other peer: action 1 awards score and drops ammo, action 0
    /// only drops ammo, and any other action, such as 2 from ramming, only explodes the ship.
    /// Nothing is sent back, so kills do not echo between peers.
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
            else if(action == 0)
            {
                DropSpawn.Drop.AmmoSpawn(new Vector3(thisT.position.x, thisT.position.y, 0f));
            }

            KillThis();
        }
    }

    public void DeductHealth(float damage)
    {
        healt -= damage;
        // Strictly below zero: with difficulty 5 the ship has 105 health, so 105 total damage
        // leaves it alive and the next hit kills it for 105 points.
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

    /// <summary>
    /// Public removal that drops ammo and reports action 0 but awards no score.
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
        // Pool entry 22 is spawned where the ship was; deactivating then stops every coroutine and
        // runs OnDisable.
        SP.sp.ActiveObjPoolPos(22, thisT.position);
        gameObject.SetActive(false);
    }

    void OnDisable()
    {
        // Unsubscribing keeps inactive instances from reacting to network events and stops
        // handlers from stacking on the next activation.
        GPGS_Manager.MoveEnemy -= TimeToFireClient;
        GPGS_Manager.KillShip -= KillShipNow;
    }
}
