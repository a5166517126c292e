using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ObjectRotate : MonoBehaviour
{
    public float Speed;
    public Vector3 Dir;
    private Transform thisT;
    private void Awake()
    {
        thisT = transform;
    }
    private void OnEnable()
    {
        
        StartCoroutine(RotateObj());
    }
    IEnumerator RotateObj()
    {
        while(true)
        {
            thisT.Rotate(Dir * Speed * Time.deltaTime);
            yield return null;
        }
    }
    /// <summary>
    /// Rotation runs only while visible: leaving the view stops it, and coming back starts it again.
    /// </summary>
    private void OnBecameVisible()
    {
        enabled = true;
    }
    private void OnBecameInvisible()
    {
        enabled = false;
        StopAllCoroutines();
    }
}
