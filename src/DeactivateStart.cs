/*
 * Hides its object as soon as it starts running.
 */
using UnityEngine;

public class DeactivateStart : MonoBehaviour
{
    private void Start()
    {
        gameObject.SetActive(false);
    }
}
