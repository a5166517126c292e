/*
 * Shows one cell of a 4×16 sprite sheet, column 3 (x offset 0.75) in the bottom row (y = 1 - 1/16
 * - 15/16 = 0), and resets scale to 6×5 on each enable.
 */
using UnityEngine;

public class EnemyFinal0Line : MonoBehaviour {

    void Awake() {
        Vector2 sprite = new Vector2(0.25f, 0.0625f);
        Vector2 offset = new Vector2(3 * sprite.x, 1 - sprite.y - 15 * sprite.y);
        GetComponent<Renderer>().material.SetTextureOffset("_MainTex", offset);
        GetComponent<Renderer>().material.SetTextureScale("_MainTex", sprite);
    }

    void OnEnable() {
        transform.localScale = new Vector3(6f, 5f, 1f);
    }
}
