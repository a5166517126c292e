/*
 * Runs a rocket ship that flies along its own down direction while turning ever faster. It fires
 * three rockets 1.5 s apart and disappears after 11 s unless killed first. Move, the firing
 * routine and Deactivate run side by side from OnEnable, which resets health, rotation and turn
 * rate each time the pooled object is enabled. In multiplayer mode the turn rate is fixed and
 * rockets aim at the nearer of the two players; deaths are exchanged through SendShipKill and
 * KillShipNow as with the other enemies.
 */
using System.Collections;
using UnityEngine;

public class EnemyAI_13 : MonoBehaviour {
    public Transform spawnPos;
    public int shipID;

    private Transform thisT;
    /// <summary>
    /// Turn rate in degrees per second, applied every frame; only z changes.
    /// </summary>
    private Vector3 angle;
    private int num;
    private float healt;
    /// <summary>
    /// Added to angle.z each frame. It is fixed at 0.025 in multiplayer mode so every device turns
    /// alike, and random between -0.04 and 0.04 otherwise.
    /// </summary>
    private float giro;

    void Awake() {
        healt = 8f;
        thisT = transform;
        // Deactivates right after caching so the object waits for a spawner; Awake runs once, so
        // later enables go straight to OnEnable.
        gameObject.SetActive(false); 
    }

    private void OnEnable() {
        GPGS_Manager.KillShip += KillShipNow;

        healt = 8f;
        angle = Vector3.zero;
        thisT.localEulerAngles = angle;

        if (GV.gameMode == 2) {
            StartCoroutine(TimeToFireMP());
            giro = 0.025f;
        } else {
            StartCoroutine(TimeToFire());
            giro = Random.Range(-0.04f, 0.04f);
        }
        // Flips the turn by side: ships with x below 0 turn with positive z and the rest with
        // negative z, so left and right spawns turn in opposite directions.
        if (thisT.position.x < 0f) {            
            num = 1;
        } else {
            num = -1;
        }
        StartCoroutine(Deactivate());
        StartCoroutine(Move());
    }

    IEnumerator Move() {
        while (true) {
            // With giro 0.025, angle.z passes the 45 cap after 1800 frames, and the turn then
            // stays near 45 * num degrees per second.
            if (angle.z < 45f) { angle.z += giro; }
            Quaternion deltaRotation = Quaternion.Euler((angle * num) * Time.deltaTime);
            thisT.rotation = thisT.rotation * deltaRotation;
            // Moves 30 units per second along -up, so the path bends as the rotation changes.
            thisT.position = Vector3.MoveTowards(thisT.position, thisT.position - thisT.up, 30f * Time.deltaTime);
            yield return null;
        }
    }

    IEnumerator TimeToFire() {
        yield return new WaitForSeconds(1.5f);
        Fire();
        yield return new WaitForSeconds(1.5f);
        Fire();
        yield return new WaitForSeconds(1.5f);
        Fire();        
    }

    IEnumerator TimeToFireMP() {
        yield return new WaitForSeconds(1.5f);
        FireMP();
        yield return new WaitForSeconds(1.5f);
        FireMP();
        yield return new WaitForSeconds(1.5f);
        FireMP();
    }

    private void Fire() {
        AudioFx.audioFX.RoketFire();
        SP.sp.ActiveObjPoolLookAt(18, spawnPos.position, GV.playerPos);
    }

    private void FireMP() {
        AudioFx.audioFX.RoketFire();
        float dis1 = Vector3.Distance(thisT.position, GV.playerPos);
        float dis2 = Vector3.Distance(thisT.position, GPGS_Manager.mp_Manager.posP2);
        // Aims at the nearer player; on an exact tie the second player is targeted.
        if (dis1 < dis2) {
            SP.sp.ActiveObjPoolLookAt(18, spawnPos.position, GV.playerPos);
        } else {
            SP.sp.ActiveObjPoolLookAt(18, spawnPos.position, GPGS_Manager.mp_Manager.posP2);
        }        
    }

    private void OnTriggerEnter(Collider other) {
        switch (other.gameObject.tag) {
            case "Ship":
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

    /// <summary>
    /// Remote kill for this shipID: action 1 gives 8 + difficulty score and a drop, action 0 only a
    /// drop, and other values neither; the ship is removed in every case.
    /// </summary>
    private void KillShipNow(int action, int id) {
        if (id == shipID) {
            if (action == 1) {
                GV.score += (8 + GV.difficulty);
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
        // Strictly below zero, so exactly 0 health survives. A local kill drops ammo, scores 8 +
        // difficulty and, in multiplayer mode, sends action 1 so other devices also score and
        // drop.
        if (healt < 0f) {
            DropSpawn.Drop.AmmoSpawn(new Vector3(thisT.position.x, thisT.position.y, 0f));
            GV.score += (8 + GV.difficulty);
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

    IEnumerator Deactivate() {
        // Fixed 11 s lifetime from each enable; a kill before then deactivates the object and
        // stops this coroutine.
        yield return new WaitForSeconds(11f);
        gameObject.SetActive(false);
    }

    private void KillThis() {
        // Places pool object 20 at the ship's last position before hiding it.
        SP.sp.ActiveObjPoolPos(20, thisT.position);
        gameObject.SetActive(false);
    }

    private void OnDisable() {
        GPGS_Manager.KillShip -= KillShipNow;
    }
}
