/*
 * Holds one hero's whole state, from identity and body stats through wounds, level, skills,
 * attributes, buffs and equipment, and the operations that change it. Damage enters through
 * ChangeHp, which checks invincibility, drains buff shields, clamps hp and passes the remainder to
 * RandomChangeWound to split among injury, infect and fracture. Buffs are cloned on AddBuff and
 * summed into the private totalBuff. Most mutators set heroDetailDirty, and several methods read
 * the ReGameDataController, RePlayer and ReGameController singletons, which must exist before the
 * call.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System;

[System.Serializable]
public class HeroData : System.ICloneable
{
	public string name; // 名字
	public string nickName; // 绰号
	public string nickNameMiddle; // 绰号
	public string nickNameAfter; // 绰号
	public int sex; // 性别
	public HeroFaceData heroFaceData;
	public int bossLv;
	public bool teamLeader;

	// 出生属性
	public int age; // 年龄
	public int height; // 身高
	public int weight; // 体重
	public string hobby; // 爱好
	public BaseDescribeDatabase baseLifeDescribe; // 生平描述

	// 生死状态
	public bool dead; // 是否死亡
	public bool plotKill; //是否剧情死亡
	public string deadReason; // 死亡原因

	//剧情英雄
	public bool isPlotHero;

	// 是否离队/解雇
	public bool dismissed;

	// 是否锁定
	public bool locked;
	public string lockReason;
	public float lockTotalTime;
	public float lockLeftTime;

	//薪水/资材
	public int salaryCost;
	public float valueAddRate;

	public float supplyCost;


	// 经验/升级
	public int lv; // 等级
	public float exp; // 经验值
	public float maxExp; // 最大经验值
	public int star; // 技能点

	// 天赋
	public List<int> talentAdded;

	// 职业
	public string jobName; // 职业名

	// 战斗技能
	public List<int> skillLevel; // 技能等级(0-4), -1表示无对应技能
	public List<SkillData> skillData; // 技能数据

	// 3维属性
	public int leftAttri; // 可分配属性点
	public int attriEveryLv; // 每次升级增加的属性点
	public List<int> baseAttri; // 基本属性
	public List<int> totalAttri; // 实际属性

	// 派生属性
	public float hp, maxhp, realmaxhp;// 生命值, 生命上限
	public float woundResist; // 抗受伤
	public float morale, maxMorale, moraleRecover; // 士气, 士气上限, 士气回复(可能有阵型回复+)

	public float minDam, maxDam; // 伤害
	public float antiDef; // 抗防御
	public float def; // 防御
	public float speed; // 速度
	public float acc; // 精准
	public float evade; // 闪避
	public float critRate; // 暴击率
	public float critDam; // 暴击伤害
	public float antiCritRate; // 抗暴击

	public float blockRate; // 格挡率

	public float expRate; // 经验获得率
	public float medRate; // 医疗率
	public float supRate; // 供给率
	public float trophieRate; // 战利品率

	// 特殊能力
	public int baseSpeAddValue;
	public HeroSpeAddData baseSpeAddData;
	public HeroSpeAddData totalSpeAddData;
	public List<ArmySpeBuff> armySpeBuff; //从阵型获得的能力

	//装备
	public ReWeaponData weapon;
	public ReArmorData armor;
	public List<ReDecorationData> decoration;

	// Buff
	HeroBuffData totalBuff;
	public List<HeroBuffData> heroBuff;

	// 受伤状态
	public WoundState woundState;

	// 打架铁律
	public HeroFightStyle heroFightStyle;

	// 环境变化控制时间
	public float defenceTimeLeft;
	public float captureTimeLeft;

	// 自动逻辑
	public AutoStyle autoStyle;

	// 属性是否已经更新过
	public bool heroDetailDirty;

	//等级提升
	public bool showLvupIcon;

	//是否已经看过该英雄的书
	public List<string> bookReaded;

	//是否NPC
	public bool isNPC;

	// 英雄技能CD和攻击力(统一放在这里)
	public float attackPower;
	public List<float> skillCD;

	//离队后保留的资材量
	public float StrengthPerDayAfterDismiss;

	//音效pitch
	public float pitch = 1f;

	/// <summary>
	/// Starts skill 0 at level 0 and the other two skills at -1, with two zeroed skill cooldowns,
	/// no weapon or armor, two empty decoration slots, and heroDetailDirty set.
	/// </summary>
	public HeroData ()
	{
		heroDetailDirty = true;
		baseAttri = new List<int>();
		totalAttri = new List<int>();
		baseSpeAddData = new HeroSpeAddData();
		totalSpeAddData = new HeroSpeAddData();

		heroBuff = new List<HeroBuffData>();
		skillLevel = new List<int>();
		skillData = new List<SkillData>();
		woundState = new WoundState();

		skillCD = new List<float>();

		totalBuff = new HeroBuffData();

		heroFaceData = new HeroFaceData();

		talentAdded = new List<int>();

		skillLevel = new List<int>(){0,-1,-1};

		// 技能CD
		skillCD = new List<float>(){0f,0f};

		this.pitch = 1f;

		weapon = null;
		armor = null;
		decoration = new List<ReDecorationData>();
		decoration.Add(null);
		decoration.Add(null);

		bookReaded = new List<string>();

	}

	/// <summary>
	/// talentAdded.Count picks the next talent tier and must be read before the Add: with two
	/// talents taken, the chosen option of talent[2] is added to baseSpeAddData.
	/// </summary>
	public void AddTalent(int talentChoiceID)
	{
		this.baseSpeAddData = this.baseSpeAddData + ReGameDataController.Instance.GetJobData (this.jobName).talent [talentAdded.Count].talentChoice [talentChoiceID];
		talentAdded.Add(talentChoiceID);
		heroDetailDirty = true;
	}

	/// <summary>
	/// Caps all three wounds at 99 and clears the dead flag and reason; SetWoundNotDie applies the
	/// same caps but leaves dead as it is.
	/// </summary>
	public void ForceAlive()
	{
		woundState.Fracture = Mathf.Min(99f, woundState.Fracture);
		woundState.Infect = Mathf.Min(99f, woundState.Infect);
		woundState.Injury = Mathf.Min(99f, woundState.Injury);
		dead = false;
		deadReason = string.Empty;
	}

	public float GetDangerExpRate()
	{
		int dangerLvAdd = ReGameController.Instance.worldData.lastPoint.dangerLv * 3;
		int minus = dangerLvAdd - this.lv;
		// Each level above dangerLv*3 costs 0.3 and each level below adds 0.15, floored at 0:
		// dangerLv 2 gives 6, so lv 4 yields 1.3, lv 8 yields 0.4 and lv 10 yields 0.
		float rate = Mathf.Max (0,1f +(minus <= -1 ? minus * 0.3f : minus * 0.15f));
		return rate;
	}

	public float GetCureTime()
	{
		// Summed wound divided by 24 times the hospital, player and local recovery rates.
		return woundState.CountTotalWound() 	/ (24 * GlobalData.HospitalCureRate * RePlayer.Instance.PlayerData.woundRecoverRate * ReGameController.Instance.GetLocalChangeRecoverRate());
	}

	public string GetNickName()
	{
		// The middle part appears only for CN, and EN adds a space after a non-empty front part.
		return LTLocalization.GetText(nickName) + (ReGameDataController.playerPrefData.playerPrefData.GetString("Language") == "CN" ? LTLocalization.GetText(nickNameMiddle) : string.Empty) + ((ReGameDataController.playerPrefData.playerPrefData.GetString("Language") == "EN" && nickName != string.Empty) ? " " : string.Empty) + LTLocalization.GetText(nickNameAfter);
	}

	public void RandomNickName()
	{
		int nickFrontID = UnityEngine.Random.Range(0,ReGameDataController.Instance.nickNameData.before.Count);
		int nickAfterID = UnityEngine.Random.Range(0,ReGameDataController.Instance.nickNameData.after.Count);

		// One in four heroes gets no front part; the middle joiner is drawn only when a front part
		// exists, and half of those get none.
		this.nickName = UnityEngine.Random.value <= 0.25f ? string.Empty:ReGameDataController.Instance.nickNameData.before [nickFrontID];
		if (this.nickName != string.Empty) {
			this.nickNameMiddle = UnityEngine.Random.value <= 0.5f ? string.Empty : (UnityEngine.Random.value <= 0.5f ? "的" : "之");
		} else {
			this.nickNameMiddle = string.Empty;
		}
		this.nickNameAfter = ReGameDataController.Instance.nickNameData.after [nickAfterID];
	}

	public float GetSkillSpeAccAdd(int skillID)
	{
		if (skillID == 0)
		{
			// Each skill level adds 0.005; skill 0 starts at 0.15, so level 4 there gives 0.17.
			return 0.15f + this.skillLevel [skillID] * 0.5f * 0.01f;
		}
		return this.skillLevel [skillID] * 0.5f * 0.01f;
	}

	public Vector3 GetHeroSkeletonScale()
	{
		// Scale changes half as fast as height does relative to 170: height 187 gives 1 + 0.1*0.5
		// = 1.05.
		return ArmyStateData.SkeletionScale * (1 + (height / 170f - 1f) * 0.5f);
	}

	public int GetTotalAttri()
	{
		// Needs at least five entries in totalAttri.
		return totalAttri[0] + totalAttri[1] + totalAttri[2] + totalAttri[3] + totalAttri[4];
	}

	/// <summary>
	/// Younger ages trade con for inte one for one and older ages the reverse; 25 to 34 and ages
	/// outside 15 to 45 leave every value at zero. Age 22 gives con -1 and inte +1.
	/// </summary>
	public HeroSpeAddData GetAgeSpeAdd()
	{
		HeroSpeAddData speAdd = new HeroSpeAddData();

		if (age >= 15 && age < 20)
		{
			speAdd.heroSpeAddData[(int)HeroSpeAddDataType.con] = -2f;
			speAdd.heroSpeAddData[(int)HeroSpeAddDataType.inte] = 2f;
		}
		else if (age >= 20 && age < 25)
		{
			speAdd.heroSpeAddData[(int)HeroSpeAddDataType.con] = -1f;
			speAdd.heroSpeAddData[(int)HeroSpeAddDataType.inte] = 1f;
		}
		else if ((age >= 25 && age < 30) || (age >= 30 && age < 35))
		{
		}
		else if (age >= 35 && age < 40)
		{
			speAdd.heroSpeAddData[(int)HeroSpeAddDataType.con] = 1f;
			speAdd.heroSpeAddData[(int)HeroSpeAddDataType.inte] = -1f;
		}
		else if (age >= 40 && age < 46)
		{
			speAdd.heroSpeAddData[(int)HeroSpeAddDataType.con] = 2f;
			speAdd.heroSpeAddData[(int)HeroSpeAddDataType.inte] = -2f;
		}

		return speAdd;
	}

	/// <summary>
	/// Bands of 5 from 150 to 190 move points among str, wil and agl so that each band sums to
	/// zero. Shorter heroes gain agl and taller ones lose it, while 165 to 174 and any height
	/// outside the bands stay neutral.
	/// </summary>
	public HeroSpeAddData GetHeightSpeAdd()
	{
		HeroSpeAddData speAdd = new HeroSpeAddData();

		if (height >= 150 && height < 155)
		{
			speAdd.heroSpeAddData[(int)HeroSpeAddDataType.wil] = -1f;
			speAdd.heroSpeAddData[(int)HeroSpeAddDataType.str] = -2f;
			speAdd.heroSpeAddData[(int)HeroSpeAddDataType.agl] = 3f;
		}
		else if (height >= 155 && height < 160)
		{
			speAdd.heroSpeAddData[(int)HeroSpeAddDataType.wil] = -1f;
			speAdd.heroSpeAddData[(int)HeroSpeAddDataType.str] = -1f;
			speAdd.heroSpeAddData[(int)HeroSpeAddDataType.agl] = 2f;
		}
		else if (height >= 160 && height < 165)
		{
			speAdd.heroSpeAddData[(int)HeroSpeAddDataType.str] = -1f;
			speAdd.heroSpeAddData[(int)HeroSpeAddDataType.agl] = 1f;
		}
		else if (height >= 165 && height < 170)
		{
		}
		else if (height >= 170 && height < 175)
		{
		}
		else if (height >= 175 && height < 180)
		{
			speAdd.heroSpeAddData[(int)HeroSpeAddDataType.str] = 1f;
			speAdd.heroSpeAddData[(int)HeroSpeAddDataType.agl] = -1f;
		}
		else if (height >= 180 && height < 185)
		{
			speAdd.heroSpeAddData[(int)HeroSpeAddDataType.wil] = 1f;
			speAdd.heroSpeAddData[(int)HeroSpeAddDataType.str] = 1f;
			speAdd.heroSpeAddData[(int)HeroSpeAddDataType.agl] = -2f;
		}
		else if (height >= 185 && height < 191)
		{
			speAdd.heroSpeAddData[(int)HeroSpeAddDataType.wil] = 1f;
			speAdd.heroSpeAddData[(int)HeroSpeAddDataType.str] = 2f;
			speAdd.heroSpeAddData[(int)HeroSpeAddDataType.agl] = -3f;
		}

		return speAdd;
	}

	/// <summary>
	/// Same scheme as height, over 40 to 80 in bands of 5: lighter heroes gain agl from wil and str
	/// and heavier ones the reverse, with 55 to 64 and anything outside the bands neutral.
	/// </summary>
	public HeroSpeAddData GetWeightSpeAdd()
	{
		HeroSpeAddData speAdd = new HeroSpeAddData();

		if (weight >= 40 && weight < 45)
		{
			speAdd.heroSpeAddData[(int)HeroSpeAddDataType.wil] = -2f;
			speAdd.heroSpeAddData[(int)HeroSpeAddDataType.str] = -1f;
			speAdd.heroSpeAddData[(int)HeroSpeAddDataType.agl] = 3f;
		}
		else if (weight >= 45 && weight < 50)
		{
			speAdd.heroSpeAddData[(int)HeroSpeAddDataType.wil] = -1f;
			speAdd.heroSpeAddData[(int)HeroSpeAddDataType.str] = -1f;
			speAdd.heroSpeAddData[(int)HeroSpeAddDataType.agl] = 2f;
		}
		else if (weight >= 50 && weight < 55)
		{
			speAdd.heroSpeAddData[(int)HeroSpeAddDataType.wil] = -1f;
			speAdd.heroSpeAddData[(int)HeroSpeAddDataType.agl] = 1f;
		}
		else if (weight >= 55 && weight < 60)
		{
		}
		else if (weight >= 60 && weight < 65)
		{
		}
		else if (weight >= 65 && weight < 70)
		{
			speAdd.heroSpeAddData[(int)HeroSpeAddDataType.wil] = 1f;
			speAdd.heroSpeAddData[(int)HeroSpeAddDataType.agl] = -1f;
		}
		else if (weight >= 70 && weight < 75)
		{
			speAdd.heroSpeAddData[(int)HeroSpeAddDataType.wil] = 1f;
			speAdd.heroSpeAddData[(int)HeroSpeAddDataType.str] = 1f;
			speAdd.heroSpeAddData[(int)HeroSpeAddDataType.agl] = -2f;
		}
		else if (weight >= 75 && weight < 81)
		{
			speAdd.heroSpeAddData[(int)HeroSpeAddDataType.wil] = 2f;
			speAdd.heroSpeAddData[(int)HeroSpeAddDataType.str] = 1f;
			speAdd.heroSpeAddData[(int)HeroSpeAddDataType.agl] = -3f;
		}

		return speAdd;
	}

	public HeroSpeAddData GetHobbySpeAddData()
	{
		for (int i = 0; i < ReGameDataController.Instance.reHobbyDataBase.Count; i++)
		{
			if (this.hobby == ReGameDataController.Instance.reHobbyDataBase[i].name)
			{
				return ReGameDataController.Instance.reHobbyDataBase[i].speAddData;
			}
		}
		// Null when no hobby entry matches this.hobby, so callers must check.
		return null;
	}

	/// <summary>
	/// Joins the first text of each describe entry with commas, then substitutes the replaceList
	/// tokens, the hero name and, for sex 1, the feminine pronoun, all inside [i] tags.
	/// </summary>
	public string GetBaseDescribe()
	{
		string describe = "[i]";

		for (int i = 0; i < this.baseLifeDescribe.describeList.Count; i++)
		{
			if (i > 0)
			{
				describe += ", ";
			}
			describe += LTLocalization.GetText(this.baseLifeDescribe.describeList[i].describe[0]);
		}
		for (int i = 0; i < this.baseLifeDescribe.replaceList.Count; i++)
		{
			describe = describe.Replace(this.baseLifeDescribe.replaceList[i].name, LTLocalization.GetText(this.baseLifeDescribe.replaceList[i].describe[0]));
		}

		describe = describe.Replace("#HeroName#", LTLocalization.GetText(this.name));

		if (sex == 1)
		{
			describe = describe.Replace(LTLocalization.GetText("他"), LTLocalization.GetText("她"));
		}
		// Double escaped newlines are replaced first so that a pair becomes one line break rather
		// than two.
		describe = describe.Replace("\\n\\n", "\n")
						   .Replace("\\n", "\n");
		describe += "[/i]";
		return describe;
	}

	/// <summary>
	/// Includes unspent leftAttri, so AutoAddAllLeftAttri leaves the count unchanged.
	/// </summary>
	public int CountAllBaseAttri()
	{
		int count = 0;
		for (int i = 0; i < baseAttri.Count; i++)
		{
			count += baseAttri[i];
		}
		count += leftAttri;
		return count;
	}

	public void AddBuff(HeroBuffData buff)
	{
		// Cloning keeps shield use from altering the caller's buff, and leftShield starts full.
		HeroBuffData buffClone = (HeroBuffData)buff.Clone();
		buffClone.leftShield = buffClone.shield;
		heroBuff.Add(buffClone);
		totalBuff = totalBuff + buffClone;
		heroDetailDirty = true;
	}

	public void RemoveBuff(HeroBuffData buff)
	{
		heroBuff.Remove(buff);
		// AddBuff stored a clone, so pass the entry taken from heroBuff; totalBuff is reduced by
		// the argument even when Remove finds nothing.
		totalBuff = totalBuff - buff;
		heroDetailDirty = true;
	}

	public HeroBuffData GetTotalBuff()
	{
		return totalBuff;
	}

	public HeroBuffData GetTotalBuff(bool isPositive)
	{
		HeroBuffData retBuffData = (HeroBuffData)totalBuff.Clone();
		for (int i = 0; i < Enum.GetValues(typeof(HeroSpeAddDataType)).Length; i++)
		{
			// Zeroes each stat whose product with heroSpeDataBase[i].speValue has the wrong sign
			// for the requested side: +2 with speValue 1 survives in the positive view and is
			// zeroed in the negative one. Zero products stay in both views.
			if ((isPositive && retBuffData.speAddData.heroSpeAddData[i] * ReGameDataController.Instance.heroSpeDataBase[i].speValue < 0f)
				|| (!isPositive && retBuffData.speAddData.heroSpeAddData[i] * ReGameDataController.Instance.heroSpeDataBase[i].speValue > 0f))
			{
				retBuffData.speAddData.heroSpeAddData[i] = 0f;
			}
		}
		return retBuffData;
	}

	public void ResetTotalBuff()
	{
		totalBuff = new HeroBuffData();
	}

	public int GetFinalValue()
	{
		// Doubles with each star and adds 37.5 per level before the multipliers: star 2, lv 4,
		// valueAddRate 0 and shopPriceRate 1 give 50*(2+3) = 250.
		return (int)(
						(50 * (Mathf.Pow(2f,star - 1)  + lv * 0.75f) + 0) * (1f + valueAddRate) * RePlayer.Instance.PlayerData.shopPriceRate
					);
	}
	
	public void AutoAddAllLeftAttri(int posID)
	{
		List<string> quickDescribe = ReGameDataController.Instance.GetJobData (this.jobName).quickDescribe;
		// Weighted pool of attribute indices 0 to 4: each index starts once, and every matching
		// job tag and a posID of 0 or 1 add more copies. With no tags and posID 0 the pool is
		// 0,1,2,3,4,3,3, so index 3 gets each point with chance 3/7.
		List<int> posArr = new List<int>(){ 0,1,2,3,4 };
		if (quickDescribe.Contains("输出"))
		{
			posArr.Add(0);
			posArr.Add(0);
			posArr.Add(0);
			posArr.Add(1);
			posArr.Add(1);
		}
		if (quickDescribe.Contains("肉盾"))
		{
			posArr.Add(3);
			posArr.Add(3);
			posArr.Add(3);
			posArr.Add(4);
			posArr.Add(4);
		}
		if (quickDescribe.Contains("辅助"))
		{
			posArr.Add(1);
			posArr.Add(1);
			posArr.Add(3);
			posArr.Add(4);
			posArr.Add(4);
		}
		if (quickDescribe.Contains("治疗"))
		{
			posArr.Add(2);
			posArr.Add(2);
			posArr.Add(2);
			posArr.Add(4);
		}
		
		if (posID == 0)
		{
			posArr.Add(3);
			posArr.Add(3);
		}
		else if (posID == 1)
		{
			posArr.Add(3);
		}

		for (int i = 0; i < leftAttri; i++)
		{
			int randomID = posArr[UnityEngine.Random.Range(0,posArr.Count)];
			baseAttri[randomID] ++;
		}
		// Cleared only after the loop, which uses leftAttri as its bound.
		leftAttri = 0;

	}

	public void AddSkillLv(int skillID)
	{
		this.skillLevel[skillID]++;
		// Adds the job's per-level SkillData for that skill; for non-NPC heroes the AchData11
		// preference keeps the highest skill level reached.
		this.skillData[skillID] = this.skillData[skillID] + ReGameDataController.Instance.GetJobData (this.jobName).skillPerlevel[skillID];
		if (!isNPC && this.skillLevel[skillID] > ReGameDataController.playerPrefData.playerPrefData.GetInt("AchData11"))
		{
			ReGameDataController.playerPrefData.playerPrefData.SetKey("AchData11",this.skillLevel[skillID]);
		}
	}

	public int GetWeaponUseHand()
	{
		// No weapon, or one with an empty name, counts as one hand.
		if (weapon == null || weapon.name == string.Empty)
		{
			return 1;
		}
		return weapon.useHand;
	}

	public float GetSkillUpgradeCost(int i)
	{
		// Cost grows linearly: from level 2, the next level costs 3 times SupplyPerSkillLevel.
		return (this.skillLevel [i] + 1) * GlobalData.SupplyPerSkillLevel;
	}

	public void SetWoundNotDie()
	{
		this.woundState.Infect = Mathf.Min(this.woundState.Infect,99f);
		this.woundState.Injury = Mathf.Min(this.woundState.Injury,99f);
		this.woundState.Fracture = Mathf.Min(this.woundState.Fracture,99f);
	}

	public void FullfillHp()
	{
		// Refills to realmaxhp, while ChangeHp clamps to maxhp.
		this.hp = this.realmaxhp;
		this.heroDetailDirty = true;
	}
	
	public void ChangeHp(float hpNum)
	{
		if (hpNum < 0f && this.totalBuff.invincible)
		{
			return;
		}
		if (hpNum < 0f)
		{
			// Damage drains buff shields in list order: shields of 5 and 20 against -12 empty the
			// first, leave 13 in the second and spare hp entirely.
			for (int i = 0; i < this.heroBuff.Count; i++)
			{
				if (this.heroBuff[i].leftShield >= -hpNum)
				{
					this.heroBuff[i].leftShield += hpNum;
					hpNum = 0f;
					break;
				}
				else
				{
					hpNum += this.heroBuff[i].leftShield;
					this.heroBuff[i].leftShield = 0f;
					continue;
				}
			}
		}
		if (hpNum != 0f)
		{
			this.hp = Mathf.Clamp(this.hp + hpNum, 0f, this.maxhp);
			if (hpNum < 0f)
			{
				// The wound added is damageToWoundRate times the damage left after shields.
				RandomChangeWound(GlobalData.damageToWoundRate * -hpNum);
			}
		}
		// When neither controller has a started fight, hp at or below 1 is raised to 1; this check
		// runs on every call, gains included.
		if (this.hp <= 1f
		    && (FightController.Instance == null || FightController.Instance.fightState != FightState.fightStarted)
		    && (CarFightController.Instance == null || CarFightController.Instance.carFightState != FightState.fightStarted))
		{
			this.hp = 1f;
		}
		this.heroDetailDirty = true;
	}

	/// <summary>
	/// Skips moraleRecover and both clamps, so morale can move outside 0 to maxMorale.
	/// </summary>
	public void ChangeMoraleAbsolutely(float morNum)
	{
		this.morale = this.morale + morNum;
		heroDetailDirty = true;
	}

	public void ChangeMorale(float morNum)
	{
		// Only gains are scaled: +10 with moraleRecover 1.5 adds 15, while -10 subtracts 10.
		this.morale = Mathf.Clamp(this.morale + morNum * (morNum > 0f ? this.moraleRecover : 1f), 0f, this.maxMorale);
		this.heroDetailDirty = true;
	}

	public void ChangeWound(float woundNum)
	{
		// woundResist cuts only increases: at 0.2, +10 adds 8 to each wound, capped at 100.
		woundNum *= woundNum > 0f ? 1f - this.woundResist : 1f;
		this.woundState.Infect= Mathf.Clamp(this.woundState.Infect + woundNum, 0f, 100f);
		this.woundState.Injury= Mathf.Clamp(this.woundState.Injury + woundNum, 0f, 100f);
		this.woundState.Fracture= Mathf.Clamp(this.woundState.Fracture + woundNum, 0f, 100f);
		this.heroDetailDirty = true;
	}

	public void CureWound(float woundNum)
	{
		float total = (woundState.Infect + woundState.Injury + woundState.Fracture);
		// Returning before the division avoids dividing by a zero total.
		if (total <= 0f)
		{
			this.heroDetailDirty = true;
			return;
		}
		// The cure is shared out by each wound's part of the total: wounds of 30, 10 and 0 cured
		// by 20 become 15, 5 and 0.
		this.woundState.Infect= Mathf.Max(0f, this.woundState.Infect - woundNum * woundState.Infect / total);
		this.woundState.Injury= Mathf.Max(0f, this.woundState.Injury - woundNum * woundState.Injury / total);
		this.woundState.Fracture= Mathf.Max(0f, this.woundState.Fracture - woundNum * woundState.Fracture / total);
		this.heroDetailDirty = true;
	}
	public void RandomChangeWound(float totalNum)
	{
		//随机三种伤势的比例,且合为100%
		float oldInjury = woundState.Injury;
		float oldInfect = woundState.Infect;
		float oldFracture = woundState.Fracture;
		totalNum *= totalNum > 0f ? 1f - this.woundResist : 1f;//woundNum 是负数则乘以无效
		List<float> woundNumRate = new List<float>();
		// Two sorted random cuts split the amount into injury, infect and fracture shares: cuts of
		// 0.3 and 0.7 on 10 add 3, 4 and 3.
		float number1 = UnityEngine.Random.Range(0f,1f);
		float number2 = UnityEngine.Random.Range(0f,1f);
		if (number2 < number1)
		{
			float tempNum = number2;
			number2 = number1;
			number1 = tempNum;
		}
		if (totalNum < 0f)
		{
			// When healing, the cuts move so that no share removes more than its wound holds, and
			// any excess shifts to a wound that can take it.
			if (number1 * totalNum < -this.woundState.Injury)
			{
				number1 = -this.woundState.Injury / totalNum;
			}
			else if ((1f - number1) * totalNum <= -this.woundState.Infect - this.woundState.Fracture)
			{
				number1 = 1f + (this.woundState.Infect + this.woundState.Fracture) / totalNum;
			}
			if ((number2 - number1) * totalNum < -this.woundState.Infect)
			{
				number2 = -this.woundState.Infect / totalNum + number1;
			}
			else if ((1f - number2) * totalNum < -this.woundState.Fracture)
			{
				number2 = 1f + this.woundState.Fracture / totalNum;
			}
		}
		woundNumRate.Add(number1);
		woundNumRate.Add(number2 - number1);
		woundNumRate.Add(1f - number2);

		// Caps at 99 unless the wound was already 80 or more before the call, so one hit cannot
		// lift a lower wound to 100.
		this.woundState.Injury= Mathf.Clamp(this.woundState.Injury + woundNumRate[0] * totalNum, 0f, oldInjury >= 80f ? 100 : 99);
		this.woundState.Infect = Mathf.Clamp(this.woundState.Infect + woundNumRate[1] * totalNum, 0f, oldInfect >= 80f ? 100 : 99);
		this.woundState.Fracture= Mathf.Clamp(this.woundState.Fracture + woundNumRate[2] * totalNum, 0f, oldFracture >= 80f ? 100 : 99);
		this.heroDetailDirty = true;
	}

	public void RecoverWound()
	{
		this.woundState.Infect= 0f;
		this.woundState.Injury= 0f;
		this.woundState.Fracture= 0f;
		this.heroDetailDirty = true;
	}
	
	/// <summary>
	/// lv 3 needs 80; the maxExp field is not updated here.
	/// </summary>
	public int GetMaxExp()
	{
		return 20 + 20 * this.lv;
	}

	/// <summary>
	/// Deep copy that includes the private totalBuff and every nested list and object.
	/// </summary>
	public object Clone()
	{
		using (MemoryStream memoryStream = new MemoryStream(1000))
		{
			BinaryFormatter binaryFormatter = new BinaryFormatter(null, new StreamingContext(StreamingContextStates.Clone));
			binaryFormatter.Serialize(memoryStream, this);
			memoryStream.Seek(0, SeekOrigin.Begin);
			object result = binaryFormatter.Deserialize(memoryStream);
			
			memoryStream.Close();
			
			return result;
		}
	}
	public void SetHeroFaceID(int id)
	{
		for (int i = 0; i < heroFaceData.faceID.Count;i ++)
		{
			heroFaceData.faceID[i] = id;
		}
		if (sex == 1)
		{
			// Requires at least seven faceID entries; slot 6 is always cleared, and slot 5 only
			// for sex 1.
			heroFaceData.faceID[5] = -1;
		}
		heroFaceData.faceID[6] = -1;
	}
}
