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
    /// Rotation runs only while visible. Disabling the component does not stop an already running
    /// coroutine, and re-enabling it starts an additional one.
    /// </summary>
    private void OnBecameVisible()
    {
        enabled = true;
    }
    private void OnBecameInvisible()
    {
        enabled = false;
    }
}
