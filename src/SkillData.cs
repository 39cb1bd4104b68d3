/*
 * Holds skills, their buffs and wound levels as serializable data, and turns them into
 * color-tagged, localized display text. SkillData builds a leader summary, a level-up text that
 * signs each number as a change, and a full description with cost, target and buff flags. The +
 * operators add one record's numbers onto a deep copy of another, and SkillData hands its buff to
 * HeroBuffData's +. WoundState clamps sums to 0–100 and reports death when any value reaches 100.
 */
using System;
using LitJson;
using System.IO;
using UnityEngine;
using DG.Tweening;
using System.Runtime.Serialization.Formatters.Binary;

[System.Serializable]
public class SkillData : ICloneable
{
	public string name = null;
    public string useTalkText;

    //技能技能cd
    public float cd;

	public string animName = null;
	public string bulletStartPos = null;
	public bool noRandomTargetPos = false;
	public string bulletName = null;
    public bool justOneBullet;
    public BulletMoveType bulletMoveType;
    public BulletRotateType bulletRotateType;
    //动画
    public string selfAnim = null;
	//播放声音
	public string playSound = null;
	
	public string targetSpe = null;
	public string guntipSpe = null;
	
    public bool needChargeAnim;

	/// <summary>
	/// Must be non-null for GetLeaderSkillDescribe and GetSkillDescribe, which both call Replace on
	/// it.
	/// </summary>
	public string skillTargetType = null;
	public string skillAITargetType = null;

	//消耗士气
	public float morCost;
	//技能伤害倍率
	public float baseDamage;
	//技能额外伤害/治疗数值
	public float extraChangeHp = 0f;
	//技能额外士气数值
	public float extraChangeMor = 0f;
	//技能额外伤势增减值
	public float extraChangeWound = 0f;
	//技能对象加BUFF
	public HeroBuffData skillBuff = new HeroBuffData();
	//技能对标记对象额外伤害倍率
	public float markExtraDamage = 0f;

    public float selfChangeHp = 0f;
	//技能自身士气变化
	public float selfChangeMor = 0f;
	//技能自身无敌时间
	public float selfInvincibleTime = 0f;

	/// <summary>
	/// Starts with the localized target key after one fixed substring is replaced by a shorter one.
	/// Adds the buff's per-second morale in a color tag when it is non-zero, then the buff's
	/// HeroSpeAddData text with false as the second argument. No line breaks go between the parts,
	/// and skillBuff must be non-null.
	/// </summary>
	public string GetLeaderSkillDescribe()
	{
		string tmp = LTLocalization.GetText(skillTargetType.Replace("我方自身", "自身"));

		if (skillBuff.changeMor != 0)
		{
			// The format +0.##;-0.##;0 signs the value and keeps up to two decimals: 1.5 gives
			// "+1.5", -0.333 gives "-0.33", and zero gives "0".
			tmp += (skillBuff.changeMor > 0? GlobalData.LabelPositiveColor:GlobalData.LabelNegativeColor) + LTLocalization.GetText("每秒士气")+ " " + Math.Round(skillBuff.changeMor,2).ToString("+0.##;-0.##;0") + "[-]";
		}

		if (!skillBuff.speAddData.isEmpty())
		{
			tmp += ReGameDataController.Instance.GetSpeDescribeText(skillBuff.speAddData, false);
		}

		return tmp;
	}

	/// <summary>
	/// Builds a level-up text under a fixed heading, adding one line per non-zero stat in the order
	/// below. Each number is signed because these values are changes, and each color tag is closed
	/// by [-].
	/// </summary>
	public string GetSkillLvUpDescribe()
	{
		string tmp = LTLocalization.GetText("升级效果");

        if (selfInvincibleTime != 0)
        {
            tmp += "\n" + "[FFD700]" + LTLocalization.GetText("自身无敌") + " " + (Math.Round(selfInvincibleTime, 2).ToString("+0.##;-0.##;0")) + LTLocalization.GetText("秒") + "[-]";
        }

        if (selfChangeHp != 0)
        {
            tmp += (selfChangeHp > 0? GlobalData.LabelPositiveColor:GlobalData.LabelNegativeColor) + "\n" + LTLocalization.GetText("自身生命")+ " " + Math.Round(selfChangeHp,2).ToString("+0.##;-0.##;0") + "[-]";
        }

		if (selfChangeMor != 0)
		{
			tmp += (selfChangeMor > 0? GlobalData.LabelPositiveColor:GlobalData.LabelNegativeColor) + "\n" + LTLocalization.GetText("自身士气")+ " " + Math.Round(selfChangeMor,2).ToString("+0.##;-0.##;0") + "[-]";
		}

		// Only positive damage is shown, always in the negative color: 0.25 becomes 25 and prints
		// as "+25%".
		if (baseDamage > 0)
		{
			tmp += GlobalData.LabelNegativeColor + "\n" + LTLocalization.GetText("武器伤害") + " " + Math.Round(baseDamage * 100,2).ToString("+0.##;-0.##;0") + "%[-]";
		}

		// A negative value is damage and a positive one is healing. Both print the absolute value,
		// so -30 shows as "+30" under the damage key.
		if (extraChangeHp < 0)
		{
			tmp += "\n" + GlobalData.LabelNegativeColor + LTLocalization.GetText("固定伤害") + " " + Math.Round(Mathf.Abs(extraChangeHp),2).ToString("+0.##;-0.##;0") + "[-]";
		}
		else if (extraChangeHp > 0)
		{
			tmp += "\n" + GlobalData.LabelPositiveColor + LTLocalization.GetText("治疗") + " " + Math.Round(Mathf.Abs(extraChangeHp),2).ToString("+0.##;-0.##;0") + "[-]";
		}

		// This line has no color tag, and because the absolute value is taken, -0.5 still prints
		// "+50%".
		if (markExtraDamage != 0)
		{
			tmp += "\n" + LTLocalization.GetText("对标记额外伤害") + " " + Math.Round(Mathf.Abs(markExtraDamage * 100),2).ToString("+0.##;-0.##;0") + "%";
		}

		if (extraChangeMor != 0)
		{
			tmp += (extraChangeMor > 0? GlobalData.LabelPositiveColor:GlobalData.LabelNegativeColor) + "\n" + LTLocalization.GetText("士气")+ " " + Math.Round(extraChangeMor,2).ToString("+0.##;-0.##;0") + "[-]";
		}

		// Wound colors are inverted: a rise uses the negative color and a fall the positive one.
		if (extraChangeWound != 0)
		{
		    tmp += (extraChangeWound > 0? GlobalData.LabelNegativeColor:GlobalData.LabelPositiveColor) + "\n" + LTLocalization.GetText("伤势")+ " " + Math.Round(extraChangeWound,2).ToString("+0.##;-0.##;0") + "[-]";
		}

		if (skillBuff != null)
		{
			// tmp2 starts as the effect heading plus a duration. The duration is left out when
			// time is 0, uses the all-battle key at 900 or more, and otherwise shows seconds, so
			// 12 shows "+12".
			string tmp2 = "\n\n" + LTLocalization.GetText("特效") + (skillBuff.time == 0? string.Empty:" (" + LTLocalization.GetText("持续") + (skillBuff.time < 900? Math.Round(skillBuff.time,2).ToString("+0.##;-0.##;0") + LTLocalization.GetText("秒"): LTLocalization.GetText("整场战斗")) + ")");
			if (skillBuff.shield != 0)
			{
				tmp2 += "\n[00FFFF]" + LTLocalization.GetText("护盾")+ " " + Math.Round(skillBuff.shield,2).ToString("+0.##;-0.##;0") + "[-]";
			}
			if (skillBuff.changeHp != 0)
			{
				tmp2 += (skillBuff.changeHp > 0? GlobalData.LabelPositiveColor:GlobalData.LabelNegativeColor) + "\n" + LTLocalization.GetText("每秒生命")+ " " + Math.Round(skillBuff.changeHp,2).ToString("+0.##;-0.##;0") + "[-]";
			}
			if (skillBuff.changeMor != 0)
			{
				tmp2 += (skillBuff.changeMor > 0? GlobalData.LabelPositiveColor:GlobalData.LabelNegativeColor) + "\n" + LTLocalization.GetText("每秒士气")+ " " + Math.Round(skillBuff.changeMor,2).ToString("+0.##;-0.##;0") + "[-]";
			}
			if (skillBuff.changeWound != 0)
			{
				tmp2 += (skillBuff.changeWound > 0? GlobalData.LabelNegativeColor:GlobalData.LabelPositiveColor) + "\n" + LTLocalization.GetText("每秒伤势")+ " " + Math.Round(skillBuff.changeWound,2).ToString("+0.##;-0.##;0") + "[-]";
			}
			if (!skillBuff.speAddData.isEmpty())
			{
				tmp2 += "\n" + ReGameDataController.Instance.GetSpeDescribeText(skillBuff.speAddData);
			}

			// The section is appended only if it grew past the bare heading, so a buff with a
			// duration but no effects still shows its duration.
			if (tmp2 != "\n\n" + LTLocalization.GetText("特效"))
			{
				tmp += tmp2;
			}
		}

		return tmp;
	}

    /// <summary>
    /// Builds the full text: a bold name with cooldown in whole seconds when cd is above 0,
    /// otherwise the morale cost. Then come the self effects, the colored target and the damage
    /// lines, and, when the buff lasts, its flags and per-second effects. Several numbers here
    /// print unsigned.
    /// </summary>
    public string GetSkillDescribe()
    {
        string tmp = string.Empty;

        // An empty name skips the whole header, including cooldown and cost. With f0, a cd of 3.6
        // prints as 4.
        if (name != string.Empty)
            tmp = "[b]" + LTLocalization.GetText(name) + "[/b]\n" +
                    (cd > 0 ? LTLocalization.GetText("冷却") + ": " + cd.ToString("f0") + LTLocalization.GetText("秒") :
                    LTLocalization.GetText("士气消耗") + ": " + (morCost).ToString("f0"));

        if (selfInvincibleTime != 0)
        {
            tmp += "\n" + "[FFD700]" + LTLocalization.GetText("自身无敌") + " " + (Math.Round(selfInvincibleTime, 2).ToString()) + LTLocalization.GetText("秒") + "[-]";
        }

        if (selfChangeHp != 0)
        {
            tmp += (selfChangeHp > 0 ? GlobalData.LabelPositiveColor : GlobalData.LabelNegativeColor) + "\n" + LTLocalization.GetText("自身生命") + " " + Math.Round(selfChangeHp, 2).ToString("+0.##;-0.##;0") + "[-]";
        }

        if (selfChangeMor != 0)
        {
            tmp += (selfChangeMor > 0 ? GlobalData.LabelPositiveColor : GlobalData.LabelNegativeColor) + "\n" + LTLocalization.GetText("自身士气") + " " + Math.Round(selfChangeMor, 2).ToString("+0.##;-0.##;0") + "[-]";
        }

        // The target is colored positive when skillTargetType contains the checked substring and
        // negative otherwise.
        tmp += "\n\n" + LTLocalization.GetText("目标") + ": " + (skillTargetType.Contains("我方") ? GlobalData.LabelPositiveColor : GlobalData.LabelNegativeColor) + LTLocalization.GetText(skillTargetType.Replace("我方自身", "自身")) + "[-]";

        if (baseDamage > 0)
        {
            // Printed as an unsigned multiplier, so 0.25 gives "x25%".
            tmp += GlobalData.LabelNegativeColor + "\n" + LTLocalization.GetText("武器伤害") + "x" + (Math.Round(baseDamage * 100, 2)).ToString() + "%[-]";
        }

        if (extraChangeHp < 0)
        {
            tmp += "\n" + GlobalData.LabelNegativeColor + LTLocalization.GetText("固定伤害") + " " + Math.Round(Mathf.Abs(extraChangeHp), 2).ToString() + "[-]";
        }
        else if (extraChangeHp > 0)
        {
            tmp += "\n" + GlobalData.LabelPositiveColor + LTLocalization.GetText("治疗") + " " + Math.Round(Mathf.Abs(extraChangeHp), 2).ToString() + "[-]";
        }

        if (markExtraDamage != 0)
        {
            tmp += "\n" + LTLocalization.GetText("对标记额外伤害") + " " + Math.Round(Mathf.Abs(markExtraDamage * 100), 2).ToString() + "%";
        }

        if (extraChangeMor != 0)
        {
            tmp += (extraChangeMor > 0 ? GlobalData.LabelPositiveColor : GlobalData.LabelNegativeColor) + "\n" + LTLocalization.GetText("士气") + " " + Math.Round(extraChangeMor, 2).ToString("+0.##;-0.##;0") + "[-]";
        }

        if (extraChangeWound != 0)
        {
            tmp += (extraChangeWound > 0 ? GlobalData.LabelNegativeColor : GlobalData.LabelPositiveColor) + "\n" + LTLocalization.GetText("伤势") + " " + Math.Round(extraChangeWound, 2).ToString("+0.##;-0.##;0") + "[-]";
        }


        // The whole buff section is skipped when time is 0, whatever else the buff holds. A time
        // of 900 or more shows the all-battle key.
        if (skillBuff != null && skillBuff.time != 0)
        {
            tmp += "\n\n" + LTLocalization.GetText("特效") + ": \n(" + LTLocalization.GetText("持续") + " " + (skillBuff.time < 900 ? Math.Round(skillBuff.time, 2).ToString() + LTLocalization.GetText("秒") : LTLocalization.GetText("整场战斗")) + ")";
            if (skillBuff.invincible)
            {
                tmp += "\n" + "[FFD700]" + LTLocalization.GetText("无敌") + "[-]";
            }
            if (skillBuff.stun)
            {
                tmp += "\n" + "[87CEFA]" + LTLocalization.GetText("眩晕") + "[-]";
            }
            if (skillBuff.silent)
            {
                tmp += "\n" + "[BA55D3]" + LTLocalization.GetText("沉默") + "[-]";
            }
            if (skillBuff.mark)
            {
                tmp += "\n" + "[FF1493]" + LTLocalization.GetText("标记") + "[-]";
            }
            if (skillBuff.shield != 0)
            {
                tmp += "\n" + "[00FFFF]" + LTLocalization.GetText("护盾") + " " + Math.Round(skillBuff.shield, 2).ToString("+0.##;-0.##;0") + "[-]";
            }
            if (skillBuff.changeHp != 0)
            {
                tmp += (skillBuff.changeHp > 0 ? GlobalData.LabelPositiveColor : GlobalData.LabelNegativeColor) + "\n" + LTLocalization.GetText("每秒生命") + " " + Math.Round(skillBuff.changeHp, 2).ToString("+0.##;-0.##;0") + "[-]";
            }
            if (skillBuff.changeMor != 0)
            {
                tmp += (skillBuff.changeMor > 0 ? GlobalData.LabelPositiveColor : GlobalData.LabelNegativeColor) + "\n" + LTLocalization.GetText("每秒士气") + " " + Math.Round(skillBuff.changeMor, 2).ToString("+0.##;-0.##;0") + "[-]";
            }
            if (skillBuff.changeWound != 0)
            {
                tmp += (skillBuff.changeWound > 0 ? GlobalData.LabelNegativeColor : GlobalData.LabelPositiveColor) + "\n" + LTLocalization.GetText("每秒伤势") + " " + Math.Round(skillBuff.changeWound, 2).ToString("+0.##;-0.##;0") + "[-]";
            }

            if (!skillBuff.speAddData.isEmpty())
            {
                tmp += "\n" + ReGameDataController.Instance.GetSpeDescribeText(skillBuff.speAddData);
            }
        }

        return tmp;
    }

    /// <summary>
    /// Returns a deep copy of a with b's numeric fields added, and the buff combined through
    /// HeroBuffData's +. Strings, flags and enums come from a alone, and neither operand is
    /// changed; cd 10 plus -2 gives 8.
    /// </summary>
    public static SkillData operator +(SkillData a, SkillData b)
    {
        var data = (SkillData)a.Clone();
        data.cd += b.cd;
        data.morCost += b.morCost;
        data.baseDamage += b.baseDamage;
        data.extraChangeHp += b.extraChangeHp;
        data.extraChangeMor += b.extraChangeMor;
        data.extraChangeWound += b.extraChangeWound;
        data.markExtraDamage += b.markExtraDamage;
        data.selfChangeHp += b.selfChangeHp;
        data.selfChangeMor += b.selfChangeMor;
        data.selfInvincibleTime += b.selfInvincibleTime;
        data.skillBuff += b.skillBuff;

        return data;
    }

	#region ICloneable implementation
	/// <summary>
	/// The nested HeroBuffData is rebuilt by this round trip, and the + operator relies on that to
	/// leave a untouched.
	/// </summary>
	public object Clone ()
	{
		using (var memstream = new MemoryStream(1000))
		{
			var formatter = new BinaryFormatter(null, new System.Runtime.Serialization.StreamingContext(System.Runtime.Serialization.StreamingContextStates.Clone));
			formatter.Serialize(memstream, this);
			memstream.Seek(0, SeekOrigin.Begin);
			var result = formatter.Deserialize(memstream);
			memstream.Close();
			return result;
		}
	}
	#endregion
}

/// <summary>
/// A timed buff made of a duration, status flags, a shield, per-second changes and special bonuses.
/// The operators and text method here never read leftShield.
/// </summary>
[System.Serializable]
public class HeroBuffData : ICloneable
{
	public string name = null;
	public float time;
	public bool invincible;
	public bool stun;
    public bool silent;
    public bool mark;

	public float shield;
	public float changeHp;
	public float changeMor;
	public float changeWound;

	public HeroSpeAddData speAddData = new HeroSpeAddData();

	public float leftShield = 0;
	
	/// <summary>
	/// Adds b's time, shield, per-second changes and special bonuses onto a deep copy of a. The
	/// name, flags and leftShield stay as in a, and 5 plus 3 seconds gives 8.
	/// </summary>
	public static HeroBuffData operator +(HeroBuffData a, HeroBuffData b)
	{
		var data = (HeroBuffData)a.Clone();
		data.time += b.time;
		data.shield += b.shield;
		data.changeHp += b.changeHp;
		data.changeMor += b.changeMor;
		data.changeWound += b.changeWound;
		data.speAddData += b.speAddData;

		return data;
    }

	/// <summary>
	/// Subtracts the same fields that + adds. Nothing is clamped, so 3 minus 5 seconds gives -2.
	/// </summary>
	public static HeroBuffData operator -(HeroBuffData a, HeroBuffData b)
	{
		var data = (HeroBuffData)a.Clone();
		data.time -= b.time;
		data.shield -= b.shield;
		data.changeHp -= b.changeHp;
		data.changeMor -= b.changeMor;
		data.changeWound -= b.changeWound;
		data.speAddData -= b.speAddData;
		
		return data;
	}

	/// <summary>
	/// Treats time as hours: 900 or more shows the permanent key, above 24 shows days with one
	/// decimal (36 gives 1.5), and otherwise whole hours (24 gives 24). The special-bonus text
	/// follows on a new line.
	/// </summary>
	public string GetBuffDescribeText()
	{
		return LTLocalization.GetText(name) + " " + (time >= 900? LTLocalization.GetText("永久") :  (time > 24? (time/24f).ToString("f1") + LTLocalization.GetText("天"): time.ToString("f0") + LTLocalization.GetText("小时"))) + "\n"  + ReGameDataController.Instance.GetSpeDescribeText(speAddData);
	}

	#region ICloneable implementation
	public object Clone ()
	{
		using (var memstream = new MemoryStream(1000))
		{
			var formatter = new BinaryFormatter(null, new System.Runtime.Serialization.StreamingContext(System.Runtime.Serialization.StreamingContextStates.Clone));
			formatter.Serialize(memstream, this);
			memstream.Seek(0, SeekOrigin.Begin);
			var result = formatter.Deserialize(memstream);
			memstream.Close();
			return result;
		}
	}
	#endregion
}

/// <summary>
/// Three wound values meant to stay within 0–100, with integer disable levels beside them that both
/// operators copy unchanged from the left operand.
/// </summary>
[System.Serializable]
public class WoundState : ICloneable
{
	//感染 0-100
	public float Infect;
	//损伤 0-100
	public int infectDisableLv;
	public float Injury;
	//骨折 0-100
	public int injuryDisableLv;
	public float Fracture;

	public int fractureDisableLv;

	public WoundState()
	{
		Infect = 0f;
		Injury = 0f;
		Fracture = 0f;
	}

	/// <summary>
	/// Scales all three values by b without clamping, so 80 times 1.5 gives 120.
	/// </summary>
	public static WoundState operator *(WoundState a, float b)
	{
		var woundState = (WoundState)a.Clone();
		woundState.Infect = a.Infect * b;
		woundState.Injury = a.Injury * b;
		woundState.Fracture = a.Fracture * b;

		return woundState;
	}

	/// <summary>
	/// Adds each value and clamps the sum to 0–100: 60 plus 50 gives 100, and -10 plus 5 gives 0.
	/// </summary>
	public static WoundState operator +(WoundState a, WoundState b)
	{
		var data = (WoundState)a.Clone();
		data.Infect = Mathf.Clamp(a.Infect + b.Infect, 0f, 100f);
		data.Injury =  Mathf.Clamp(a.Injury + b.Injury, 0f, 100f);
		data.Fracture =  Mathf.Clamp(a.Fracture + b.Fracture, 0f, 100f);

		return data;
	}

	/// <summary>
	/// The sum of the three values, which is 0 to 300 while each stays in range.
	/// </summary>
	public float CountTotalWound()
	{
		return Infect + Injury + Fracture;
	}

	/// <summary>
	/// True once any single value reaches 100, which the clamped + can produce; the total does not
	/// matter.
	/// </summary>
	public bool HaveWoundCauseDeath()
	{
		if (Injury >= 100 || Infect >= 100 || Fracture >= 100)
		{
			return true;
		}

		return false;
	}

	#region ICloneable implementation
	public object Clone ()
	{
		using (var memstream = new MemoryStream(1000))
		{
			var formatter = new BinaryFormatter(null, new System.Runtime.Serialization.StreamingContext(System.Runtime.Serialization.StreamingContextStates.Clone));
			formatter.Serialize(memstream, this);
			memstream.Seek(0, SeekOrigin.Begin);
			var result = formatter.Deserialize(memstream);
			memstream.Close();
			return result;
		}
	}
	#endregion
}
