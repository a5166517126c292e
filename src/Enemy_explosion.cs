/*
 * On each enable it triggers the explosion sound, flash and shake through whichever of those
 * singletons exist. After 6 seconds it passes num and its transform to SP.sp.AddObjPool and hides;
 * Awake hides it first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Enemy_explosion : MonoBehaviour
{
    public int num;
    Transform thisT;
    private void Awake()
    {
        thisT = transform;
        gameObject.SetActive(false);
    }
    private void OnEnable()
    {
        if (AudioFx.audioFX) AudioFx.audioFX.ShipExp();
        if (FlashExplosion.fX) FlashExplosion.fX.Flash();
        if (Shake.shake)Shake.shake.ShakeExp();
        StartCoroutine(TimeDeactivate()); 
    }
    IEnumerator TimeDeactivate()
    {
        yield return new WaitForSeconds(6f);
        SP.sp.AddObjPool(num, thisT);
        gameObject.SetActive(false);
    }
}
