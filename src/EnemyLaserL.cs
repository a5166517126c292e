/*
 * Animates a jagged beam of seven points from x = 30 to x = -30, the five inner points jittered up
 * to 3 units on y and z each frame, and keeps the flash at the player's x and EnemyAI_18.enemy18T
 * height. Damage comes from the trigger, and a timed fade drives the sound volume.
 */
using System.Collections;
using UnityEngine;

public class EnemyLaserL : MonoBehaviour {

    public Transform flash;
    public LineRenderer lightLR;

    AudioSource audioVol;

    void Awake() {

        // Overwrites the public field with this object's own LineRenderer.
        lightLR = GetComponent<LineRenderer>();
        flash.gameObject.SetActive(false);
        audioVol = GetComponent<AudioSource>();
        audioVol.volume = 0;
    }

    void OnEnable() {

        flash.gameObject.SetActive(false);
        audioVol.volume = 0;
        StartCoroutine(PlayAudio());
        StartCoroutine(GoGo());
    }

    void OnTriggerStay(Collider other) {

        // Any overlapping collider turns the flash on, and nothing here turns it off before the
        // next enable.
        flash.gameObject.SetActive(true);

        if (other.gameObject.tag == "Ship" && ShipMovement.shipM) {
            // Runs once per physics step per overlap, so with a 0.02 s fixed step the ship loses
            // 50 per second.
            ShipMovement.shipM.DeductHealth(1);
        }
    }

    IEnumerator GoGo() {

        while (true) {
            flash.position = new Vector3(GV.playerPos.x, EnemyAI_18.enemy18T, 15);
            lightLR.SetPosition(0, new Vector3(30, 0, 0));
            lightLR.SetPosition(1, new Vector3(20, Random.Range(-3f, 3f), Random.Range(-3f, 3f)));
            lightLR.SetPosition(2, new Vector3(10, Random.Range(-3f, 3f), Random.Range(-3f, 3f)));
            lightLR.SetPosition(3, new Vector3(0, Random.Range(-3f, 3f), Random.Range(-3f, 3f)));
            lightLR.SetPosition(4, new Vector3(-10, Random.Range(-3f, 3f), Random.Range(-3f, 3f)));
            lightLR.SetPosition(5, new Vector3(-20, Random.Range(-3f, 3f), Random.Range(-3f, 3f)));
            lightLR.SetPosition(6, new Vector3(-30, 0, 0));
            yield return null;
        }
    }

    IEnumerator PlayAudio() {
        audioVol.Play();
        yield return new WaitForSeconds(1f);
        // After 1 s, volume rises 0.05 every 0.2 s up to GV.fx (4 s for a target of 1), is clamped
        // to GV.fx to undo overshoot, holds 25 s, then fades to 0 the same way.
        while (audioVol.volume < GV.fx) {
            audioVol.volume += 0.05f;
            yield return new WaitForSeconds(0.2f);
        }
        audioVol.volume = GV.fx;
        yield return new WaitForSeconds(25f);
        while (audioVol.volume > 0) {
            audioVol.volume -= 0.05f;
            yield return new WaitForSeconds(0.2f);
        }
        audioVol.volume = 0;
    }
}
