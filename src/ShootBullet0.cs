/*
 * Moves a pooled bullet along the up direction it had when enabled for 1.5 seconds, then returns
 * it to pool slot num and hides it. Hitting an ObjDestroy-tagged collider spawns pool effect 6 and
 * returns it early.
 */
using UnityEngine;
using System.Collections;

public class ShootBullet0 : MonoBehaviour 
{
	private Transform thisT;
	private float nTime;
	private Vector3 pos;
	public int num;
	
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
			SP.sp.ActiveObjPool(6, thisT); // <== AUDIOFX 
		}
		SP.sp.AddObjPool(num, thisT);
		gameObject.SetActive(false);
	}
	
	IEnumerator Run()
	{
		while(nTime > Time.time)
		{
			// Lerp from p to p+pos with t=deltaTime adds pos*deltaTime, so the speed is 400 units
			// per second.
			thisT.position = Vector3.Lerp(thisT.position, thisT.position + pos , Time.deltaTime);
			yield return null;	
		}
		
		SP.sp.AddObjPool(num, thisT);
		gameObject.SetActive(false);
	}
}
