using UnityEngine;
using System.Collections;
using UnityEngine.UI;
/// <summary>
/// Owns the player's shield and armour values, the ship model, the add-on weapons and death
/// handling; shipM gives other scripts a single static handle to it.
/// </summary>
public class ShipMovement : MonoBehaviour 
{
	//HEALTH TEXT
	public Text armorTextMesh;
	public Text shieldTextMesh;
	public GameObject pj; // <== FOR DISABLE WHEN CAME A NUKE
	//FIRE SHIP
	public GameObject[] fireShip = new GameObject[3];
	private GameObject shield;
	private GameObject shipExplosion;
	private AddSmothFollow[] fireAdd = new AddSmothFollow[3];
	//PLAYER SHIP
	private GameObject ship;
	//TIMEE
	private float nTime;
	private float armorText;
	private float shieldText;
	private Collider col;
	public static ShipMovement shipM;

	void Awake ()
	{
		//STATIC REFERENCE
		shipM = this;
		col = GetComponent<Collider>();
		//IF THING DOESN'T WORK YOU CHOOSE SHIP->EMPTY SHIP
		if(GV.shipName == string.Empty)
		{	
			GV.shipName = "Ship0";
		}
		//CREATE SHIP SELECTED
		ship = Instantiate(Resources.Load("Player/P1_" + GV.shipName),transform.position,transform.rotation) as GameObject;
		ship.transform.parent = transform;
		//ADD POSITION FOR COVER THE SHIELD 1/2
		Vector3 shieldPosition = new Vector3(transform.position.x, transform.position.y, transform.position.z + 10f);
		//CREATE SHIP SHIELD
		shield = Instantiate(Resources.Load("Player/P1_" + GV.shipName + "Shield"),shieldPosition,Quaternion.identity) as GameObject;
		shield.transform.parent = transform;
		//CREATE ADDS
		for(int a = 0; a < fireAdd.Length; a ++)
		{
			// The add-ons are spawned far below the view and kept disabled until FireChangeAdd
			// turns one on.
			GameObject thsAdd = (GameObject)Instantiate(Resources.Load("Add/P1_ShipAdd" + a), new Vector3(0,-150,0),Quaternion.identity);
			fireAdd[a] = thsAdd.GetComponent<AddSmothFollow>();
			fireAdd[a].gameObject.SetActive(false);
		}
		//CREATE SHIP EXPLOTION
		shipExplosion = Instantiate(Resources.Load("Ammo/PlayerExplosion"), GV.playerPos, Quaternion.identity) as GameObject;
	}
	
	/// <summary>
	/// Each enable, for example on respawn, resets the fire level to its first stage and restarts
	/// the blinking invulnerability and the shield regeneration.
	/// </summary>
	void OnEnable () 
	{	
		//SET INITIAL DAMAGE LEVEL - YOU DON'T NEED TO CHANGE NOTHING HERE
		fireShip[0].SetActive(true);
		fireShip[1].SetActive(false);
		fireShip[2].SetActive(false);
		//RELOAD SHIP FUNCTION
		StartCoroutine(Reload());
		//SHIELD REGEN
		StartCoroutine(ShiedlRegen());
	}


	//DEDUCT HEALTH - SORRY FOR THE MESS
	public void DeductHealth(float Damage)
	{
		//AUDIOFX
		AudioFx.audioFX.PlayShield();
		
		//IF YOU HAVE  SHIELD
		if(shieldText > Damage)
		{	
			//SHOW SHIELD
			shield.SetActive(true);
			shieldText = shieldText - Damage;
			ActualizeHealt();
		}
		else if (shieldText + armorText > Damage) // IF YOU PASS THE SHIELD
		{
			// The remaining shield absorbs part of the hit, and only the rest reaches the armour.
			// For example, shield 5, armour 20 and damage 8 leave armour at 17.
			Damage = Damage - shieldText;
			shieldText = 0;
			armorText = armorText - Damage;	
			ActualizeHealt();
		}
		else //IF YOU DIE 
		{
			// In online mode the opponent is told about the death before the local state is reset.
			if(GV.gameMode == 2)
			{
				GPGS_Manager.mp_Manager.SendInformation(3,1);
			}
			
			shieldText = 0;
			armorText = 0;
			ActualizeHealt();
			DropSpawn.Drop.ResetTime();
			//ACTIVATE SHIP EXPLOSION
			shipExplosion.transform.position = GV.playerPos;
			shipExplosion.SetActive(true);
			//PLAY EXPLOSION
			AudioFx.audioFX.ShipExp();
			//DEACTIVATE FIRE ADDS
			fireAdd[0].gameObject.SetActive(false);
			fireAdd[1].gameObject.SetActive(false);
			fireAdd[2].gameObject.SetActive(false);
			// IF YOU HAVE A NUKE
			if(SP.drop[2].gameObject.activeSelf == false && GV.w_LvlShip > 1)
			{
				//DROP NUKE POINT WHERE YOU DIE
				SP.drop[2].position = GV.playerPos; 
				SP.drop[2].gameObject.SetActive(true);
			}
			//RESET UPGRADES
			GV.w_Ship = 0;
			GV.w_LvlShip = 1;
			GV.w_Add = 0;

			//DISABLE PLAYER CONTROL
			pj.SetActive(false); // <== DISABLE IT
		}
		
	}
	
	/// <summary>
	/// Refills the health and keeps the collider off for 4 seconds, blinking the model 0.5 seconds
	/// off and 0.5 seconds on, four times.
	/// </summary>
	public IEnumerator Reload()
	{
		// Tells the online opponent that the player is alive again.
		if(GV.gameMode == 2)
		{
			GPGS_Manager.mp_Manager.SendInformation(3,0);
		}
		
		col.enabled = false;
		armorText = GV.armor;//GV.sum changes if you had an upgrade
		shieldText = GV.shield;//GV.sum changes if you had an upgrade
		ActualizeHealt();
		
		ship.SetActive(false);
		yield return new WaitForSeconds(0.5f);
		ship.SetActive(true);
		yield return new WaitForSeconds(0.5f);
		ship.SetActive(false);
		yield return new WaitForSeconds(0.5f);
		ship.SetActive(true);
		yield return new WaitForSeconds(0.5f);
		ship.SetActive(false);
		yield return new WaitForSeconds(0.5f);
		ship.SetActive(true);
		yield return new WaitForSeconds(0.5f);		
		ship.SetActive(false);
		yield return new WaitForSeconds(0.5f);
		ship.SetActive(true);
		yield return new WaitForSeconds(0.5f);
		col.enabled = true;
	}
	
	private void ActualizeHealt()
	{
		armorTextMesh.text = armorText.ToString();
	    shieldTextMesh.text = shieldText.ToString();
	}
	
	private IEnumerator ShiedlRegen()//SHIELD REGEN
	{
		while(true)
		{
			// Regenerates 1 shield point every 0.25 seconds, so 4 points per second, and never
			// above GV.shield.
			if(nTime < Time.time && shieldText < GV.shield)
			{
				nTime = Time.time + 0.25f;
				shieldText += 1;
				ActualizeHealt();
			}
			
			if(GV.gameMode == 2)
			{
				// The current shield is written every frame so the multiplayer state stays
				// current.
				GPGS_Manager.mp_Manager.sendInfo.h = shieldText;
			}
			
			yield return null;	
		}
	}
	
	
	
	//RESTORE ARMOR FROM ENEMY HULL
	public void RestoreArmor()
	{	
		//AUDIO FX PLAYS FROM THE ENEMY PICKS THE HULL :D
		armorText = GV.armor;
		ActualizeHealt();
	}
	
	//RESTORE SHIELD FROM ENEMY SHIELD RESTORATION
	public void RestoreShield()
	{
		shieldText = GV.shield;
		ActualizeHealt();
	}
	
	//CHANGE SHIP UPGRADE -- AUDIOFX IS IN THE WEAPONS
	public void FireChangeShip(int num)
	{
		//ACTIVATE OR ACTIVATE GAME OBJECTS 0 IS LEVEL 1 
		for(int a = 0; a < fireShip.Length; a ++)
		{
			if(a == num)
			{
				fireShip[a].SetActive(true); //ACTIVATE 
			}
			else
			{
				fireShip[a].SetActive(false); // < == DEACTIVATE
			}		
		}
	}
	
	//NOT THE BEST CODE :) BUT WORK PRETTY WELL
	public void FireChangeAdd()
	{
		//SPREAD SHOT
		if(GV.w_Add == 0) 
		{
			fireAdd[0].gameObject.SetActive(true);
			
			if(fireAdd[1].gameObject.activeSelf == true)
			{
				fireAdd[1].Deactivate();
			}
			
			if(fireAdd[2].gameObject.activeSelf == true)
			{
				fireAdd[2].Deactivate();
			}
		}
		//HULL CORRECTOR
		else if(GV.w_Add == 1)
		{
			if(fireAdd[0].gameObject.activeSelf == true)
			{
				fireAdd[0].Deactivate();
			}
			
			fireAdd[1].gameObject.SetActive(true);
			
			if(fireAdd[2].gameObject.activeSelf == true)
			{
				fireAdd[2].Deactivate();
			}
		}
		//PLASMA RAYS FROM DOOM :D
		else if(GV.w_Add == 2)
		{
			if(fireAdd[0].gameObject.activeSelf == true)
			{
				fireAdd[0].Deactivate();
			}
			
			if(fireAdd[1].gameObject.activeSelf == true)
			{
				fireAdd[1].Deactivate();
			}
			
			fireAdd[2].gameObject.SetActive(true);
		}
	}

}
