/*
 * Runs a boss with 800 + 50×difficulty health and five attached EnemyFinalAI_0Add parts. Move
 * eases the boss toward pos, which TakePosition picks before each phase, while TimeToFire loops a
 * fixed cycle: eight five-muzzle volleys, a charged shot at the nearer player, then fading the
 * parts in and animating them out and back with push damage on. Damage above 1000 counts as an
 * area hit worth a flat 400 at most once per 1.5 s. On death KillThis removes surviving parts,
 * spawns an explosion, and completes the mission in game mode 1 or drops ammo otherwise.
 */
using System.Collections;
using UnityEngine;
using GooglePlayGames;
using UnityEngine.SocialPlatforms;

public class EnemyFinalAI_0 : MonoBehaviour {
    public Transform[] w1Pos = new Transform[5];
    public EnemyFinalAI_0Add[] add = new EnemyFinalAI_0Add[5];
    public GameObject w1Flahs;
    public GameObject w0Flash;
    public Transform w0Pos;
    public int shipID;

    Transform bullet0;
    int bulletCount1;
    Transform thisT;
    Vector3 pos;
    float distance;
    float healt;
    /// <summary>
    /// Null when no object tagged UI_Level exists; KillThis checks for that.
    /// </summary>
    UI_Level menuLevel;
    Animation anim;
    /// <summary>
    /// Current speed in units per second; reset near zero so each move starts from rest.
    /// </summary>
    float vel = 0.0001f;
    /// <summary>
    /// True while an area hit may apply; ActiveAOE restores it 1.5 s after one lands.
    /// </summary>
    bool aoe = true;

    void Awake() {
        GameObject tmpObj = GameObject.FindGameObjectWithTag("UI_Level");
        if (tmpObj) {
            menuLevel = tmpObj.GetComponent<UI_Level>();
        }
        healt = 800 + GV.difficulty * 50;
        anim = GetComponent<Animation>();
        thisT = transform;
        // One large bullet is created here and reused for every charged shot, so firing again
        // repositions the same instance.
        GameObject tmp = Instantiate(Resources.Load("Enemys/EnemyFinalBullet0"), new Vector3(0, 160, 0), Quaternion.identity) as GameObject;
        bullet0 = tmp.GetComponent<Transform>();
        gameObject.SetActive(false);
    }

    void OnEnable() {
        GPGS_Manager.KillShip += KillShipNow;
        // Targeting the current position keeps the boss still until TimeToFire calls TakePosition.
        pos = thisT.position;
        vel = 0.0001f;
        for (int i = 0; i < add.Length; i++) {
            add[i].gameObject.SetActive(true);
        }
        w0Flash.SetActive(false);
        // Run backwards from 0.1 s so the clip ends at its start pose on each spawn.
        anim["DesplazeAdd"].time = 0.1f;
        anim["DesplazeAdd"].speed = -1f;
        anim.Play("DesplazeAdd");
        thisT.eulerAngles = new Vector3(0, 0, 0);
        healt = 800 + GV.difficulty * 50;
        StartCoroutine(TimeToFire());
        StartCoroutine(Move());
    }

    IEnumerator Move() {
        while (true) {
            // While more than half the trip remains, speed grows by 1 each frame; after that it
            // shrinks by 1 each frame but stops once it is 2 or less, levelling off just above 1.
            // Example: a 40-unit trip sets distance to 20, accelerating for the first 20 units and
            // braking for the rest. Changes are per frame, not per second.
            float dis = Vector3.Distance(thisT.position, pos);
            if (dis > distance) {
                vel += 1;
            } else {
                if (vel > 2) {
                    vel -= 1;
                }
            }
            thisT.position = Vector3.MoveTowards(thisT.position, pos, vel * Time.deltaTime);
            yield return null;
        }
    }

    IEnumerator TimeToFire() {
        // Health is checked only at the start of each cycle; death disables the object, which
        // stops this coroutine.
        while (healt > 0) {
            int i;
            i = 0;
            TakePosition();
            yield return new WaitForSeconds(5f);
            anim.Play("360rotation");

            i = 0;

            // Eight volleys, each 0.6 s of muzzle flash then pool entry 29 from all five w1Pos
            // points and 0.4 s wait, 8 s in total.
            while (i < 8) {
                w1Flahs.SetActive(true);
                yield return new WaitForSeconds(0.6f);
                AudioFx.audioFX.EnemyPlasm();
                int e = 0;
                while (e < 5) {
                    SP.sp.ActiveObjPool(29, w1Pos[e]);
                    e += 1;
                }
                yield return new WaitForSeconds(0.4f);
                i += 1;
            }
            TakePosition();
            yield return new WaitForSeconds(5f);
            w0Flash.SetActive(true);
            AudioFx.audioFX.W1Load();
            yield return new WaitForSeconds(3f);
            // The shot starts at w0Pos and, in game mode 2, faces the nearer player, ties going to
            // the second player.
            bullet0.position = w0Pos.position;

            if (GV.gameMode == 2) {
                float disP1 = Vector3.Distance(thisT.position, GV.playerPos);
                float disP2 = Vector3.Distance(thisT.position, GPGS_Manager.mp_Manager.posP2);

                if (disP1 < disP2) {
                    bullet0.LookAt(GV.playerPos);
                } else {
                    bullet0.LookAt(GPGS_Manager.mp_Manager.posP2);
                }
            } else {
                bullet0.LookAt(GV.playerPos);
            }

            bullet0.gameObject.SetActive(true);
            AudioFx.audioFX.W1Fire();
            AudioFx.audioFX.EnemyPlasm();
            w0Flash.SetActive(false);
            TakePosition();
            yield return new WaitForSeconds(5f);
            i = 0;
            // Only parts still alive are faded in; destroyed ones stay gone for the rest of the
            // fight.
            while (i < add.Length) {
                if (add[i].gameObject.activeSelf) {
                    add[i].ActiveRender();
                }
                i += 1;
            }
            AudioFx.audioFX.Add();
            yield return new WaitForSeconds(2f);
            anim["DesplazeAdd"].time = 0f;
            // At speed 10 the clip finishes in a tenth of its length, but push damage stays on for
            // the full clip length; the parts then hold out for 4 s.
            anim["DesplazeAdd"].speed = 10f;
            anim.Play("DesplazeAdd");
            ActivePush(true);
            yield return new WaitForSeconds(anim["DesplazeAdd"].length);
            ActivePush(false);
            yield return new WaitForSeconds(4f);
            anim["DesplazeAdd"].time = anim["DesplazeAdd"].length;
            // Played backwards from the end at normal speed, so the push window matches the return
            // trip.
            anim["DesplazeAdd"].speed = -1f;
            anim.Play("DesplazeAdd");
            ActivePush(true);
            yield return new WaitForSeconds(anim["DesplazeAdd"].length);
            ActivePush(false);
            yield return new WaitForSeconds(2f);
            i = 0;
            while (i < add.Length) {
                if (add[i].gameObject.activeSelf) {
                    add[i].DeactiveeRender();
                }
                i += 1;
            }
            yield return new WaitForSeconds(0f);
        }
    }

    /// <summary>
    /// Only active parts get the flag; EnemyFinalAI_0Add uses it to deal 500 to the ship and
    /// survive instead of 50 and self-destructing.
    /// </summary>
    void ActivePush(bool status) {
        for (int i = 0; i < add.Length; i++) {
            if (add[i].gameObject.activeSelf) {
                add[i].activePush = status;
            }
        }
    }

    void TakePosition() {
        if (GV.gameMode == 2) {
            // In game mode 2 the boss always returns to (0, 40, 0); otherwise it picks a random
            // point.
            pos = new Vector3(0, 40, 0);
        } else {
            pos = new Vector3(Random.Range(-5f, 5f), Random.Range(65f, 20f), 0);
        }
        // Half the trip length marks where Move switches from speeding up to slowing down.
        distance = Vector3.Distance(thisT.position, pos) / 2;
        vel = 0.0001f;
    }

    void OnTriggerEnter(Collider other) {
        switch (other.gameObject.tag) {
            case "Ship":
                // Ramming deals 200 to the player ship and destroys the boss.
                if (ShipMovement.shipM)
                    ShipMovement.shipM.DeductHealth(200);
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

    void KillShipNow(int action, int id) {
        if (id == shipID) {
            // Only action 1 adds score; any action for this shipID destroys the boss and its
            // parts.
            if (action == 1) {
                GV.score += 800 + GV.difficulty * 50;
                DropSpawn.Drop.UpdateScores();
            }
            // KillThis spawns the drop.
            KillThis();
        }
    }

    public void DeductHealth(float damage) {
        // Example at difficulty 2: health 900 drops to 500, 100 and -300 after three area hits at
        // least 1.5 s apart; area hits inside the window do nothing.
        if (damage > 1000) {

            if (aoe) {
                aoe = false;
                healt -= 400f;
                StartCoroutine(ActiveAOE());
            }
        } else {
            healt -= damage;
        }
        // Unlike EnemyAI_9, reaching exactly zero is already fatal.
        if (healt <= 0) {
            GV.score += 800 + GV.difficulty * 50;
            if (Social.localUser.authenticated) {
                // Reported only for an authenticated local user; the result is ignored.
                Social.ReportProgress("YOUR_ACHIEVEMENT_ID", 100.0f, (bool success) => {
                });
            }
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

    public void Kill() {
        // Removes the boss without score; in game mode 2 sends action 0.
        if (GV.gameMode == 2) {
            GPGS_Manager.mp_Manager.SendShipKill(9, 0, shipID);
        }
        KillThis();
    }

    void KillThis() {
        // Surviving parts go through EnemyFinalAI_0Add.KillThis, which gives no drop or score.
        for (int i = 0; i < add.Length; i++) {
            if (add[i].gameObject.activeSelf) {
                add[i].KillThis();
            }
        }
        SP.sp.ActiveObjPoolPos(22, thisT.position);

        // Game mode 1 ends the mission through UI_Level instead of dropping ammo.
        if (GV.gameMode == 1) {
            if (menuLevel) {
                menuLevel.MissionComplet();
            }
        } else {
            DropSpawn.Drop.AmmoSpawn(new Vector3(thisT.position.x, thisT.position.y, 0));
        }

        gameObject.SetActive(false);
    }

    void OnDisable() {
        GPGS_Manager.KillShip -= KillShipNow;
    }
}
