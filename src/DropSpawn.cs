/*
 * A scene singleton spawns pooled pickups from SP.drop and unlocks platform achievements. Its
 * Start coroutine counts seconds survived, while EnemyCount is driven by AmmoSpawn and scores are
 * driven by UpdateScores. Each spawn reuses the pooled drop at an index and skips it while it is
 * already active. Achievements are reported only when the local user is authenticated.
 */
using UnityEngine;

using System;

using UnityEngine.UI;
using System.Collections;

public class DropSpawn : MonoBehaviour {

    public Text scoreText;
	
	public static DropSpawn Drop;
	
	private int enemyCount;
	
	/// <summary>
	/// nTime is the next moment a survival second is counted; it starts at 0, so the first frame
	/// already counts second 1.
	/// </summary>
	private float nTime;
	private int survivorTime;

	/// <summary>
	/// These flags make each score achievement report only once per instance of this component.
	/// </summary>
	private bool goodScore;
	private bool greatScore;
	private bool amazingScore;
	private bool superScore;
    private static Action<bool> xl;
	
	private void Awake () {
		
		goodScore = false;
		greatScore = false;
		amazingScore = false;
		superScore = false;
		
		Drop = this;
        scoreText.text = "0";
    }
	
	private IEnumerator Start () {
		while (true) {
			if (nTime < Time.time) {
				// nTime is set from the current time, not advanced by 1, so a stall longer than a
				// second counts as one second with no catch-up.
				nTime = Time.time+1;
				survivorTime++;
				// Exact equality means each survival achievement fires once per count; ResetTime
				// lets the thresholds be reached again.
				if (survivorTime == 60) {
					UnlockArchivement ("ACHIEVEMENT_ID_SURVIVOR_1");//survivor
				}
				if (survivorTime == 120) {
					UnlockArchivement ("ACHIEVEMENT_ID_SURVIVOR_2");//survivor 2
				}
				if (survivorTime == 240) {
					UnlockArchivement ("ACHIEVEMENT_ID_SURVIVOR_3");//survivor 3
				}
				if (survivorTime == 480) {
					UnlockArchivement ("ACHIEVEMENT_ID_SURVIVOR_4");//survivor 4
				}
			}
			
			yield return null;
		}
	}
	
    /// <summary>
    /// Each call counts one enemy. The first roll favours drop 2 at a chance of 10/(100*L*L), where
    /// L is GV.w_LvlShip: 10% at L=1 and 2.5% at L=2. Failing that, a second roll over 100*L gives
    /// indices 0, 1, 3 and 4 at 5/(100*L) each and index 5 at 1/(100*L). For example, at L=1 that
    /// is 5% each and 1% for index 5.
    /// </summary>
    public void AmmoSpawn(Vector3 pos) {
		EnemyCount ();
		// If GV.w_LvlShip is 0, Random.Range(0,0) returns 0, so drop 2 is always chosen.
		int rnd = UnityEngine.Random.Range (0,(100*GV.w_LvlShip*GV.w_LvlShip));
		if (rnd < 10) {
			Upgrade (2, pos);
		} else {
			rnd = UnityEngine.Random.Range (0,(100*GV.w_LvlShip));
			if (rnd < 5) {
				Upgrade (0, pos);
			} else if (rnd < 10) {
				Upgrade (1, pos);
			} else if (rnd < 15) {
				Upgrade (3, pos);
			} else if (rnd < 20) {
				Upgrade (4, pos);
			} else if (rnd == 99) {
				Upgrade (5, pos);
			}
		}
    }

    /// <summary>
    /// The thresholds are cumulative: a mission difficulty of 12 spawns drops 0 and 1, and above 15
    /// it spawns all three.
    /// </summary>
    public void MissionAmoSpawn(Vector3 pos)
    {
        if (GV.misionDificultad[GV.misionSelection] > 5)
        {
            Upgrade(0, pos);
        }
        if (GV.misionDificultad[GV.misionSelection] > 10)
        {
            Upgrade(1, pos);
        }
        if (GV.misionDificultad[GV.misionSelection] > 15)
        {
            Upgrade(2, pos);
        }
    }
    public void CargoSpawn(Vector3 pos)
    {
        Upgrade(0, pos);
        Upgrade(1, pos);
        Upgrade(2, pos);
    }

    /// <summary>
    /// Only an inactive pooled drop is moved and enabled, so a drop already on screen is never
    /// duplicated or teleported.
    /// </summary>
    private void Upgrade(int num, Vector3 pos) {
        if (!SP.drop[num].gameObject.activeSelf)//ammo
        {
            SP.drop[num].position = pos;
            SP.drop[num].gameObject.SetActive(true);
        }
    }
	
	/// <summary>
	/// The checks are independent, so a single jump to 12000 unlocks amazing, great and good in the
	/// same call.
	/// </summary>
	public void UpdateScores () {
        scoreText.text = GV.score.ToString();
		if (GV.score > 15000 && !superScore) {
			UnlockArchivement ("ACHIEVEMENT_ID_SUPER");//super
			superScore= true;
		}
		if (GV.score > 10000  && !amazingScore) {
			UnlockArchivement ("ACHIEVEMENT_ID_AMAZING");//amazing
			amazingScore = true;
		}
		if (GV.score > 5000 && !greatScore) {
			UnlockArchivement ("ACHIEVEMENT_ID_GREAT");//great
			greatScore = true;
		}
		if (GV.score > 1000 && !goodScore) {
			UnlockArchivement ("ACHIEVEMENT_ID_GOOD");//good
			goodScore = true;
		}
    }
	//+++ achievements ++++
	private void EnemyCount () {
		enemyCount ++;
		if (enemyCount == 100) {
			UnlockArchivement ("ACHIEVEMENT_ID_CRUSHER_100");//crusherx100
		}
		if (enemyCount == 500) {
			UnlockArchivement ("ACHIEVEMENT_ID_CRUSHER_500");//crusherx500
		}
		if (enemyCount == 1000) {
			UnlockArchivement ("ACHIEVEMENT_ID_CRUSHER_1000");//crusherx1000
		}
		if (enemyCount == 2000) {
			UnlockArchivement ("ACHIEVEMENT_ID_CRUSHER_2000");//crusherx2000
		}
	}
	
	public void ResetTime () {
		survivorTime = 0;
	}
	
	private void UnlockArchivement (string textArch) {
		//check that the user is authenticated
		if (Social.localUser.authenticated) {
			//report progress 100, which corresponds to "unlocked"
			Social.ReportProgress(textArch, 100.0f, (bool success) => {
			});
		}
	}
}
