/*
 * Moves a group object down at 15 units per second, writing its height each frame to the static
 * enemy18T, and switches the group off after two counted part removals or 32 seconds.
 */
using UnityEngine;
using System.Collections;

public class EnemyAI_18 : MonoBehaviour {

    public GameObject laserObj;

    public static float enemy18T;

    Transform thisT;
    int num;

    void Awake()
    {
        thisT = transform;
    }

    void Start()
    {
        gameObject.SetActive(false);
    }

    void OnEnable()
    {
        num = 0;

        // Reactivates the direct children, since destroyed parts switch themselves off.
        foreach (Transform child in transform)
        {
            child.gameObject.SetActive(true);
        }

        StartCoroutine(Deactivate());

        StartCoroutine(Move());
    }

    IEnumerator Move()
    {
        while (true)
        {
            thisT.position = Vector3.MoveTowards(thisT.position, thisT.position + (Vector3.down), 15f * Time.deltaTime);
            enemy18T = thisT.position.y;
            yield return null;
        }
    }

    /// <summary>
    /// First call hides laserObj; second call deactivates the whole group.
    /// </summary>
    public void EnemyCount()
    {
        num++;

        if (num == 1)
        {
            laserObj.SetActive(false);
        }

        if (num == 2)
        {
            gameObject.SetActive(false);
        }
    }

    IEnumerator Deactivate()
    {
        yield return new WaitForSeconds(32f);
        gameObject.SetActive(false);
    }
}
