/*
 * Moves a pooled bullet along its enable-time up direction for 1.5 seconds, then returns it to
 * pool slot 2 and hides it. Hitting an ObjDestroy-tagged collider spawns pool effect 7 and returns
 * it early.
 */
using UnityEngine;
using System.Collections;

public class ShootBullet1 : MonoBehaviour 
{
	private Transform thisT;
	private float nTime;
	private Vector3 pos;
	
	void Awake ()
	{
		thisT = transform;
		gameObject.SetActive(false);
	}
	
	void OnEnable () 
	{
		nTime = Time.time + 1.5f;
		pos = (thisT.up) * 400f;
		StartCoroutine(Run());
	}
	
	void OnTriggerEnter (Collider other)
	{
		if(other.gameObject.tag == "ObjDestroy")
		{
			SP.sp.ActiveObjPool(7, thisT); // <== AUDIOFX 
		}
		SP.sp.AddObjPool(2, thisT);
		gameObject.SetActive(false);
	}
	
	IEnumerator Run()
	{
		while(nTime > Time.time)
		{
			// Lerp from p to p+pos with t=deltaTime adds pos*deltaTime, giving 400 units per
			// second.
			thisT.position = Vector3.Lerp(thisT.position, thisT.position + pos , Time.deltaTime);
			yield return null;	
		}
		
		SP.sp.AddObjPool(2, thisT);
		gameObject.SetActive(false);
	}
}
