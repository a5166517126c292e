/*
 * Runs one turret of the four-turret formation: it shows its lasers when told to charge, fires
 * four timed volleys from every spawn point and takes damage from tagged colliders. Every death
 * path ends in KillThis, which reports to the parent through Destroy so it can count kills. In
 * multiplayer mode, local deaths are sent with SendShipKill action codes that KillShipNow on other
 * devices reads.
 */
using System.Collections;
using UnityEngine;

public class EnemyAI_12Add : MonoBehaviour {
    public Transform[] spawnPoint;
    public EnemyAI_12 AI;
    public GameObject laserIzq;
    public GameObject laserDer;
    public int shipID;

    private Transform thisT;
    /// <summary>
    /// Starts at 40 and is restored on every enable, so a pooled turret comes back at full health.
    /// </summary>
    private float healt;

    void Awake() {
        thisT = transform;
        healt = 40f;
    }

    private void OnEnable() {
        GPGS_Manager.KillShip += KillShipNow;
        laserIzq.SetActive(false);
        laserDer.SetActive(false);
        healt = 40f;
    }

    public void ActiveLaser() {
        laserIzq.SetActive(true);
        laserDer.SetActive(true);
    }

    public void Fire() {
        StartCoroutine(FireCor());
    }

    /// <summary>
    /// Four volleys 1.5 s apart, about 6 s in all; deactivating the turret mid-volley stops this
    /// coroutine and the remaining shots.
    /// </summary>
    IEnumerator FireCor() {
        yield return new WaitForSeconds(1.5f);
        Spawn();
        AudioFx.audioFX.EnemyBullet();
        yield return new WaitForSeconds(1.5f);
        Spawn();
        AudioFx.audioFX.EnemyBullet();
        yield return new WaitForSeconds(1.5f);
        Spawn();
        AudioFx.audioFX.EnemyBullet();
        yield return new WaitForSeconds(1.5f);
        Spawn();
        AudioFx.audioFX.EnemyBullet();

    }

    private void Spawn() {
        for (int i = 0; i < spawnPoint.Length; i++) {
            // One pooled object of kind 12 per spawn point, placed at that point's transform.
            SP.sp.ActiveObjPool(12, spawnPoint[i]);
        }
    }

    private void OnTriggerEnter(Collider other) {
        switch (other.gameObject.tag) {
            case "Ship":
                // Ramming costs the player 50 health and removes the turret with no score or drop;
                // action 2 tells other devices to do the same.
                if (ShipMovement.shipM) { ShipMovement.shipM.DeductHealth(50f); }
                if (GV.gameMode == 2) {
                    GPGS_Manager.mp_Manager.SendShipKill(9, 2, shipID);
                }
                KillThis();
                break;
            case "Bullet0":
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
            // Area damage is not scaled by damageX, and AOE_Reload removes the turret outright
            // with no score or drop.
            case "AOE_Bullet":
                DeductHealth(GV.damageBulletAOE);
                break;
            case "AOE_Reload":
                KillThis();
                break;
        }
    }

    /// <summary>
    /// Remote kill. Action 1 gives score (the drop comes from the parent, as for a local kill),
    /// action 0 a drop, and any other value neither; the turret is removed in every case.
    /// </summary>
    private void KillShipNow(int action, int id) {
        if (id == shipID) {
            if (action == 1) {
                GV.score += (40 + GV.difficulty);
                DropSpawn.Drop.UpdateScores();
            } else if (action == 0){
                DropSpawn.Drop.AmmoSpawn(new Vector3(thisT.position.x, thisT.position.y, 0f));
            }
            KillThis();
        }
    }

    public void DeductHealth(float damage) {
        healt -= damage;
        // Strictly below zero: with 40 health, two hits of 20 leave exactly 0 and the turret
        // survives until the next hit. No drop here; the parent drops ammo once all four turrets
        // are dead.
        if (healt < 0f) {
            GV.score += (40 + GV.difficulty);
            DropSpawn.Drop.UpdateScores();
            if (GV.gameMode == 2) {
                GPGS_Manager.mp_Manager.SendShipKill(9, 1, shipID);
            }
            KillThis();
        }
    }

    /// <summary>
    /// Drops ammo at the turret and sends action 0, the drop-only case of KillShipNow.
    /// </summary>
    public void Kill() {
        DropSpawn.Drop.AmmoSpawn(new Vector3(thisT.position.x, thisT.position.y, 0f));
        if (GV.gameMode == 2) {
            GPGS_Manager.mp_Manager.SendShipKill(9, 0, shipID);
        }
        KillThis();
    }

    private void KillThis() {
        // Places pool object 21 at the turret's position and hides both lasers, then reports to
        // the parent so its kill count rises before this turret deactivates.
        SP.sp.ActiveObjPoolPos(21, thisT.position);
        laserIzq.SetActive(false);
        laserDer.SetActive(false);
        AI.Destroy();
        gameObject.SetActive(false);
    }

    private void OnDisable() {
        GPGS_Manager.KillShip -= KillShipNow;
    }
}
