/*
 * Every frame while enabled, turns this object toward fin and sets its local z scale to half the
 * distance, so a distance of 10 units gives a z scale of 5.
 */
using UnityEngine;
using System.Collections;

public class E_LineRender : MonoBehaviour 
{
	public Transform fin; 
	
	private Transform thisT;
	
	void Awake () 
	{
		thisT = transform; 
	}
	
	void OnEnable() 
	{
		StartCoroutine(Play()); 
	}
	
	IEnumerator Play() 
	{
		while (true)
		{	
			thisT.LookAt(fin.position);

			float lenght = Vector3.Distance(thisT.position, fin.position);
			thisT.localScale = new Vector3(1, 1, lenght / 2);
			yield return null; 
		}
	}
}
