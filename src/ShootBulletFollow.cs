using UnityEngine;
using System.Collections;

/// <summary>
/// A homing rocket that locks onto the nearest ObjDestroy object, steers toward it, and explodes on
/// a hit or after 1.5 seconds.
/// </summary>
public class ShootBulletFollow : MonoBehaviour 
{
	public TrailRenderer tail;
	private Transform enemy;
	
	private Transform thisT;
	private float nTime;
	private Vector3 pos = Vector3.forward;
	public int num;
	
	void Awake ()
	{
		thisT = transform;
		gameObject.SetActive(false);
	}
	
	void OnEnable () 
	{
		// The trail is turned on only after 0.1 seconds, so a rocket reused from the pool does not
		// draw a streak from its old position.
		StartCoroutine(TrailOn());
		// The target is cleared on every reuse, so a new search runs.
		enemy = null;
		nTime = Time.time + 1.5f;
		StartCoroutine(Run());
	}
	
	IEnumerator TrailOn()
	{
		yield return new WaitForSeconds(0.1f);
		tail.time = 0.2f;
	}
	
	void OnTriggerEnter (Collider other)
	{
		//AUDIO FX IS ON DIEOBJ()
		if(other.gameObject.tag == "ObjDestroy")
		{
			DieObj();
		}
	}
	
	IEnumerator Run()
	{
		while(nTime > Time.time)
		{
			// A destroyed target compares as null here, which triggers a new search.
			if(enemy)//LOOK AT ENEMY
			{
				Quaternion rot = Quaternion.LookRotation(enemy.position - thisT.position);
			    // The rocket turns toward the target at a rate scaled by Time.deltaTime times 2.
			    thisT.rotation = Quaternion.Slerp(thisT.rotation, rot, Time.deltaTime*2f);
			}
			else // as you don't have an enemy is the first enemy you do find
			{
				//ALIENS ALWAYS HAVE ONE OR MANY BUT SHOOT BULLETS YOU NEVER NOW
				//THIS IS THE FIRST FIND, BETTER DO THIS ONE WITH ENEMIES ;) MAKE A LIST 0 COZ YOU NEED THE SIZE OF EVERY ENEMY
				GameObject[] aliens = GameObject.FindGameObjectsWithTag("ObjDestroy");
				
				//CREATE A FIND BASE ON DISTANCE
			    float distance = Mathf.Infinity;
			    foreach(GameObject alien in aliens)
			    {
						//FIND TRANSFORM ENEMIES IN THE SCEENE
					    Transform alienFindT = alien.transform;
						//FIND THE ONE WHO IS CLOSER TO ME 
						//TIP CREATE A LIST FIRST AND THEN DONT FIND BASE ON DISTANCE, IF NOT IT WILL BE A LITTLE SLOW IF YOU HAVE MANY ENEMIES
					    float dis =  Vector3.Distance(alienFindT.position, thisT.position);
						//COMPARE IF THIS ENEMY IS CLOSER
					    if (dis < distance)
					        {
								//ENEMY IS CLOSER SAVE POSITION AND DISTANCE 
					            enemy = alienFindT;
					            distance = dis;
					        }
			    }
				
			}
			
			thisT.Translate(pos * Time.deltaTime * 150);
			// The z position is pinned to 0 so the 3D turning cannot move the rocket off the play
			// plane.
			thisT.position = new Vector3(thisT.position.x, thisT.position.y, 0);
			yield return null;	
		}
		DieObj();
	}
	
	private void DieObj()
	{
		AudioFx.audioFX.RoketExp(); //DIE AUDIO FX
		SP.sp.ActiveObjPool(10, thisT); //EXPLOTION
		// The trail time is zeroed before pooling, and TrailOn restores it on the next use.
		tail.time = 0f; //TRAIL SET
		SP.sp.AddObjPool(num, thisT); //ADD TO POOL
		gameObject.SetActive(false); //<== DEACTIVATE
	}
}
