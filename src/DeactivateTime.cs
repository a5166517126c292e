/*
 * Hides its object nTime seconds after each enable, and the wait restarts on every re-enable.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DeactivateTime : MonoBehaviour
{
    public float nTime;
    private void OnEnable()
    {
        StartCoroutine(TurnOff());
    }
    IEnumerator TurnOff()
    {
        yield return new WaitForSeconds(nTime);
        gameObject.SetActive(false);
    }
}
