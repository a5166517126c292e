/*
 * Drives a debris piece. Awake fixes a random world-space drift and a per-frame spin once, and
 * each enable puts the piece back at its parent's origin at scale 2.5 before moving, spinning and
 * shrinking it every frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Enemy_Remains : MonoBehaviour
{
   
    private Transform thisT;
    Vector3 rot;
  
    Vector3 dir;
    private void Awake()
    {
        thisT = transform;
        // Integer Random.Range excludes its maximum, so each drift axis runs from -10 to 9.
        dir = new Vector3(Random.Range(-10, 10), Random.Range(-10, 10), 0);
        rot = new Vector3(Random.Range(-3.0f, 3.0f), Random.Range(-3.0f, 3.0f), Random.Range(-3.0f, 3.0f));

    }
    private void OnEnable()
    {
   
        thisT.localPosition = new Vector3(0, 0, 0);
        thisT.localScale = new Vector3(2.5f, 2.5f, 2.5f);
        StartCoroutine(Move());
    }
    IEnumerator Move()
    {
        while(true)
        {
            thisT.Translate(dir * Time.deltaTime, Space.World);
            thisT.rotation *= Quaternion.Euler(rot);
            thisT.localScale = Vector3.Lerp(thisT.localScale, Vector3.zero, Time.deltaTime);
            yield return null;
        }
    }
}
