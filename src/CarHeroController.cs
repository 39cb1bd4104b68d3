using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// A crew seat of a car in the car fight. While the fight runs the crew member builds attack power
/// at its speed (not while stunned) and, at GlobalData.FullAttackPower, acts on its target: it
/// shoots its weapon's rounds at a part (0 to 3) or the crew (4) of the opposite car through
/// CarBulletController, or, with targetSelf, repairs a part of its own car (which also helps put
/// out a fire on it) or tends its own crew. It takes damage through ChangeHp and is out of the
/// fight at 0 hp. The player picks the target by clicking the seat's state UI and then a target
/// icon, the AI in CarController otherwise.
/// </summary>
public class CarHeroController : MonoBehaviour
{
	public HeroData heroData;
	public GameObject selfCarObj;
	public int targetID = -1;
	public bool targetSelf;
	public float manageAITime;
	public ArmyNormalState heroState;
	// Rounds of one attack and bullets of one round, from the hero's weapon.
	public int totalAttackTime = 1;
	public int bulletPerShoot = 1;
	// The crew member's entry in its car's crew bar.
	public GameObject carHeroStateUI;

	public List<GameObject> damageTextList = new List<GameObject>();

	// Seconds of stun left from hits of stunning weapons.
	public float stunTime;

	// Seconds between two rounds of one attack.
	private const float RoundInterval = 0.1f;
	// Share of a fire put out by one repair round.
	private const float PutOutFirePerRepair = 1f / 3f;

	void Start()
	{
		heroState = heroData.hp > 0f ? ArmyNormalState.idle : ArmyNormalState.dead;
		totalAttackTime = heroData.weapon != null ? Mathf.Max(1, heroData.weapon.shootRound) : 1;
		bulletPerShoot = heroData.weapon != null ? Mathf.Max(1, heroData.weapon.bulletPerShoot) : 1;

		bool isPlayer = selfCarObj == CarFightController.Instance.playerCar;
		carHeroStateUI = NGUITools.AddChild(isPlayer ? CarFightController.Instance.playerCarUIRoot : CarFightController.Instance.enemyCarUIRoot, RePrefabController.Instance.carHeroStatusUIPrefab);
		if (carHeroStateUI.transform.parent.GetComponent<UIGrid>() != null)
		{
			carHeroStateUI.transform.parent.GetComponent<UIGrid>().repositionNow = true;
		}
	}

	void Update()
	{
		ManageStateUI();
		if (CarFightController.Instance.carFightState == FightState.fightStarted)
		{
			CheckDie();
		}
		if (CarFightController.Instance.carFightState != FightState.fightStarted || heroState == ArmyNormalState.dead || selfCarObj.GetComponent<CarController>().defeated)
		{
			return;
		}
		if (stunTime > 0f)
		{
			stunTime = Mathf.Max(0f, stunTime - Time.deltaTime);
			return;
		}
		heroData.attackPower = Mathf.Min(GlobalData.FullAttackPower, heroData.attackPower + heroData.speed * Time.deltaTime);
		if (heroData.attackPower >= GlobalData.FullAttackPower && targetID != -1)
		{
			if (targetSelf)
			{
				heroData.attackPower = 0f;
				Repair();
			}
			else
			{
				GameObject target = CarWeaponController.GetTarget(selfCarObj, targetID);
				if (target != null)
				{
					heroData.attackPower = 0f;
					StartCoroutine(Shoot(target));
				}
			}
		}
	}

	/// <summary>
	/// Durability restored by one repair round: half the hero's mean damage, the share its shots
	/// take off an enemy part.
	/// </summary>
	public float GetRepairStrength()
	{
		return (heroData.minDam + heroData.maxDam) * 0.5f * 0.5f;
	}

	private void Repair()
	{
		CarController selfCar = selfCarObj.GetComponent<CarController>();
		if (targetID < 4)
		{
			selfCar.ChangeHp(-GetRepairStrength(), gameObject, false, transform, targetID);
			if (selfCar.carData.carPartOnFire[targetID])
			{
				selfCar.carPutOutFireRateCount[targetID] += PutOutFirePerRepair;
				if (selfCar.carPutOutFireRateCount[targetID] >= 1f)
				{
					selfCar.PutOutFire(targetID);
				}
			}
		}
		else
		{
			// Tends the living crew member with the lowest share of hp.
			CarHeroController patient = null;
			for (int i = 0; i < selfCar.carHeroObj.Count; i++)
			{
				if (selfCar.carHeroObj[i] == null)
				{
					continue;
				}
				CarHeroController crew = selfCar.carHeroObj[i].GetComponent<CarHeroController>();
				if (crew.heroState != ArmyNormalState.dead && (patient == null || crew.heroData.hp / crew.heroData.maxhp < patient.heroData.hp / patient.heroData.maxhp))
				{
					patient = crew;
				}
			}
			if (patient != null)
			{
				patient.ChangeHp(-GetRepairStrength(), gameObject, false, patient.transform);
			}
		}
	}

	private IEnumerator Shoot(GameObject target)
	{
		for (int round = 0; round < totalAttackTime; round++)
		{
			if (CarFightController.Instance.carFightState != FightState.fightStarted || heroState == ArmyNormalState.dead || stunTime > 0f || target == null)
			{
				yield break;
			}
			if (heroData.weapon != null)
			{
				AudioSource.PlayClipAtPoint(Resources.Load("Sound/WeaponSound/" + GlobalData.WeaponTypeName[heroData.weapon.weaponType] + "/" + Random.Range(0, 4)) as AudioClip, transform.position, 0.5f);
			}
			for (int i = 0; i < bulletPerShoot; i++)
			{
				CarWeaponController.CreateCarBullet(gameObject, target, targetID, "普通子弹", string.Empty);
			}
			yield return new WaitForSeconds(RoundInterval);
		}
	}

	/// <summary>
	/// Takes damage (healing when negative) and shows it; hits from the same source while their
	/// text is still up are added to that text. A hit of a stunning weapon stuns for its share of
	/// the effect, like the electromagnetic jam of a car.
	/// </summary>
	public void ChangeHp(float damage, GameObject source, bool isCrit, Transform hitPos)
	{
		bool merged = false;
		for (int i = damageTextList.Count - 1; i >= 0; i--)
		{
			if (damageTextList[i] == null)
			{
				damageTextList.RemoveAt(i);
				continue;
			}
			if (source != null && damageTextList[i].GetComponent<DamageTextSource>().sourceObj == source)
			{
				float totalDamage = damage + damageTextList[i].GetComponent<DamageTextSource>().damage;
				damageTextList[i].GetComponent<UILabel>().text = ((-totalDamage <= 0f) ? string.Empty : "+") + (-totalDamage).ToString("f0");
				if (damage >= 0f)
				{
					damageTextList[i].GetComponent<UILabel>().color = isCrit ? Color.red : damageTextList[i].GetComponent<UILabel>().color;
					damageTextList[i].GetComponent<UILabel>().fontSize = Mathf.Min(60, damageTextList[i].GetComponent<UILabel>().fontSize + (isCrit ? 10 : 0) + Mathf.Max((int)totalDamage, 0));
				}
				else
				{
					damageTextList[i].GetComponent<UILabel>().color = Color.green;
					damageTextList[i].GetComponent<UILabel>().fontSize = isCrit ? 60 : 40;
				}
				damageTextList[i].GetComponent<DamageTextSource>().damage = totalDamage;
				damageTextList[i].GetComponent<TweenScale>().ResetToBeginning();
				damageTextList[i].GetComponent<TweenScale>().PlayForward();
				damageTextList[i].GetComponent<DamageTextSource>().leftTime = GlobalData.damageTextStayTime;
				merged = true;
				break;
			}
		}
		if (!merged)
		{
			ShowDamage(damage, source, isCrit, hitPos.position + new Vector3(Random.Range(-0.05f, 0.05f), 0f, 0f));
		}

		heroData.ChangeHp(-damage);
		if (damage > 0f && source != null && source.GetComponent<CarWeaponController>() != null && source.GetComponent<CarWeaponController>().carWeaponData.speEffect == "眩晕")
		{
			CarWeaponData weapon = source.GetComponent<CarWeaponController>().carWeaponData;
			stunTime += weapon.speEffectRate * 1.25f / ((float)weapon.shootRound * (float)weapon.bulletPerShoot);
		}
		CheckDie();
	}

	/// <summary>
	/// At 0 hp the crew member is out of the fight; splash damage of the car may also bring it
	/// there, so Update checks too.
	/// </summary>
	private void CheckDie()
	{
		if (heroData.hp <= 0f && heroState != ArmyNormalState.dead)
		{
			heroState = ArmyNormalState.dead;
			heroData.attackPower = 0f;
			AudioSource.PlayClipAtPoint(Resources.Load("Sound/Player/PlayerDie" + Random.Range(1, 5) + (heroData.sex == 0 ? string.Empty : "f")) as AudioClip, transform.position);
		}
	}

	private void ShowDamage(float damage, GameObject source, bool isCrit, Vector3 pos)
	{
		GameObject damageText = NGUITools.AddChild(CarFightController.Instance.carFightUI, RePrefabController.Instance.damageTextPrefab);
		damageText.GetComponent<UILabel>().text = ((-damage <= 0f) ? string.Empty : "+") + (-damage).ToString("f0");
		if (damage >= 0f)
		{
			damageText.GetComponent<UILabel>().color = isCrit ? Color.red : damageText.GetComponent<UILabel>().color;
			damageText.GetComponent<UILabel>().fontSize = Mathf.Min(40, damageText.GetComponent<UILabel>().fontSize + (isCrit ? 10 : 0) + Mathf.Max((int)damage, 0));
		}
		else
		{
			damageText.GetComponent<UILabel>().color = Color.green;
			damageText.GetComponent<UILabel>().fontSize = isCrit ? 35 : 25;
		}
		damageText.GetComponent<DamageTextSource>().creater_CarHero = this;
		damageText.GetComponent<DamageTextSource>().sourceObj = source;
		damageText.GetComponent<DamageTextSource>().damage = damage;
		damageText.GetComponent<DamageTextSource>().leftTime = GlobalData.damageTextStayTime;
		damageText.transform.position = new Vector3(pos.x, pos.y, 0f);
		// The text's life is counted by DamageTextSource.leftTime, which a merge can refresh.
		damageText.GetComponent<DestroyAfterTimeOld>().stopped = true;
		damageTextList.Add(damageText);
	}

	public void RemoveDamageText(GameObject damageText)
	{
		damageTextList.Remove(damageText);
	}

	/// <summary>
	/// Shows the hp and the attack power on the state UI, the hero's details while it is hovered,
	/// and starts choosing a target when the player clicks the state UI of a living player crew
	/// member.
	/// </summary>
	private void ManageStateUI()
	{
		if (carHeroStateUI == null)
		{
			return;
		}
		if (carHeroStateUI.transform.Find("HeroIcon") != null)
		{
			carHeroStateUI.transform.Find("HeroIcon").GetComponent<HeroIcon>().heroData = heroData;
		}
		if (carHeroStateUI.transform.Find("HpBar") != null)
		{
			carHeroStateUI.transform.Find("HpBar").GetComponent<UISprite>().fillAmount = heroData.maxhp > 0f ? heroData.hp / heroData.maxhp : 0f;
		}
		if (carHeroStateUI.transform.Find("Bar") != null)
		{
			carHeroStateUI.transform.Find("Bar").GetComponent<UISprite>().fillAmount = heroData.attackPower / GlobalData.FullAttackPower;
		}
		if (carHeroStateUI.transform.Find("Target") != null)
		{
			carHeroStateUI.transform.Find("Target").GetComponent<UILabel>().text = targetID == -1 ? string.Empty : LTLocalization.GetText(targetSelf ? "维修我方" : "攻击敌方") + " " + LTLocalization.GetText(GlobalData.CarPartName[targetID]);
		}

		if (UICamera.hoveredObject == carHeroStateUI)
		{
			QuickDetail.Instance.needSpeShowObj = gameObject;
			if (Input.GetMouseButtonDown(0) && selfCarObj == CarFightController.Instance.playerCar && heroState != ArmyNormalState.dead && CarFightController.Instance.carFightState != FightState.notFighting)
			{
				CursorManager.Instance.ChangeCursorType(CursorType.normal);
				CursorManager.Instance.nowChooseCarFightTargetSource = gameObject;
				CursorManager.Instance.ChangeCursorType(CursorType.chooseCarFightTarget);
				CarFightController.Instance.ShowChooseTargetUI(carHeroStateUI, true);
				NGUITools.PlaySound(Resources.Load("Sound/Button/DifficultyButton") as AudioClip);
			}
		}
		else if (QuickDetail.Instance.needSpeShowObj == gameObject)
		{
			QuickDetail.Instance.needSpeShowObj = null;
		}
	}
}
