/*
 * Plays a short shield flash by stepping the material's texture offset across a horizontal strip,
 * then hides itself. It starts hidden in Awake, so it only shows when another script activates it,
 * and each activation replays it from the first frame.
 */
using UnityEngine;
using System.Collections;

public class Shield : MonoBehaviour 
{
	private Renderer thisR;

	void Awake ()
	{
		thisR = GetComponent<Renderer>();
		gameObject.SetActive(false);
	}

	void OnEnable () 
	{
		StartCoroutine(Play());
	}

	IEnumerator Play ()
	{
		// The offsets step by 0.125, so the texture is read as eight equal frames side by side.
		// Each frame holds 0.02 s, about 0.16 s in all.
		thisR.material.SetTextureOffset("_MainTex",new Vector2(0.000f,0));
		yield return new WaitForSeconds(0.02f);		
		thisR.material.SetTextureOffset("_MainTex",new Vector2(0.125f,0));
		yield return new WaitForSeconds(0.02f);
		thisR.material.SetTextureOffset("_MainTex",new Vector2(0.25f,0));
		yield return new WaitForSeconds(0.02f);
		thisR.material.SetTextureOffset("_MainTex",new Vector2(0.375f,0));
		yield return new WaitForSeconds(0.02f);
		thisR.material.SetTextureOffset("_MainTex",new Vector2(0.5f,0));
		yield return new WaitForSeconds(0.02f);
		thisR.material.SetTextureOffset("_MainTex",new Vector2(0.625f,0));
		yield return new WaitForSeconds(0.02f);
		thisR.material.SetTextureOffset("_MainTex",new Vector2(0.75f,0));
		yield return new WaitForSeconds(0.02f);
		thisR.material.SetTextureOffset("_MainTex",new Vector2(0.875f,0));
		yield return new WaitForSeconds(0.02f);
		
		gameObject.SetActive(false);
	}
}
