/*
 * Plays the local player's death. On enable it flashes the screen, and half a second later it asks
 * the level UI to fail the mission in game mode 1 or to offer a continue otherwise. It then
 * disables itself. The UI is found once by tag, and without it only the flash happens.
 */
using UnityEngine;
using System.Collections;

public class PlayerExplosion : MonoBehaviour {

    private UI_Level menuLevel = null;

    private void Awake()
    {
        GameObject temp = GameObject.FindGameObjectWithTag("UI_Level");
        if (temp)
        {
            menuLevel = temp.GetComponent<UI_Level>();
        }

        gameObject.SetActive(false);
    }
    private void OnEnable()
    {
        FlashExplosion.fX.Flash();
        StartCoroutine("Play");
    }
    private IEnumerator Play()
    {
        yield return new WaitForSeconds(0.5f);
        if (GV.gameMode == 1)
        {
            if (menuLevel)
            {
                menuLevel.MissionFailed();
            }
        }
        else
        {
            if (menuLevel)
            {
                menuLevel.ButtonContinue();
            }
        }
        // Disabling returns the object to the pool, so the next activation replays the flash and
        // the timer.
        gameObject.SetActive(false);
    }
}
