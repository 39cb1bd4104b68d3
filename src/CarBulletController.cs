/*
 * Drives one projectile in the car fight from launch to hit or miss. Start marks the bullet as a
 * hero's when source has no CarWeaponController, shows the child named bulletObjName and plays a
 * fly sound. BulletArrive sets bulletArrived and works out damage and hit chance. On a hit it
 * applies the damage and starts SelfDestroy; on a miss it picks hitGroundX beyond the target car
 * so the bullet flies on. Update then waits for a missed bullet to pass hitGroundX and leave a
 * ground mark, or destroys any arrived bullet that leaves x in (-2.5, 2.5).
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CarBulletController : MonoBehaviour
{
	/// <summary>
	/// Holds one child per bullet look, and only the child named bulletObjName is activated.
	/// </summary>
	public GameObject bulletObj;

	public GameObject bulletTrail;

	public bool isHeroBullet;

	public GameObject source;

	public GameObject target;

	/// <summary>
	/// Values below 4 index a part of the target car (carPartHp, CarPartAccChange). Values of 4 or
	/// more mean a hero target.
	/// </summary>
	public int targetID;

	public string bulletObjName;

	public string targetSpeName;

	/// <summary>
	/// Set by BulletArrive; Update does nothing until then.
	/// </summary>
	public bool bulletArrived;

	public bool bulletHitted;

	/// <summary>
	/// The world x where a missed bullet leaves its ground mark. Its sign picks the comparison
	/// Update uses.
	/// </summary>
	public float hitGroundX;

	private void Start()
	{
		if (this.source.GetComponent<CarWeaponController>() != null)
		{
			this.isHeroBullet = false;
		}
		else
		{
			this.isHeroBullet = true;
		}
		// When bulletObjName is "无", no child is looked up, here or in SelfDestroy.
		if (this.bulletObjName != "无")
		{
			this.bulletObj.transform.Find(this.bulletObjName).gameObject.SetActive(true);
			if (this.bulletObj.transform.Find(this.bulletObjName).GetComponent<TrailRenderer>() != null)
			{
				// Clearing drops any trail points already recorded.
				this.bulletObj.transform.Find(this.bulletObjName).GetComponent<TrailRenderer>().Clear();
			}
			if (base.GetComponent<AudioSource>() != null)
			{
				// Picks one of five fly sounds, numbered 0 to 4.
				base.GetComponent<AudioSource>().clip = (Resources.Load("Sound/BulletFlySound/" + UnityEngine.Random.Range(0, 5)) as AudioClip);
				base.GetComponent<AudioSource>().Play();
			}
		}
	}

	private void Update()
	{
		if (this.bulletArrived)
		{
			// An arrived bullet outside x in (-2.5, 2.5) is destroyed at once, hit or not.
			if (base.transform.position.x < 2.5f && base.transform.position.x > -2.5f)
			{
				if (!this.bulletHitted)
				{
					// A missed bullet marks the ground only with bulletMoveType 0. When hitGroundX
					// is positive it must be at or past it; otherwise at or before it.
					if (((this.hitGroundX > 0f) ? (base.transform.position.x >= this.hitGroundX) : (base.transform.position.x <= this.hitGroundX)) && base.GetComponent<BulletMoveController>().bulletMoveType == 0)
					{
						if (this.targetSpeName != null && this.targetSpeName != string.Empty)
						{
							// With a targetSpeName set, that effect replaces the hole and dust.
							// Otherwise the object from GetClosestBack gets a hole, with one of
							// six ground sounds, and a dust effect, both pushed to small negative
							// z.
							this.CreateArriveSpe(CarFightController.Instance.GetClosestBack(base.gameObject));
						}
						else
						{
							GameObject bulletHole = NGUITools.AddChild(CarFightController.Instance.GetClosestBack(base.gameObject), RePrefabController.Instance.bulletHole);
							bulletHole.transform.position = base.transform.position;
							bulletHole.transform.localPosition = new Vector3(bulletHole.transform.localPosition.x, bulletHole.transform.localPosition.y, -0.01f);
							bulletHole.transform.localScale = new Vector3(0.2f, 0.2f, 1f) * UnityEngine.Random.Range(0.7f, 0.9f);
							bulletHole.GetComponent<AudioSource>().clip = (Resources.Load("Sound/BulletHitGround/BulletHitGround" + UnityEngine.Random.Range(0, 6)) as AudioClip);
							bulletHole.GetComponent<AudioSource>().Play();
							GameObject dust = NGUITools.AddChild(CarFightController.Instance.GetClosestBack(base.gameObject), Resources.Load("SpePrefab/子弹尘土") as GameObject);
							dust.transform.position = new Vector3(base.transform.position.x, base.transform.position.y, 0f);
							dust.transform.localPosition = new Vector3(dust.transform.localPosition.x, dust.transform.localPosition.y, -0.02f);
						}
						// bulletHitted keeps this branch from running again while SelfDestroy
						// waits.
						this.bulletHitted = true;
						if (this.bulletObjName != "无" && this.bulletObj.transform.Find(this.bulletObjName).GetComponent<AudioSource>() != null)
						{
							this.bulletObj.transform.Find(this.bulletObjName).GetComponent<AudioSource>().Stop();
						}
						base.StartCoroutine(this.SelfDestroy());
					}
				}
			}
			else
			{
				UnityEngine.Object.Destroy(base.gameObject);
			}
		}
	}

	/// <summary>
	/// Freezes the bullet, silences it and hides its sprite. It also turns off looping and emission
	/// on the child and its direct children, so particles already emitted can run out. The bullet
	/// is removed after 1 second, or at once for "冲击波".
	/// </summary>
	private IEnumerator SelfDestroy()
	{
		base.GetComponent<BulletMoveController>().stop = true;
		if (this.bulletObjName != "无")
		{
			if (this.bulletObj.transform.Find(this.bulletObjName).GetComponent<AudioSource>() != null)
			{
				this.bulletObj.transform.Find(this.bulletObjName).GetComponent<AudioSource>().Stop();
			}
			if (this.bulletObj.transform.Find(this.bulletObjName).GetComponent<SpriteRenderer>() != null)
			{
				this.bulletObj.transform.Find(this.bulletObjName).GetComponent<SpriteRenderer>().enabled = false;
			}
			if (this.bulletObj.transform.Find(this.bulletObjName).GetComponent<ParticleSystem>() != null)
			{
				this.bulletObj.transform.Find(this.bulletObjName).GetComponent<ParticleSystem>().loop = false;
			}
			if (this.bulletObj.transform.Find(this.bulletObjName).GetComponent<EllipsoidParticleEmitter>() != null)
			{
				this.bulletObj.transform.Find(this.bulletObjName).GetComponent<EllipsoidParticleEmitter>().emit = false;
			}
			for (int i = 0; i < this.bulletObj.transform.Find(this.bulletObjName).childCount; i++)
			{
				if (this.bulletObj.transform.Find(this.bulletObjName).GetChild(i).GetComponent<ParticleSystem>() != null)
				{
					this.bulletObj.transform.Find(this.bulletObjName).GetChild(i).GetComponent<ParticleSystem>().loop = false;
				}
				if (this.bulletObj.transform.Find(this.bulletObjName).GetChild(i).GetComponent<EllipsoidParticleEmitter>() != null)
				{
					this.bulletObj.transform.Find(this.bulletObjName).GetChild(i).GetComponent<EllipsoidParticleEmitter>().emit = false;
				}
			}
		}
		if (this.bulletObjName != "冲击波")
		{
			yield return new WaitForSeconds(1f);
		}
		UnityEngine.Object.Destroy(base.gameObject);
		yield break;
	}

	public void BulletArrive()
	{
		this.bulletArrived = true;
		this.bulletHitted = false;
		float damage = 0f;
		float hitRate = 0f;
		float damageRate = 1f;
		float hitRateMultiplier = 1f;
		// Car parts take more damage and are easier to hit as they lose HP, in steps of a quarter
		// of full HP. Example: part 0 at 50 of 100 gives (int)2.0 = 2, so damageRate is 1 + 0.1 *
		// (3 - 2) = 1.1. At full HP, Max clamps the -1 to 0. Part 1's HP and CarPartAccChange feed
		// hitRateMultiplier the same way.
		if (this.targetID < 4)
		{
			damageRate = 1f + 0.1f * Mathf.Max(0, 3 - (int)(this.target.GetComponent<CarController>().carData.carPartHpNow[0] * 4f / this.target.GetComponent<CarController>().carData.carPartHp[0]));
			hitRateMultiplier = 1f + GlobalData.CarPartAccChange[this.targetID] + 0.1f * Mathf.Max(0, 3 - (int)(this.target.GetComponent<CarController>().carData.carPartHpNow[1] * 4f / this.target.GetComponent<CarController>().carData.carPartHp[1]));
		}
		if (this.isHeroBullet)
		{
			// Hero damage is a roll between minDam and maxDam, halved against car parts and spread
			// over totalAttackTime times bulletPerShoot bullets. Hit chance is 75% of acc, but at
			// least 5%.
			damage = UnityEngine.Random.Range(this.source.GetComponent<CarHeroController>().heroData.minDam, this.source.GetComponent<CarHeroController>().heroData.maxDam) * ((this.targetID >= 4) ? 1f : 0.5f) / (this.source.GetComponent<CarHeroController>().totalAttackTime * this.source.GetComponent<CarHeroController>().bulletPerShoot);
			hitRate = Mathf.Max(0.05f, this.source.GetComponent<CarHeroController>().heroData.acc * 0.75f);
		}
		else
		{
			// Weapon damage is dam times 0.8 to 1.2, split over shootRound times bulletPerShoot
			// bullets.
			damage = this.source.GetComponent<CarWeaponController>().carWeaponData.dam * UnityEngine.Random.Range(0.8f, 1.2f) / (this.source.GetComponent<CarWeaponController>().carWeaponData.shootRound * this.source.GetComponent<CarWeaponController>().carWeaponData.bulletPerShoot);
			// Goodness against heroes is listed as 4 (crew) in goodTarget and badTarget; good
			// targets take 1.5 times damage, bad ones half.
			if ((this.targetID < 4 && this.source.GetComponent<CarWeaponController>().carWeaponData.goodTarget.Contains(this.targetID)) || (this.targetID >= 4 && this.source.GetComponent<CarWeaponController>().carWeaponData.goodTarget.Contains(4)))
			{
				damage *= 1.5f;
			}
			else if ((this.targetID < 4 && this.source.GetComponent<CarWeaponController>().carWeaponData.badTarget.Contains(this.targetID)) || (this.targetID >= 4 && this.source.GetComponent<CarWeaponController>().carWeaponData.badTarget.Contains(4)))
			{
				damage *= 0.5f;
			}
			// Outside the weapon's [distance[0], distance[1]] band, accuracy falls by 0.005 per
			// unit; for example, 20 beyond distance[1] gives 0.9. The hit chance is floored at
			// 0.05 before hitRateMultiplier applies.
			float distanceAccRate = 1f;
			if (CarFightController.Instance.CarDistance > this.source.GetComponent<CarWeaponController>().carWeaponData.distance[1])
			{
				distanceAccRate = 1f - 0.005f * (CarFightController.Instance.CarDistance - this.source.GetComponent<CarWeaponController>().carWeaponData.distance[1]);
			}
			else if (CarFightController.Instance.CarDistance < this.source.GetComponent<CarWeaponController>().carWeaponData.distance[0])
			{
				distanceAccRate = 1f - 0.005f * (this.source.GetComponent<CarWeaponController>().carWeaponData.distance[0] - CarFightController.Instance.CarDistance);
			}
			hitRate = Mathf.Max(0.05f, this.source.GetComponent<CarWeaponController>().carWeaponData.acc * distanceAccRate);
		}
		// For hero targets, damage from either kind of bullet is cut by half of GetDefMinusDam of
		// their def.
		if (this.target.GetComponent<CarHeroController>() != null)
		{
			damage *= 1f - ReGameController.Instance.GetDefMinusDam(this.target.GetComponent<CarHeroController>().heroData.def) * 0.5f;
		}
		damage *= damageRate;
		hitRate *= hitRateMultiplier;
		// Accuracy above 1 always hits once hitRateMultiplier is applied.
		if (UnityEngine.Random.value <= hitRate)
		{
			this.bulletHitted = true;
		}
		if (this.bulletHitted)
		{
			// Heroes take damage through CarHeroController.ChangeHp, and cars through
			// CarController.ChangeHp with targetID as the part.
			if (this.target.GetComponent<CarHeroController>() != null)
			{
				this.target.GetComponent<CarHeroController>().ChangeHp(damage, this.source, false, base.transform);
			}
			else
			{
				this.target.GetComponent<CarController>().ChangeHp(damage, this.source, false, base.transform, this.targetID);
			}
			// "普通子弹" gets the 0.4 volume sound and spark type 1. Other names containing "子弹" get
			// volume 0.8, spark type 3 and a bullet hole on car parts.
			if (this.bulletObjName == "普通子弹")
			{
				this.PlayNormalHitSound(0.4f);
				if (this.targetID < 4)
				{
					ReGameController.Instance.CreateSpark(1, base.transform, this.target);
				}
			}
			else if (this.bulletObjName.Contains("子弹"))
			{
				this.PlayNormalHitSound(0.8f);
				if (this.targetID < 4)
				{
					ReGameController.Instance.CreateSpark(3, base.transform, this.target);
					this.target.GetComponent<CarController>().AddBulletHole(base.transform, 3f);
				}
			}
			if (this.targetSpeName != null && this.targetSpeName != string.Empty)
			{
				this.CreateArriveSpe(this.target);
			}
			base.StartCoroutine(this.SelfDestroy());
		}
		else
		{
			// The bullet keeps flying, and hitGroundX is drawn between x = ±2.3 and the target
			// car's hitbox edge. That edge is hitBox[3] on the right and hitBox[2] on the left,
			// scaled by 0.01 * 0.186, and the point is at least 0.1 past the bullet's current x.
			// For a hero target, the car it rides supplies the position and hitbox.
			Vector3 targetCarPos;
			List<float> hitBox;
			if (this.target.GetComponent<CarHeroController>() != null)
			{
				targetCarPos = this.target.GetComponent<CarHeroController>().selfCarObj.transform.position;
				hitBox = ReGameDataController.Instance.reCarTypeDataBase[this.target.GetComponent<CarHeroController>().selfCarObj.GetComponent<CarController>().carData.carTypeID].hitBox;
			}
			else
			{
				targetCarPos = this.target.transform.position;
				hitBox = ReGameDataController.Instance.reCarTypeDataBase[this.target.GetComponent<CarController>().carData.carTypeID].hitBox;
			}
			if (this.target.transform.position.x > 0f)
			{
				this.hitGroundX = UnityEngine.Random.Range(Mathf.Max(targetCarPos.x + hitBox[3] * 0.01f * 0.186f, base.transform.position.x + 0.1f), 2.3f);
			}
			else
			{
				this.hitGroundX = UnityEngine.Random.Range(-2.3f, Mathf.Min(targetCarPos.x - hitBox[2] * 0.01f * 0.186f, base.transform.position.x - 0.1f));
			}
		}
	}

	public void PlayNormalHitSound(float volumn)
	{
		// Hero targets get one of three body sounds, and car parts one of seven car sounds.
		if (this.targetID >= 4)
		{
			AudioSource.PlayClipAtPoint(Resources.Load("Sound/HitBody/HitBody" + UnityEngine.Random.Range(0, 3)) as AudioClip, base.transform.position, volumn);
		}
		else
		{
			AudioSource.PlayClipAtPoint(Resources.Load("Sound/HitCar/HitCar" + UnityEngine.Random.Range(0, 7)) as AudioClip, base.transform.position, volumn);
		}
	}

	public void CreateArriveSpe(GameObject parent)
	{
		// Spawns the SpePrefab named targetSpeName under parent at the bullet's x and y with world
		// z -2.5. DestructWhenDisable is attached to the spawned effect.
		GameObject arriveSpe = NGUITools.AddChild(parent, Resources.Load("SpePrefab/" + this.targetSpeName) as GameObject);
		arriveSpe.transform.position = new Vector3(base.transform.position.x, base.transform.position.y, -2.5f);
		arriveSpe.AddComponent<DestructWhenDisable>();
	}
}
