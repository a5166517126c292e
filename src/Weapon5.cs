using UnityEngine;
using System.Collections;

/// <summary>
/// A laser add-on that, every 0.5 seconds, searches for the nearest ObjDestroy within 100 units,
/// deals one hit, and draws a line to it.
/// </summary>
public class Weapon5 : MonoBehaviour 
{
	public float damage;
	private LineRenderer thisLR;
	private Transform thisT;
	private float distance;
	private Transform alienT;
	private float nTime;
	private bool fire;

	void Awake ()
	{
		thisT = transform;
		alienT = thisT;
		thisLR = GetComponent<LineRenderer>();
	}
	
	void OnEnable () 
	{
		// The lock is cleared on enable so that a stale target is not used.
		fire = false;
		alienT = null;
		distance = 100f;
		StartCoroutine(Play());
	}
		
	IEnumerator Play()
	{
		while(true)
		{
			// With any other add-on selected, the line collapses onto the emitter and no damage is
			// dealt.
			if(GV.w_Add == 2)
			{
				if(nTime < Time.time)
				{
					nTime = Time.time + 0.5f;
					
					//FIND ALL THE ALIENS IN THE SCEENE
					GameObject[] aliens = GameObject.FindGameObjectsWithTag("ObjDestroy");
					
					//CREATE A FIND FOR ALL ALIENS, 100f IS MORE THAT YOU NEED
					foreach(GameObject alien in aliens)
					{
						Transform alienFindT = alien.GetComponent<Transform>();
						float dis =  Vector3.Distance(alienFindT.position, thisT.position);
						// Only objects closer than the last locked distance are taken, and Reset
						// widens the limit back to 100.
						if (dis < distance)
						{
							alienT = alienFindT;
							distance = dis;//FIND ENEMY
						}
					}
				}
				
				//SEND DAMAGE
				if(alienT)
				{
					// fire ensures only one damage hit per lock; Reset clears it after 0.1
					// seconds.
					if(!fire)
					{
						fire = true;
						//DEDUCT ALIEN HEALTH SENDING A MESSAGE
						alienT.SendMessage("DeductHealth",damage * GV.damageX,SendMessageOptions.DontRequireReceiver);
						//ENABLE EXPLITION
						SP.sp.ActiveObjPool(11, alienT);
						
						StartCoroutine(Reset());
					}
					//FIND ALIEN
					thisLR.SetPosition(1,alienT.position);
				}
				else
				{
					//NOT ALIEN - FIRE STRAIGHT
					thisLR.SetPosition(1,thisT.position);
				}
			}
			else
			{
				//ANOTHER ADD IS EQUIP
				thisLR.SetPosition(1,thisT.position);
			}

			//ALLWAYS ATTACH TO PLAYER
			thisLR.SetPosition(0,thisT.position);
			yield return null;	
		}
	}
	
	/// <summary>
	/// After 0.1 seconds the target and the range are cleared, so the next search picks a new
	/// target.
	/// </summary>
	IEnumerator Reset()
	{
		yield return new WaitForSeconds(0.1f);
			fire = false;
		alienT = null;
		distance = 100f;
	}
}
