/*
 * Turns its object about its local z axis by a random 0 to 360 degrees, at most once per frame and
 * at least 0.01 seconds apart, for as long as it is enabled.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RotateRandomZ : MonoBehaviour
{  
    private Transform thisT;
    private void Awake()
    {
        thisT = transform;
    }
    private void OnEnable()
    {

        StartCoroutine(Play());
    }
    IEnumerator Play()
    {
        while (true)
        {
            thisT.rotation *= Quaternion.Euler(0f,0f,Random.Range(0f,360f));
            yield return new WaitForSeconds(0.01f);
        }
    }
}
