/*
 * Has only an empty Start, so the component does nothing at runtime.
 */
using UnityEngine;

public class WeaponsActivate : MonoBehaviour {

	void Start () {
	}
}
