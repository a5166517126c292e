/*
 * Each frame scrolls down by ySpeed plus GV.playerVel and wraps to 0 at -208, while following
 * player x at one fifteenth, inverted.
 */
using UnityEngine;

public class BackgroundScroller : MonoBehaviour {
	
	public float ySpeed;

	Transform thisT;

	void Awake () {
		thisT = transform;
	}

	void Update () {
		float yPos = thisT.position.y + (ySpeed + GV.playerVel);
		if(yPos <= -208) {
			yPos = 0;
		}
		thisT.position = new Vector3 ((GV.playerPos.x/15) * (-1), yPos, thisT.position.z);
	}
}
