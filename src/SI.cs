/*
 * Serializable data holder with three int fields and four float fields, and no behaviour.
 */
using UnityEngine;

[System.Serializable]
public class SI
{ 
    public int n;
    public int i;
    public int a;
    public float t;
    public float x;
    public float y;
    public float h;
   
}
