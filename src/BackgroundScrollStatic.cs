/*
 * Moves this object opposite to the player's position at one fiftieth of its distance, giving a
 * slow parallax.
 */
using UnityEngine;

public class BackgroundScrollStatic : MonoBehaviour {
	
	Transform thisT;

	void Awake () {
		thisT = transform;
	}
	
	void Update () {
		float yPos = (GV.playerPos.y/50) * (-1);
		thisT.position = new Vector3 ((GV.playerPos.x/50) * (-1), yPos, thisT.position.z);
	}
}
