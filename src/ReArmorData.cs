using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

/// <summary>
/// An armour: the template rows of ReData/ReArmorData and the rolled copies that heroes wear.
/// Serializable because saves and Clone go through BinaryFormatter.
/// </summary>
[System.Serializable]
public class ReArmorData : System.ICloneable
{
	public int armorID; // 表格行号, 也是图标名
	public string name;
	public string detail; // 描述
	public string country; // 国旗图标
	public int lv;
	public int rareLv; // rareData的下标 0-6
	public int heavyLv; // GlobalData.HeavyLevelName的下标

	// base是表格/生成时的值, def/evade/speed由GenerateDef算出
	public float baseDef, baseEvade, baseSpeed;
	public float def;
	public float evade;
	public float speed;

	public List<GetResource> craftResource; // 制作材料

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

	public ReArmorData()
	{
		craftResource = new List<GetResource>();
		speAddData = new HeroSpeAddData();
		speName = new List<string>();
		getTime = string.Empty;
	}

	/// <summary>
	/// Sets the armour values from the base values. Each enhance level adds a rolled 8% to 12% of
	/// the base defence, so repeated calls start again from the base and never compound.
	/// </summary>
	public void GenerateDef()
	{
		float enhanceRate = 1f;
		for (int i = 0; i < enhanceLv; i++)
		{
			enhanceRate += UnityEngine.Random.Range(0.08f, 0.12f);
		}
		def = (float)Math.Round(baseDef * enhanceRate, 1);
		evade = baseEvade;
		speed = baseSpeed;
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
		string dataText = LTLocalization.GetText("防具护甲") + " " + def.ToString("0.##");
		dataText += "\n" + LTLocalization.GetText("防具速度") + " " + speed.ToString("0.##");
		dataText += "\n" + LTLocalization.GetText("防具闪避") + " " + evade.ToString("0.#") + "%";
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
