/*
 * Drives a pooled enemy ship that sinks along -y toward the nearer player, fires three shots, and
 * is removed by damage, ramming, a network kill message or a timer. Each enable resets health,
 * subscribes KillShipNow to GPGS_Manager.KillShip and starts the firing, lifetime and movement
 * coroutines. Disabling the object stops those coroutines, and OnDisable drops the subscription.
 * In game mode 2 each local death is also sent with SendShipKill as action 1 (damage), 0 (Kill) or
 * 2 (ramming), and KillShipNow handles those codes for this shipID.
 */
using System.Collections;
using UnityEngine;
using GooglePlayGames;
using UnityEngine.SocialPlatforms;

public class EnemyAI_9 : MonoBehaviour {
    public Transform spawnPos;
    public int shipID;

    Transform thisT;
    /// <summary>
    /// Hit points; the ship dies only once this drops below zero, so exactly 8 damage leaves it
    /// alive at 0.
    /// </summary>
    float healt;
    /// <summary>
    /// Player the ship heads for in game mode 2; Move refreshes it every frame and FireMP aims at
    /// it.
    /// </summary>
    Vector3 target;

    void Awake() {
        healt = 8;
        thisT = transform;
        // Starts inactive so it runs only once a spawner enables it.
        gameObject.SetActive(false);
    }

    void OnEnable() {
        // Reset on every enable because the object is reused after being disabled.
        healt = 8;
        GPGS_Manager.KillShip += KillShipNow;

        if (GV.gameMode == 2) {
            StartCoroutine(TimeToFireMP());
        } else {
            StartCoroutine(TimeToFire());
        }

        StartCoroutine(Deactivate());

        StartCoroutine(Move());
    }

    IEnumerator TimeToFire() {
        // A random 1–3 s delay, three shots 1.25 s apart, then 15 s more; this ends between 19.75
        // and 21.75 s, so with any delay over 1.25 s the 20 s timer in Deactivate disables the
        // ship first.
        float range = Random.Range(1f, 3f);
        yield return new WaitForSeconds(range);
        int i = 0;
        while (i < 3) {
            Fire();
            yield return new WaitForSeconds(1.25f);
            i += 1;
        }
        yield return new WaitForSeconds(15f);
        gameObject.SetActive(false);
    }

    IEnumerator TimeToFireMP() {
        // The 2 s delay gives Move time to set target before the first FireMP; this path would end
        // at 20.75 s, after Deactivate's 20 s.
        yield return new WaitForSeconds(2);
        int i = 0;
        while (i < 3) {
            FireMP();
            yield return new WaitForSeconds(1.25f);
            i += 1;
        }
        yield return new WaitForSeconds(15f);
        gameObject.SetActive(false);
    }

    void Fire() {
        SP.sp.ActiveObjPoolLookAt(13, spawnPos.position, GV.playerPos);
    }

    void FireMP() {
        SP.sp.ActiveObjPoolLookAt(13, spawnPos.position, target);
    }

    IEnumerator Move() {
        // Each frame moves 25*Time.deltaTime toward a point 25 below and 20% of the horizontal gap
        // to the player. Example: a player 10 units right gives offset (2, -25), so the ship sinks
        // at a steady 25 units/s with a slight drift; the aim point is always at least 25 away, so
        // it is never reached.
        while (true) {
            float posX = 0;
            if (GV.gameMode == 2) {
                float disP1 = Vector3.Distance(thisT.position, GV.playerPos);
                float disP2 = Vector3.Distance(thisT.position, GPGS_Manager.mp_Manager.posP2);

                // Ties go to the second player.
                if (disP1 < disP2) {
                    target = GV.playerPos;
                    posX = (GV.playerPos.x - thisT.position.x) * 0.2f;
                    thisT.position = Vector3.MoveTowards(thisT.position, thisT.position + new Vector3(posX, -25f, 0), 25f * Time.deltaTime);
                } else {
                    target = GPGS_Manager.mp_Manager.posP2;
                    posX = (GPGS_Manager.mp_Manager.posP2.x - thisT.position.x) * 0.2f;
                    thisT.position = Vector3.MoveTowards(thisT.position, thisT.position + new Vector3(posX, -25f, 0), 25f * Time.deltaTime);
                }
            } else {
                posX = (GV.playerPos.x - thisT.position.x) * 0.2f;
                thisT.position = Vector3.MoveTowards(thisT.position, thisT.position + new Vector3(posX, -25f, 0), 25f * Time.deltaTime);
            }
            yield return null;
        }
    }

    void OnTriggerEnter(Collider other) {
        switch (other.gameObject.tag) {
            // Ramming deals 50 to the player ship and destroys this enemy with no score or drop.
            case "Ship":
                if (ShipMovement.shipM)
                    ShipMovement.shipM.DeductHealth(50);
                if (GV.gameMode == 2) {
                    GPGS_Manager.mp_Manager.SendShipKill(9, 2, shipID);
                }
                KillThis();
                break;
            case "Bullet0":
                // Per-type damage times GV.damageX; AOE_Bullet is not multiplied, AOE_Reload
                // destroys outright, other tags are ignored.
                DeductHealth(GV.damageBullet0 * GV.damageX);
                break;
            case "Bullet0Add":
                DeductHealth(GV.damageBulletAdd * GV.damageX);
                break;
            case "Bullet1":
                DeductHealth(GV.damageBullet1 * GV.damageX);
                break;
            case "Bullet2":
                DeductHealth(GV.damageBullet2 * GV.damageX);
                break;
            case "Bullet3":
                DeductHealth(GV.damageBullet3 * GV.damageX);
                break;
            case "Bullet4":
                DeductHealth(GV.damageBullet4 * GV.damageX);
                break;
            case "AOE_Bullet":
                DeductHealth(GV.damageBulletAOE);
                break;
            case "AOE_Reload":
                KillThis();
                break;
        }
    }

    void KillShipNow(int action, int id) {
        // Action 1 adds score and drops ammo, action 0 only drops ammo, any other action just
        // explodes the ship.
        if (id == shipID) {
            if (action == 1) {
                GV.score += 8 + GV.difficulty;
                DropSpawn.Drop.UpdateScores();
                DropSpawn.Drop.AmmoSpawn(new Vector3(thisT.position.x, thisT.position.y, 0));
            } else if (action == 0) {
                DropSpawn.Drop.AmmoSpawn(new Vector3(thisT.position.x, thisT.position.y, 0));
            }
            KillThis();
        }
    }

    public void DeductHealth(float damage) {
        // Example: hits of 5 and 5 take health 8 to 3, then -2, which runs the kill branch.
        healt -= damage;
        if (healt < 0) {
            DropSpawn.Drop.AmmoSpawn(new Vector3(thisT.position.x, thisT.position.y, 0));
            GV.score += 8 + GV.difficulty;
            DropSpawn.Drop.UpdateScores();
            if (GV.gameMode == 2) {
                GPGS_Manager.mp_Manager.SendShipKill(9, 1, shipID);
            }
            KillThis();
        }
    }

    void KillThis() {
        // Explosion only; callers give any score or drop.
        SP.sp.ActiveObjPoolPos(20, thisT.position);
        gameObject.SetActive(false);
    }

    public void Kill() {
        DropSpawn.Drop.AmmoSpawn(new Vector3(thisT.position.x, thisT.position.y, 0));
        if (GV.gameMode == 2) {
            GPGS_Manager.mp_Manager.SendShipKill(9, 0, shipID);
        }
        KillThis();
    }

    IEnumerator Deactivate() {
        // Caps lifetime at 20 s from each enable.
        yield return new WaitForSeconds(20f);
        gameObject.SetActive(false);
    }

    void OnDisable() {
        GPGS_Manager.KillShip -= KillShipNow;
    }
}
