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

	public List<GameObject> carOnFireObj;

	public List<float> carPutOutFireRateCount;

	public GameObject carStatusUI;

	public GameObject oppositeCarObj;

	public List<GameObject> carWeaponObj;

	public List<GameObject> carHeroObj;

	public List<GameObject> damageTextList;

	public GameObject carCrashSpark;

	private float AIManageTimeCount = 15f;

	public void ResetToBegining()
	{
		this.carMoveType = CarMoveType.keep;
		this.nowCarSpeed = 0f;
		this.defeated = false;
		this.elecTime = 0f;
		// Cleanup assumes exactly four part slots, indices 0..3, with index 4 used elsewhere for
		// the crew.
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

	public IEnumerator StartAutoExplode()
	{
		float totalTime = 4f;
		// The loop runs until about four seconds of random 0.25-0.7 s gaps have been used up,
		// which gives roughly 6 to 16 small explosions. It stops early if the fight view is
		// deactivated.
		while (totalTime >= 0f)
		{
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
		GameObject gameObject = NGUITools.AddChild(base.gameObject, Resources.Load("SpePrefab/小爆炸") as GameObject);
		gameObject.transform.position = base.transform.position + new Vector3(UnityEngine.Random.Range(-0.2f, 0.2f), UnityEngine.Random.Range(-0.4f, 0.4f), -0.1f);
		gameObject.AddComponent<DestructWhenDisable>();
	}

	private void Update()
	{
		if (CarFightController.Instance.carFightState != FightState.notFighting)
		{
			this.ManageStatusUI();
			this.ManagePartOnFire();
			if (CarFightController.Instance.enemyCar == base.gameObject || CarFightController.Instance.carAutoStyle == CarFightAutoStyle.AllAuto || CarFightController.Instance.carAutoStyle == CarFightAutoStyle.AutoAttack)
			{
				this.ManageEnemyAI();
			}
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
	/// The emitters are stopped first and the object is destroyed a second later, so the particles
	/// already in the air can fade. The slot is cleared at once so a new fire on the same part can
	/// take it.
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

	public void PutOutFire(int targetID)
	{
		this.carData.carPartOnFire[targetID] = false;
		this.carPutOutFireRateCount[targetID] = 0f;
		base.StartCoroutine(this.DestroyFireObj(targetID));
	}

	public void ManagePartOnFire()
	{
		for (int i = 0; i < this.carData.carPartOnFire.Count; i++)
		{
			if (this.carData.carPartOnFire[i])
			{
				// A burning part loses 1% of its max HP per second.
				this.carData.ChangeCarPartHp((-0.01f * this.carData.carPartHp[i]) * Time.deltaTime, i);
			}
		}
	}

	public void MoveTypeButtonClicked(GameObject buttonClicked)
	{
		// Each move button is named with its CarMoveType integer value.
		this.carMoveType = (CarMoveType)int.Parse(buttonClicked.name);
	}

	/// <summary>
	/// The AI steers toward the average midpoint of the ranges of its mounted weapons. Full speed
	/// is used when the gap is more than 100*speed away from it, half speed when it is more than
	/// min(50*speed, 100) away, and the car keeps its speed otherwise. With no weapons it picks one
	/// of the five move types at random.
	/// </summary>
	public void ManageAICarMoveType()
	{
		float num = 0f;
		int num2 = 0;
		for (int i = 0; i < this.carData.carWeapons.Count; i++)
		{
			if (this.carData.carWeapons[i] != null)
			{
				num += (this.carData.carWeapons[i].distance[0] + this.carData.carWeapons[i].distance[1]) * 0.5f;
				num2++;
			}
		}
		if (num2 > 0)
		{
			num /= (float)num2;
			if (CarFightController.Instance.CarDistance - num > 100f * this.carData.speed)
			{
				this.carMoveType = CarMoveType.fullSpeedClose;
			}
			else if (CarFightController.Instance.CarDistance - num < -100f * this.carData.speed)
			{
				this.carMoveType = CarMoveType.fullSpeedFar;
			}
			else if (CarFightController.Instance.CarDistance - num > Mathf.Min(50f * this.carData.speed, 100f))
			{
				this.carMoveType = CarMoveType.halfSpeedClose;
			}
			else if (CarFightController.Instance.CarDistance - num < -Mathf.Min(50f * this.carData.speed, 100f))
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
			// Range(int,int) excludes the upper bound, so this yields 0..4, matching the five move
			// buttons in ManageStatusUI.
			this.carMoveType = (CarMoveType)UnityEngine.Random.Range(0, 5);
		}
	}

	public void ManageEnemyAI()
	{
		for (int i = 0; i < this.carWeaponObj.Count; i++)
		{
			if (this.carWeaponObj[i] != null)
			{
				// A weapon gets a new target right away when it has none (-1), when its part
				// target has reached 0 HP, or when it targets the crew (4) and no crew member is
				// alive. Otherwise it only re-picks after AIManageTimeCount seconds have built up.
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
				// A hero re-targets at once when its enemy part is destroyed, when its own repair
				// target is back to at least 90% HP, or when no enemy crew is left. The 90%
				// cut-off matches the point at which ManageEnemyHeroAI stops listing a part for
				// repair.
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

	public void ManageEnemyWeaponAI(GameObject weaponObj)
	{
		weaponObj.GetComponent<CarWeaponController>().manageAITime = 0f;
		CarData carData = this.oppositeCarObj.GetComponent<CarController>().carData;
		List<int> list = new List<int>();
		for (int i = 0; i < carData.carPartHpNow.Count; i++)
		{
			if (carData.carPartHpNow[i] > 0f)
			{
				list.Add(i);
			}
		}
		if (this.oppositeCarObj.GetComponent<CarController>().CountAliveHeroNum() > 0)
		{
			list.Add(4);
		}
		// This is a weighted pool. Each preferred target is added twice here and each neutral
		// target once below, so goodTarget parts are picked about twice as often as the rest, and
		// badTarget parts come up only if they also appear in goodTarget.
		List<int> list2 = new List<int>();
		for (int j = 0; j < weaponObj.GetComponent<CarWeaponController>().carWeaponData.goodTarget.Count; j++)
		{
			if (list.Contains(weaponObj.GetComponent<CarWeaponController>().carWeaponData.goodTarget[j]))
			{
				list2.Add(weaponObj.GetComponent<CarWeaponController>().carWeaponData.goodTarget[j]);
				list2.Add(weaponObj.GetComponent<CarWeaponController>().carWeaponData.goodTarget[j]);
			}
		}
		for (int k = 0; k < carData.carPartHpNow.Count; k++)
		{
			if (list.Contains(k) && !weaponObj.GetComponent<CarWeaponController>().carWeaponData.badTarget.Contains(k))
			{
				list2.Add(k);
			}
		}
		if (list2.Count > 0)
		{
			weaponObj.GetComponent<CarWeaponController>().targetID = list2[UnityEngine.Random.Range(0, list2.Count)];
		}
		else
		{
			// This fallback picks from every live target. If the enemy has no live part and no
			// living crew, the list is empty, Range(0,0) returns 0 and the indexer throws.
			weaponObj.GetComponent<CarWeaponController>().targetID = list[UnityEngine.Random.Range(0, list.Count)];
		}
	}

	public void ManageEnemyHeroAI(GameObject heroObj)
	{
		heroObj.GetComponent<CarHeroController>().manageAITime = 0f;
		CarData carData = this.oppositeCarObj.GetComponent<CarController>().carData;
		List<int> list = new List<int>();
		for (int i = 0; i < carData.carPartHpNow.Count; i++)
		{
			if (carData.carPartHpNow[i] > 0f)
			{
				list.Add(i);
			}
		}
		if (this.oppositeCarObj.GetComponent<CarController>().CountAliveHeroNum() > 0)
		{
			list.Add(4);
		}
		for (int j = 0; j < this.carData.carPartHpNow.Count; j++)
		{
			if (this.carData.carPartHpNow[j] <= 0.9f * this.carData.carPartHp[j])
			{
				// Repair targets on this car are stored as negative values, -j-1, so part 0
				// becomes -1 and they never clash with enemy part indices 0..3 or the crew target
				// 4. They are decoded back further down.
				list.Add(-j - 1);
			}
		}
		List<int> list2 = new List<int>();
		for (int k = 0; k < carData.carPartHpNow.Count; k++)
		{
			if (list.Contains(k) && carData.carPartHpNow[k] <= carData.carPartHp[k] * 0.35f)
			{
				list2.Add(k);
			}
		}
		for (int l = 0; l < this.carData.carPartHpNow.Count; l++)
		{
			if (list.Contains(-l - 1) && this.carData.carPartHpNow[l] <= this.carData.carPartHp[l] * 0.35f)
			{
				list2.Add(-l - 1);
			}
			// A burning part of this car is added three more times, so putting out a fire is
			// strongly weighted over the other choices.
			if (this.carData.carPartOnFire[l])
			{
				list2.Add(-l - 1);
				list2.Add(-l - 1);
				list2.Add(-l - 1);
			}
		}
		if (list.Contains(4))
		{
			list2.Add(4);
		}
		if (list2.Count > 0)
		{
			heroObj.GetComponent<CarHeroController>().targetID = list2[UnityEngine.Random.Range(0, list2.Count)];
		}
		else
		{
			heroObj.GetComponent<CarHeroController>().targetID = list[UnityEngine.Random.Range(0, list.Count)];
		}
		// A negative pick is a repair target on this car: it is decoded back to the part index
		// (for example -3 becomes 2), and targetSelf tells the hero to act on its own car.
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

	public void GenerateCarObj(bool isPlayer)
	{
		SkeletonDataAsset skeletonDataAsset = Resources.Load("CarSkeleton/" + ReGameDataController.Instance.reCarTypeDataBase[this.carData.carTypeID].name + "/skeleton_SkeletonData") as SkeletonDataAsset;
		this.carSkeleton = SkeletonAnimation.NewSkeletonAnimationGameObject(skeletonDataAsset).gameObject;
		this.carSkeleton.transform.parent = base.transform;
		this.carSkeleton.transform.localPosition = Vector3.zero;
		this.carSkeleton.transform.localScale = Vector3.one;
		this.carSkeleton.GetComponent<SkeletonAnimation>().loop = true;
		this.carSkeleton.GetComponent<SkeletonAnimation>().AnimationName = "move";
		int num = 1;
		for (int i = 0; i < this.carData.carWeapons.Count; i++)
		{
			if (this.carData.carWeapons[i] != null)
			{
				GameObject gameObject = NGUITools.AddChild(base.gameObject, CarFightController.Instance.carWeaponPrefab);
				gameObject.transform.localPosition = ReGameDataController.Instance.reCarTypeDataBase[this.carData.carTypeID].weaponPos[i];
				// Depth is set from x and y so mounted parts layer in screen order. Flipping the
				// sign of x for the enemy car keeps that ordering right on the mirrored side.
				// Every component is then divided by 100 on the next line.
				gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x, gameObject.transform.localPosition.y, 0.01f * (-1000f + (float)(isPlayer ? 1 : -1) * gameObject.transform.localPosition.x + gameObject.transform.localPosition.y));
				gameObject.transform.localPosition *= 0.01f;
				gameObject.GetComponent<CarWeaponController>().carWeaponData = this.carData.carWeapons[i];
				gameObject.GetComponent<CarWeaponController>().selfCarObj = base.gameObject;
				gameObject.GetComponent<CarWeaponController>().carWeaponData.cdCount = 0f;
				gameObject.GetComponent<CarWeaponController>().targetID = -1;
				num++;
				this.carWeaponObj.Add(gameObject);
				// In a sneak attack the advantaged side starts with weapons at full cooldown count
				// and heroes at full attack power, so they can act from the first frame.
				if (CarFightController.Instance.fightAdvantage == FightAdvantage.sneakAttack && ((CarFightController.Instance.isPlayerAdvantage && base.gameObject == CarFightController.Instance.playerCar) || (!CarFightController.Instance.isPlayerAdvantage && base.gameObject == CarFightController.Instance.enemyCar)))
				{
					gameObject.GetComponent<CarWeaponController>().carWeaponData.cdCount = gameObject.GetComponent<CarWeaponController>().carWeaponData.cd;
				}
			}
			else
			{
				// Null placeholders keep carWeaponObj and carHeroObj aligned with the slot indices
				// in carData, and every loop over them skips the nulls.
				this.carWeaponObj.Add(null);
			}
		}
		for (int j = 0; j < this.carData.carHeros.Count; j++)
		{
			if (this.carData.carHeros[j] != null)
			{
				GameObject gameObject2 = NGUITools.AddChild(base.gameObject, CarFightController.Instance.carHeroPrefab);
				gameObject2.transform.localPosition = ReGameDataController.Instance.reCarTypeDataBase[this.carData.carTypeID].heroPos[j];
				gameObject2.transform.localPosition = new Vector3(gameObject2.transform.localPosition.x, gameObject2.transform.localPosition.y, 0.01f * (-1000f + (float)(isPlayer ? 1 : -1) * gameObject2.transform.localPosition.x + gameObject2.transform.localPosition.y));
				gameObject2.transform.localPosition *= 0.01f;
				gameObject2.GetComponent<CarHeroController>().heroData = this.carData.carHeros[j];
				gameObject2.GetComponent<CarHeroController>().selfCarObj = base.gameObject;
				gameObject2.GetComponent<CarHeroController>().heroData.attackPower = 0f;
				gameObject2.GetComponent<CarHeroController>().targetID = -1;
				num++;
				this.carHeroObj.Add(gameObject2);
				if (CarFightController.Instance.fightAdvantage == FightAdvantage.sneakAttack && ((CarFightController.Instance.isPlayerAdvantage && base.gameObject == CarFightController.Instance.playerCar) || (!CarFightController.Instance.isPlayerAdvantage && base.gameObject == CarFightController.Instance.enemyCar)))
				{
					gameObject2.GetComponent<CarHeroController>().heroData.attackPower = GlobalData.FullAttackPower;
				}
			}
			else
			{
				this.carHeroObj.Add(null);
			}
		}
		for (int k = 0; k < ReGameDataController.Instance.reCarTypeDataBase[this.carData.carTypeID].trackPos.Count; k++)
		{
			GameObject gameObject3 = NGUITools.AddChild(base.gameObject, CarFightController.Instance.carTrackPrefab);
			gameObject3.transform.localPosition = ReGameDataController.Instance.reCarTypeDataBase[this.carData.carTypeID].trackPos[k] * 0.01f;
			gameObject3.transform.Find("CarTrack").GetComponent<ParticleSystem>().startSize = gameObject3.transform.Find("CarTrack").GetComponent<ParticleSystem>().startSize * ReGameDataController.Instance.reCarTypeDataBase[this.carData.carTypeID].trackScale;
		}
	}

	public void ChangeHp(float damage, GameObject source, bool isCrit, Transform hitPos, int hitType = 0)
	{
		bool flag = false;
		// A damage text that has already been destroyed shows up as null and is dropped here. The
		// loop runs backward so that removing an entry does not skip the next one.
		for (int i = this.damageTextList.Count - 1; i >= 0; i--)
		{
			if (this.damageTextList[i] != null)
			{
				// Hits from the same source are merged into its live label. The total is summed
				// and the label is restarted and kept alive, instead of spawning a new one. The
				// merged label may grow up to size 60, while a fresh one is capped at 40.
				if (source != null && this.damageTextList[i].GetComponent<DamageTextSource>().sourceObj == source)
				{
					float num = damage + this.damageTextList[i].GetComponent<DamageTextSource>().damage;
					// The shown number is the negated amount, so healing (negative damage) shows
					// with a "+" and damage shows as a plain number.
					this.damageTextList[i].GetComponent<UILabel>().text = ((-num <= 0f) ? string.Empty : "+") + (-num).ToString("f0");
					if (damage >= 0f)
					{
						this.damageTextList[i].GetComponent<UILabel>().color = ((!isCrit) ? this.damageTextList[i].GetComponent<UILabel>().color : Color.red);
						this.damageTextList[i].GetComponent<UILabel>().fontSize += ((!isCrit) ? 0 : 10) + Mathf.Max((int)num, 0);
						this.damageTextList[i].GetComponent<UILabel>().fontSize = Mathf.Min(60, this.damageTextList[i].GetComponent<UILabel>().fontSize);
					}
					else
					{
						this.damageTextList[i].GetComponent<UILabel>().color = Color.green;
						this.damageTextList[i].GetComponent<UILabel>().fontSize = (isCrit ? 60 : 40);
					}
					this.damageTextList[i].GetComponent<DamageTextSource>().damage = num;
					this.damageTextList[i].GetComponent<TweenScale>().ResetToBeginning();
					this.damageTextList[i].GetComponent<TweenScale>().PlayForward();
					this.damageTextList[i].GetComponent<DamageTextSource>().leftTime = GlobalData.damageTextStayTime;
					flag = true;
					break;
				}
			}
			else
			{
				this.damageTextList.Remove(this.damageTextList[i]);
			}
		}
		if (!flag)
		{
			this.CarHeadShowDamage(damage, source, isCrit, hitPos.position + new Vector3(UnityEngine.Random.Range(-0.05f, 0.05f), 0f, 0f));
		}
		this.carData.ChangeCarPartHp(-damage, hitType);
		if (damage > 0f)
		{
			// source must not be null when damage is positive; this line and the fire roll
			// dereference it.
			if (source.GetComponent<CarWeaponController>() != null)
			{
				if (source.GetComponent<CarWeaponController>().carWeaponData.speEffect == "电磁干扰")
				{
					// The per-bullet share is divided across shootRound*bulletPerShoot, so a
					// multi-shot weapon adds the same total stun per volley as a single shot
					// would.
					this.elecTime += source.GetComponent<CarWeaponController>().carWeaponData.speEffectRate * 1.25f / ((float)source.GetComponent<CarWeaponController>().carWeaponData.shootRound * (float)source.GetComponent<CarWeaponController>().carWeaponData.bulletPerShoot);
				}
				else if (source.GetComponent<CarWeaponController>().carWeaponData.speEffect == "爆炸")
				{
					// The splash damage is 12% of the hit times the effect rate, applied to every
					// other part and to every crew member still assigned. The part that was hit is
					// skipped because it already took the full damage.
					float num2 = damage * (0.12f * source.GetComponent<CarWeaponController>().carWeaponData.speEffectRate);
					for (int j = 0; j < this.carData.carPartHpNow.Count; j++)
					{
						if (j != hitType)
						{
							this.carData.ChangeCarPartHp(-num2, j);
						}
					}
					for (int k = 0; k < this.carHeroObj.Count; k++)
					{
						if (this.carHeroObj[k] != null)
						{
							this.carHeroObj[k].GetComponent<CarHeroController>().heroData.ChangeHp(-num2);
						}
					}
				}
				else if (source.GetComponent<CarWeaponController>().carWeaponData.speEffect == "穿甲")
				{
					this.carData.ChangeCarPartHp(-damage * (0.25f * source.GetComponent<CarWeaponController>().carWeaponData.speEffectRate), 0);
				}
			}
			if (!this.carData.carPartOnFire[hitType])
			{
				// Fire chance per hit = (half the damage as a share of the part's max HP, plus a
				// per-bullet bonus for fire weapons) times a multiplier of 1 + 0.5 per missing
				// quarter of part 3's HP. Example: part 3 at 40% gives (int)(0.4*4)=1, so 3-1=2
				// and the factor is 2.0; a 50-damage hit on a 500-HP part then gives 0.05*2=0.1, a
				// 10% chance.
				float num3 = (0.5f * damage / this.carData.carPartHp[hitType] + ((source.GetComponent<CarWeaponController>() == null || !(source.GetComponent<CarWeaponController>().carWeaponData.speEffect == "火焰")) ? 0f : (0.15f * source.GetComponent<CarWeaponController>().carWeaponData.speEffectRate / ((float)source.GetComponent<CarWeaponController>().carWeaponData.shootRound * (float)source.GetComponent<CarWeaponController>().carWeaponData.bulletPerShoot)))) * (1f + 0.5f * (float)Mathf.Max(0, 3 - (int)(this.carData.carPartHpNow[3] * 4f / this.carData.carPartHp[3])));
				if (UnityEngine.Random.value < num3)
				{
					this.carData.carPartOnFire[hitType] = true;
					this.carOnFireObj[hitType] = NGUITools.AddChild(base.gameObject, RePrefabController.Instance.carOnFirePrefab);
					List<float> list = ReGameDataController.Instance.reCarTypeDataBase[this.carData.carTypeID].hitBox;
					this.carOnFireObj[hitType].transform.localPosition = new Vector3(UnityEngine.Random.Range(-list[2] * 0.01f, list[3] * 0.01f), UnityEngine.Random.Range(-list[1] * 0.01f, list[0] * 0.01f), -0.2f);
				}
			}
			// Taking damage on the player's side from the second car fight onward starts tutorial
			// step 45.
			if (ReGameController.Instance.worldData.carFightCount >= 2 && CarFightController.Instance.enemyCar != base.gameObject)
			{
				TutorialController.Instance.MainTutorialStart(45);
			}
		}
	}

	public int CountAliveHeroNum()
	{
		int num = 0;
		for (int i = 0; i < this.carHeroObj.Count; i++)
		{
			if (this.carHeroObj[i] != null && this.carHeroObj[i].GetComponent<CarHeroController>().heroState != ArmyNormalState.dead)
			{
				num++;
			}
		}
		return num;
	}

	private void ManageStatusUI()
	{
		for (int i = 0; i < this.carData.carPartHpNow.Count; i++)
		{
			this.carStatusUI.transform.Find("Status" + i).Find("Label").GetComponent<UILabel>().text = this.carData.carPartHpNow[i].ToString("f0") + "/" + this.carData.carPartHp[i].ToString("f0");
			this.carStatusUI.transform.Find("Status" + i).Find("Bar").GetComponent<UISprite>().fillAmount = this.carData.carPartHpNow[i] / this.carData.carPartHp[i];
		}
		this.carStatusUI.transform.Find("CarHeroStatus").Find("Label").GetComponent<UILabel>().text = this.CountAliveHeroNum() + "/" + this.carData.carHeros.Count;
		Transform transform = this.carStatusUI.transform.Find("TotalHpBar");
		transform.Find("Label").GetComponent<UILabel>().text = this.carData.totalHpNow.ToString("f0") + "/" + this.carData.totalHp.ToString("f0");
		// HpAddBar jumps straight to the true ratio, and the total is divided by at least 1 so a
		// zero total HP cannot divide by zero. HpBar tweens up toward it when healing, while
		// HpFollowBar tweens down after damage, which leaves a trailing bar showing the lost HP.
		transform.Find("HpAddBar").localScale = new Vector3(Mathf.Min(1f, this.carData.totalHpNow / Mathf.Max(1f, this.carData.totalHp)), 1f, 1f);
		if (transform.Find("HpBar").localScale.x < transform.Find("HpAddBar").localScale.x)
		{
			// The tween is restarted only when it is idle or its target has changed. Restarting it
			// every frame would freeze the bar at its starting scale.
			if (!transform.Find("HpBar").GetComponent<TweenScale>().enabled || transform.Find("HpBar").GetComponent<TweenScale>().to != transform.Find("HpAddBar").localScale)
			{
				transform.Find("HpBar").GetComponent<TweenScale>().from = transform.Find("HpBar").localScale;
				transform.Find("HpBar").GetComponent<TweenScale>().to = transform.Find("HpAddBar").localScale;
				transform.Find("HpBar").GetComponent<TweenScale>().ResetToBeginning();
				transform.Find("HpBar").GetComponent<TweenScale>().PlayForward();
			}
		}
		else
		{
			transform.Find("HpBar").localScale = transform.Find("HpAddBar").localScale;
		}
		if (transform.Find("HpFollowBar").localScale.x > transform.Find("HpAddBar").localScale.x)
		{
			if (!transform.Find("HpFollowBar").GetComponent<TweenScale>().enabled || transform.Find("HpFollowBar").GetComponent<TweenScale>().to != transform.Find("HpAddBar").localScale)
			{
				transform.Find("HpFollowBar").GetComponent<TweenScale>().from = transform.Find("HpFollowBar").localScale;
				transform.Find("HpFollowBar").GetComponent<TweenScale>().to = transform.Find("HpAddBar").localScale;
				transform.Find("HpFollowBar").GetComponent<TweenScale>().ResetToBeginning();
				transform.Find("HpFollowBar").GetComponent<TweenScale>().PlayForward();
			}
		}
		else
		{
			transform.Find("HpFollowBar").localScale = transform.Find("HpAddBar").localScale;
		}
		if (this.carStatusUI.transform.Find("MoveUI") != null)
		{
			// The displayed speed is the current speed scaled by the part-HP speed factor and then
			// by 100.
			this.carStatusUI.transform.Find("MoveUI").Find("Label").GetComponent<UILabel>().text = Mathf.RoundToInt(this.nowCarSpeed * this.carData.GetPartHpSpeedChange() * 100f) + "km/h";
			for (int i2 = 0; i2 < 5; i2++)
			{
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
		// The current camp level text is stripped from the car's localized name so the name is
		// shown without it.
		this.carStatusUI.transform.Find("Name").GetComponent<UILabel>().text = LTLocalization.GetText(ReGameDataController.Instance.reCarTypeDataBase[this.carData.carTypeID].name).Replace(ReGameController.Instance.worldData.campBuildingLv[3] + LTLocalization.GetText("级"), string.Empty);
		this.carStatusUI.transform.Find("AddInfo").GetComponent<UILabel>().text = ((!(CarFightController.Instance.enemyCar == base.gameObject)) ? (GlobalData.RomanNumText[ReGameController.Instance.worldData.campBuildingLv[3]] + LTLocalization.GetText("型")) : LTLocalization.GetText(GlobalData.CarWeaponTypeName[this.carData.carWeaponTypeID]));
	}

	public void AddBulletHole(Transform hitPos, float scale)
	{
		GameObject gameObject = NGUITools.AddChild(base.gameObject, RePrefabController.Instance.bulletHole);
		gameObject.transform.position = hitPos.position;
		gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x, gameObject.transform.localPosition.y, -0.01f);
		gameObject.transform.localScale = new Vector3(0.1f, 0.1f, 1f) * UnityEngine.Random.Range(0.6f, 1f) * scale;
		gameObject.GetComponent<SpriteRenderer>().color = new Color(gameObject.GetComponent<SpriteRenderer>().color.r, gameObject.GetComponent<SpriteRenderer>().color.g, gameObject.GetComponent<SpriteRenderer>().color.b, UnityEngine.Random.Range(0.1f, 0.5f));
	}

	public void RemoveDamageText(GameObject damageText)
	{
		this.damageTextList.Remove(damageText);
	}

	public void CarHeadShowDamage(float damage, GameObject source, bool isCrit, Vector3 pos)
	{
		GameObject gameObject = NGUITools.AddChild(CarFightController.Instance.carFightUI, RePrefabController.Instance.damageTextPrefab);
		gameObject.GetComponent<UILabel>().text = ((-damage <= 0f) ? string.Empty : "+") + (-damage).ToString("f0");
		if (damage >= 0f)
		{
			gameObject.GetComponent<UILabel>().color = ((!isCrit) ? gameObject.GetComponent<UILabel>().color : Color.red);
			gameObject.GetComponent<UILabel>().fontSize += ((!isCrit) ? 0 : 10) + Mathf.Max((int)damage, 0);
			gameObject.GetComponent<UILabel>().fontSize = Mathf.Min(40, gameObject.GetComponent<UILabel>().fontSize);
		}
		else
		{
			gameObject.GetComponent<UILabel>().color = Color.green;
			gameObject.GetComponent<UILabel>().fontSize = (isCrit ? 35 : 25);
		}
		gameObject.GetComponent<DamageTextSource>().creater_Car = this;
		gameObject.GetComponent<DamageTextSource>().sourceObj = source;
		gameObject.GetComponent<DamageTextSource>().damage = damage;
		gameObject.GetComponent<DamageTextSource>().leftTime = GlobalData.damageTextStayTime;
		gameObject.transform.position = new Vector3(pos.x, pos.y, 0f);
		// The label's lifetime is counted through DamageTextSource.leftTime, which a merge can
		// refresh, rather than by the timed destroy component.
		gameObject.GetComponent<DestroyAfterTimeOld>().stopped = true;
		this.damageTextList.Add(gameObject);
	}
}
