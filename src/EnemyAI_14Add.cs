/*
 * Controls one turret on the carrier: after a 2 s delay it casts a ray along its down direction
 * every 0.5 s. When the ray hits an object on layer 12 or 15, it plays a laser sound and spawns
 * pool object 15 at spawnPos. Damage, ramming and remote kills follow the same tag and action
 * rules as the other enemies, scoring 35 + difficulty. Every death path ends in KillThis, which
 * calls the carrier's Ready so it can count kills.
 */
using System.Collections;
using UnityEngine;

public class EnemyAI_14Add : MonoBehaviour {
    public Transform spawnPos;
    public EnemyAI_14 AI;
    public int shipID;

    private Transform thisT;
    private float nTime;
    private float healt;
    /// <summary>
    /// Set in Awake to the bits for layers 12 and 15; the ray ignores all other layers.
    /// </summary>
    private LayerMask layerMask;

    void Awake() {
        layerMask = 1 << 12;
        layerMask |= 1 << 15;
        thisT = transform;
        healt = 35f;
    }

    private void OnEnable() {
        GPGS_Manager.KillShip += KillShipNow;
        healt = 35f;
        // Delays the first check by 2 s after each enable; after that, Move sets it 0.5 s ahead on
        // every check, hit or miss.
        nTime = Time.time + 2f;
        StartCoroutine(Move());
    }

    IEnumerator Move() {
        while (true) {
            if (nTime < Time.time) {
                nTime = Time.time + 0.5f;
                RaycastHit hit;
                // Casts 200 units along -up from the turret; each check fires at most once, so at
                // most two shots per second.
                if (Physics.Raycast(thisT.position, -thisT.up, out hit, 200f, layerMask)) {
                    if (hit.collider) {
                        AudioFx.audioFX.LaserLarge();
                        SP.sp.ActiveObjPool(15, spawnPos);
                    }
                }
            }            
            yield return null;
        }
    }

    private void OnTriggerEnter(Collider other) {
        switch (other.gameObject.tag) {
            case "Ship":
                // Ramming costs the player 50 health and removes the turret with no score or drop;
                // action 2 passes that to other devices.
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
            case "AOE_Bullet":
                DeductHealth(GV.damageBulletAOE);
                break;
            case "AOE_Reload":
                KillThis();
                break;
        }
    }

    private void KillShipNow(int action, int id) {
        if (id == shipID) {
            if (action == 1) {
                GV.score += (35 + GV.difficulty);
                DropSpawn.Drop.UpdateScores();
                DropSpawn.Drop.AmmoSpawn(new Vector3(thisT.position.x, thisT.position.y, 0f));
            } else if (action == 0) {
                DropSpawn.Drop.AmmoSpawn(new Vector3(thisT.position.x, thisT.position.y, 0f));
            }
            KillThis();
        }
    }

    public void DeductHealth(float damage) {
        healt -= damage;
        // Strictly below zero: with 35 health, a single hit of exactly 35 leaves 0 and does not
        // kill.
        if (healt < 0f) {
            DropSpawn.Drop.AmmoSpawn(new Vector3(thisT.position.x, thisT.position.y, 0f));
            GV.score += (35 + GV.difficulty);
            DropSpawn.Drop.UpdateScores();
            if (GV.gameMode == 2) {
                GPGS_Manager.mp_Manager.SendShipKill(9, 1, shipID);
            }
            KillThis();
        }
    }

    public void Kill() {
        DropSpawn.Drop.AmmoSpawn(new Vector3(thisT.position.x, thisT.position.y, 0f));
        if (GV.gameMode == 2) {
            GPGS_Manager.mp_Manager.SendShipKill(9, 0, shipID);
        }
        KillThis();
    }

    /// <summary>
    /// Marks the spot with pool object 20, then calls Ready before deactivating so the carrier's
    /// count includes this turret.
    /// </summary>
    private void KillThis() {
        SP.sp.ActiveObjPoolPos(20, thisT.position);
        AI.Ready();
        gameObject.SetActive(false);
    }

    private void OnDisable() {
        GPGS_Manager.KillShip -= KillShipNow;
    }
}
