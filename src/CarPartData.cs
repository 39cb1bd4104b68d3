/*
 * Serializable car part definition whose type selects its CarData slot, with stats that CarData
 * sums on equip, a shop price, and a deep copy made by serialization.
 */
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System;

[Serializable()]
public class CarPartData : System.ICloneable
{
	
	public string name;	
	public string recipe;
	public string describe;
	public int type; // 0-发动机, 1-引擎
	public int lv;
	public float carPartHp;
	public float speed;
	public float oilCost;

	public float valueAddRate;
	public float discount;
	public int costMoney;

	public int GetFinalValue()
	{
		// Price depends on level, not costMoney: lv 2, valueAddRate 0.2, shopPriceRate 1 and
		// discount 0.1 give 50*3*1.2*0.9 = 162.
		return (int)(
						50 * (this.lv + 1) * (1f + this.valueAddRate) * RePlayer.Instance.PlayerData.shopPriceRate * (1 - discount)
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
