/*
 * Drives one combatant car in a car fight: it builds the car's Spine skeleton, weapon, hero and
 * track objects from its CarData, applies incoming hits and their side effects, and, each frame
 * while a fight is running, refreshes the status UI, burns parts that are on fire and runs target
 * selection. Parts are addressed by index, and the value 4 stands for the opposite car's heroes as
 * a target. The weapon and hero lists keep null entries for empty slots so that their indices line
 * up with carData's slot lists. Target choice reads the opposite car's CarController through
 * oppositeCarObj, so both cars must be linked before Update runs in a fight. ResetToBegining
 * destroys the skeleton, weapons, heroes, fire effects and damage labels so the car can be
 * generated again.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Spine.Unity;
using UnityEngine;

public class CarController : MonoBehaviour
{
	public CarData carData;

	public GameObject carSkeleton;

	public CarMoveType carMoveType;

	public float nowCarSpeed;

	public bool defeated;

	public float elecTime;

	/// <summary>
	/// Holds one fire effect per car part, indexed like carData.carPartOnFire. ChangeHp sets an
	/// entry when a part catches fire, and DestroyFireObj clears it.
	/// </summary>
	public List<GameObject> carOnFireObj;

	/// <summary>
	/// A per-part counter, indexed like carPartOnFire, that ResetToBegining and PutOutFire set to
	/// zero.
	/// </summary>
	public List<float> carPutOutFireRateCount;

	public GameObject carStatusUI;

	/// <summary>
	/// The enemy of this car. Every AI target decision reads its CarData and its living hero count,
	/// so it must be assigned before ManageEnemyAI runs.
	/// </summary>
	public GameObject oppositeCarObj;

	/// <summary>
	/// Weapon objects in carData.carWeapons slot order, with null for empty slots, so index i here
	/// matches the type's weaponPos[i].
	/// </summary>
	public List<GameObject> carWeaponObj;

	public List<GameObject> carHeroObj;

	/// <summary>
	/// Floating damage labels this car has spawned. ChangeHp merges repeat hits from the same
	/// source into an existing label, and RemoveDamageText drops a label from the list.
	/// </summary>
	public List<GameObject> damageTextList;

	public GameObject carCrashSpark;

	/// <summary>
	/// Seconds a weapon or hero keeps a still-valid target before it is re-rolled.
	/// ResetManageAITime sets the timers straight to this value to force a re-roll.
	/// </summary>
	private float AIManageTimeCount = 15f;

	/// <summary>
	/// Returns the car to its pre-fight state. The fire loop assumes exactly four slots in
	/// carPutOutFireRateCount, carPartOnFire and carOnFireObj. The lists are cleared after their
	/// objects are destroyed, so the next GenerateCarObj appends from index 0 and slot indices line
	/// up again.
	/// </summary>
	public void ResetToBegining()
	{
		this.carMoveType = CarMoveType.keep;
		this.nowCarSpeed = 0f;
		this.defeated = false;
		this.elecTime = 0f;
		for (int i = 0; i < 4; i++)
		{
			this.carPutOutFireRateCount[i] = 0f;
			this.carData.carPartOnFire[i] = false;
			UnityEngine.Object.Destroy(this.carOnFireObj[i]);
		}
		for (int j = 0; j < this.carWeaponObj.Count; j++)
		{
			UnityEngine.Object.Destroy(this.carWeaponObj[j]);
		}
		for (int k = 0; k < this.carHeroObj.Count; k++)
		{
			UnityEngine.Object.Destroy(this.carHeroObj[k]);
		}
		for (int l = 0; l < this.damageTextList.Count; l++)
		{
			UnityEngine.Object.Destroy(this.damageTextList[l]);
		}
		UnityEngine.Object.Destroy(this.carSkeleton);
		this.carWeaponObj.Clear();
		this.carHeroObj.Clear();
		this.damageTextList.Clear();
	}

	/// <summary>
	/// Plays a burst of small explosions for about four seconds. Each pass spawns one explosion,
	/// waits a random 0.25 to 0.7 s, and subtracts that wait from the budget. At 0.7 s per pass the
	/// budget goes 4, 3.3, 2.6, 1.9, 1.2, 0.5 and then -0.2, giving 6 bursts; at 0.25 s per pass it
	/// reaches exactly 0 and still runs, giving 17.
	/// </summary>
	public IEnumerator StartAutoExplode()
	{
		float totalTime = 4f;
		while (totalTime >= 0f)
		{
			// Stops early once the fight controller's object is inactive, so no explosions are
			// spawned after the fight screen is turned off.
			if (!CarFightController.Instance.gameObject.activeInHierarchy)
			{
				yield break;
			}
			StartExplodeSelf();
			float nextTime = UnityEngine.Random.Range(0.25f, 0.7f);
			totalTime -= nextTime;
			yield return new WaitForSeconds(nextTime);
		}
		yield break;
	}

	private void StartExplodeSelf()
	{
		// The prefab is loaded from Resources on each call and parented to this car, so the
		// explosion moves with it.
		GameObject explosion = NGUITools.AddChild(base.gameObject, Resources.Load("SpePrefab/小爆炸") as GameObject);
		explosion.transform.position = base.transform.position + new Vector3(UnityEngine.Random.Range(-0.2f, 0.2f), UnityEngine.Random.Range(-0.4f, 0.4f), -0.1f);
		explosion.AddComponent<DestructWhenDisable>();
	}

	private void Update()
	{
		// All per-frame work is skipped outside a fight, so HP burning, the UI refresh, AI timers
		// and the elecTime countdown pause between fights.
		if (CarFightController.Instance.carFightState != FightState.notFighting)
		{
			this.ManageStatusUI();
			this.ManagePartOnFire();
			// The enemy car always runs the AI; the player's car runs it only in the AllAuto or
			// AutoAttack auto styles.
			if (CarFightController.Instance.enemyCar == base.gameObject || CarFightController.Instance.carAutoStyle == CarFightAutoStyle.AllAuto || CarFightController.Instance.carAutoStyle == CarFightAutoStyle.AutoAttack)
			{
				this.ManageEnemyAI();
			}
			// elecTime is a countdown in seconds fed by ChangeHp. It is clamped to 0 rather than
			// left slightly negative after the last decrement.
			if (this.elecTime > 0f)
			{
				this.elecTime -= Time.deltaTime;
			}
			else
			{
				this.elecTime = 0f;
			}
		}
	}

	/// <summary>
	/// Stops every particle emitter under the part's fire effect and frees the part's slot at once,
	/// so a fresh fire can be created there. It then destroys the old object a second later, giving
	/// the particles already emitted time to play out.
	/// </summary>
	private IEnumerator DestroyFireObj(int targetID)
	{
		for (int i = 0; i < this.carOnFireObj[targetID].transform.childCount; i++)
		{
			if (this.carOnFireObj[targetID].transform.GetChild(i).GetComponent<EllipsoidParticleEmitter>() != null)
			{
				this.carOnFireObj[targetID].transform.GetChild(i).GetComponent<EllipsoidParticleEmitter>().emit = false;
			}
			if (this.carOnFireObj[targetID].transform.GetChild(i).GetComponent<ParticleSystem>() != null)
			{
				this.carOnFireObj[targetID].transform.GetChild(i).GetComponent<ParticleSystem>().Stop();
			}
		}
		GameObject endOnFireObj = this.carOnFireObj[targetID];
		this.carOnFireObj[targetID] = null;
		yield return new WaitForSeconds(1f);
		UnityEngine.Object.Destroy(endOnFireObj);
		yield break;
	}

	/// <summary>
	/// Clears the burning flag first, so ManagePartOnFire stops draining this part on the next
	/// frame. The visual effect is removed separately by the DestroyFireObj coroutine.
	/// </summary>
	public void PutOutFire(int targetID)
	{
		this.carData.carPartOnFire[targetID] = false;
		this.carPutOutFireRateCount[targetID] = 0f;
		base.StartCoroutine(this.DestroyFireObj(targetID));
	}

	/// <summary>
	/// Each burning part loses 1 % of its maximum HP per second, scaled by Time.deltaTime; a part
	/// with 500 max HP loses 5 HP per second. The loss goes straight through ChangeCarPartHp rather
	/// than ChangeHp, so it spawns no damage label and rolls no new fire.
	/// </summary>
	public void ManagePartOnFire()
	{
		for (int i = 0; i < this.carData.carPartOnFire.Count; i++)
		{
			if (this.carData.carPartOnFire[i])
			{
				this.carData.ChangeCarPartHp((-0.01f * this.carData.carPartHp[i]) * Time.deltaTime, i);
			}
		}
	}

	/// <summary>
	/// The clicked button's GameObject name must be the integer value of a CarMoveType.
	/// ManageStatusUI looks up the same buttons by the names 0 to 4.
	/// </summary>
	public void MoveTypeButtonClicked(GameObject buttonClicked)
	{
		this.carMoveType = (CarMoveType)int.Parse(buttonClicked.name);
	}

	/// <summary>
	/// Picks a movement mode by comparing the current car distance with the average midpoint of the
	/// equipped weapons' distance ranges. For example, ranges 200–400 and 100–300 give midpoints
	/// 300 and 200, so the preferred distance is 250. With speed 1.5 the full-speed band is 150 and
	/// the half-speed band is min(75, 100) = 75. At distance 450 the gap of 200 exceeds 150, so the
	/// car closes at full speed; at 300 the gap of 50 lies within ±75, so it keeps its position.
	/// </summary>
	public void ManageAICarMoveType()
	{
		float preferredDistance = 0f;
		int weaponCount = 0;
		for (int i = 0; i < this.carData.carWeapons.Count; i++)
		{
			if (this.carData.carWeapons[i] != null)
			{
				preferredDistance += (this.carData.carWeapons[i].distance[0] + this.carData.carWeapons[i].distance[1]) * 0.5f;
				weaponCount++;
			}
		}
		if (weaponCount > 0)
		{
			preferredDistance /= weaponCount;
			if (CarFightController.Instance.CarDistance - preferredDistance > 100f * this.carData.speed)
			{
				this.carMoveType = CarMoveType.fullSpeedClose;
			}
			else if (CarFightController.Instance.CarDistance - preferredDistance < -100f * this.carData.speed)
			{
				this.carMoveType = CarMoveType.fullSpeedFar;
			}
			else if (CarFightController.Instance.CarDistance - preferredDistance > Mathf.Min(50f * this.carData.speed, 100f))
			{
				this.carMoveType = CarMoveType.halfSpeedClose;
			}
			else if (CarFightController.Instance.CarDistance - preferredDistance < -Mathf.Min(50f * this.carData.speed, 100f))
			{
				this.carMoveType = CarMoveType.halfSpeedFar;
			}
			else
			{
				this.carMoveType = CarMoveType.keep;
			}
		}
		else
		{
			// With no weapons, movement is random. Random.Range with int arguments excludes the
			// upper bound, so a value from 0 to 4 is cast to CarMoveType.
			this.carMoveType = (CarMoveType)UnityEngine.Random.Range(0, 5);
		}
	}

	/// <summary>
	/// For each weapon and each living hero, re-rolls the target immediately when it has none (-1)
	/// or the target is gone. Otherwise it re-rolls only after manageAITime has accumulated
	/// AIManageTimeCount seconds.
	/// </summary>
	public void ManageEnemyAI()
	{
		for (int i = 0; i < this.carWeaponObj.Count; i++)
		{
			if (this.carWeaponObj[i] != null)
			{
				// A weapon target counts as gone when it is an enemy part below 4 whose HP has
				// reached 0, or when it is 4 and the enemy has no living heroes.
				if (this.carWeaponObj[i].GetComponent<CarWeaponController>().targetID == -1 || (this.carWeaponObj[i].GetComponent<CarWeaponController>().targetID < 4 && this.oppositeCarObj.GetComponent<CarController>().carData.carPartHpNow[this.carWeaponObj[i].GetComponent<CarWeaponController>().targetID] <= 0f) || (this.carWeaponObj[i].GetComponent<CarWeaponController>().targetID == 4 && this.oppositeCarObj.GetComponent<CarController>().CountAliveHeroNum() == 0))
				{
					this.ManageEnemyWeaponAI(this.carWeaponObj[i]);
				}
				else
				{
					this.carWeaponObj[i].GetComponent<CarWeaponController>().manageAITime += Time.deltaTime;
					if (this.carWeaponObj[i].GetComponent<CarWeaponController>().manageAITime >= this.AIManageTimeCount)
					{
						this.ManageEnemyWeaponAI(this.carWeaponObj[i]);
					}
				}
			}
		}
		for (int j = 0; j < this.carHeroObj.Count; j++)
		{
			if (this.carHeroObj[j] != null && this.carHeroObj[j].GetComponent<CarHeroController>().heroState != ArmyNormalState.dead)
			{
				// Heroes have one extra case for self targets. A hero aimed at one of its own
				// car's parts re-rolls once that part is back to at least 90 % of its maximum HP.
				if (this.carHeroObj[j].GetComponent<CarHeroController>().targetID == -1 || (!this.carHeroObj[j].GetComponent<CarHeroController>().targetSelf && this.carHeroObj[j].GetComponent<CarHeroController>().targetID < 4 && this.oppositeCarObj.GetComponent<CarController>().carData.carPartHpNow[this.carHeroObj[j].GetComponent<CarHeroController>().targetID] <= 0f) || (this.carHeroObj[j].GetComponent<CarHeroController>().targetSelf && this.carHeroObj[j].GetComponent<CarHeroController>().targetID < 4 && this.carData.carPartHpNow[this.carHeroObj[j].GetComponent<CarHeroController>().targetID] >= 0.9f * this.carData.carPartHp[this.carHeroObj[j].GetComponent<CarHeroController>().targetID]) || (this.carHeroObj[j].GetComponent<CarHeroController>().targetID == 4 && this.oppositeCarObj.GetComponent<CarController>().CountAliveHeroNum() == 0))
				{
					this.ManageEnemyHeroAI(this.carHeroObj[j]);
				}
				else
				{
					this.carHeroObj[j].GetComponent<CarHeroController>().manageAITime += Time.deltaTime;
					if (this.carHeroObj[j].GetComponent<CarHeroController>().manageAITime >= this.AIManageTimeCount)
					{
						this.ManageEnemyHeroAI(this.carHeroObj[j]);
					}
				}
			}
		}
	}

	/// <summary>
	/// Sets every timer to the threshold, so the next ManageEnemyAI frame pushes it past the limit
	/// and re-rolls all targets instead of waiting up to 15 seconds.
	/// </summary>
	public void ResetManageAITime()
	{
		for (int i = 0; i < this.carWeaponObj.Count; i++)
		{
			if (this.carWeaponObj[i] != null)
			{
				this.carWeaponObj[i].GetComponent<CarWeaponController>().manageAITime = this.AIManageTimeCount;
			}
		}
		for (int j = 0; j < this.carHeroObj.Count; j++)
		{
			if (this.carHeroObj[j] != null)
			{
				this.carHeroObj[j].GetComponent<CarHeroController>().manageAITime = this.AIManageTimeCount;
			}
		}
	}

	/// <summary>
	/// Chooses a weapon target by a weighted random pick. The live set holds living enemy parts,
	/// plus 4 if any enemy hero lives. Each live entry of goodTarget goes into the pool twice, then
	/// each live part not in badTarget goes in once. For example, live {0, 1, 2, 4} with goodTarget
	/// [1, 4] and badTarget [2] gives the pool 1, 1, 4, 4, 0, 1. Part 1 then wins half the time,
	/// the heroes a third and part 0 a sixth. Heroes enter the pool only through goodTarget,
	/// because the second loop covers part indices only.
	/// </summary>
	public void ManageEnemyWeaponAI(GameObject weaponObj)
	{
		// Resetting the timer keeps the new target for the next AIManageTimeCount seconds, unless
		// it becomes invalid sooner.
		weaponObj.GetComponent<CarWeaponController>().manageAITime = 0f;
		CarData oppositeCarData = this.oppositeCarObj.GetComponent<CarController>().carData;
		List<int> liveTargets = new List<int>();
		for (int i = 0; i < oppositeCarData.carPartHpNow.Count; i++)
		{
			if (oppositeCarData.carPartHpNow[i] > 0f)
			{
				liveTargets.Add(i);
			}
		}
		if (this.oppositeCarObj.GetComponent<CarController>().CountAliveHeroNum() > 0)
		{
			liveTargets.Add(4);
		}
		List<int> targetPool = new List<int>();
		for (int j = 0; j < weaponObj.GetComponent<CarWeaponController>().carWeaponData.goodTarget.Count; j++)
		{
			if (liveTargets.Contains(weaponObj.GetComponent<CarWeaponController>().carWeaponData.goodTarget[j]))
			{
				targetPool.Add(weaponObj.GetComponent<CarWeaponController>().carWeaponData.goodTarget[j]);
				targetPool.Add(weaponObj.GetComponent<CarWeaponController>().carWeaponData.goodTarget[j]);
			}
		}
		for (int k = 0; k < oppositeCarData.carPartHpNow.Count; k++)
		{
			if (liveTargets.Contains(k) && !weaponObj.GetComponent<CarWeaponController>().carWeaponData.badTarget.Contains(k))
			{
				targetPool.Add(k);
			}
		}
		// If the weapon's preferences leave no live target in the pool, it falls back to a uniform
		// pick from the live set.
		if (targetPool.Count > 0)
		{
			weaponObj.GetComponent<CarWeaponController>().targetID = targetPool[UnityEngine.Random.Range(0, targetPool.Count)];
		}
		else
		{
			weaponObj.GetComponent<CarWeaponController>().targetID = liveTargets[UnityEngine.Random.Range(0, liveTargets.Count)];
		}
	}

	/// <summary>
	/// Chooses a hero target; the hero can either attack the enemy or work on its own car. Own
	/// parts are encoded as -j - 1, so own part 0 is -1 and own part 3 is -4, which keeps them
	/// apart from enemy parts and from 4 in a single list. Candidates are living enemy parts, 4 if
	/// enemy heroes live, and own parts at or below 90 % HP.
	/// </summary>
	public void ManageEnemyHeroAI(GameObject heroObj)
	{
		heroObj.GetComponent<CarHeroController>().manageAITime = 0f;
		CarData oppositeCarData = this.oppositeCarObj.GetComponent<CarController>().carData;
		List<int> candidateTargets = new List<int>();
		for (int i = 0; i < oppositeCarData.carPartHpNow.Count; i++)
		{
			if (oppositeCarData.carPartHpNow[i] > 0f)
			{
				candidateTargets.Add(i);
			}
		}
		if (this.oppositeCarObj.GetComponent<CarController>().CountAliveHeroNum() > 0)
		{
			candidateTargets.Add(4);
		}
		for (int j = 0; j < this.carData.carPartHpNow.Count; j++)
		{
			if (this.carData.carPartHpNow[j] <= 0.9f * this.carData.carPartHp[j])
			{
				candidateTargets.Add(-j - 1);
			}
		}
		// Pool weights: enemy candidate parts at or below 35 % HP once, own damaged parts at or
		// below 35 % once, each own burning part three more times, and the enemy heroes once. A
		// burning own part therefore outweighs any single enemy target at least 3 to 1, whatever
		// its HP.
		List<int> targetPool = new List<int>();
		for (int k = 0; k < oppositeCarData.carPartHpNow.Count; k++)
		{
			if (candidateTargets.Contains(k) && oppositeCarData.carPartHpNow[k] <= oppositeCarData.carPartHp[k] * 0.35f)
			{
				targetPool.Add(k);
			}
		}
		for (int l = 0; l < this.carData.carPartHpNow.Count; l++)
		{
			if (candidateTargets.Contains(-l - 1) && this.carData.carPartHpNow[l] <= this.carData.carPartHp[l] * 0.35f)
			{
				targetPool.Add(-l - 1);
			}
			if (this.carData.carPartOnFire[l])
			{
				targetPool.Add(-l - 1);
				targetPool.Add(-l - 1);
				targetPool.Add(-l - 1);
			}
		}
		if (candidateTargets.Contains(4))
		{
			targetPool.Add(4);
		}
		if (targetPool.Count > 0)
		{
			heroObj.GetComponent<CarHeroController>().targetID = targetPool[UnityEngine.Random.Range(0, targetPool.Count)];
		}
		else
		{
			heroObj.GetComponent<CarHeroController>().targetID = candidateTargets[UnityEngine.Random.Range(0, candidateTargets.Count)];
		}
		// Decodes a negative pick back into a part index and sets targetSelf; for example, -3
		// becomes own part 2. ManageEnemyAI relies on targetSelf to decide whose part HP to test.
		if (heroObj.GetComponent<CarHeroController>().targetID < 0)
		{
			heroObj.GetComponent<CarHeroController>().targetID = -heroObj.GetComponent<CarHeroController>().targetID - 1;
			heroObj.GetComponent<CarHeroController>().targetSelf = true;
		}
		else
		{
			heroObj.GetComponent<CarHeroController>().targetSelf = false;
		}
	}

	/// <summary>
	/// Builds the car's visuals and combat objects from carData and its car type record. The
	/// skeleton is loaded by the type's name and loops its move animation. Weapons and heroes are
	/// spawned at the type's slot positions, and a null is appended for each empty slot so that
	/// list indices match slot indices.
	/// </summary>
	public void GenerateCarObj(bool isPlayer)
	{
		SkeletonDataAsset skeletonDataAsset = Resources.Load("CarSkeleton/" + ReGameDataController.Instance.reCarTypeDataBase[this.carData.carTypeID].name + "/skeleton_SkeletonData") as SkeletonDataAsset;
		this.carSkeleton = SkeletonAnimation.NewSkeletonAnimationGameObject(skeletonDataAsset).gameObject;
		this.carSkeleton.transform.parent = base.transform;
		this.carSkeleton.transform.localPosition = Vector3.zero;
		this.carSkeleton.transform.localScale = Vector3.one;
		this.carSkeleton.GetComponent<SkeletonAnimation>().loop = true;
		this.carSkeleton.GetComponent<SkeletonAnimation>().AnimationName = "move";
		int nextSpawnNumber = 1;
		for (int i = 0; i < this.carData.carWeapons.Count; i++)
		{
			if (this.carData.carWeapons[i] != null)
			{
				GameObject carWeapon = NGUITools.AddChild(base.gameObject, CarFightController.Instance.carWeaponPrefab);
				carWeapon.transform.localPosition = ReGameDataController.Instance.reCarTypeDataBase[this.carData.carTypeID].weaponPos[i];
				// Depth comes from the slot position: z = 0.01 × (-1000 ± x + y). x counts
				// positively for the player and negatively for the enemy, which mirrors the
				// layering between the two sides. The whole vector is then scaled by 0.01; for
				// example, slot (50, 20) on the player car gives z = -9.3 and a final position of
				// (0.5, 0.2, -0.093).
				carWeapon.transform.localPosition = new Vector3(carWeapon.transform.localPosition.x, carWeapon.transform.localPosition.y, 0.01f * (-1000f + (isPlayer ? 1 : -1) * carWeapon.transform.localPosition.x + carWeapon.transform.localPosition.y));
				carWeapon.transform.localPosition *= 0.01f;
				carWeapon.GetComponent<CarWeaponController>().carWeaponData = this.carData.carWeapons[i];
				carWeapon.GetComponent<CarWeaponController>().selfCarObj = base.gameObject;
				// cdCount starts at 0 for the fight. The sneak-attack branch below overwrites it
				// with the full cd value for the side that holds the advantage.
				carWeapon.GetComponent<CarWeaponController>().carWeaponData.cdCount = 0f;
				carWeapon.GetComponent<CarWeaponController>().targetID = -1;
				nextSpawnNumber++;
				this.carWeaponObj.Add(carWeapon);
				// Applies only when the fight advantage is sneakAttack and this car holds it: the
				// player car when isPlayerAdvantage is true, the enemy car otherwise.
				if (CarFightController.Instance.fightAdvantage == FightAdvantage.sneakAttack && ((CarFightController.Instance.isPlayerAdvantage && base.gameObject == CarFightController.Instance.playerCar) || (!CarFightController.Instance.isPlayerAdvantage && base.gameObject == CarFightController.Instance.enemyCar)))
				{
					carWeapon.GetComponent<CarWeaponController>().carWeaponData.cdCount = carWeapon.GetComponent<CarWeaponController>().carWeaponData.cd;
				}
			}
			else
			{
				this.carWeaponObj.Add(null);
			}
		}
		for (int j = 0; j < this.carData.carHeros.Count; j++)
		{
			if (this.carData.carHeros[j] != null)
			{
				GameObject carHero = NGUITools.AddChild(base.gameObject, CarFightController.Instance.carHeroPrefab);
				carHero.transform.localPosition = ReGameDataController.Instance.reCarTypeDataBase[this.carData.carTypeID].heroPos[j];
				carHero.transform.localPosition = new Vector3(carHero.transform.localPosition.x, carHero.transform.localPosition.y, 0.01f * (-1000f + (isPlayer ? 1 : -1) * carHero.transform.localPosition.x + carHero.transform.localPosition.y));
				carHero.transform.localPosition *= 0.01f;
				carHero.GetComponent<CarHeroController>().heroData = this.carData.carHeros[j];
				carHero.GetComponent<CarHeroController>().selfCarObj = base.gameObject;
				// Hero attack power starts at 0, or at GlobalData.FullAttackPower for the
				// advantaged side in a sneak attack.
				carHero.GetComponent<CarHeroController>().heroData.attackPower = 0f;
				carHero.GetComponent<CarHeroController>().targetID = -1;
				nextSpawnNumber++;
				this.carHeroObj.Add(carHero);
				if (CarFightController.Instance.fightAdvantage == FightAdvantage.sneakAttack && ((CarFightController.Instance.isPlayerAdvantage && base.gameObject == CarFightController.Instance.playerCar) || (!CarFightController.Instance.isPlayerAdvantage && base.gameObject == CarFightController.Instance.enemyCar)))
				{
					carHero.GetComponent<CarHeroController>().heroData.attackPower = GlobalData.FullAttackPower;
				}
			}
			else
			{
				this.carHeroObj.Add(null);
			}
		}
		// Track emitters take the type's positions times 0.01, with no depth formula, and multiply
		// their particle start size by the type's trackScale.
		for (int k = 0; k < ReGameDataController.Instance.reCarTypeDataBase[this.carData.carTypeID].trackPos.Count; k++)
		{
			GameObject carTrack = NGUITools.AddChild(base.gameObject, CarFightController.Instance.carTrackPrefab);
			carTrack.transform.localPosition = ReGameDataController.Instance.reCarTypeDataBase[this.carData.carTypeID].trackPos[k] * 0.01f;
			carTrack.transform.Find("CarTrack").GetComponent<ParticleSystem>().startSize = carTrack.transform.Find("CarTrack").GetComponent<ParticleSystem>().startSize * ReGameDataController.Instance.reCarTypeDataBase[this.carData.carTypeID].trackScale;
		}
	}

	/// <summary>
	/// Applies a hit of damage, where negative values heal, to part hitType and handles its display
	/// and side effects. A label from the same source is reused and its running total updated;
	/// otherwise a new label is created. The HP change follows, and for positive damage the
	/// weapon's special effect and a fire roll come after it.
	/// </summary>
	public void ChangeHp(float damage, GameObject source, bool isCrit, Transform hitPos, int hitType = 0)
	{
		bool merged = false;
		// Scans from the end, so removing destroyed (null) labels does not shift entries still to
		// be visited.
		for (int i = this.damageTextList.Count - 1; i >= 0; i--)
		{
			if (this.damageTextList[i] != null)
			{
				if (source != null && this.damageTextList[i].GetComponent<DamageTextSource>().sourceObj == source)
				{
					float totalDamage = damage + this.damageTextList[i].GetComponent<DamageTextSource>().damage;
					// Labels show the negated total: 100 damage reads -100, and a heal of -30
					// reads +30, since only positive values get an explicit plus sign.
					this.damageTextList[i].GetComponent<UILabel>().text = ((-totalDamage <= 0f) ? string.Empty : "+") + (-totalDamage).ToString("f0");
					if (damage >= 0f)
					{
						this.damageTextList[i].GetComponent<UILabel>().color = ((!isCrit) ? this.damageTextList[i].GetComponent<UILabel>().color : Color.red);
						// The font grows on each hit by the total damage, plus 10 on a crit, and
						// is capped at 60 for merged labels, against 40 for new ones in
						// CarHeadShowDamage.
						this.damageTextList[i].GetComponent<UILabel>().fontSize += ((!isCrit) ? 0 : 10) + Mathf.Max((int)totalDamage, 0);
						this.damageTextList[i].GetComponent<UILabel>().fontSize = Mathf.Min(60, this.damageTextList[i].GetComponent<UILabel>().fontSize);
					}
					else
					{
						this.damageTextList[i].GetComponent<UILabel>().color = Color.green;
						this.damageTextList[i].GetComponent<UILabel>().fontSize = (isCrit ? 60 : 40);
					}
					this.damageTextList[i].GetComponent<DamageTextSource>().damage = totalDamage;
					// Restarting the scale tween and refreshing leftTime makes the merged label
					// pop again and stay for the full display time.
					this.damageTextList[i].GetComponent<TweenScale>().ResetToBeginning();
					this.damageTextList[i].GetComponent<TweenScale>().PlayForward();
					this.damageTextList[i].GetComponent<DamageTextSource>().leftTime = GlobalData.damageTextStayTime;
					merged = true;
					break;
				}
			}
			else
			{
				this.damageTextList.Remove(this.damageTextList[i]);
			}
		}
		if (!merged)
		{
			this.CarHeadShowDamage(damage, source, isCrit, hitPos.position + new Vector3(UnityEngine.Random.Range(-0.05f, 0.05f), 0f, 0f));
		}
		// HP changes after the label work, with the sign flipped, so positive damage lowers the
		// part and negative damage raises it.
		this.carData.ChangeCarPartHp(-damage, hitType);
		if (damage > 0f)
		{
			if (source.GetComponent<CarWeaponController>() != null)
			{
				if (source.GetComponent<CarWeaponController>().carWeaponData.speEffect == "电磁干扰")
				{
					// This effect extends elecTime by speEffectRate × 1.25, spread over all the
					// bullets of a volley. For example, rate 2 with 2 rounds of 5 bullets gives
					// 0.25 s per hit, or 2.5 s for a full volley.
					this.elecTime += source.GetComponent<CarWeaponController>().carWeaponData.speEffectRate * 1.25f / ((float)source.GetComponent<CarWeaponController>().carWeaponData.shootRound * (float)source.GetComponent<CarWeaponController>().carWeaponData.bulletPerShoot);
				}
				else if (source.GetComponent<CarWeaponController>().carWeaponData.speEffect == "爆炸")
				{
					// This effect splashes damage × 0.12 × speEffectRate onto every other part and
					// every spawned hero of this car; 100 damage at rate 1 deals 12 to each.
					float splashDamage = damage * (0.12f * source.GetComponent<CarWeaponController>().carWeaponData.speEffectRate);
					for (int j = 0; j < this.carData.carPartHpNow.Count; j++)
					{
						if (j != hitType)
						{
							this.carData.ChangeCarPartHp(-splashDamage, j);
						}
					}
					for (int k = 0; k < this.carHeroObj.Count; k++)
					{
						if (this.carHeroObj[k] != null)
						{
							this.carHeroObj[k].GetComponent<CarHeroController>().heroData.ChangeHp(-splashDamage);
						}
					}
				}
				else if (source.GetComponent<CarWeaponController>().carWeaponData.speEffect == "穿甲")
				{
					// This effect adds damage × 0.25 × speEffectRate to part 0 on top of the
					// normal hit, even when part 0 was the part hit.
					this.carData.ChangeCarPartHp(-damage * (0.25f * source.GetComponent<CarWeaponController>().carWeaponData.speEffectRate), 0);
				}
			}
			if (!this.carData.carPartOnFire[hitType])
			{
				// Fire chance is half the damage as a fraction of the part's maximum HP, plus a
				// per-bullet bonus for the flame effect. The sum is multiplied by 1 + 0.5 × max(0,
				// 3 − ⌊4 × hpNow / hp⌋) of part 3. For example, 40 damage on a 200 HP part gives
				// 0.1; with part 3 at 30 % the floor is 1 and the multiplier 2, so the chance is
				// 0.2. With part 3 at 75 % or more, the multiplier is 1.
				float fireChance = (0.5f * damage / this.carData.carPartHp[hitType] + ((source.GetComponent<CarWeaponController>() == null || !(source.GetComponent<CarWeaponController>().carWeaponData.speEffect == "火焰")) ? 0f : (0.15f * source.GetComponent<CarWeaponController>().carWeaponData.speEffectRate / ((float)source.GetComponent<CarWeaponController>().carWeaponData.shootRound * (float)source.GetComponent<CarWeaponController>().carWeaponData.bulletPerShoot)))) * (1f + 0.5f * Mathf.Max(0, 3 - (int)(this.carData.carPartHpNow[3] * 4f / this.carData.carPartHp[3])));
				if (UnityEngine.Random.value < fireChance)
				{
					this.carData.carPartOnFire[hitType] = true;
					this.carOnFireObj[hitType] = NGUITools.AddChild(base.gameObject, RePrefabController.Instance.carOnFirePrefab);
					List<float> hitBox = ReGameDataController.Instance.reCarTypeDataBase[this.carData.carTypeID].hitBox;
					// The fire appears at a random point within the type's hitBox. Entries 2 and 3
					// bound x on the negative and positive side, and entries 1 and 0 bound y, in
					// the same 0.01 units as the other positions.
					this.carOnFireObj[hitType].transform.localPosition = new Vector3(UnityEngine.Random.Range(-hitBox[2] * 0.01f, hitBox[3] * 0.01f), UnityEngine.Random.Range(-hitBox[1] * 0.01f, hitBox[0] * 0.01f), -0.2f);
				}
			}
			// From the second car fight on, any positive hit on a car other than the enemy car
			// requests tutorial step 45.
			if (ReGameController.Instance.worldData.carFightCount >= 2 && CarFightController.Instance.enemyCar != base.gameObject)
			{
				TutorialController.Instance.MainTutorialStart(45);
			}
		}
	}

	/// <summary>
	/// Counts spawned heroes that are not in the dead state. Null entries for empty seats are
	/// skipped, so an empty list counts 0.
	/// </summary>
	public int CountAliveHeroNum()
	{
		int aliveCount = 0;
		for (int i = 0; i < this.carHeroObj.Count; i++)
		{
			if (this.carHeroObj[i] != null && this.carHeroObj[i].GetComponent<CarHeroController>().heroState != ArmyNormalState.dead)
			{
				aliveCount++;
			}
		}
		return aliveCount;
	}

	/// <summary>
	/// Redraws the status panel every fighting frame by finding children by name. The panel must
	/// contain a StatusN child for each part, plus CarHeroStatus, TotalHpBar, Name and AddInfo;
	/// MoveUI is optional.
	/// </summary>
	private void ManageStatusUI()
	{
		for (int i = 0; i < this.carData.carPartHpNow.Count; i++)
		{
			this.carStatusUI.transform.Find("Status" + i).Find("Label").GetComponent<UILabel>().text = this.carData.carPartHpNow[i].ToString("f0") + "/" + this.carData.carPartHp[i].ToString("f0");
			this.carStatusUI.transform.Find("Status" + i).Find("Bar").GetComponent<UISprite>().fillAmount = this.carData.carPartHpNow[i] / this.carData.carPartHp[i];
		}
		this.carStatusUI.transform.Find("CarHeroStatus").Find("Label").GetComponent<UILabel>().text = this.CountAliveHeroNum() + "/" + this.carData.carHeros.Count;
		Transform totalHpBar = this.carStatusUI.transform.Find("TotalHpBar");
		totalHpBar.Find("Label").GetComponent<UILabel>().text = this.carData.totalHpNow.ToString("f0") + "/" + this.carData.totalHp.ToString("f0");
		// HpAddBar snaps to the true HP ratio, clamped to 1, with totalHp floored at 1 to avoid
		// dividing by zero. HpBar tweens up toward it on healing and snaps down on damage.
		// HpFollowBar tweens down on damage and snaps up on healing, so each gain or loss shows as
		// a lagging strip.
		totalHpBar.Find("HpAddBar").localScale = new Vector3(Mathf.Min(1f, this.carData.totalHpNow / Mathf.Max(1f, this.carData.totalHp)), 1f, 1f);
		if (totalHpBar.Find("HpBar").localScale.x < totalHpBar.Find("HpAddBar").localScale.x)
		{
			// The tween restarts only when it is idle or aimed at an old target, so frames with an
			// unchanged ratio do not restart it.
			if (!totalHpBar.Find("HpBar").GetComponent<TweenScale>().enabled || totalHpBar.Find("HpBar").GetComponent<TweenScale>().to != totalHpBar.Find("HpAddBar").localScale)
			{
				totalHpBar.Find("HpBar").GetComponent<TweenScale>().from = totalHpBar.Find("HpBar").localScale;
				totalHpBar.Find("HpBar").GetComponent<TweenScale>().to = totalHpBar.Find("HpAddBar").localScale;
				totalHpBar.Find("HpBar").GetComponent<TweenScale>().ResetToBeginning();
				totalHpBar.Find("HpBar").GetComponent<TweenScale>().PlayForward();
			}
		}
		else
		{
			totalHpBar.Find("HpBar").localScale = totalHpBar.Find("HpAddBar").localScale;
		}
		if (totalHpBar.Find("HpFollowBar").localScale.x > totalHpBar.Find("HpAddBar").localScale.x)
		{
			if (!totalHpBar.Find("HpFollowBar").GetComponent<TweenScale>().enabled || totalHpBar.Find("HpFollowBar").GetComponent<TweenScale>().to != totalHpBar.Find("HpAddBar").localScale)
			{
				totalHpBar.Find("HpFollowBar").GetComponent<TweenScale>().from = totalHpBar.Find("HpFollowBar").localScale;
				totalHpBar.Find("HpFollowBar").GetComponent<TweenScale>().to = totalHpBar.Find("HpAddBar").localScale;
				totalHpBar.Find("HpFollowBar").GetComponent<TweenScale>().ResetToBeginning();
				totalHpBar.Find("HpFollowBar").GetComponent<TweenScale>().PlayForward();
			}
		}
		else
		{
			totalHpBar.Find("HpFollowBar").localScale = totalHpBar.Find("HpAddBar").localScale;
		}
		if (this.carStatusUI.transform.Find("MoveUI") != null)
		{
			// The shown speed is nowCarSpeed times the part-HP speed factor times 100; for
			// example, 0.8 × 0.9 × 100 reads 72km/h.
			this.carStatusUI.transform.Find("MoveUI").Find("Label").GetComponent<UILabel>().text = Mathf.RoundToInt(this.nowCarSpeed * this.carData.GetPartHpSpeedChange() * 100f) + "km/h";
			for (int i2 = 0; i2 < 5; i2++)
			{
				// Move button tint: the hovered button gets a highlight colour, the active move
				// type white, and the rest gray. Hover takes precedence over active.
				if (UICamera.hoveredObject == this.carStatusUI.transform.Find("MoveUI").Find(i2.ToString()).gameObject)
				{
					this.carStatusUI.transform.Find("MoveUI").Find(i2.ToString()).GetComponent<UISprite>().color = new Color(0.88235295f, 0.78431374f, 0.5882353f);
				}
				else if (i2 == (int)this.carMoveType)
				{
					this.carStatusUI.transform.Find("MoveUI").Find(i2.ToString()).GetComponent<UISprite>().color = Color.white;
				}
				else
				{
					this.carStatusUI.transform.Find("MoveUI").Find(i2.ToString()).GetComponent<UISprite>().color = Color.gray;
				}
			}
		}
		// The localized type name has a level text removed from it; that text is built from
		// campBuildingLv[3] and a localized suffix.
		this.carStatusUI.transform.Find("Name").GetComponent<UILabel>().text = LTLocalization.GetText(ReGameDataController.Instance.reCarTypeDataBase[this.carData.carTypeID].name).Replace(ReGameController.Instance.worldData.campBuildingLv[3] + LTLocalization.GetText("级"), string.Empty);
		// The player car shows a Roman numeral from campBuildingLv[3] plus a localized suffix,
		// while the enemy car shows its weapon-type name instead.
		this.carStatusUI.transform.Find("AddInfo").GetComponent<UILabel>().text = ((!(CarFightController.Instance.enemyCar == base.gameObject)) ? (GlobalData.RomanNumText[ReGameController.Instance.worldData.campBuildingLv[3]] + LTLocalization.GetText("型")) : LTLocalization.GetText(GlobalData.CarWeaponTypeName[this.carData.carWeaponTypeID]));
	}

	/// <summary>
	/// Places the hole at the hit's world position, then forces its local z to -0.01. Its size is a
	/// random 60–100 % of 0.1 × scale, and its alpha a random 0.1–0.5.
	/// </summary>
	public void AddBulletHole(Transform hitPos, float scale)
	{
		GameObject bulletHole = NGUITools.AddChild(base.gameObject, RePrefabController.Instance.bulletHole);
		bulletHole.transform.position = hitPos.position;
		bulletHole.transform.localPosition = new Vector3(bulletHole.transform.localPosition.x, bulletHole.transform.localPosition.y, -0.01f);
		bulletHole.transform.localScale = new Vector3(0.1f, 0.1f, 1f) * UnityEngine.Random.Range(0.6f, 1f) * scale;
		bulletHole.GetComponent<SpriteRenderer>().color = new Color(bulletHole.GetComponent<SpriteRenderer>().color.r, bulletHole.GetComponent<SpriteRenderer>().color.g, bulletHole.GetComponent<SpriteRenderer>().color.b, UnityEngine.Random.Range(0.1f, 0.5f));
	}

	/// <summary>
	/// Drops one label from tracking; ChangeHp also removes destroyed labels as it meets them.
	/// </summary>
	public void RemoveDamageText(GameObject damageText)
	{
		this.damageTextList.Remove(damageText);
	}

	/// <summary>
	/// Spawns a new floating label on the fight UI and records which car and which source own it,
	/// so later hits from the same source merge into it through ChangeHp. Font sizes here are
	/// capped lower than for merged labels.
	/// </summary>
	public void CarHeadShowDamage(float damage, GameObject source, bool isCrit, Vector3 pos)
	{
		GameObject damageText = NGUITools.AddChild(CarFightController.Instance.carFightUI, RePrefabController.Instance.damageTextPrefab);
		damageText.GetComponent<UILabel>().text = ((-damage <= 0f) ? string.Empty : "+") + (-damage).ToString("f0");
		if (damage >= 0f)
		{
			damageText.GetComponent<UILabel>().color = ((!isCrit) ? damageText.GetComponent<UILabel>().color : Color.red);
			damageText.GetComponent<UILabel>().fontSize += ((!isCrit) ? 0 : 10) + Mathf.Max((int)damage, 0);
			damageText.GetComponent<UILabel>().fontSize = Mathf.Min(40, damageText.GetComponent<UILabel>().fontSize);
		}
		else
		{
			damageText.GetComponent<UILabel>().color = Color.green;
			damageText.GetComponent<UILabel>().fontSize = (isCrit ? 35 : 25);
		}
		damageText.GetComponent<DamageTextSource>().creater_Car = this;
		damageText.GetComponent<DamageTextSource>().sourceObj = source;
		damageText.GetComponent<DamageTextSource>().damage = damage;
		damageText.GetComponent<DamageTextSource>().leftTime = GlobalData.damageTextStayTime;
		damageText.transform.position = new Vector3(pos.x, pos.y, 0f);
		damageText.GetComponent<DestroyAfterTimeOld>().stopped = true;
		this.damageTextList.Add(damageText);
	}
}
