/*
 * Grows a pooled ring on x and y from unit scale and hides it 1.5 seconds after each activation.
 */
using UnityEngine;
using System.Collections;

public class ShotReloadAOE : MonoBehaviour 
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
			// The growth is per frame, so the final size depends on frame rate. At 60 fps, about
			// 90 frames reach scale near 316.
			thisT.localScale = new Vector3(thisT.localScale.x + 3.5f ,thisT.localScale.y + 3.5f,thisT.localScale.z);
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
