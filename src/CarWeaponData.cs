/*
 * Serializable car weapon definition covering damage, accuracy, cooldown, range, targeting
 * preferences and effect names, with a shop price and a deep copy made by serialization. CarData
 * keeps instances in its weapon slots and counts only those with a non-empty name.
 */
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System;

[System.Serializable]
public class CarWeaponData : System.ICloneable
{
	
	public string name;	
	public string recipe;
	public string describe;
	public int lv;
	public float dam;
	public int shootTime;
	public float acc;
	public float cdCount;
	public float cd;
	public float[] distance;

	public string speEffect;
	public float speEffectRate;
	
	public int shootRound;

	public int bulletPerShoot;
	
	public float valueAddRate;
	public float discount;

	public List<int> goodTarget;
	public List<int> badTarget;

	public int costMoney;
	public string bulletName;
	public string arriveSpeEffect;

	public string fireSound;
	public string fireSpe;

	/// <summary>
	/// distance starts with two entries, and shootRound and bulletPerShoot default to 1.
	/// </summary>
	public CarWeaponData()
	{
		this.distance = new float[2];
		this.goodTarget = new List<int>();
		this.badTarget = new List<int>();
		this.shootRound = 1;
		this.bulletPerShoot = 1;
	}

	public int GetFinalValue()
	{
		// Unlike CarPartData, the price starts from costMoney: 200 with valueAddRate 0.5,
		// shopPriceRate 1 and discount 0.25 gives 225.
		return (int)(
			this.costMoney * (1f + this.valueAddRate) * RePlayer.Instance.PlayerData.shopPriceRate * (1 - discount)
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
