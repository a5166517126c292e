/*
 * Shows one of three shop windows, chosen each physics step from GV.restoreIAB: 0, 1 and -1 pick
 * windows 0, 1 and 2, and any other value keeps the current one.
 */
using UnityEngine;

public class UI_Shoop : MonoBehaviour
{
	public GameObject[] window = new GameObject[3]; 

	void OnEnable()
	{
		ChangeWindow (0);
	}

	void FixedUpdate ()
	{
		if(GV.restoreIAB == 0) 
		{
			ChangeWindow (0);
		} 
		else if(GV.restoreIAB == 1)
		{
			ChangeWindow (1);
		}
		else if(GV.restoreIAB == -1)
		{
			ChangeWindow (2);
		}
	}

	void ChangeWindow(int num)
	{
		for (int i = 0; i < 3; i++) 
		{
			if (num == i) 
			{
				if (window [i].activeSelf == false) 
				{
					window [i].SetActive(true);
				}
			} 
			else 
			{
				if (window [i].activeSelf == true) 
				{
					window [i].SetActive(false);
				}
			}
		}
	}
}
