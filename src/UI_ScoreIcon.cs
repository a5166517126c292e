/*
 * Sets the icon sprite once on wake: credits when GV.gameMode is 1, and score otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_ScoreIcon : MonoBehaviour
{

	public Sprite score;
	public Sprite credits;
	private Image icon;

	void Awake()
	{
		icon = GetComponent<Image> ();

		if (GV.gameMode == 1) {
			icon.sprite = credits; 
		} else {
			icon.sprite = score;
		}
	}
}
