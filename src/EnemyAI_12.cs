/*
 * Drives a four-turret formation through rounds of gliding to a target point, spinning up while
 * its turret lasers show, then letting the turrets fire, before it leaves upward and deactivates.
 * Move runs every frame and reads the pos, distance, vel, Dir and velR fields, which the firing
 * routines rewrite at each stage. Single-player picks targets locally in TimeToFire. In
 * multiplayer mode, the side whose connecting value is 1 runs TimeToFireServer and sends each
 * target; other devices replay one round per MoveEnemy message through FireClient. Each turret
 * reports its death through Destroy, and the formation drops ammo and hides once four are gone.
 */
using System.Collections;
using UnityEngine;

public class EnemyAI_12 : MonoBehaviour {
    public GameObject flash;
    /// <summary>
    /// Indices 0 to 3 are all used directly by OnEnable and the firing routines, and Destroy waits
    /// for four kills, so all four entries must be assigned.
    /// </summary>
    public EnemyAI_12Add[] Add = new EnemyAI_12Add[4];
    public int shipID;

    private Vector3 Dir;
    private Transform thisT;
    private Vector3 pos;
    /// <summary>
    /// Speed toward pos in units per second; it is reset to this tiny nonzero value for each new
    /// target so Move builds it up again from almost nothing.
    /// </summary>
    private float vel = 0.0001f;
    /// <summary>
    /// Half the straight-line distance from where the formation stood to its current target, set
    /// with each target; Move switches from speeding up to slowing down once it is this close.
    /// </summary>
    private float distance;
    /// <summary>
    /// Turrets killed since the last enable, compared against four in Destroy.
    /// </summary>
    private int enemyDestroy;
    private AudioSource audioVol;
    /// <summary>
    /// Spin rate read by Move; the charge phase ramps it from 0 to 50 in steps of 5 and back down.
    /// </summary>
    private float velR;
    /// <summary>
    /// Rounds a client has replayed from MoveEnemy messages; once it reaches three, the next
    /// message starts the exit.
    /// </summary>
    private int moveMP;

    void Awake() {
        audioVol = GetComponent<AudioSource>();
        audioVol.volume = GV.fx;
        thisT = transform;
    }

    private void Start() {
        // If the object starts active, OnEnable has already run by now; deactivating here also
        // runs OnDisable and stops the coroutines it started, so the formation waits for a spawner
        // to enable it.
        gameObject.SetActive(false);
    }

    private void OnEnable() {
        // Paired with the unsubscribe in OnDisable so only active formations react to position
        // messages; the handler still filters by shipID.
        GPGS_Manager.MoveEnemy += TimeToFireClient;
        moveMP = 0;
        Add[0].gameObject.SetActive(true);
        Add[1].gameObject.SetActive(true);
        Add[2].gameObject.SetActive(true);
        Add[3].gameObject.SetActive(true);
        enemyDestroy = 0;
        // A formation despawned while charging starts again without spin.
        velR = 0f;

        // In multiplayer mode only the side with connecting equal to 1 picks targets; elsewhere
        // the formation moves only when MoveEnemy messages for its shipID arrive.
        if (GV.gameMode == 2) {
            if (GPGS_Manager.mp_Manager.connecting == 1) {
                StartCoroutine(TimeToFireServer());
            }
        } else {
            StartCoroutine(TimeToFire());
        }
        // A firing routine started above has already run up to its first yield, so pos, distance
        // and vel are set before Move takes its first step.
        StartCoroutine(Move());
    }

    IEnumerator Move() {
        while (true) {
            // Speeds up by 1 per frame while farther than half the leg, then slows by 1 per frame
            // until vel is 2 or less. Example: a 40-unit leg gives distance 20, so vel grows over
            // the first 20 units and shrinks over the rest; the steps are per frame, not per
            // second.
            float dis = Vector3.Distance(thisT.position, pos);
            if (dis > distance) {
                vel++;
            } else if (vel > 2f) {
                vel--;
            }
            thisT.position = Vector3.MoveTowards(thisT.position, pos, vel * Time.deltaTime);
            // Dir is a unit z axis, so the formation turns velR degrees per second about z; with
            // velR at 0 it does not turn.
            Quaternion deltaRotation = Quaternion.Euler(Dir * velR * Time.deltaTime);
            thisT.rotation = thisT.rotation * deltaRotation;
            yield return null;
        }
    }

    IEnumerator TimeToFire() {
        int i = 0;
        // Runs 1 + difficulty rounds; with difficulty 2 that is three rounds of move, charge and
        // fire before the exit.
        while (i < (1 + GV.difficulty)) {
            pos = new Vector3(Random.Range(-25f, 25f), Random.Range(30f, -10f), 0);
            distance = Vector3.Distance(thisT.position, pos) / 2f;
            vel = 0.0001f;

            float range = Random.Range(4f, 6f);
            yield return new WaitForSeconds(range);

            // Random.Range on ints excludes the upper bound, so the value is 0 or 1 and the spin
            // direction is -1 or +1.
            Dir = new Vector3(0f, 0f, Random.Range(0, 2) * 2 - 1);
            // Destroyed turrets are inactive and are skipped, here and when firing.
            if (Add[0].gameObject.activeSelf) { Add[0].ActiveLaser(); }
            if (Add[1].gameObject.activeSelf) { Add[1].ActiveLaser(); }
            if (Add[2].gameObject.activeSelf) { Add[2].ActiveLaser(); }
            if (Add[3].gameObject.activeSelf) { Add[3].ActiveLaser(); }

            flash.SetActive(true);
            audioVol.Play();
            // Ten steps of 5 every 0.1 s take velR from 0 to 50 in about one second; the ramp down
            // mirrors it and lands exactly on 0, so the next round starts from rest.
            while (velR < 50f) {
                velR += 5f;
                yield return new WaitForSeconds(0.1f);
            }
            yield return new WaitForSeconds(8f);

            flash.SetActive(false);
            while (velR > 0f) {
                velR -= 5f;
                yield return new WaitForSeconds(0.1f);
            }

            // Each turret's volley takes about 6 s, so the 8 s wait lets it finish before the next
            // target is chosen.
            if (Add[0].gameObject.activeSelf) { Add[0].Fire(); }
            if (Add[1].gameObject.activeSelf) { Add[1].Fire(); }
            if (Add[2].gameObject.activeSelf) { Add[2].Fire(); }
            if (Add[3].gameObject.activeSelf) { Add[3].Fire(); }
            yield return new WaitForSeconds(8f);

            i++;
        }

        // Exit target straight up at y 120; after 6 s the formation deactivates whether or not it
        // has arrived.
        pos = new Vector3(thisT.position.x, 120f, 0);
        distance = Vector3.Distance(thisT.position, pos) / 2f;
        vel = 0.0001f;
        yield return new WaitForSeconds(6f);
        gameObject.SetActive(false);
    }

    IEnumerator TimeToFireServer() {
        int i = 0;
        // Fixed three rounds, fixed spin direction and fixed 5 s waits, the same values FireClient
        // uses, so clients replaying the sent targets follow the same pattern.
        while (i < 3) {
            pos = new Vector3(Random.Range(-25f, 25f), Random.Range(30f, -10f), 0);
            // The target is sent before this device starts moving, so copies with the same shipID
            // on other devices head for it too.
            GPGS_Manager.mp_Manager.SendEnemyPositions(shipID, pos.x, pos.y);

            distance = Vector3.Distance(thisT.position, pos) / 2f;
            vel = 0.0001f;
            yield return new WaitForSeconds(5f);

            Dir = new Vector3(0f, 0f, 1f);
            if (Add[0].gameObject.activeSelf) { Add[0].ActiveLaser(); }
            if (Add[1].gameObject.activeSelf) { Add[1].ActiveLaser(); }
            if (Add[2].gameObject.activeSelf) { Add[2].ActiveLaser(); }
            if (Add[3].gameObject.activeSelf) { Add[3].ActiveLaser(); }

            flash.SetActive(true);
            audioVol.Play();
            while (velR < 50f) {
                velR += 5f;
                yield return new WaitForSeconds(0.1f);
            }

            yield return new WaitForSeconds(5f);

            flash.SetActive(false);
            while (velR > 0f) {
                velR -= 5f;
                yield return new WaitForSeconds(0.1f);
            }

            if (Add[0].gameObject.activeSelf) { Add[0].Fire(); }
            if (Add[1].gameObject.activeSelf) { Add[1].Fire(); }
            if (Add[2].gameObject.activeSelf) { Add[2].Fire(); }
            if (Add[3].gameObject.activeSelf) { Add[3].Fire(); }
            yield return new WaitForSeconds(8f);

            i++;
        }

        pos = new Vector3(thisT.position.x, 120f, 0);
        // After three rounds this is the fourth message a client receives, and FireClient turns it
        // into that client's own exit.
        GPGS_Manager.mp_Manager.SendEnemyPositions(shipID, pos.x, pos.y);
        distance = Vector3.Distance(thisT.position, pos) / 2f;
        vel = 0.0001f;
        yield return new WaitForSeconds(6f);
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Handler for MoveEnemy; every subscribed formation receives each message, and only the one
    /// whose shipID matches reacts.
    /// </summary>
    private void TimeToFireClient(int ship, float posx, float posy) {
        if (ship == shipID) {
            StartCoroutine(FireClient(posx, posy));
        }
    }

    IEnumerator FireClient(float posx, float posy) {
        // Each message starts its own coroutine. The first three run a round with the server's
        // timings; any later one starts the exit using this device's own x and y 120, not the sent
        // values.
        if (moveMP < 3) {
            moveMP++;
            pos = new Vector3(posx, posy, 0);
            distance = Vector3.Distance(thisT.position, pos) / 2f;
            vel = 0.0001f;
            yield return new WaitForSeconds(5f);

            Dir = new Vector3(0f, 0f, 1f);
            if (Add[0].gameObject.activeSelf) { Add[0].ActiveLaser(); }
            if (Add[1].gameObject.activeSelf) { Add[1].ActiveLaser(); }
            if (Add[2].gameObject.activeSelf) { Add[2].ActiveLaser(); }
            if (Add[3].gameObject.activeSelf) { Add[3].ActiveLaser(); }

            flash.SetActive(true);
            audioVol.Play();
            while (velR < 50f) {
                velR += 5f;
                yield return new WaitForSeconds(0.1f);
            }

            yield return new WaitForSeconds(5f);

            flash.SetActive(false);
            while (velR > 0f) {
                velR -= 5f;
                yield return new WaitForSeconds(0.1f);
            }

            if (Add[0].gameObject.activeSelf) { Add[0].Fire(); }
            if (Add[1].gameObject.activeSelf) { Add[1].Fire(); }
            if (Add[2].gameObject.activeSelf) { Add[2].Fire(); }
            if (Add[3].gameObject.activeSelf) { Add[3].Fire(); }
            yield return new WaitForSeconds(8f);
        } else {
            pos = new Vector3(thisT.position.x, 120f, 0);
            distance = Vector3.Distance(thisT.position, pos) / 2f;
            vel = 0.0001f;
            yield return new WaitForSeconds(6f);
            gameObject.SetActive(false);
        }        
    }

    /// <summary>
    /// Called from each turret's KillThis. The fourth kill drops ammo at the formation's position
    /// and hides it, which also stops its coroutines.
    /// </summary>
    public void Destroy() {
        enemyDestroy++;
        if (enemyDestroy >= 4) {
            DropSpawn.Drop.AmmoSpawn(new Vector3(thisT.position.x, thisT.position.y,0f));
            flash.SetActive(false);
            gameObject.SetActive(false);
        }
    }

    private void OnDisable() {
        GPGS_Manager.MoveEnemy -= TimeToFireClient;
    }
}
