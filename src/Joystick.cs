/*
 * Moves this object toward the tracked touch each frame, converting the touch to world space
 * through the GuiCamera. It publishes the result to GV.playerPos with a 20-unit upward offset, and
 * in a multiplayer match (gameMode 2) also sends each move to the peer.
 */
using UnityEngine;

public class Joystick : MonoBehaviour {
	Vector3 screenPointInUnits;

	Transform thisT;
	Vector3 velocity = Vector3.zero;
	/// <summary>
	/// Holds the loop index of the touch that began most recently, or -1 when no touch is tracked.
	/// </summary>
	int fingerID = -1;
	GPGS_Manager mp_Manager;

	private Camera currentCamera { get; set; }

	void Awake() {
		currentCamera = GameObject.FindGameObjectWithTag("GuiCamera").GetComponent<Camera>();	
		thisT = transform;
		GV.playerPos = new Vector3 (thisT.position.x, thisT.position.y+20, thisT.position.z);
	}

	void Update () {
		TouchInputHandler ();
	}

	void TouchInputHandler(){
		int touchCount = Input.touchCount;

		for (int i = 0; i < touchCount; i++) {
			Touch touch = Input.GetTouch (i);

			if (touch.phase == TouchPhase.Began)
				fingerID = i;
			else if (touch.phase == TouchPhase.Ended && i == fingerID)
				fingerID = -1;

			if (i == fingerID) {
				TweakJoystick (touch.position);
			}
		}
	}
	void TweakJoystick(Vector3 desiredPosition){
		ScreenPointToRelativeFrustumPoint (desiredPosition);
		float speed = Vector3.Distance (thisT.position, screenPointInUnits);
		// Smoothing time grows with distance and shrinks with the speed upgrade; e.g. 40 units away
		// with speedX 1.5 gives 0.13 s.
		thisT.position = Vector3.SmoothDamp (thisT.position, screenPointInUnits, ref velocity, 0.005f * speed / GV.speedX);
		GV.playerPos = new Vector3 (thisT.position.x, thisT.position.y+20, thisT.position.z);

		if (GV.gameMode == 2 && (bool)GPGS_Manager.mp_Manager) {
			GPGS_Manager.mp_Manager.SendPositions ();
		}
	}
	void ScreenPointToRelativeFrustumPoint(Vector3 point){
		screenPointInUnits = currentCamera.ScreenToWorldPoint (point);
		// Flattens the point to z 0, so distance and smoothing act only in the play plane.
		screenPointInUnits.z = 0;
	}
}
