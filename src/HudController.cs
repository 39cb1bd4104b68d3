/*
 * Shows the player's resources, resist strength, danger level, calendar, weather, team buffs and
 * tactic slots on the in-game HUD, and rebuilds them every frame from ReGameController, RePlayer,
 * EnvironmentController and LocalEventController. The main resource counters and their temporary
 * counterparts animate toward new values through TweenText instead of jumping. The other counters,
 * the sliders and the tooltip texts are overwritten directly each frame. Other code reaches the
 * one live instance through the static Instance property, which Awake sets.
 */
using UnityEngine;
using System.Collections.Generic;//List
using System.Xml.Serialization;
using System;//String

public class HudController : MonoBehaviour
{
	public UILabel moneyNum;
	public UILabel supplyNum;
	public UILabel oilNum;
	public GameObject resistStrength;
	public GameObject minDangerLv;
	public GameObject settingButton;
	public UILabel stoneNum;
	public UILabel woodNum;
	public UILabel metalNum;
	public UILabel elecNum;
	public UILabel tempMoneyNum;
	public UILabel tempSupplyNum;
	public UILabel tempOilNum;
	public UILabel tempStoneNum;
	public UILabel tempWoodNum;
	public UILabel tempMetalNum;
	public UILabel tempElecNum;
	public UILabel timeLabel;
	public UISprite[] weekDots;
    public GameObject weekendIcon;
	public UISprite weatherIcon;
	public SimpleDetailText teamSpeAdd;
    public GameObject tacticMenu;

	/// <summary>
	/// Set in Awake, so whichever HudController awoke last is the one Instance returns.
	/// </summary>
	private static HudController _instance;
	public static HudController Instance{get{return _instance;}}

	void Awake()
	{
		_instance = this;
	}

    // Update is called once per frame
    void Update ()
    {
        // The stored day is shown plus one, so day 0 reads as day 1, and the hour is truncated by
        // the int cast, so 13.9 shows as 13.
        timeLabel.text = (ReGameController.Instance.worldData.day + 1).ToString() + LTLocalization.GetText("天") + " " + ((int)(ReGameController.Instance.worldData.hour)).ToString() + LTLocalization.GetText("时");

        // The morale multiplier minus one becomes the bonus shown in the tooltips: 1.25 gives 0.25
        // and prints "25%". Because the colour test is strictly greater than zero, a bonus of
        // exactly 0 uses the negative colour.
        float dif = ReGameController.Instance.GetResistChange() - 1;

        // A tween starts only when the label disagrees with the rounded value and no tween is
        // already running. A running tween is therefore never restarted mid-way, and any later
        // change is picked up on the first frame after it finishes.
        if (moneyNum.text != RePlayer.Instance.PlayerData.money.ToString("f0") && !moneyNum.GetComponent<TweenText>().enabled)
        {
            // The start value is parsed from the label's current text, so the animation continues
            // from whatever number is on screen.
            moneyNum.GetComponent<TweenText>().from = int.Parse(moneyNum.text);
            moneyNum.GetComponent<TweenText>().to = Mathf.RoundToInt(RePlayer.Instance.PlayerData.money);
            moneyNum.GetComponent<TweenText>().ResetToBeginning();
            moneyNum.GetComponent<TweenText>().PlayForward();
        }
        // "[-]" closes the NGUI colour tag opened by the positive or negative colour string, so
        // only the percentage is tinted.
        moneyNum.GetComponent<SimpleDetailText>().text = LTLocalization.GetText(GlobalData.ResourceTypeName[0]) + " " + LTLocalization.GetText("每日产出") + " " + RePlayer.Instance.PlayerData.moneyPerDay.ToString("f0") + "\n" + LTLocalization.GetText("革命士气加成") + (dif > 0 ? GlobalData.LabelPositiveColor : GlobalData.LabelNegativeColor) + (dif * 100).ToString("f0") + "%[-]";
        // The temp label hides only once it already reads "0" and the value is 0. If tempMoney
        // drops from 5 to 0, the label stays visible while the tween counts down, then hides on
        // the next frame.
        if (tempMoneyNum.text == "0" && RePlayer.Instance.PlayerData.tempMoney == 0)
            tempMoneyNum.alpha = 0;
        else
        {
            tempMoneyNum.alpha = 1;
            if (tempMoneyNum.text != RePlayer.Instance.PlayerData.tempMoney.ToString("f0") && !tempMoneyNum.GetComponent<TweenText>().enabled)
            {
                tempMoneyNum.GetComponent<TweenText>().from = int.Parse(tempMoneyNum.text);
                tempMoneyNum.GetComponent<TweenText>().to = Mathf.RoundToInt(RePlayer.Instance.PlayerData.tempMoney);
                tempMoneyNum.GetComponent<TweenText>().ResetToBeginning();
                tempMoneyNum.GetComponent<TweenText>().PlayForward();
            }
        }

        if (supplyNum.text != RePlayer.Instance.PlayerData.supply.ToString("f0") && !supplyNum.GetComponent<TweenText>().enabled)
        {
            supplyNum.GetComponent<TweenText>().from = int.Parse(supplyNum.text);
            supplyNum.GetComponent<TweenText>().to = Mathf.RoundToInt(RePlayer.Instance.PlayerData.supply);
            supplyNum.GetComponent<TweenText>().ResetToBeginning();
            supplyNum.GetComponent<TweenText>().PlayForward();
        }
        // Unlike money, the per-day figure is printed without the "f0" format, and the daily
        // supply cost is rounded to a whole number.
        supplyNum.GetComponent<SimpleDetailText>().text = LTLocalization.GetText(GlobalData.ResourceTypeName[1]) + " " + LTLocalization.GetText("每日产出") + " " + RePlayer.Instance.PlayerData.supplyPerDay.ToString() + "\n" + LTLocalization.GetText("革命士气加成") +
               (dif > 0 ? GlobalData.LabelPositiveColor : GlobalData.LabelNegativeColor) + (dif * 100).ToString("f0") + "%[-]\n\n" + LTLocalization.GetText("每日消耗") + " " + Mathf.RoundToInt(RePlayer.Instance.PlayerData.SupplyCostPerDay) + "\n" + LTLocalization.GetText("补给不足时，将消耗革命士气");
        // Same hide-after-reaching-zero rule as the temporary money label.
        if (tempSupplyNum.text == "0" && RePlayer.Instance.PlayerData.tempSupply == 0)
            tempSupplyNum.alpha = 0;
        else
        {
            tempSupplyNum.alpha = 1;
            if (tempSupplyNum.text != RePlayer.Instance.PlayerData.tempSupply.ToString("f0") && !tempSupplyNum.GetComponent<TweenText>().enabled)
            {
                tempSupplyNum.GetComponent<TweenText>().from = int.Parse(tempSupplyNum.text);
                tempSupplyNum.GetComponent<TweenText>().to = Mathf.RoundToInt(RePlayer.Instance.PlayerData.tempSupply);
                tempSupplyNum.GetComponent<TweenText>().ResetToBeginning();
                tempSupplyNum.GetComponent<TweenText>().PlayForward();
            }
        }

        if (oilNum.text != RePlayer.Instance.PlayerData.oil.ToString("f0") && !oilNum.GetComponent<TweenText>().enabled)
        {
            oilNum.GetComponent<TweenText>().from = int.Parse(oilNum.text);
            oilNum.GetComponent<TweenText>().to = Mathf.RoundToInt(RePlayer.Instance.PlayerData.oil);
            oilNum.GetComponent<TweenText>().ResetToBeginning();
            oilNum.GetComponent<TweenText>().PlayForward();
        }
        oilNum.GetComponent<SimpleDetailText>().text = LTLocalization.GetText(GlobalData.ResourceTypeName[2]) + " " + LTLocalization.GetText("每日产出") + " " + RePlayer.Instance.PlayerData.oilPerDay.ToString() + "\n" + LTLocalization.GetText("革命士气加成") + (dif > 0 ? GlobalData.LabelPositiveColor : GlobalData.LabelNegativeColor) + (dif * 100).ToString("f0") + "%[-]";
        // Same hide-after-reaching-zero rule as the temporary money label.
        if (tempOilNum.text == "0" && RePlayer.Instance.PlayerData.tempOil == 0)
            tempOilNum.alpha = 0;
        else
        {
            tempOilNum.alpha = 1;
            if (tempOilNum.text != RePlayer.Instance.PlayerData.tempOil.ToString("f0") && !tempOilNum.GetComponent<TweenText>().enabled)
            {
                tempOilNum.GetComponent<TweenText>().from = int.Parse(tempOilNum.text);
                tempOilNum.GetComponent<TweenText>().to = Mathf.RoundToInt(RePlayer.Instance.PlayerData.tempOil);
                tempOilNum.GetComponent<TweenText>().ResetToBeginning();
                tempOilNum.GetComponent<TweenText>().PlayForward();
            }
        }

        // Resist strength is kept as a 0–100 percentage, so dividing by 100 maps it onto the
        // slider's 0–1 range.
        resistStrength.GetComponent<UISlider>().value = ReGameController.Instance.worldData.resistStrength / 100.0f;
        // "0.#" keeps at most one decimal: 45.27 shows "45.3" and 50 shows "50".
        resistStrength.transform.Find("Num").GetComponent<UILabel>().text = ReGameController.Instance.worldData.resistStrength.ToString("0.#") + "%";
        // At zero or below, the number and caption turn red and the skull sprite becomes visible.
        resistStrength.transform.Find("Num").GetComponent<UILabel>().color = ReGameController.Instance.worldData.resistStrength > 0 ? Color.white : Color.red;
        resistStrength.transform.Find("Label").GetComponent<UILabel>().color = ReGameController.Instance.worldData.resistStrength > 0 ? Color.white : Color.red;
        resistStrength.transform.Find("Num").Find("Skull").GetComponent<UISprite>().alpha = ReGameController.Instance.worldData.resistStrength > 0 ? 0 : 1;
        resistStrength.transform.Find("Num").GetComponent<SimpleDetailText>().text = LTLocalization.GetText("每日产出") + "\n" + LTLocalization.GetText("占领建筑") + GlobalData.LabelPositiveColor + "+" + RePlayer.Instance.PlayerData.buildingResistStrengthPerDay.ToString("0.##") + "[-]\n" + LTLocalization.GetText("前线人员") + GlobalData.LabelPositiveColor + "+" + RePlayer.Instance.PlayerData.heroResistStrengthPerDay.ToString("0.##") + "[-]";

        // The minimum danger level works on a 14-day cycle. On day 20, 20 % 14 = 6, so the tooltip
        // says 8 days remain; on day 0 it says 14.
        minDangerLv.GetComponent<SimpleDetailText>().text = LTLocalization.GetText("最低危险等级") + "\n" + LTLocalization.GetText("距离下次提升") + ":" + (14 - ReGameController.Instance.worldData.day % 14) + LTLocalization.GetText("天") + "\n[i]" + LTLocalization.GetText("决定了地图上所有地点最低的危险等级") + "[/i]";
        minDangerLv.transform.Find("Num").GetComponent<UILabel>().text = ReGameController.Instance.worldData.minDangerLv.ToString();
        // The expression evaluates as (day % 14) / 14f, so day 20 fills 6/14 ≈ 0.43 of the ring.
        // At level 10 the ring is drawn full.
        minDangerLv.transform.Find("DayCount").GetComponent<UISprite>().fillAmount = ReGameController.Instance.worldData.minDangerLv == 10 ? 1f : ReGameController.Instance.worldData.day % 14 / 14f;

        // These secondary resources are written straight to their labels with no tween.
        stoneNum.text = RePlayer.Instance.PlayerData.stone.ToString("f0");
        woodNum.text = RePlayer.Instance.PlayerData.wood.ToString("f0");
        metalNum.text = RePlayer.Instance.PlayerData.metal.ToString("f0");
        elecNum.text = RePlayer.Instance.PlayerData.elec.ToString("f0");
        
        // A zero temporary amount shows as an empty string rather than "0".
        tempStoneNum.text = RePlayer.Instance.PlayerData.tempStone == 0 ? "" : RePlayer.Instance.PlayerData.tempStone.ToString("f0");
        tempWoodNum.text = RePlayer.Instance.PlayerData.tempWood == 0 ? "" : RePlayer.Instance.PlayerData.tempWood.ToString("f0");
        tempMetalNum.text = RePlayer.Instance.PlayerData.tempMetal == 0 ? "" : RePlayer.Instance.PlayerData.tempMetal.ToString("f0");
        tempElecNum.text = RePlayer.Instance.PlayerData.tempElec == 0 ? "" : RePlayer.Instance.PlayerData.tempElec.ToString("f0");

        // Exactly one dot, the one at index day % 7, is active: day 9 lights dot 2. SetActive is
        // called only when a dot's state must change.
        for (int i = 0; i < weekDots.Length; i++)
        {
            if(i == ReGameController.Instance.worldData.day % 7 && !weekDots[i].gameObject.activeInHierarchy)
            {
                weekDots[i].gameObject.SetActive(true);
            }
            else if(i != ReGameController.Instance.worldData.day % 7 && weekDots[i].gameObject.activeInHierarchy)
            {
                weekDots[i].gameObject.SetActive(false);
            }
        }

        // The sprite swap, pixel-perfect resize and spin-and-scale animation run only on the frame
        // the weather name changes, not every frame.
        if (weatherIcon.spriteName != EnvironmentController.Instance.nowWeather.weatherName)
        {
            weatherIcon.spriteName = EnvironmentController.Instance.nowWeather.weatherName;
            weatherIcon.MakePixelPerfect();

            weatherIcon.GetComponent<TweenRotation>().ResetToBeginning();
            weatherIcon.GetComponent<TweenRotation>().PlayForward();

            weatherIcon.GetComponent<TweenScale>().ResetToBeginning();
            weatherIcon.GetComponent<TweenScale>().PlayForward();
        }
            
        // Hit and speed modifiers are listed only when non-zero and are truncated to whole
        // percents: accChange 0.15 shows "+15%" and -0.1 shows "-10%", the minus sign coming from
        // ToString.
        weatherIcon.GetComponent<SimpleDetailText>().text = LTLocalization.GetText(EnvironmentController.Instance.nowWeather.weatherName) + (EnvironmentController.Instance.nowWeather.accChange != 0 ? "\n" + LTLocalization.GetText("命中") + (EnvironmentController.Instance.nowWeather.accChange > 0 ? "+" : "") + ((int)(EnvironmentController.Instance.nowWeather.accChange * 100)).ToString() + "%" : "") + 
            (EnvironmentController.Instance.nowWeather.speedChange != 0 ? "\n" + LTLocalization.GetText("速度") + (EnvironmentController.Instance.nowWeather.speedChange > 0 ? "+" : "") + ((int)(EnvironmentController.Instance.nowWeather.speedChange * 100)).ToString() + "%" : "") + 
                (LocalEventController.Instance.isIndoor ? "\n(" + LTLocalization.GetText("当前处于室内，不受天气影响") + ")" : "");

        // The small label shows how many team buffs there are, and the tooltip lists their
        // descriptions.
        teamSpeAdd.transform.Find("Label").GetComponent<UILabel>().text = RePlayer.Instance.PlayerData.teamBuff.Count.ToString();
        teamSpeAdd.text = "[" + LTLocalization.GetText("团队特效") + "]";
        // The header is assigned just before the loop, so the text is never empty here and every
        // buff description is preceded by a blank line.
        for (int i = 0; i < RePlayer.Instance.PlayerData.teamBuff.Count; i++)
        {
            if (teamSpeAdd.text != "")
                teamSpeAdd.text += "\n\n";
            teamSpeAdd.text += RePlayer.Instance.PlayerData.teamBuff[i].GetBuffDescribeText();
        }
        // There are three fixed tactic slots, whose children are named "Lock0".."Lock2" and
        // "0".."2". Slots at or beyond maxTacticCount show a half-transparent lock.
        for (int i = 0; i < 3; i++)
        {
            if (i < RePlayer.Instance.PlayerData.maxTacticCount)
            {
                tacticMenu.transform.Find("Lock" + i).GetComponent<UISprite>().alpha = 0;
            }
            else
            {
                tacticMenu.transform.Find("Lock" + i).GetComponent<UISprite>().alpha = 0.5f;
            }
            // Slots with no equipped tactic get null, so an icon does not keep an old tactic after
            // the tactic is removed.
            if (i < RePlayer.Instance.PlayerData.tacticsEquiped.Count)
            {
                tacticMenu.transform.Find(i.ToString()).GetComponent<TacticIcon>().tacticData = RePlayer.Instance.PlayerData.tacticsEquiped[i];
            }
            else
            {
                tacticMenu.transform.Find(i.ToString()).GetComponent<TacticIcon>().tacticData = null;
            }
        }

        weekendIcon.GetComponent<SimpleDetailText>().text = LTLocalization.GetText("本周日") + "\n-" + LTLocalization.GetText("政府军移动");
        // A level of 0 or more adds the line for that building; a negative level leaves it out.
        if (ReGameController.Instance.worldData.campBuildingLv[4] >= 0)    //4商店
            weekendIcon.GetComponent<SimpleDetailText>().text += "\n-" + LTLocalization.GetText("刷新商店物品");
        if (ReGameController.Instance.worldData.campBuildingLv[6] >= 0)    //6图书馆
            weekendIcon.GetComponent<SimpleDetailText>().text += "\n-" + LTLocalization.GetText("刷新外交任务");
        if (ReGameController.Instance.worldData.campBuildingLv[0] >= 0)    //0大帐
            weekendIcon.GetComponent<SimpleDetailText>().text += "\n-" + LTLocalization.GetText("刷新派遣任务");
        // Days 7–13 of each 14-day cycle fall in the week that ends the cycle, so this coming
        // Sunday also raises the minimum danger level.
        if (ReGameController.Instance.worldData.day % 14 >= 7)
            weekendIcon.GetComponent<SimpleDetailText>().text += "\n-" + LTLocalization.GetText("最低危险等级") + "+1";

    }
}
