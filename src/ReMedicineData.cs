using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

/// <summary>
/// A medicine: the template rows of ReData/ReMedData, and stacks of itemNum in the player's bag.
/// recoverWound holds the wound change of one use, so healing is stored as negative numbers.
/// </summary>
[System.Serializable]
public class ReMedicineData : System.ICloneable
{
	public string name;
	public string detail; // 描述
	public int lv; // 也是rareData的下标
	public WoundState recoverWound; // 每次使用的伤势变化
	public List<GetResource> craftResource; // 制作材料
	public int itemNum; // 堆叠数量

	// 价格
	public float value;
	public float valueAddRate;
	public float discount;

	public ReMedicineData()
	{
		recoverWound = new WoundState();
		craftResource = new List<GetResource>();
	}

	/// <summary>
	/// The wound lines shown under the description in the collection; zero lines are left out.
	/// </summary>
	public string GetDataText()
	{
		string dataText = string.Empty;
		if (recoverWound.Infect != 0)
		{
			dataText += LTLocalization.GetText("感染") + " " + recoverWound.Infect;
		}
		if (recoverWound.Injury != 0)
		{
			if (dataText != string.Empty)
				dataText += "\n";
			dataText += LTLocalization.GetText("外伤") + " " + recoverWound.Injury;
		}
		if (recoverWound.Fracture != 0)
		{
			if (dataText != string.Empty)
				dataText += "\n";
			dataText += LTLocalization.GetText("骨折") + " " + recoverWound.Fracture;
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
