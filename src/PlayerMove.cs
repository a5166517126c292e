using UnityEngine;
using System.Collections;

/// <summary>
/// Every frame starts a new Movement coroutine, so several overlap and each samples the ship's
/// motion over its own 0.05 second window.
/// </summary>
public class PlayerMove : MonoBehaviour
{
	//JET AFTERBURNER
	//FIRE DIRECTION
	public LineRenderer[] jet;
	private Transform thisT;

	void Awake()
	{
		thisT = transform;
	}
	
	void OnEnable () 
	{
		StartCoroutine(Play());
	}

	IEnumerator Play ()
	{
		while(true)
		{
			StartCoroutine(Movement());
			yield return null;	
		}
	}

	IEnumerator Movement ()
	{
		//MOVEMENT ITSELF
		float Y = thisT.position.y;
		float X = thisT.position.x; 
		yield return new WaitForSeconds(0.05f);

		// Positive Dif means the ship moved down over the window; the jet line's end point is then
		// stretched from its resting -1.5.
		float Dif = Y - thisT.position.y;
		if(Y > thisT.position.y) // THERE'S MOVEMENT
		{
			GV.playerVel = 0.02f;
			// Example: Dif 2 gives -1.5 + 1 = -0.5, so the jet is clamped at -0.5 from that point
			// on.
			if(-1.5f + Dif/2f > -0.5f)
			{	
				Scale(-0.5f);
			}
			else
			{
				Scale(-1.5f + Dif/2f);
			}
		}
		else if(Y < thisT.position.y) // THERE'S MOVEMENT
		{
			GV.playerVel = -0.06f;
		    Scale(-1.5f + Dif/4f);
		}
		else
		{
			//THERE'S NOT MOVEMENT
			GV.playerVel = 0f;
			Scale(-1.5f);
		}
		
		//JET FIRE DIRECTION
		float angle = (thisT.position.x - X)*7.5f;
		// The tilt only applies inside plus or minus 50 degrees; larger sideways jumps keep the
		// previous tilt.
		if(angle < 50f && angle > -50f)
		{
			thisT.eulerAngles = new Vector3(thisT.eulerAngles.x,angle, thisT.eulerAngles.z);
		}

	}

	private void Scale(float ScaleJet)
	{
		for(int a = 0; a < jet.Length; a ++)
		{
			jet[a].SetPosition(1, new Vector3(0f,ScaleJet,0f));
		}
	}
}
