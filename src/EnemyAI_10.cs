/*
 * Coordinates a group of four ships. It re-enables them together and holds the shared filing index
 * that picks their next position. It also counts their per-round Reload calls and their deaths.
 * Four Reload calls change filing, and four DisableCount calls or one Deactivate call stop the
 * audio and switch the group off.
 */
using UnityEngine; 

public class EnemyAI_10 : MonoBehaviour
{
	public int filing;
	
	public GameObject[] addObj  = new GameObject[4];
	private int count;
	private int disableCount;
	private AudioSource audioVol;
	
	void Awake () 
	{
		audioVol = GetComponent<AudioSource>();
		audioVol.volume = GV.fx;
	}
	
	void Start()
	{
		gameObject.SetActive(false); 
	}

	void OnEnable()
	{
		count = 0; 
		disableCount = 0;
		
		if (GV.gameMode == 2)
		{
			filing = 0;
		}else{
			// Integer Random.Range excludes its maximum, so filing ranges from 0 to 5.
			filing = Random.Range (0,6);		
				}

		
		for (int i = 0; i < addObj.Length; i++)
		{
			addObj[i].SetActive(true);
		}
	}

	public void Reload()
	{
		count++;
		
		if (count >= 4)
		{
			count = 0;
			
			if (GV.gameMode == 2)
			{
				// In mode 2 the next position is deterministic rather than random.
				filing++;
			}else{
				filing = Random.Range (0,6);	
				}
			
			
		}
	}
	
	public void PlaySound()
	{
		if (!audioVol.isPlaying)
		{
			audioVol.Play();
		}
	}
	
	public void DisableCount()
	{
		disableCount++;
		
		if (disableCount >= 4)
		{
			disableCount = 0;
			audioVol.Stop();
			gameObject.SetActive(false); 
		}
	}

	public void Deactivate()
	{
		for (int i = 0; i < addObj.Length; i++)
		{
			addObj[i].SetActive(false);
		}
		
		disableCount = 0;
		audioVol.Stop();
		gameObject.SetActive(false); 
	}
}
