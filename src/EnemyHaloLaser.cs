/*
 * Plays a 10-frame flash from one row of a 16×16 sprite sheet, 0.02 s per frame, while snapping to
 * the pos transform every frame, then disables itself.
 */
using System.Collections;
using UnityEngine;

public class EnemyHaloLaser : MonoBehaviour {

    public Transform pos;
    public int line;

    Transform thisT;
    Vector2[] offset;
    Renderer thisR;

    void Awake() {
        thisT = transform;
        offset = new Vector2[10];
        thisR = GetComponent<Renderer>();
        Vector2 sprite = new Vector2(0.0625f, 0.0625f);
        for (int i = 0; i < 10; i++) {
            offset[i] = new Vector2(sprite.x * i, 1 - sprite.y - line * sprite.y);
        }
        thisR.material.SetTextureScale("_MainTex", sprite);
        gameObject.SetActive(false);
    }

    void OnEnable() {
        StartCoroutine(Play());
        StartCoroutine(PlayMove());
    }

    IEnumerator Play() {
        // Multiplies in a random spin, so rotation accumulates across enables.
        thisT.rotation *= Quaternion.Euler(0, 0, Random.Range(0f, 360f));
        int i = 0;
        while (i < 10) {
            thisR.material.SetTextureOffset("_MainTex", offset[i]);
            yield return new WaitForSeconds(0.02f);
            i += 1;
        }
        yield return new WaitForSeconds(0.02f);
        gameObject.SetActive(false);
    }

    IEnumerator PlayMove() {
        while (true) {
            thisT.position = pos.position;
            yield return null;
        }
    }
}
