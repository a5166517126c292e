/*
 * Flies a pooled homing rocket that turns toward one chosen target each frame, moves forward at
 * vel and stays on the z = 0 plane. It explodes on any trigger contact or after 1.5 seconds. In
 * game mode 2 it picks the nearer of GV.playerPos and posP2 once at enable and keeps that target;
 * otherwise it chases GV.playerPos. Either ending returns it to the SP pool under num and
 * deactivates it.
 */
using UnityEngine;
using System.Collections;

public class EnemyRoket : MonoBehaviour
{
    public TrailRenderer tail;

    public int Damage = 5;
    public float vel = 200;

    Transform thisT;

    Vector3 Pos = Vector3.forward;

    public int num;
    int target;

    void Awake ()
    {
        thisT = transform;

        gameObject.SetActive(false);
    }

    void OnEnable ()
    {
        StartCoroutine(TrailOn());
        StartCoroutine(Deactivate());

        if (GV.gameMode == 2)
        {
            float dis = Vector3.Distance(thisT.position, GV.playerPos);
            float dis2 = Vector3.Distance(thisT.position, GPGS_Manager.mp_Manager.posP2);

            // Equal distances select target 2.
            if (dis < dis2)
                target = 1;
            else
                target = 2;
        }
        else
            target = 1;

        StartCoroutine(Play());
    }

    IEnumerator TrailOn ()
    {
        // The trail stays off for 0.1 seconds after launch, and time is set to 0 on every return,
        // so no streak is drawn from the previous pooled position.
        yield return new WaitForSeconds(0.1f);

        tail.time = 0.2f;
    }

    IEnumerator Play ()
    {
        while(true)
        {
            Quaternion rot;

            if (target == 1)
                rot = Quaternion.LookRotation(GV.playerPos - thisT.position);
            else
                rot = Quaternion.LookRotation(GPGS_Manager.mp_Manager.posP2 - thisT.position);

            // Slerp covers a fraction of the remaining angle each frame, so the rocket turns
            // quickly when far off course and eases in as it lines up.
            thisT.rotation = Quaternion.Slerp(thisT.rotation, rot, Time.deltaTime * 1.5f);

            // Translate works in local space, so moving along forward follows the nose.
            thisT.Translate(Pos * Time.deltaTime * vel);

            thisT.position = new Vector3(thisT.position.x, thisT.position.y, 0); 

            yield return null;
        }
    }

    void OnTriggerEnter (Collider other)
    {
        // Every trigger explodes the rocket, but only the Ship tag takes damage.
        Explosion();

        if (other.gameObject.tag == "Ship")
        {
            if (ShipMovement.shipM)
                ShipMovement.shipM.DeductHealth(Damage);
        }

        tail.time = 0;

        SP.sp.AddObjPool(num, thisT);
        gameObject.SetActive(false);
    }

    void Explosion ()
    {
        AudioFx.audioFX.RoketExp();
        SP.sp.ActiveObjPoolPos(23, thisT.position);
    }

    IEnumerator Deactivate ()
    {
        yield return new WaitForSeconds(1.5f);

        // When a trigger has already returned the rocket, deactivation has stopped this coroutine,
        // so it is not pooled twice.
        Explosion();

        tail.time = 0;

        SP.sp.AddObjPool(num, thisT);
        gameObject.SetActive(false);
    }
}
