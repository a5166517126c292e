/*
 * Keeps eight shop buy buttons in step with GV values: a coroutine started on each enable polls
 * every 0.2 seconds and turns each button off once its value sits exactly at its cap, and on
 * otherwise.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class UiBuyActualize : MonoBehaviour 
{
	/// <summary>
	/// Slots 0 to 7 must all be assigned in the inspector, since the loop indexes each one.
	/// </summary>
	public Button[] buyButton = new Button[8]; 

	void OnEnable()
	{
		StartCoroutine (ActualizeShips ());
	}


	/// <summary>
	/// Polling runs until the object is disabled, which stops the coroutine; the next OnEnable then
	/// starts a fresh one.
	/// </summary>
	IEnumerator ActualizeShips()
	{
		while (true) 
		{
			if (GV.shXeBOy1 == 1) 
			{
				buyButton [0].interactable = false;
			} 
			else 
			{
				buyButton [0].interactable = true;
			}

			if (GV.shXeBOy2 == 1) 
			{
				buyButton [1].interactable = false;
			} 
			else
			{
				buyButton [1].interactable = true;
			}

			if (GV.shXeBOy3 == 1) 
			{
				buyButton [2].interactable = false;
			} 
			else 
			{
				buyButton [2].interactable = true;
			}

			if (GV.damageX == 1.5f) 
			{
				buyButton [3].interactable = false;
			} 
			else 
			{
				buyButton [3].interactable = true;
			}

			if (GV.shield == 200) 
			{
				buyButton [4].interactable = false;
			} 
			else 
			{
				buyButton [4].interactable = true;
			}

			if (GV.armor == 200) 
			{
				buyButton [5].interactable = false;
			} 
			else 
			{
				buyButton [5].interactable = true;
			}

			if (GV.speedX == 1.5f) 
			{
				buyButton [6].interactable = false;
			} 
			else 
			{
				buyButton [6].interactable = true;
			}

			if (GV.w_AOE == 6) 
			{
				buyButton [7].interactable = false;
			} 
			else 
			{
				buyButton [7].interactable = true;
			}
			yield return new WaitForSeconds (0.2f);
		}

	}

}
