/// <summary>
/// A dish from ReData/ReFoodData: its team bonus lasts lastDay days and cooking it costs
/// supplyCost. Recipes that needRecipe are sold in shops, priced by level.
/// </summary>
[System.Serializable]
public class ReFoodData
{
	public string name;
	public int lv; // rareData[lv + 1]是它的颜色
	public float lastDay; // 持续天数
	public float supplyCost; // 补给消耗
	public HeroSpeAddData speAddData;
	public bool hideIfCheck;
	public bool needRecipe; // 需要配方才能烹饪

	// 配方价格
	public float valueAddRate;
	public float discount;

	public ReFoodData()
	{
		speAddData = new HeroSpeAddData();
	}

	public int GetFinalValue()
	{
		return (int)(
			50 * (this.lv + 1) * (1f + this.valueAddRate) * RePlayer.Instance.PlayerData.shopPriceRate * (1 - discount)
						);
	}
}
