/*
 * Runs one detachable part of the boss with its own health of 300 + difficulty. The boss drives it
 * through ActiveRender and DeactiveeRender, which fade the alpha of the second material, and
 * through activePush, which changes what ramming the player ship does. Each enable restores the
 * stored local position, hides the glow and resets health; KillShipNow listens for network kills
 * only while enabled.
 */
using System.Collections;
using UnityEngine;

public class EnemyFinalAI_0Add : MonoBehaviour {
    public bool activePush;
    public Renderer addR;
    public int shipID;

    /// <summary>
    /// Local position at Awake, restored on each enable after the boss's animation has moved the
    /// part.
    /// </summary>
    Vector3 thisPos;
    /// <summary>
    /// Color of the second material; only its alpha changes.
    /// </summary>
    Color color = new Color32(125, 225, 255, 255);
    float healt;
    bool aoe = true;

    void Awake() {
        thisPos = transform.localPosition;
        color.a = 0f;
        addR.materials[1].color = color;
        healt = 300 + GV.difficulty;
    }

    void OnEnable() {
        GPGS_Manager.KillShip += KillShipNow;
        transform.localPosition = thisPos;
        color.a = 0f;
        addR.materials[1].color = color;
        healt = 300 + GV.difficulty;
    }

    public void ActiveRender() {
        StartCoroutine(PlayRenderer());
    }

    IEnumerator PlayRenderer() {
        // Steps alpha by 0.01 with a 0.01 s wait, so a full fade takes 100 steps, at least about 1
        // s and longer at low frame rates.
        while (color.a < 1f) {
            color.a += 0.01f;
            addR.materials[1].color = color;
            yield return new WaitForSeconds(0.01f);
        }
    }

    public void DeactiveeRender() {
        StartCoroutine(BackRenderer());
    }

    IEnumerator BackRenderer() {
        while (color.a > 0f) {
            color.a -= 0.01f;
            addR.materials[1].color = color;
            yield return new WaitForSeconds(0.01f);
        }
    }

    void OnTriggerEnter(Collider other) {
        switch (other.gameObject.tag) {
            case "Ship":
                if (ShipMovement.shipM) {
                    // While pushing, the ship takes 500 and the part survives; otherwise the ship
                    // takes 50 and the part is destroyed. Nothing happens if ShipMovement.shipM is
                    // missing.
                    if (activePush) {
                        ShipMovement.shipM.DeductHealth(500);
                    } else {
                        ShipMovement.shipM.DeductHealth(50);
                        if (GV.gameMode == 2) {
                            GPGS_Manager.mp_Manager.SendShipKill(9, 2, shipID);
                        }
                        KillThis();
                    }
                }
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

    void KillShipNow(int action, int id) {
        if (id == shipID) {
            // Action 1 adds score; every action for this shipID destroys the part without a drop.
            if (action == 1) {
                GV.score += 300 + GV.difficulty;
                DropSpawn.Drop.UpdateScores();
            }
            KillThis();
        }
    }

    public void DeductHealth(float damage) {
        // Damage above 1000 is an area hit worth a flat 200 at most once per 1.5 s; other damage
        // is taken in full. Death needs health below zero.
        if (damage > 1000) {

            if (aoe) {
                aoe = false;
                healt -= 200f;
                StartCoroutine(ActiveAOE());
            }
        } else {
            healt -= damage;
        }

        if (healt < 0) {
            // Drops and explosions use the local point (2, 0, 0) instead of the part's origin.
            Vector3 vector = transform.TransformPoint(Vector3.right * 2);
            DropSpawn.Drop.AmmoSpawn(new Vector3(vector.x, vector.y, 0));
            GV.score += 300 + GV.difficulty;
            DropSpawn.Drop.UpdateScores();
            if (GV.gameMode == 2) {
                GPGS_Manager.mp_Manager.SendShipKill(9, 1, shipID);
            }
            KillThis();
        }
    }

    IEnumerator ActiveAOE() {
        yield return new WaitForSeconds(1.5f);
        aoe = true;
    }

    //Kill -> KillThis & Drop
    public void Kill() {
        // Drops ammo without score and, in game mode 2, sends action 0.
        Vector3 vector = transform.TransformPoint(Vector3.right * 2);
        DropSpawn.Drop.AmmoSpawn(new Vector3(vector.x, vector.y, 0));
        if (GV.gameMode == 2) {
            GPGS_Manager.mp_Manager.SendShipKill(9, 0, shipID);
        }
        KillThis();
    }

    // Kill no Drop
    public void KillThis() {
        Vector3 vector = transform.TransformPoint(Vector3.right * 2);
        SP.sp.ActiveObjPoolPos(22, vector);
        gameObject.SetActive(false);
    }

    void OnDisable() {
        GPGS_Manager.KillShip -= KillShipNow;
    }
}
