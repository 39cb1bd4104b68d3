using System.Collections.Generic;

/// <summary>
/// A trinket; DecorationGenerator rolls its type, rarity, value and bonuses.
/// </summary>
[System.Serializable]
public class ReDecorationData
{
	public string name;
	public int decorationType; // GlobalData.DecorationTypeName的下标
	public int rareLv; // rareData的下标 2-6

	public List<GetResource> craftResource; // 制作材料

	public HeroSpeAddData speAddData;
	public List<string> speName;
	public bool identified;

	// 价格
	public float value;
	public float valueAddRate;
	public float discount;

	// 背包状态
	public string equipHero;
	public string getTime;
	public bool isNew;

	public ReDecorationData()
	{
		craftResource = new List<GetResource>();
		speAddData = new HeroSpeAddData();
		speName = new List<string>();
		getTime = string.Empty;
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

	public int GetFinalValue()
	{
		return (int)(
			this.value * (1f + this.valueAddRate) * RePlayer.Instance.PlayerData.shopPriceRate * (1 - discount)
						);
	}
}
