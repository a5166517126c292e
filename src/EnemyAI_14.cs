/*
 * Moves a carrier through a series of waypoints with the same speed-up, slow-down profile as the
 * turret formation, then sends it down to y -300 and deactivates it. Its child turrets call Ready
 * as they die, and three such calls hide the carrier early. Waypoints are picked locally in
 * single-player. In multiplayer mode, the side with connecting equal to 1 sends them, and the
 * other devices replay them one MoveEnemy message at a time.
 */
using System.Collections;
using UnityEngine;

public class EnemyAI_14 : MonoBehaviour {
    public int shipID;

    private Transform thisT;
    private Vector3 pos;
    private float distance;
    private float vel = 0.0001f;    
    /// <summary>
    /// Child kills since the last enable, compared against 3 in Ready.
    /// </summary>
    private int shipReady;
    /// <summary>
    /// Waypoints replayed from messages on a client; after seven, the next message starts the exit.
    /// </summary>
    private int moveMP;

    void Awake() {
        thisT = transform;
    }

    private void Start() {
        gameObject.SetActive(false);
    }

    public void Ready() {
        shipReady++;
        if (shipReady >= 3) {
            gameObject.SetActive(false);
        }
    }

    private void OnEnable() {
        GPGS_Manager.MoveEnemy += TimeToFireClient;
        moveMP = 0;
        // Re-enables every direct child, so turrets killed in an earlier life come back when the
        // pooled carrier is reused.
        foreach (Transform child in transform) {
            child.gameObject.SetActive(true);
        }
        distance = 0f;
        vel = 0.0001f;
        shipReady = 0;

        if (GV.gameMode == 2) {
            if (GPGS_Manager.mp_Manager.connecting == 1) {
                StartCoroutine(TimeToFireServer());
            }
        } else {
            StartCoroutine(TimeToFire());
        }
        StartCoroutine(Move());
    }

    IEnumerator Move() {
        while (true) {
            // vel rises by 1 per frame until the carrier is within half the leg's length, then
            // falls by 1 per frame to 2 or less. With distance 0 from OnEnable, vel only rises
            // until a target sets distance.
            float dis = Vector3.Distance(thisT.position, pos);
            if (dis > distance) {
                vel++;
            } else if (vel > 2f) {
                vel--;
            }
            thisT.position = Vector3.MoveTowards(thisT.position, pos, vel * Time.deltaTime);
            yield return null;
        }
    }

    IEnumerator TimeToFire() {
        // 6 + difficulty waypoints; with difficulty 1 that is seven, the same count the server
        // uses.
        int dif = 6 + GV.difficulty;
        int i = 0;
        while (i < dif) {
            pos = new Vector3(Random.Range( 30f, -30f), Random.Range(70f, 30f), 0);
            distance = Vector3.Distance(thisT.position, pos)/2f;
            vel = 0.0001f;
            float range = Random.Range(4f, 7f);
            yield return new WaitForSeconds(range);
            i++;
        }

        // The exit leg starts at half the usual seed speed. From y 50 the leg is 350 units, so vel
        // rises over the first 175, but the object deactivates after 6 s regardless.
        pos = new Vector3(thisT.position.x, -300, 0);
        distance = Vector3.Distance(thisT.position, pos) / 2f;
        vel = 0.00005f;
        yield return new WaitForSeconds(6f);
        gameObject.SetActive(false);
    }

    IEnumerator TimeToFireServer() {
        int i = 0;
        while (i < 7) {
            pos = new Vector3(Random.Range(30f, -30f), Random.Range(70f, 30f), 0);
            GPGS_Manager.mp_Manager.SendEnemyPositions(shipID, pos.x, pos.y);
            distance = Vector3.Distance(thisT.position, pos) / 2f;
            vel = 0.0001f;
            yield return new WaitForSeconds(5f);
            i++;
        }

        pos = new Vector3(thisT.position.x, -300, 0);
        GPGS_Manager.mp_Manager.SendEnemyPositions(shipID, pos.x, pos.y);
        distance = Vector3.Distance(thisT.position, pos) / 2f;
        vel = 0.00005f;
        yield return new WaitForSeconds(6f);
        gameObject.SetActive(false);
    }

    private void TimeToFireClient(int ship, float posx, float posy) {
        if (ship == shipID) {
            StartCoroutine(FireClient(posx, posy));
        }
    }

    IEnumerator FireClient(float posx, float posy) {
        // The first seven messages each set one waypoint; any later one starts the exit from this
        // device's own x.
        if (moveMP < 7) {
            moveMP++;
            pos = new Vector3(posx, posy, 0);
            distance = Vector3.Distance(thisT.position, pos) / 2f;
            vel = 0.0001f;
            yield return new WaitForSeconds(5f);
        } else {
            pos = new Vector3(thisT.position.x, -300, 0);
            distance = Vector3.Distance(thisT.position, pos) / 2f;
            vel = 0.00005f;
            yield return new WaitForSeconds(6f);
            gameObject.SetActive(false);
        }
    }

    private void OnDisable() {
        GPGS_Manager.MoveEnemy -= TimeToFireClient;
    }
}
