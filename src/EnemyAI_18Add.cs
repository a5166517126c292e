/*
 * Handles one destructible part of the EnemyAI_18 group: it has no movement of its own, takes
 * damage and remote kills like the other enemy ships, and reports each of its removals to the
 * parent group.
 */
using UnityEngine;

public class EnemyAI_18Add : MonoBehaviour {

    public EnemyAI_18 eAI18;
    public int shipID;

    float healt;
    Transform thisT;

    void Awake()
    {
        thisT = transform;
        // It does not deactivate itself here; the parent group activates its parts.
        healt = 100 + GV.difficulty;
    }

    void OnEnable()
    {
        GPGS_Manager.KillShip += KillShipNow;
        healt = 100 + GV.difficulty;
    }

    void OnTriggerEnter(Collider other)
    {
        string tag = other.gameObject.tag;

        // Ramming costs the player 50 health and removes the part with no score; mode 2 reports
        // action 2.
        if (tag == "Ship")
        {
            if (ShipMovement.shipM)
            {
                ShipMovement.shipM.DeductHealth(50);
            }

            if (GV.gameMode == 2)
            {
                GPGS_Manager.mp_Manager.SendShipKill(9, 2, shipID);
            }

            KillThis();
        }
        else if (tag == "Bullet0")
        {
            DeductHealth(GV.damageBullet0 * GV.damageX);
        }
        else if (tag == "Bullet0Add")
        {
            DeductHealth(GV.damageBulletAdd * GV.damageX);
        }
        else if (tag == "Bullet1")
        {
            DeductHealth(GV.damageBullet1 * GV.damageX);
        }
        else if (tag == "Bullet2")
        {
            DeductHealth(GV.damageBullet2 * GV.damageX);
        }
        else if (tag == "Bullet3")
        {
            DeductHealth(GV.damageBullet3 * GV.damageX);
        }
        else if (tag == "Bullet4")
        {
            DeductHealth(GV.damageBullet4 * GV.damageX);
        }
        else if (tag == "AOE_Bullet")
        {
            DeductHealth(GV.damageBulletAOE);
        }
        else if (tag == "AOE_Reload")
        {
            // AOE_Reload goes through KillThis, so it also counts toward the parent's two
            // removals.
            KillThis();
        }
    }

    /// <summary>
    /// Remote kill: action 1 awards 100 plus difficulty and drops ammo, action 0 only drops ammo.
    /// </summary>
    void KillShipNow(int action, int id)
    {
        if (id == shipID)
        {
            if (action == 1)
            {
                GV.score += 100 + GV.difficulty;
                DropSpawn.Drop.UpdateScores();
                DropSpawn.Drop.AmmoSpawn(new Vector3(thisT.position.x, thisT.position.y, 0f));
            }
            else if (action == 0)
            {
                DropSpawn.Drop.AmmoSpawn(new Vector3(thisT.position.x, thisT.position.y, 0f));
            }

            KillThis();
        }
    }

    public void DeductHealth(float damage)
    {
        healt -= damage;
        // Strictly below zero: at difficulty 0 the part has 100 health, so 100 damage leaves it
        // alive.
        if (healt < 0)
        {
            DropSpawn.Drop.AmmoSpawn(new Vector3(thisT.position.x, thisT.position.y, 0f));
            GV.score += 100 + GV.difficulty;
            DropSpawn.Drop.UpdateScores();

            if (GV.gameMode == 2)
            {
                GPGS_Manager.mp_Manager.SendShipKill(9, 1, shipID);
            }

            KillThis();
        }
    }

    public void Kill()
    {
        DropSpawn.Drop.AmmoSpawn(new Vector3(thisT.position.x, thisT.position.y, 0f));

        if (GV.gameMode == 2)
        {
            GPGS_Manager.mp_Manager.SendShipKill(9, 0, shipID);
        }

        KillThis();
    }

    void KillThis()
    {
        SP.sp.ActiveObjPoolPos(22, thisT.position);
        // Every removal path reaches this call, so two removed parts switch the whole group off;
        // eAI18 must be assigned.
        eAI18.EnemyCount();
        gameObject.SetActive(false);
    }

    void OnDisable()
    {
        // Also runs when the parent group is deactivated, because a child becomes inactive along
        // with its parent.
        GPGS_Manager.KillShip -= KillShipNow;
    }
}
