/*
 * Tracks one car's loadout and durability: four part slots with max hp, current hp and fire flags,
 * plus growable weapon and hero slot lists. EquipCarPart keeps speed, oilCost and slot max hp as
 * running sums of the equipped parts, then has ResetTotalHp derive totalHp from them.
 * ChangeCarPartHp carries only the clamped change into totalHpNow. Clone returns a deep copy
 * through binary serialization.
 */
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

[System.Serializable()]
public class CarData : System.ICloneable
{
	
	public int carTypeID;	
	public int carWeaponTypeID;

	public float totalHpNow;
	public float totalHp;
	public List<float> carPartHpNow;
	public List<float> carPartHp;
	public List<bool> carPartOnFire;

	public float speed;
	public float tempSpeedChange;
	public float oilCost; 
	public float tempOilCostChange; 

	public List<CarPartData> carParts; 

	public List<CarWeaponData> carWeapons; 
	
	public List<HeroData> carHeros; 

	/// <summary>
	/// Pre-fills four part slots, which are indexed by CarPartData.type, so that type must be 0 to
	/// 3.
	/// </summary>
	public CarData()
	{
		this.carPartHp = new List<float>();
		this.carPartHpNow = new List<float>();
		this.carPartOnFire = new List<bool>();
		this.carParts = new List<CarPartData>();

		this.carWeapons = new List<CarWeaponData>();

		this.carHeros = new List<HeroData>();

		for (int i = 0 ; i < 4;i++)
		{
			this.carPartHp.Add(0f);
			this.carPartHpNow.Add(0f);
			this.carPartOnFire.Add(false);
			this.carParts.Add(null);
		}
	}

	public float GetPartHpSpeedChange()
	{
		// Loses 0.25 for each missing quarter of slot 2's max hp once below three quarters: 50 of
		// 100 gives int(2.0)=2, so 0.75; full gives 1 and empty gives 0.25.
		return 1f - 0.25f * Mathf.Max(0,3 - (int)(this.carPartHpNow[2] * 4 / this.carPartHp[2]));
	}

	public void EquipCarPart(CarPartData carPart)
	{
		// Removing the old part's share first keeps the sums equal to what is equipped; current hp
		// is only lowered to fit the new max, never raised.
		if (carParts[carPart.type] != null)
		{
			carPartHp[carPart.type] -= carParts[carPart.type].carPartHp; 
			speed -= carParts[carPart.type].speed;
			oilCost -= carParts[carPart.type].oilCost;
		}
		carParts[carPart.type] = carPart;
		carPartHp[carPart.type] += carPart.carPartHp; 
		speed += carPart.speed;
		oilCost += carPart.oilCost;
		carPartHpNow[carPart.type] = Mathf.Min(carPartHp[carPart.type],carPartHpNow[carPart.type]);

		this.ResetTotalHp();
	}

	public void EquipCarWeapon(CarWeaponData carWeapon,int id)
	{
		while (carWeapons.Count < id+1)
		{
			carWeapons.Add(null);
		}
		carWeapons[id] = carWeapon;
	}

	public void UnEquipCarWeapon(CarWeaponData target)
	{
		for (int i = 0; i < carWeapons.Count; i++)
		{
			if (carWeapons[i] == target)
			{
				carWeapons[i] = null;
			}
		}
	}

	public void EquipCarHero(HeroData carHero,int id)
	{
		// A hero who is already seated is cleared from that slot and is not placed at id.
		if (carHeros.Contains(carHero))
		{
			carHeros[carHeros.IndexOf(carHero)] = null;
		}
		else
		{
			while (carHeros.Count < id+1)
			{
				carHeros.Add(null);
			}
			carHeros[id] = carHero;
		}
	}

	/// <summary>
	/// For a hero not in the list, IndexOf gives -1 and the indexer throws.
	/// </summary>
	public void UnEquipCarHero(HeroData carHero)
	{
		carHeros[carHeros.IndexOf(carHero)] = null;
	}

	public void ChangeCarPartHp(float num,int partType)
	{
		float oldCarparthp = carPartHpNow[partType];
		this.carPartHpNow[partType] = Mathf.Clamp(this.carPartHpNow[partType] + num, 0, this.carPartHp[partType]);
		// At 10 of 100, num -30 lowers the slot to 0 and totalHpNow by 10.
		float realChange = (this.carPartHpNow[partType] - oldCarparthp);
		this.totalHpNow = Mathf.Clamp(this.totalHpNow + realChange, 0, this.totalHp);
	}

	public void ResetTotalHp()
	{
		float total = 0f;
		for (int i = 0; i < this.carPartHp.Count;i++)
		{
			total += this.carPartHp[i];
		}
		// Slot maxima of 100, 50, 50 and 0 give a totalHp of 120.
		this.totalHp = 0.6f * total;
	}

	/// <summary>
	/// Null padding and weapons with empty names are not counted.
	/// </summary>
	public int CountCarWeaponNum()
	{
		int weaponNum = 0;
		for (int i = 0; i < this.carWeapons.Count;i ++)
		{
			if (this.carWeapons[i] != null && this.carWeapons[i].name != null && this.carWeapons[i].name != string.Empty)
			{
				weaponNum++;
			}
		}
		return weaponNum;
	}

	public int CountCarHeroNum()
	{
		int heroNum = 0;
		for (int i = 0; i < this.carHeros.Count;i ++)
		{
			if (this.carHeros[i] != null && this.carHeros[i].name != null && this.carHeros[i].name != string.Empty)
			{
				heroNum++;
			}
		}
		return heroNum;
	}

	/// <summary>
	/// Deep copy: every object reachable from the fields must be of a serializable type, or
	/// Serialize throws.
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
}
