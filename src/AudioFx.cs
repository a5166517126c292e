/*
 * Holds one static instance, audioFX, through which other scripts play sound effects as one-shots
 * on a single AudioSource, so every effect shares that source's volume. Awake sets the instance
 * and takes the starting volume from GV.fx; until then audioFX is null, which is why callers such
 * as Continue test it first.
 */
using UnityEngine;

public class AudioFx : MonoBehaviour {
	/// <summary>
	/// Indexed by GV.w_Ship in BulletPlay, so that value must be a valid index into this array.
	/// </summary>
	public AudioClip[] shipBullet = new AudioClip[3];
	/// <summary>
	/// Indexed by GV.w_Add in AddBulletPlay, while RoketFire always plays element 1 whatever
	/// GV.w_Add holds.
	/// </summary>
	public AudioClip[] addBullet = new AudioClip[3];
	
	public AudioClip aoeBullet;
	public AudioClip shield;
	public AudioClip shipExplosion;
	public AudioClip roketExplosion;

	public AudioSource audioVol;

	/// <summary>
	/// Each Awake overwrites this, so with two AudioFx objects only the one that woke last is
	/// reached.
	/// </summary>
	public static AudioFx audioFX;

	public AudioClip button;
	public AudioClip buttonC;
	public AudioClip backCount;
	public AudioClip pickUp;
	public AudioClip laserShoot;

	public AudioClip enemyLaser;
	public AudioClip enemyBullet;
	public AudioClip rayCast;
	public AudioClip laserLarge;
	public AudioClip enemyPlasm;
	public AudioClip caution;
	public AudioClip error;

	public AudioClip w1Load;
	public AudioClip w1Fire;
	public AudioClip wAdd;
	public AudioClip achivement;

	void Awake () {
		audioFX = this;
		audioVol = GetComponent<AudioSource>();
		audioVol.volume = GV.fx;
	}

	/// <summary>
	/// Sets the shared source volume, which scales every effect played through it; GV.fx is left
	/// unchanged.
	/// </summary>
	public void VolumeButton (float num) {
		audioVol.volume = num;
	}

	public void BulletPlay () {
		audioVol.PlayOneShot(shipBullet[GV.w_Ship],0.7f);
	}
	
	public void AddBulletPlay () {
		audioVol.PlayOneShot(addBullet[GV.w_Add],0.7f);
	}

	public void AOE() {
		audioVol.PlayOneShot(aoeBullet);
	}
		
	public void ShipExp () {
		audioVol.PlayOneShot(shipExplosion);
	}

	public void RoketExp () {
		audioVol.PlayOneShot(roketExplosion);
	}

	public void Button () {
		audioVol.PlayOneShot(button);
	}

	public void ButtonC () {
		audioVol.PlayOneShot(buttonC);
	}
	
	public void BackCount () {
		audioVol.PlayOneShot(backCount);
	}

	public void PickUp () {
		audioVol.PlayOneShot(pickUp);
	}

	public void RoketFire () {
		audioVol.PlayOneShot(addBullet[1]);
	}

	public void LaserShoot () {
		audioVol.PlayOneShot(laserShoot);
	}

	public void EnemyLaser (){
		audioVol.PlayOneShot(enemyLaser);
	}

	public void PlayShield () {
		// The second argument scales the clip on top of audioVol.volume, e.g. 0.8 at a volume of
		// 0.5 plays at 0.4.
		audioVol.PlayOneShot(shield, 0.8f);
	}

	public void EnemyBullet () {
		audioVol.PlayOneShot(enemyBullet);
	}

	public void LaserLarge () {
		audioVol.PlayOneShot(laserLarge, 0.5f);
	}

	public void EnemyPlasm () {
		audioVol.PlayOneShot(enemyPlasm, 0.7f);
	}

	public void PlayCaution () {
		audioVol.PlayOneShot(caution);
	}

	public void Error () {
		audioVol.PlayOneShot(error);
	}

	public void W1Load () {
		audioVol.PlayOneShot(w1Load);
	}

	public void W1Fire () {
		audioVol.PlayOneShot(w1Fire);
	}

	public void Add () {
		audioVol.PlayOneShot(wAdd);
	}

	public void Achivement () {
		audioVol.PlayOneShot(achivement);
	}
}
