/*
 * Drives enemy waves in a Unity shooter by switching pooled enemy objects on and off, not by
 * creating new ones. Awake and Start pick a game mode, and the matching opening coroutine sets the
 * `next` flag when it finishes. The per-frame GoGo loop only starts random spawns once `next` is
 * true. Every spawn goes through Spawn, which in mode 2 first sends the type, slot or count, and x
 * position through GPGS_Manager. SpawnShipGo and Difficulty are the handlers that rebuild the same
 * spawns and the warning flash from GPGS_Manager events. GV and SP hold the state that is shared
 * with other scripts: mode, difficulty, mission tables, enemy pools and enemy side.
 */
using UnityEngine;
using System;
using System.Collections;

public class EnemySpawn : MonoBehaviour
{
    /// <summary>
    /// Warning banner that DifficultyUp and DifficultyUpMP flash on and off; Start hides it first.
    /// </summary>
    public GameObject difficulty;

    /// <summary>
    /// Number of random spawns needed before difficulty rises. It grows by one after each rise, so
    /// rounds get longer: after the Play opening the first arcade round already needs 6.
    /// </summary>
    int shipsEachRound = 5;
    /// <summary>
    /// Time.time at or after which ArcadeGO or MercenaryGO may roll the next random spawn. The
    /// default case in Spawn sets it to 0 so the next frame can spawn at once.
    /// </summary>
    float nTime;
    float spaunTime;

    /// <summary>
    /// Type passed to the most recent Spawn call. Random rolls equal to it are rejected, so one
    /// type never starts twice in a row. Awake sets it to -1 so no type is blocked at first.
    /// </summary>
    int enemySpawned;

    /// <summary>
    /// Gate for the random spawners, set by the opening coroutines. MercenaryGO clears it once the
    /// mission end has been handled.
    /// </summary>
    bool next;

    /// <summary>
    /// Spawns counted in the current round. ArcadeGO resets it to 0 when the round ends, and the
    /// default case in Spawn takes one back.
    /// </summary>
    int num;

    UI_Level menuLevel;

    /// <summary>
    /// Cooldown deadlines in Time.time for the rare types 18, 17 and 7. A roll of one of these
    /// types is rejected until its deadline has passed.
    /// </summary>
    float TransportTime;
    float enemyFinalTime;
    float enemyZigZagTime;

    private void Awake()
    {
        // Mode 2 adds the second player ship at a fixed spot below the play area.
        if (GV.gameMode == 2) { Instantiate(Resources.Load("Player/PlayerP2"), new Vector3(0f, -70f, 0f), Quaternion.identity); }
        // The integer overload of Range excludes its upper bound, so the mission lasts 110 to 149
        // seconds from now.
        GV.missionTime = Time.time + UnityEngine.Random.Range( 110, 150 );

        menuLevel = GetComponent<UI_Level>();

        enemySpawned = -1;
    }

    void Start ()
    {
        // Reset here because GV is static and would otherwise carry the difficulty over from an
        // earlier scene.
        GV.difficulty = 0;


        // Type 17 cannot be rolled during the first 120 seconds, and type 18 cannot be rolled
        // during the first 90. enemyZigZagTime stays 0, so type 7 is allowed straight away.
        enemyFinalTime = Time.time + 120;
        TransportTime = Time.time + 90;

        difficulty.SetActive(false);

        // In mercenary missions the starting difficulty comes from the selected mission's entry,
        // minus 4.
        if (GV.gameMode == 1) { GV.difficulty = GV.misionDificultad[GV.misionSelection] - 4; StartCoroutine( PlayM() ); }
        else if (GV.gameMode == 2) { StartCoroutine(PlayMP()); }
        else { StartCoroutine(Play()); }


    }

    private void OnEnable()
    {
        // Subscribed here and removed in OnDisable, so turning the component off and on again does
        // not add a second handler.
        GPGS_Manager.SpawnEnemy += SpawnShipGo;
        GPGS_Manager.DifficultyGo += Difficulty;

        // Started from OnEnable, which Unity runs before Start, so the loop is already polling
        // when the opening coroutine begins. It does nothing until `next` becomes true.
        StartCoroutine( GoGo() );
    }

    IEnumerator GoGo ()
    {
        while (true)
        {
            // Mode 1 always uses the mission spawner. The arcade spawner runs in mode 0, or
            // whenever `connecting` equals 1. When neither holds, this loop spawns nothing
            // locally, and enemies only appear through SpawnShipGo events.
            if (GV.gameMode == 1)
            {
                MercenaryGO();
            }
            else if (GPGS_Manager.mp_Manager.connecting == 1 || GV.gameMode == 0)
            {
                ArcadeGO();
            }
   
            yield return null;
        }
    }

    IEnumerator Play()
    {
        // Fixed opening: after 10 seconds, types 0, 1, 2, 3 and 2 start 9 seconds apart. Then
        // difficulty rises once, and random spawning begins 9 seconds later, 55 seconds in.
        yield return new WaitForSeconds( 10 );

        StartCoroutine( Spawn(0) );
        yield return new WaitForSeconds(9);
        StartCoroutine(Spawn(1));
        yield return new WaitForSeconds(9);
        StartCoroutine(Spawn(2));
        yield return new WaitForSeconds(9);
        StartCoroutine(Spawn(3));
        yield return new WaitForSeconds(9);
        StartCoroutine(Spawn(2));

        // This rise is not counted in `num`. shipsEachRound becomes 6 before the first random
        // round starts.
        GV.difficulty++;
        shipsEachRound++;

        StartCoroutine(DifficultyUp());

        yield return new WaitForSeconds(9);

        next = true;
    }

    IEnumerator PlayM ()
    {
        // Mission mode skips the scripted waves. It drops supplies at the origin and starts random
        // spawns after 10 seconds.
        DropSpawn.Drop.MissionAmoSpawn( Vector3.zero );

        yield return new WaitForSeconds(10);

        next = true;
    }

    IEnumerator PlayMP()
    {
        yield return new WaitForSeconds(10);

        // Only a side where `connecting` equals 1 plays the scripted waves. `next` is set
        // afterwards on both sides, but GoGo still checks `connecting` before calling ArcadeGO.
        if (GPGS_Manager.mp_Manager.connecting == 1)
        {
            StartCoroutine(Spawn(0));
            yield return new WaitForSeconds(9);
            StartCoroutine(Spawn(1));
            yield return new WaitForSeconds(9);
            StartCoroutine(Spawn(2));
            yield return new WaitForSeconds(9);
            StartCoroutine(Spawn(3));
            yield return new WaitForSeconds(9);
            StartCoroutine(Spawn(2));

            GV.difficulty++;
            shipsEachRound++;

            StartCoroutine(DifficultyUp());

            yield return new WaitForSeconds(9);
        }
        
        next = true;
    }

    /// <summary>
    /// Public so other scripts can restart the ship count of the current round without changing
    /// difficulty.
    /// </summary>
    public void ResetNum()
    {
        num = 0;
    }

    public void ArcadeGO()
    {
        // Runs every frame. A rejected roll returns without moving nTime, so another roll happens
        // on the next frame.
        if (next && nTime < Time.time)
        {
            // Rolls 0 to 18, which covers every type, including the rare 17 and 18.
            int eString = UnityEngine.Random.Range(0, 19);
            if (eString == enemySpawned) { return; }
            // A roll of 7 passes only if its deadline has passed, and passing pushes the deadline
            // 90 seconds ahead. Types 17 and 18 work the same way with 280 and 200 seconds.
            if (eString == 7) { if (enemyZigZagTime > Time.time) { return; } else { enemyZigZagTime = Time.time + 90; } }
            if (eString == 17) { if (enemyFinalTime > Time.time) { return; } else { enemyFinalTime = Time.time + 280; } }
            if (eString == 18) { if (TransportTime > Time.time) { return; } else { TransportTime = Time.time + 200; } }

           


            // Interval shrinks by 0.4 seconds per difficulty level and by the w_LvlShip bonus.
            // Example: difficulty 5 with w_LvlShip 1 gives 10 - 2 - 1 = 7 seconds.
            spaunTime = 10 - (GV.difficulty / 2.5f) - GV.w_LvlShip;
            // The floor is 5 minus w_LvlShip, not 5. Example: difficulty 15 with w_LvlShip 1 gives
            // 3, which becomes 5 - 1 = 4.
            if (spaunTime < 5) { spaunTime = 5 - GV.w_LvlShip; }

            // Type 17 adds 22 seconds to the pause before the next roll.
            if (eString == 17) { nTime = Time.time + spaunTime + 22; }
            else { nTime = Time.time + spaunTime; }

            StartCoroutine(Spawn(eString));

            // Counted when Spawn starts, even if every pool slot for that type turns out to be
            // active and nothing appears.
            num++;

            // End of a round: difficulty rises, the next round needs one more ship, and
            // DifficultyUp shows the warning and adds a bonus spawn.
            if (num >= shipsEachRound)
            {
                GV.difficulty++;
                shipsEachRound++;
                num = 0;

                StartCoroutine(DifficultyUp());
            }
        }
    }

    void MercenaryGO()
    {
        if (next)
        {
            // During the mission, ships spawn at the same pace as arcade, but without round
            // counting or difficulty rises.
            if (GV.missionTime > Time.time)
            {
                if (nTime < Time.time)
                {
                    // Rolls 0 to 16, so the rare types 17 and 18 never come up at random here, and
                    // only type 7 needs a cooldown.
                    int eString = UnityEngine.Random.Range(0, 17);
                    if (eString == enemySpawned) { return; }
                    if (eString == 7) { if (enemyZigZagTime > Time.time) { return; } else { enemyZigZagTime = Time.time + 90; } }

                    spaunTime = 10 - (GV.difficulty / 2.5f) - GV.w_LvlShip;
                    if (spaunTime < 5) { spaunTime = 5 - GV.w_LvlShip; }


                    nTime = Time.time + spaunTime;

                    StartCoroutine(Spawn(eString));
                }
            }
            else
            {
                // When the timer runs out, the mission's text entry picks the ending. 0, 1, 3 and
                // 6 complete after 20 seconds. 2 and 5 send type 18, and 4 sends type 17. Any
                // other value leaves `next` true, so this branch is checked again every frame.
                if (GV.misionTextHoy[GV.misionSelection] == 0 || GV.misionTextHoy[GV.misionSelection] == 1 || GV.misionTextHoy[GV.misionSelection] == 3 || GV.misionTextHoy[GV.misionSelection] == 6 )
                {
                    StartCoroutine(Fin());

                    // Cleared so the ending is started only once.
                    next = false;
                }
                else if (GV.misionTextHoy[GV.misionSelection] == 2)
                {
                    StartCoroutine(Spawn(18));

                    next = false;
                }
                else if (GV.misionTextHoy[GV.misionSelection] == 4)
                {
                    StartCoroutine(Spawn(17));

                    next = false;
                }
                else if (GV.misionTextHoy[GV.misionSelection] == 5)
                {
                    StartCoroutine(Spawn(18));

                    next = false;
                }
            }
        }
    }
     
    /// <summary>
    /// Each type uses pool SP.enemyType[pool][slot], whose entries are Transforms. A slot is only
    /// used when its object is inactive, so live enemies are never moved. In mode 2 the type, slot
    /// or count, and x go to the peer before a 0.05 second wait, and then the local object is
    /// activated.
    /// </summary>
    IEnumerator Spawn( int spawnTipe )
    {
        // Set before any wait, so a roll made while a slow multi-ship spawn is still running
        // already sees this type as the last one.
        enemySpawned = spawnTipe;
        int range; Vector3 pos;

        switch ( spawnTipe )
        {
            case 18:
                // Type 18 uses pool 17 and type 17 uses pool 1; pool numbers do not always match
                // type numbers.
                if (!SP.enemyType[17][0].gameObject.activeSelf)
                {
                    pos = new Vector3(UnityEngine.Random.Range(-45f, 45f), 120, 0);

                    if (GV.gameMode == 2) { GPGS_Manager.mp_Manager.SendShipSpawn(6, 18, 0, pos.x); }

                    yield return new WaitForSeconds(0.05f);

                    SP.enemyType[17][0].position = pos;
                    SP.enemyType[17][0].gameObject.SetActive(true);
                }
                break;

            case 17:
                if (!SP.enemyType[1][0].gameObject.activeSelf)
                {
                    pos = new Vector3(UnityEngine.Random.Range(-5f, 5f), 160, 0);

                    if (GV.gameMode == 2) { GPGS_Manager.mp_Manager.SendShipSpawn(6, 17, 0, pos.x); }

                    yield return new WaitForSeconds(0.05f);

                    SP.enemyType[1][0].position = pos;
                    SP.enemyType[1][0].gameObject.SetActive(true);
                }
                break;

            case 16:
                // Between 5 and 10 slots are tried. Busy slots are skipped without waiting, and
                // each spawned ship is followed by a 2 second gap. Slot 3 gets a narrower x of -15
                // to 14.
                range = UnityEngine.Random.Range(5, 11);
                for (int i = 0; i < range; i++)
                {
                    if (!SP.enemyType[16][i].gameObject.activeSelf)
                    {
                        if (i == 3)
                        {
                            pos = new Vector3(UnityEngine.Random.Range(-15, 15), 130, 0);
                        }
                        else
                        {
                            pos = new Vector3(UnityEngine.Random.Range(-45, 45), 130, 0);
                        }

                        // The slot index is sent, and SpawnShipGo uses that same slot on the other
                        // side.
                        if (GV.gameMode == 2) { GPGS_Manager.mp_Manager.SendShipSpawn(6, 16, i, pos.x); }

                        yield return new WaitForSeconds(0.05f);

                        SP.enemyType[16][i].position = pos;
                        SP.enemyType[16][i].gameObject.SetActive(true);

                        yield return new WaitForSeconds(2);
                    }
                        
                }
                break;

            case 15:
                range = UnityEngine.Random.Range(5, 11);
                for ( int i = 0; i < range; i++ )
                {
                    
                   if (!SP.enemyType[15][i].gameObject.activeSelf)
                   {
                        pos = new Vector3(UnityEngine.Random.Range(-45, 45), 130, 0);

                        if (GV.gameMode == 2) { GPGS_Manager.mp_Manager.SendShipSpawn(6, 15, i, pos.x); }

                        yield return new WaitForSeconds(0.05f);

                        SP.enemyType[15][i].position = pos;

                        SP.enemyType[15][i].gameObject.SetActive(true);

                            yield return new WaitForSeconds(2);

                   }
                    

                }
                    
                break;

            case 14:
                // Every ship of this type starts at x 0, 5 seconds apart. Slot 0 is sent, and the
                // receiver takes its first free slot.
                range = UnityEngine.Random.Range(5, 9);
                for (int i = 0; i < range; i++)
                {

                    if (!SP.enemyType[14][i].gameObject.activeSelf)
                    {
                        pos = new Vector3(0, 130, 0);

                        if (GV.gameMode == 2) { GPGS_Manager.mp_Manager.SendShipSpawn(6, 14, 0, pos.x); }

                        yield return new WaitForSeconds(0.05f);

                        SP.enemyType[14][i].position = pos;
                        SP.enemyType[14][i].gameObject.SetActive(true);
                        
                        yield return new WaitForSeconds(5);

                    }
                    
                }

                break;

            case 13:
                // Here the message and the wait happen before the active check, so the peer is
                // told even when the local slot is busy. The same order is used for types 12, 10
                // and 4.
                pos = new Vector3(UnityEngine.Random.Range(30f, -30f), 120, 0);

                if (GV.gameMode == 2) { GPGS_Manager.mp_Manager.SendShipSpawn(6, 13, 0, pos.x); }

                yield return new WaitForSeconds(0.05f);

                if (!SP.enemyType[13][0].gameObject.activeSelf)
                {
                    SP.enemyType[13][0].position = pos;

                    SP.enemyType[13][0].gameObject.SetActive(true);
                }
                    
                break;

            case 12:
                pos = new Vector3(UnityEngine.Random.Range(30f, -30f), 120, 0);

                if (GV.gameMode == 2) { GPGS_Manager.mp_Manager.SendShipSpawn(6, 12, 0, pos.x); }

                yield return new WaitForSeconds(0.05f);

                if (!SP.enemyType[12][0].gameObject.activeSelf)
                {
                    SP.enemyType[12][0].position = pos;

                    SP.enemyType[12][0].gameObject.SetActive(true);
                }
                    
                break;

            case 11:
                // Between 6 and 10 ships, 1 second apart. Slot 0 is always sent, so SpawnShipGo
                // picks the receiver's first free slot.
                range = UnityEngine.Random.Range(6, 11);
                for (int i = 0; i < range; i++)
                {
                    
                    if (!SP.enemyType[11][i].gameObject.activeSelf)
                    {
                        pos = new Vector3(UnityEngine.Random.Range(50, -50), 130, 0);

                        if (GV.gameMode == 2) { GPGS_Manager.mp_Manager.SendShipSpawn(6, 11, 0, pos.x); }

                        yield return new WaitForSeconds(0.05f);

                        SP.enemyType[11][i].position = pos;

                        SP.enemyType[11][i].gameObject.SetActive(true);

                        yield return new WaitForSeconds(1);
                    }
  
                }
                break;

            case 10:
                pos = new Vector3(UnityEngine.Random.Range(-25f, 25f), 120, 0);

                if (GV.gameMode == 2) { GPGS_Manager.mp_Manager.SendShipSpawn(6, 10, 0, pos.x); }

                yield return new WaitForSeconds(0.05f);

                if (!SP.enemyType[10][0].gameObject.activeSelf)
                {
                    SP.enemyType[10][0].position = pos;

                    SP.enemyType[10][0].gameObject.SetActive(true);
                }
                    
                break;

            case 9:
                range = UnityEngine.Random.Range(5, 9);
                for (int i = 0; i < range; i++)
                {
                    
                    if (!SP.enemyType[9][i].gameObject.activeSelf)
                    {
                        pos = new Vector3(UnityEngine.Random.Range(50, -50), 130, 0);

                        if (GV.gameMode == 2) { GPGS_Manager.mp_Manager.SendShipSpawn(6, 9, 0, pos.x); }

                        yield return new WaitForSeconds(0.05f);

                        SP.enemyType[9][i].position = pos;

                        SP.enemyType[9][i].gameObject.SetActive(true);

                        yield return new WaitForSeconds(1);
                    }
                        
                }
                break;

            case 8:
                if (!SP.enemyType[8][0].gameObject.activeSelf)
                {
                    // No position is set; the ship keeps wherever its pooled object already is.
                    if (GV.gameMode == 2) { GPGS_Manager.mp_Manager.SendShipSpawn(6, 8, 0, 0); }

                    yield return new WaitForSeconds(0.05f);

                    SP.enemyType[8][0].gameObject.SetActive(true);
                }
                break;

            case 7:
                range = UnityEngine.Random.Range(5, 9);

                for (int i = 0; i < range; i++)
                {
                    if (!SP.enemyType[7][i].gameObject.activeSelf)
                    {
                        pos = new Vector3(UnityEngine.Random.Range(50, -50), 130, 0);

                        if (GV.gameMode == 2) { GPGS_Manager.mp_Manager.SendShipSpawn(6, 7, 0, pos.x); }

                        yield return new WaitForSeconds(0.05f);

                        SP.enemyType[7][i].position = pos;

                        SP.enemyType[7][i].gameObject.SetActive(true);

                        yield return new WaitForSeconds(1);
                    }
                        

                }
                
                    break;

            case 6:
                // Types 6 and 5 share pool 5 and differ only in SP.enemySide, which is set before
                // activation: -1 here, 1 for type 5.
                SP.enemySide = -1;

                if (GV.gameMode == 2) { GPGS_Manager.mp_Manager.SendShipSpawn(6, 6, 0, 0); }

                yield return new WaitForSeconds(0.05f);

                if (!SP.enemyType[5][0].gameObject.activeSelf)
                    SP.enemyType[5][0].gameObject.SetActive(true);
                    break;

            case 5:
                SP.enemySide = 1;

                if (GV.gameMode == 2) { GPGS_Manager.mp_Manager.SendShipSpawn(6, 5, 0, 0); }

                yield return new WaitForSeconds(0.05f);

                if (!SP.enemyType[5][0].gameObject.activeSelf)
                    SP.enemyType[5][0].gameObject.SetActive(true);
                    break;

            case 4:
                pos = new Vector3(UnityEngine.Random.Range( -55f, 55f ), 120, 0);

                if (GV.gameMode == 2) { GPGS_Manager.mp_Manager.SendShipSpawn(6, 4, 0, pos.x); }

                yield return new WaitForSeconds(0.05f);

                if (!SP.enemyType[4][0].gameObject.activeSelf)
                {
                    SP.enemyType[4][0].position = pos;

                    SP.enemyType[4][0].gameObject.SetActive(true);
                }
                    break;

            case 3:
                // One x in 15 to 45 places a mirrored pair. For example, x 30 puts slot 0 at -30
                // and slot 1 at 30. Type 2 uses the same layout.
                pos = new Vector3(UnityEngine.Random.Range(15f, 45f), 120, 0);

                if (GV.gameMode == 2) { GPGS_Manager.mp_Manager.SendShipSpawn(6, 3, 0, pos.x); }

                yield return new WaitForSeconds(0.05f);

                if (!SP.enemyType[3][0].gameObject.activeSelf)
                {
                    SP.enemyType[3][0].position = new Vector3(-pos.x, pos.y, pos.z);
                    
                    SP.enemyType[3][0].gameObject.SetActive(true);
                }

                if (!SP.enemyType[3][1].gameObject.activeSelf)
                {
                    SP.enemyType[3][1].position = pos;

                    SP.enemyType[3][1].gameObject.SetActive(true);
                }
                    break;

            case 2:
                pos = new Vector3(UnityEngine.Random.Range(15f, 45f), 120, 0);

                if (GV.gameMode == 2) { GPGS_Manager.mp_Manager.SendShipSpawn(6, 2, 0, pos.x); }

                yield return new WaitForSeconds(0.05f);

                if (!SP.enemyType[2][0].gameObject.activeSelf)
                {
                    SP.enemyType[2][0].position = new Vector3( -pos.x, pos.y, pos.z );


                    SP.enemyType[2][0].gameObject.SetActive(true);
                }

                if (!SP.enemyType[2][1].gameObject.activeSelf)
                {
                    SP.enemyType[2][1].position = pos;
                    

                    SP.enemyType[2][1].gameObject.SetActive(true);
                }
                    break;

            case 1:
                // Types 1 and 0 share pool 0 and differ only in SP.enemySide. The random count is
                // sent in place of a slot, so SpawnShip0 on the other side activates the same
                // number.
                SP.enemySide = -1;
                range = UnityEngine.Random.Range(5, 9);

                if (GV.gameMode == 2) { GPGS_Manager.mp_Manager.SendShipSpawn(6, 1, range, 0); }

                yield return new WaitForSeconds(0.05f);

                for (int i1 = 0; i1 < range; i1++)
                {
                    if (!SP.enemyType[0][i1].gameObject.activeSelf)
                    {
                        SP.enemyType[0][i1].gameObject.SetActive(true);

                        yield return new WaitForSeconds(0.5f);
                    }

                }
                break;

            case 0:
                SP.enemySide = 1;

                // Type 0 draws 4 to 8 ships, while type 1 draws 5 to 8. Pool 0 therefore needs at
                // least 8 slots.
                range = UnityEngine.Random.Range(4, 9);

                if (GV.gameMode == 2) { GPGS_Manager.mp_Manager.SendShipSpawn(6, 0, range, 0); }

                yield return new WaitForSeconds(0.05f);

                for (int i2 = 0; i2 < range; i2++)
                {
                    if (!SP.enemyType[0][i2].gameObject.activeSelf)
                    {
                        SP.enemyType[0][i2].gameObject.SetActive(true);

                        yield return new WaitForSeconds(0.5f);
                    }
                        
                }
                break;
            default:
                // For a type with no case, nTime is cleared and the spawn count is taken back, so
                // the next frame rolls again without it counting toward the round.
                nTime = 0;
                num--;
                break;
        }
    }

    /// <summary>
    /// Rebuilds a spawn from its type, slot or count, and x, using the same pools, heights and
    /// enemySide values as Spawn, but without any waits.
    /// </summary>
    void SpawnShipGo( int spawnTipe, int amount, float posx )
    {
        switch (spawnTipe)
        {
            case 18:
                if (!SP.enemyType[17][0].gameObject.activeSelf)
                {
                    SP.enemyType[17][0].position = new Vector3(posx, 120, 0);
                    SP.enemyType[17][0].gameObject.SetActive(true);
                }
                break;

            case 17:
                if (!SP.enemyType[1][0].gameObject.activeSelf)
                {
                    SP.enemyType[1][0].position = new Vector3(posx, 160, 0);
                    SP.enemyType[1][0].gameObject.SetActive(true);
                }
                break;

            case 16:
                // For types 16 and 15, `amount` is the exact slot index sent by Spawn.
                if (!SP.enemyType[16][amount].gameObject.activeSelf)
                {
                    SP.enemyType[16][amount].position = new Vector3(posx, 130, 0);

                    SP.enemyType[16][amount].gameObject.SetActive(true);
                }
                break;

            case 15:

                if (!SP.enemyType[15][amount].gameObject.activeSelf)
                {
                    SP.enemyType[15][amount].position = new Vector3(posx, 130, 0);

                    SP.enemyType[15][amount].gameObject.SetActive(true);
                }

                break;

            case 14:

                // Types 14, 11, 9 and 7 always arrive with slot 0, so the first free slot is used.
                // The return ends the method once one ship is placed.
                for (int i = 0; i < SP.enemyType[14].Length; i++)
                {
                    if (!SP.enemyType[14][i].gameObject.activeSelf)
                    {
                        SP.enemyType[14][i].position = new Vector3(posx, 130, 0);
                        SP.enemyType[14][i].gameObject.SetActive(true);
                        return;
                    }
                }

                break;

            case 13:

                if (!SP.enemyType[13][0].gameObject.activeSelf)
                {
                    SP.enemyType[13][0].position = new Vector3(posx, 120, 0);

                    SP.enemyType[13][0].gameObject.SetActive(true);
                }
                break;

            case 12:
                if (!SP.enemyType[12][0].gameObject.activeSelf)
                {
                    SP.enemyType[12][0].position = new Vector3(posx, 120, 0);

                    SP.enemyType[12][0].gameObject.SetActive(true);
                }
                break;

            case 11:

                for (int i = 0; i < SP.enemyType[11].Length; i++)
                {
                    if (!SP.enemyType[11][i].gameObject.activeSelf)
                    {
                        SP.enemyType[11][i].position = new Vector3(posx, 130, 0);

                        SP.enemyType[11][i].gameObject.SetActive(true);
                        return;
                    }
                }
                break;

            case 10:
                if (!SP.enemyType[10][0].gameObject.activeSelf)
                {
                    SP.enemyType[10][0].position = new Vector3(posx, 120, 0);

                    SP.enemyType[10][0].gameObject.SetActive(true);
                }
                break;

            case 9:

                for (int i = 0; i < SP.enemyType[9].Length; i++)
                {
                    if (!SP.enemyType[9][i].gameObject.activeSelf)
                    {
                        SP.enemyType[9][i].position = new Vector3(posx, 130, 0);

                        SP.enemyType[9][i].gameObject.SetActive(true);
                        return;
                    }
                }
                break;

            case 8:
                if (!SP.enemyType[8][0].gameObject.activeSelf)
                {
                    SP.enemyType[8][0].gameObject.SetActive(true);
                }
                break;

            case 7:

                for (int i = 0; i < SP.enemyType[7].Length; i++)
                {
                    if (!SP.enemyType[7][i].gameObject.activeSelf)
                    {
                        SP.enemyType[7][i].position = new Vector3(posx, 130, 0);

                        SP.enemyType[7][i].gameObject.SetActive(true);
                        return;
                    }
                }
                break;

            case 6:
                SP.enemySide = -1;

                if (!SP.enemyType[5][0].gameObject.activeSelf)
                    SP.enemyType[5][0].gameObject.SetActive(true);
                break;

            case 5:
                SP.enemySide = 1;

                if (!SP.enemyType[5][0].gameObject.activeSelf)
                    SP.enemyType[5][0].gameObject.SetActive(true);
                break;

            case 4:
                if (!SP.enemyType[4][0].gameObject.activeSelf)
                {
                    SP.enemyType[4][0].position = new Vector3(posx, 120, 0);

                    SP.enemyType[4][0].gameObject.SetActive(true);
                }
                break;

            case 3:
                if (!SP.enemyType[3][0].gameObject.activeSelf)
                {
                    // Mirrors x the same way Spawn does, so both sides get the same pair.
                    SP.enemyType[3][0].position = new Vector3( -posx, 120, 0 );

                    SP.enemyType[3][0].gameObject.SetActive(true);
                }

                if (!SP.enemyType[3][1].gameObject.activeSelf)
                {
                    SP.enemyType[3][1].position = new Vector3(posx, 120, 0);

                    SP.enemyType[3][1].gameObject.SetActive(true);
                }
                break;

            case 2:
                if (!SP.enemyType[2][0].gameObject.activeSelf)
                {
                    SP.enemyType[2][0].position = new Vector3(-posx, 120, 0);


                    SP.enemyType[2][0].gameObject.SetActive(true);
                }

                if (!SP.enemyType[2][1].gameObject.activeSelf)
                {
                    SP.enemyType[2][1].position = new Vector3(posx, 120, 0);


                    SP.enemyType[2][1].gameObject.SetActive(true);
                }
                break;

            case 1:
                SP.enemySide = -1;
                // Here `amount` is the ship count, and SpawnShip0 spreads the activations 0.5
                // seconds apart.
                StartCoroutine(SpawnShip0(amount));
                break;

            case 0:
                SP.enemySide = 1;
                StartCoroutine(SpawnShip0(amount));
                break;
        }
    }

    IEnumerator SpawnShip0( int amount )
    {
        // Walks slots 0 to amount - 1 and skips busy ones without waiting, so fewer ships than
        // `amount` may appear.
        for (int i = 0; i < amount; i++)
        {
            if (!SP.enemyType[0][i].gameObject.activeSelf)
            {
                SP.enemyType[0][i].gameObject.SetActive(true);

                yield return new WaitForSeconds(0.5f);
            }

        }
    }

    /// <summary>
    /// Event handler: shows only the warning flash. It does not change GV.difficulty or add a bonus
    /// spawn.
    /// </summary>
    void Difficulty()
    {
        StartCoroutine(DifficultyUpMP());
    }

    IEnumerator DifficultyUpMP()
    {
        // Three flashes of 0.75 seconds on and 0.25 seconds off, each with a caution sound, for
        // about 2.75 seconds in total.
        difficulty.SetActive(true);
        AudioFx.audioFX.PlayCaution();
        yield return new WaitForSeconds(0.75f);
        difficulty.SetActive(false);
        yield return new WaitForSeconds(0.25f);
        difficulty.SetActive(true);
        AudioFx.audioFX.PlayCaution();
        yield return new WaitForSeconds(0.75f);
        difficulty.SetActive(false);
        yield return new WaitForSeconds(0.25f);
        difficulty.SetActive(true);
        AudioFx.audioFX.PlayCaution();
        yield return new WaitForSeconds(0.75f);
        difficulty.SetActive(false);

    }

    IEnumerator DifficultyUp()
    {
        if (GV.gameMode == 2)
        {
            // Message 13 carries the new difficulty in mode 2; it is sent before the flash starts.
            GPGS_Manager.mp_Manager.SendInformation(13, GV.difficulty);
        }

        difficulty.SetActive(true);
        AudioFx.audioFX.PlayCaution();
        yield return new WaitForSeconds(0.75f);
        difficulty.SetActive(false);
        yield return new WaitForSeconds(0.25f);
        difficulty.SetActive(true);
        AudioFx.audioFX.PlayCaution();
        yield return new WaitForSeconds(0.75f);
        difficulty.SetActive(false);
        yield return new WaitForSeconds(0.25f);
        difficulty.SetActive(true);
        AudioFx.audioFX.PlayCaution();
        yield return new WaitForSeconds(0.75f);
        difficulty.SetActive(false);

        // After the flash, one bonus spawn of type 0 to 16 starts, unless the roll matches the
        // last type. It is not counted in `num`.
        int enemyNum = UnityEngine.Random.Range(0, 17);
        if (enemyNum != enemySpawned)
        {
            StartCoroutine(Spawn(enemyNum));
        }
    }

    IEnumerator Fin ()
    {
        // Waits 20 seconds before completing the mission. menuLevel is only used if Awake found a
        // UI_Level component on this object.
        yield return new WaitForSeconds(20);

        if (menuLevel)
        {
            menuLevel.MissionComplet();
        }
        
    }

    private void OnDisable()
    {
        // Matches the subscriptions in OnEnable, so the handlers stop firing while the component
        // is disabled.
        GPGS_Manager.SpawnEnemy -= SpawnShipGo;
        GPGS_Manager.DifficultyGo -= Difficulty;
    }

}
