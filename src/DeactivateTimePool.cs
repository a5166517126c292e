/*
 * Hides itself in Awake. On each later enable it waits nTime seconds, passes num and its transform
 * to SP.sp.AddObjPool, then hides again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DeactivateTimePool : MonoBehaviour
{
    public float nTime;
    public int num;
    Transform thisT;
    private void Awake()
    {
        thisT = transform;
        gameObject.SetActive(false);
    }
    private void OnEnable()
    {
        StartCoroutine(TurnOff());
    }
    IEnumerator TurnOff()
    {
        yield return new WaitForSeconds(nTime);
        SP.sp.AddObjPool(num, thisT);
        gameObject.SetActive(false);
    }
}
