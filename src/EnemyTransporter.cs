/*
 * Runs a damageable enemy that wanders between random points with x from -45 to 45 and y from 0 to
 * 50. Each enable restores health, subscribes to GPGS_Manager events and starts two loops: one
 * picks targets, and the other steers toward the current target every frame. In game mode 2 one
 * side picks the targets and sends them, while the other side receives them through MoveEnemy.
 * Collisions, damage and remote kill events all end in KillThis, which rewards the kill and hides
 * the object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyTransporter : MonoBehaviour
{
    public int shipID;
    private Transform thisT;
    Vector3 pos;
    float distance;
    float vel = 0.0001f;
    float healt;
    UI_Level menuLevel;
    private void Awake()
    {
        GameObject obj = GameObject.FindGameObjectWithTag("UI_Level");
        if (obj) menuLevel = obj.GetComponent<UI_Level>();
        // Health is 200 plus difficulty, and OnEnable resets it so a reused object starts at full
        // health.
        healt = 200 + GV.difficulty;
        thisT = transform;
        gameObject.SetActive(false);
    }
    private void OnEnable()
    {
        GPGS_Manager.KillShip += KillShipNow;
        GPGS_Manager.MoveEnemy += TimeToFireClient;
        healt = 200 + GV.difficulty;
        if (GV.gameMode == 2)
        {
            // Only the side where connecting equals 1 picks targets; on the other side pos comes
            // from TimeToFireClient.
            if (GPGS_Manager.mp_Manager.connecting == 1)
                StartCoroutine(TimeToFireServer());
        }
        else StartCoroutine(TimeToFire());
        StartCoroutine(Move());
    }
    IEnumerator Move()
    {
        while (true)
        {
            float dis = Vector3.Distance(thisT.position, pos);
            // Speed grows by 1 each frame until the ship is past the leg's halfway mark, then
            // drops by 1 each frame while above 2; a 40-unit leg speeds up over its first 20
            // units.
            if (dis > distance)
            {
                vel++;
            }
            else if (vel > 2f)
                vel--;

            thisT.position = Vector3.MoveTowards(thisT.position, pos, vel * Time.deltaTime);
            yield return null;
        }
    }
    IEnumerator TimeToFire()
    {
        while (healt > 0)
        {
            // Every 1 to 5 seconds a fresh target resets vel to nearly zero; the loop ends once
            // health reaches 0, and Move keeps the last target.
            pos = new Vector3(Random.Range(-45f, 45f), Random.Range(0f, 50f), 0);
            distance = Vector3.Distance(thisT.position, pos) / 2;
            vel = 0.0001f;
            float nTime = Random.Range(1f, 5f);
            yield return new WaitForSeconds(nTime);
        }
    }
    IEnumerator TimeToFireServer()
    {
        while (healt > 0)
        {
            pos = new Vector3(Random.Range(-45f, 45f), Random.Range(0f, 50f), 0);
            GPGS_Manager.mp_Manager.SendEnemyPositions(shipID, pos.x, pos.y);
            distance = Vector3.Distance(thisT.position, pos) / 2;
            vel = 0.0001f;
            yield return new WaitForSeconds(4f);
        }
    }
    void TimeToFireClient(int ship, float posx, float posy)
    {
        if (ship == shipID)
        {
            pos = new Vector3(posx, posy, 0);
            distance = Vector3.Distance(thisT.position, pos) / 2;
            vel = 0.0001f;
        }
    }
    private void OnTriggerEnter(Collider other)
    {
        string tag = other.gameObject.tag;
        if (tag == "Ship")
        {
            if(ShipMovement.shipM)ShipMovement.shipM.DeductHealth(50);
            if (GV.gameMode == 2) GPGS_Manager.mp_Manager.SendShipKill(9, 2, shipID);
            KillThis();
        }
        else if (tag == "Bullet0") DeductHealth(GV.damageBullet0 * GV.damageX);
        else if (tag == "Bullet0Add") DeductHealth(GV.damageBulletAdd * GV.damageX);
        else if (tag == "Bullet1") DeductHealth(GV.damageBullet1 * GV.damageX);
        else if (tag == "Bullet2") DeductHealth(GV.damageBullet2 * GV.damageX);
        else if (tag == "Bullet3") DeductHealth(GV.damageBullet3 * GV.damageX);
        else if (tag == "Bullet4") DeductHealth(GV.damageBullet4 * GV.damageX);
        else if (tag == "AOE_Bullet") DeductHealth(GV.damageBulletAOE);
        else if (tag == "AOE_Reload") KillThis();
    }

    /// <summary>
    /// Remote kills call KillThis directly, so they are not sent back over the network.
    /// </summary>
    private void KillShipNow(int action, int id)
    {
        if (id == shipID) KillThis();
    }

    public void DeductHealth(float damage)
    {
        healt -= damage;
        // Health that lands exactly on 0 kills too, as the target loops end there.
        if (healt <= 0)
        {
            KillThis();
            // The second SendShipKill argument is 1 here, 2 for a collision and 0 from Kill.
            if (GV.gameMode == 2) GPGS_Manager.mp_Manager.SendShipKill(9, 1, shipID);
        }
    }
    public void Kill()
    {
        KillThis();
        if (GV.gameMode == 2) GPGS_Manager.mp_Manager.SendShipKill(9, 0, shipID);
    }
    void KillThis()
    {
        // In mode 1 a death completes the mission; otherwise it spawns cargo and adds 200 plus
        // twice the difficulty to the score, which is 220 at difficulty 10.
        SP.sp.ActiveObjPoolPos(22, thisT.position);
        if (GV.gameMode == 1)
        {
            if (menuLevel) menuLevel.MissionComplet();
        }
        else
        {
            DropSpawn.Drop.CargoSpawn(new Vector3(thisT.position.x, thisT.position.y, 0));
            GV.score += 200 + (GV.difficulty * 2);
            DropSpawn.Drop.UpdateScores();
        }
        gameObject.SetActive(false);
    }

    private void OnDisable()
    {
        GPGS_Manager.KillShip -= KillShipNow;
        GPGS_Manager.MoveEnemy -= TimeToFireClient;
    }
}
