/*
 * Moves its object to Pos once at start, then removes this component.
 */
using UnityEngine;

public class ObjectParent : MonoBehaviour
{
   
    public Transform Pos;
  
    private void Start()
    {
        transform.position = Pos.position;
        Destroy(this);
    }
}
