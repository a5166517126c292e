/*
 * Expands a pooled shockwave from unit scale toward 500x500, hiding it when x reaches 500 or after
 * 1.5 seconds, whichever comes first.
 */
using UnityEngine;
using System.Collections;

public class ShotAOE : MonoBehaviour 
{
	private Transform thisT;

	void Awake ()
	{
		thisT = transform;
		gameObject.SetActive(false);
	}
	
	void OnEnable () 
	{
		//ENLARGE
		thisT.localScale = new Vector3(1,1,1);
		StartCoroutine(Deactivate());
		StartCoroutine(Play());
	}
	
	IEnumerator Play()
	{
		while(true)
		{
			//SHOCK WAVEA 
			if(thisT.localScale.x < 500)
			{
				// Each frame closes a deltaTime share of the remaining gap. At 60 fps, 90 frames
				// leave about 111 of it, with x near 389, so the timer usually ends it.
				thisT.localScale = Vector3.Lerp(thisT.localScale,new Vector3(500,500,1),Time.deltaTime);
			}
			else
			{
				gameObject.SetActive(false);
			}
			
		    yield return null;	
		}
	}
	
	IEnumerator Deactivate()
	{
		//1.5s deactivate
		yield return new WaitForSeconds(1.5f);
		gameObject.SetActive(false);
	}
}
