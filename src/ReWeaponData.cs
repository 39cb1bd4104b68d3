using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

/// <summary>
/// A weapon: the template rows of ReData/ReWeaponData and the rolled copies that heroes carry.
/// Serializable because saves and Clone go through BinaryFormatter.
/// </summary>
[System.Serializable]
public class ReWeaponData : System.ICloneable
{
	public int weaponID; // 表格行号, 也是图标名
	public string name;
	public string detail; // 描述
	public string country; // 国旗图标
	public int weaponType; // reWeaponTypeData的下标
	public int weaponTipID;
	public int star; // 武器档次 0-3
	public int lv;
	public int rareLv; // rareData的下标 0-6
	public int heavyLv; // GlobalData.HeavyLevelName的下标
	public int useHand;

	// 伤害: base是生成时随机出的值, minDam/maxDam由GenerateDam算出
	public float baseMinDam, baseMaxDam;
	public float minDam, maxDam;
	public float acc;
	public float speed;
	public float critRate;
	public float critDam;
	public float antiDef;
	public float def;
	public int shootRound;
	public int bulletPerShoot;

	public HeroSpeAddData speAddData;
	public List<string> speName;
	public bool identified;
	public int enhanceLv;

	// 价格
	public float value;
	public float valueAddRate;
	public float discount;

	// 背包状态
	public string equipHero;
	public string getTime;
	public bool isNew;

	public ReWeaponData()
	{
		speAddData = new HeroSpeAddData();
		speName = new List<string>();
		// A weapon fires at least one round of one bullet.
		shootRound = 1;
		bulletPerShoot = 1;
		getTime = string.Empty;
	}

	/// <summary>
	/// Expected damage per attack time: the average hit, times accuracy, speed and the crit bonus.
	/// The weapon list sorts by it.
	/// </summary>
	public float Score
	{
		get
		{
			return (minDam + maxDam) * 0.5f * acc * speed * (1f + critRate * (critDam - 1f));
		}
	}

	/// <summary>
	/// Sets the damage range from the rolled base range. Each enhance level adds a rolled 8% to 12%
	/// of the base, so repeated calls start again from the base values and never compound.
	/// </summary>
	public void GenerateDam()
	{
		float enhanceRate = 1f;
		for (int i = 0; i < enhanceLv; i++)
		{
			enhanceRate += UnityEngine.Random.Range(0.08f, 0.12f);
		}
		minDam = (float)Math.Round(baseMinDam * enhanceRate, 1);
		// The base max may lie under the base min (it is rolled apart), so max is kept at least min.
		maxDam = Mathf.Max(minDam, (float)Math.Round(baseMaxDam * enhanceRate, 1));
	}

	/// <summary>
	/// The localized bonus names, joined with spaces.
	/// </summary>
	public string GetSpeName()
	{
		string speNameText = string.Empty;
		for (int i = 0; i < speName.Count; i++)
		{
			if (speNameText != string.Empty)
			{
				speNameText += " ";
			}
			speNameText += LTLocalization.GetText(speName[i]);
		}
		return speNameText;
	}

	/// <summary>
	/// The stat lines shown under the description in the collection.
	/// </summary>
	public string GetDataText()
	{
		string dataText = LTLocalization.GetText("武器伤害") + " " + minDam.ToString("0.#") + "-" + maxDam.ToString("0.#");
		dataText += "\n" + LTLocalization.GetText("武器命中") + " " + (acc * 100f).ToString("0.#") + "%";
		dataText += "\n" + LTLocalization.GetText("武器速度") + " " + speed.ToString("0.##");
		dataText += "\n" + LTLocalization.GetText("武器暴率") + " " + (critRate * 100f).ToString("0.#") + "%";
		dataText += "\n" + LTLocalization.GetText("武器暴伤") + " " + (critDam * 100f).ToString("0.#") + "%";
		if (antiDef != 0f)
		{
			dataText += "\n" + LTLocalization.GetText("武器穿甲") + " " + antiDef.ToString("0.#");
		}
		return dataText;
	}

	public int GetFinalValue()
	{
		return (int)(
			this.value * (1f + this.valueAddRate) * RePlayer.Instance.PlayerData.shopPriceRate * (1 - discount)
						);
	}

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
}
