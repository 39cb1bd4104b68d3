/*
 * Builds a per-stat breakdown text for one hero and writes it to detailText on every frame. Update
 * picks a branch from thisDataType, starts the text with a base or equipment value, then appends
 * attribute and special-effect lines. Each helper returns lines that begin with a newline, or an
 * empty string when it has nothing to add, so the results can simply be joined. GetAllSpeAddData
 * chains the talent, body and hobby, equipment and team-buff helpers, and each of them reads the
 * colour sign and percent display for an effect type from its shared heroSpeDataBase entry.
 */
using UnityEngine;

public class HeroDataAnalysis : MonoBehaviour {

	/// <summary>
	/// Hero being described; Update writes nothing while it is null or has a null or empty name.
	/// </summary>
	public HeroData hero;
	/// <summary>
	/// Selects which case in Update builds the text.
	/// </summary>
	public DataType thisDataType;

	public SimpleDetailText detailText;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// The text is rebuilt every frame: each case starts with a plain assignment, which drops
		// the previous frame's text, and then appends with +=.
		if (hero != null && hero.name != null && hero.name != string.Empty) {
						switch (thisDataType) {
				case DataType.Dam:
				// Damage range uses "0.#", so a minimum of 3.24 and a maximum of 5.0 show as
				// 3.2-5.
				detailText.text = LTLocalization.GetText("随机范围") + " " + hero.minDam.ToString ("0.#") + "-" + hero.maxDam.ToString ("0.#") + "\n";
				// Without a weapon, a fixed base range of 1-2 is printed in italic markup in place
				// of the weapon's range.
				detailText.text += hero.weapon == null ? "\n[i]" + LTLocalization.GetText("基础伤害") + " 1-2[/i]\n" : "\n[i]" + LTLocalization.GetText("武器伤害") + " " + hero.weapon.minDam.ToString ("0.#") + "-" + hero.weapon.maxDam.ToString ("0.#") + "[/i]\n";
				detailText.text += GetAttriSpeAddData (0, 1);
				detailText.text += GetAllSpeAddData (HeroSpeAddDataType.atkAdd);
				detailText.text += GetAllSpeAddData (HeroSpeAddDataType.atkMulti);
				// An infection level lowers strength by level × WoundDecreaseStrengthRate × 100
				// percent, and the literal " -" supplies the sign. With level 2 and a rate of 0.05
				// this prints -10%.
				if (hero.woundState.infectDisableLv != 0) {
						detailText.text += "\n\n" + GlobalData.LabelNegativeColor + LTLocalization.GetText("感染等级") + " -" + (hero.woundState.infectDisableLv * GlobalData.WoundDecreaseStrengthRate * 100f).ToString ("0.##;-0.##;0") + "%";
				}
				break;
		case DataType.Acc:
				detailText.text = hero.weapon == null ? LTLocalization.GetText("基础命中") + " 75%\n" : LTLocalization.GetText("武器命中") + " " + (hero.weapon.acc * 100).ToString ("0.#") + "%\n";
				detailText.text += GetAttriSpeAddData (1, 1);
				detailText.text += GetAllSpeAddData (HeroSpeAddDataType.accAdd);
				// formationIndex is declared here, and the Evade case assigns it again, because
				// all sections of one switch share a single declaration scope.
				int formationIndex = ReGameController.Instance.GetHeroFormationID(hero);
				// An index of -1 means the hero has no formation slot, so no position line is
				// added.
				if(formationIndex != -1){
					float accRate = GlobalData.TeamFormationPlaceAcc[formationIndex];
					// A multiplier of exactly 1 is neutral and gets no line.
					if(accRate != 1f){
						// The position is shown 1-based and the rate is printed without a format
						// string. Index 2 with a rate of 0.5 names position 3 and shows x50%.
						detailText.text += "\n\n" + (accRate > 1f ? GlobalData.LabelPositiveColor : GlobalData.LabelNegativeColor) + LTLocalization.GetText("队列第#Num#位").Replace("#Num#",(formationIndex+1).ToString()) + " x" + accRate*100f + "%";

					}
				}
				break;
		case DataType.Speed:
				// Without a weapon the base speed is fixed at 2; any armor speed goes on its own
				// line below.
				detailText.text = hero.weapon == null ? LTLocalization.GetText("基础速度") + " 2" : LTLocalization.GetText("武器速度") + " " + hero.weapon.speed.ToString ("0.##");
				detailText.text += hero.armor == null ? "\n" : "\n" + LTLocalization.GetText("防具速度") + " " + hero.armor.speed.ToString ("0.##") + "\n";
				detailText.text += GetAttriSpeAddData (1, 1);
				detailText.text += GetAllSpeAddData (HeroSpeAddDataType.speedAdd);
				detailText.text += GetAllSpeAddData (HeroSpeAddDataType.speedMulti);
				if (hero.woundState.fractureDisableLv != 0) {
						detailText.text += "\n\n" + GlobalData.LabelNegativeColor + LTLocalization.GetText("骨折等级") + " -" + (hero.woundState.fractureDisableLv * GlobalData.WoundDecreaseStrengthRate * 100f).ToString ("0.##;-0.##;0") + "%";
				}
				break;
		case DataType.Def:
				// Damage reduction comes from the hero's total def through GetDefMinusDam.
				// BlockRate applies the same conversion to tripled def.
				detailText.text = LTLocalization.GetText("伤害减免") + " " + (100 * ReGameController.Instance.GetDefMinusDam(hero.def)).ToString ("0.#") + "%\n";
				detailText.text += hero.armor == null ? "\n" + LTLocalization.GetText("基础护甲") + " 0\n" : "\n" + LTLocalization.GetText("防具护甲") + " " + hero.armor.def.ToString ("0.##") + "\n";
				detailText.text += GetAttriSpeAddData (3, 2);
				detailText.text += GetAllSpeAddData (HeroSpeAddDataType.defAdd);
				detailText.text += GetAllSpeAddData (HeroSpeAddDataType.defMulti);
				if (hero.woundState.injuryDisableLv != 0) {
						detailText.text += "\n\n" + GlobalData.LabelNegativeColor + LTLocalization.GetText("外伤等级") + " -" + (hero.woundState.injuryDisableLv * GlobalData.WoundDecreaseStrengthRate * 100f).ToString ("0.##;-0.##;0") + "%";
				}
				// Stance lines appear only during a fight. The defence line shows when the hero's
				// style is Defence and auto-fight is off, or while defenceTimeLeft is still
				// running. Capture follows the same rule, and both lines can show at once.
				if(FightController.Instance.fightState != FightState.notFighting){
						if ((hero.autoStyle == AutoStyle.Defence && !FightController.Instance.autoFight) || hero.defenceTimeLeft > 0f) {
						detailText.text += "\n" + GlobalData.LabelPositiveColor + LTLocalization.GetText(GlobalData.AutoStyleName[(int)AutoStyle.Defence]) + " +25%";
						}
						if ((hero.autoStyle == AutoStyle.Capture && !FightController.Instance.autoFight) || hero.captureTimeLeft > 0f) {
						detailText.text += "\n" + GlobalData.LabelNegativeColor + LTLocalization.GetText(GlobalData.AutoStyleName[(int)AutoStyle.Capture]) + " -75%";
						}
				}
				break;
		case DataType.Evade:
				detailText.text = hero.armor == null ? LTLocalization.GetText("基础闪避") + " 0%\n" : LTLocalization.GetText("防具闪避") + " " + hero.armor.evade.ToString ("0.#") + "%\n";
				detailText.text += GetAttriSpeAddData (4, 1);
				detailText.text += GetAllSpeAddData (HeroSpeAddDataType.evadeAdd);

				// The formation evade multiplier is listed only while hero.evade is positive. A
				// rate below 1 is coloured negative, a rate above 1 positive, and a rate of
				// exactly 1 is skipped.
				if(hero.evade > 0){
					formationIndex = ReGameController.Instance.GetHeroFormationID(hero);
					if(formationIndex != -1){
						float evadeRate = GlobalData.TeamFormationPlaceEvade[formationIndex];
						if(evadeRate != 1f){
							detailText.text += "\n\n" + (evadeRate < 1f ? GlobalData.LabelNegativeColor : GlobalData.LabelPositiveColor) + LTLocalization.GetText("队列第#Num#位").Replace("#Num#",(formationIndex+1).ToString()) + " x" + evadeRate*100f + "%";
							
						}
					}
				}
				if(FightController.Instance.fightState != FightState.notFighting){
					if ((hero.autoStyle == AutoStyle.Defence && !FightController.Instance.autoFight) || hero.defenceTimeLeft > 0f) {
						detailText.text += "\n" + GlobalData.LabelPositiveColor + LTLocalization.GetText(GlobalData.AutoStyleName[(int)AutoStyle.Defence]) + " +25%";
					}
					if ((hero.autoStyle == AutoStyle.Capture && !FightController.Instance.autoFight) || hero.captureTimeLeft > 0f) {
						detailText.text += "\n" + GlobalData.LabelNegativeColor + LTLocalization.GetText(GlobalData.AutoStyleName[(int)AutoStyle.Capture]) + " -75%";
					}
				}
				break;
		case DataType.AntiDef:
				// Armour piercing has no attribute line, only the weapon or base value followed by
				// effect lines.
				detailText.text = hero.weapon == null ? LTLocalization.GetText("基础") + LTLocalization.GetText("穿甲") + " 0" : LTLocalization.GetText("武器穿甲") + " " + hero.weapon.antiDef.ToString ("0.#");
				detailText.text += GetAllSpeAddData (HeroSpeAddDataType.antiDefAdd);
				break;
		case DataType.CritRate:
				// Crit rate is stored as a fraction, so a weapon value of 0.05 shows as 5%.
				detailText.text = hero.weapon == null ? LTLocalization.GetText("基础") + LTLocalization.GetText("暴击率") + " 0%\n" : LTLocalization.GetText("武器暴率") + " " + (hero.weapon.critRate * 100f).ToString ("0.#") + "%\n";
				detailText.text += GetAttriSpeAddData (0, 1);
				detailText.text += GetAllSpeAddData (HeroSpeAddDataType.critRateAdd);
				break;
		case DataType.CritDam:
				detailText.text = hero.weapon == null ? LTLocalization.GetText("基础") + LTLocalization.GetText("暴击伤害") + " 150%\n" : LTLocalization.GetText("武器暴伤") + " " + (hero.weapon.critDam * 100f).ToString ("0.#") + "%\n";
				detailText.text += GetAttriSpeAddData (1, 2);
				detailText.text += GetAllSpeAddData (HeroSpeAddDataType.critDamAdd);
				break;
		case DataType.AntiCrit:
				// Stats with no base value start with an italic description line, followed by
				// attribute and effect lines.
				detailText.text = "[i](" + LTLocalization.GetText("降低被暴击概率") + ")[/i]\n";
				detailText.text += GetAttriSpeAddData (4, 1);
				detailText.text += GetAllSpeAddData (HeroSpeAddDataType.antiCritRateAdd);
				break;
		case DataType.BlockRate:
				// A block raises armour to three times def. With def 10 the text shows 30, plus
				// the reduction GetDefMinusDam gives for 30.
				detailText.text = "[i](" + LTLocalization.GetText("触发格挡可使护甲提高至3倍") + ")[/i]\n(" + LTLocalization.GetText("格挡护甲值")  + (hero.def * 3f).ToString ("0.#") + " " + LTLocalization.GetText("伤害减免") + (100 * ReGameController.Instance.GetDefMinusDam(hero.def * 3f)).ToString ("0.#") + "%)\n";
				detailText.text += GetAttriSpeAddData (0, 1);
				detailText.text += GetAllSpeAddData (HeroSpeAddDataType.blockRateAdd);
				break;
		case DataType.WoundResist:
				detailText.text = "[i](" + LTLocalization.GetText("减缓伤势积累速率") + ")[/i]\n";
				detailText.text += GetAttriSpeAddData(3, 1);
				detailText.text += GetAllSpeAddData (HeroSpeAddDataType.woundResist);
				break;
		case DataType.MorRecover:
				detailText.text = "[i](" + LTLocalization.GetText("影响士气获取速率") + ")[/i]\n";
				detailText.text += GetAttriSpeAddData (4, 1);
				detailText.text += GetAllSpeAddData (HeroSpeAddDataType.moraleRecoverMulti);
				break;
		case DataType.MaxHp:
				// Base HP is BaseMaxHp + lv × BaseHpPerLv, and the next line spells out the
				// formula. With 100, level 3 and 10 per level it shows 130 and (100 + level 3x10).
				detailText.text = LTLocalization.GetText("基础生命") + " " + (GlobalData.BaseMaxHp + hero.lv * GlobalData.BaseHpPerLv) + "\n";
				detailText.text += "(" + GlobalData.BaseMaxHp + " + " + LTLocalization.GetText("等级") + hero.lv + "x" + GlobalData.BaseHpPerLv + ")\n\n";
				// The totalAttri[3] value is shown raw with an explicit sign, with no effectRate
				// scaling and no percent sign.
				detailText.text += (hero.totalAttri[3] > 0 ? GlobalData.LabelPositiveColor : GlobalData.LabelNegativeColor) + LTLocalization.GetText("体质") + " " + hero.totalAttri[3].ToString ("+0.#;-0.#;0");
				detailText.text += GetAllSpeAddData (HeroSpeAddDataType.maxHpAdd);
				detailText.text += GetAllSpeAddData (HeroSpeAddDataType.maxHpMulti);
				// Only NPC bosses get this line: 10% per boss level, with BossLvName indexed
				// directly by bossLv, so level 2 shows +20%.
				if (hero.isNPC && hero.bossLv > 0) {
						detailText.text += "\n" + GlobalData.LabelPositiveColor + LTLocalization.GetText(GlobalData.BossLvName[hero.bossLv]) + "+" + (10 * hero.bossLv) + "%";
				}
				break;
		case DataType.MedRate:
				detailText.text = "[i](" + LTLocalization.GetText("影响技能治疗效果") + ")[/i]\n";
				detailText.text += GetAttriSpeAddData (2, 1);
				detailText.text += GetAllSpeAddData (HeroSpeAddDataType.medMulti);
				break;
		case DataType.ExpRate:
				detailText.text = "[i](" + LTLocalization.GetText("影响经验获取速率") + ")[/i]\n";
				detailText.text += GetAttriSpeAddData (2, 2);
				detailText.text += GetAllSpeAddData (HeroSpeAddDataType.expRateMulti);
				break;
		case DataType.SupplyRate:
				detailText.text = "[i](" + LTLocalization.GetText("影响补给消耗率") + ")[/i]\n";
				// An effectRate of -2 inverts the printed value. An attribute of 5 prints -10% but
				// still in the positive colour, because the colour follows the attribute's sign
				// rather than the product.
				detailText.text += GetAttriSpeAddData (2, -2);
				detailText.text += GetAllSpeAddData (HeroSpeAddDataType.supMulti);
				break;
		case DataType.TrophieRate:
				detailText.text = "[i](" + LTLocalization.GetText("影响探索中资源获取效率") + ")[/i]\n";
				detailText.text += GetAttriSpeAddData (2, 1);
				detailText.text += GetAllSpeAddData (HeroSpeAddDataType.trophieMulti);
				break;
		case DataType.SupplyCost:
				detailText.text = "[i](" + LTLocalization.GetText("每日0点自动消耗补给") + ")[/i]\n";
				detailText.text += "\n" + LTLocalization.GetText("基础消耗") + " " + ArmyStateData.BaseSupplyCost;
				// The attribute share is the total attributes × AttriChangeSupplyCostRate,
				// truncated toward zero by the int cast. For example, 47 × 0.1 shows +4.
				detailText.text += "\n" + LTLocalization.GetText("属性影响") + " +" + (int)(hero.GetTotalAttri() *  ArmyStateData.AttriChangeSupplyCostRate);
				// A supRate above 1 is coloured negative, and "f0" rounds to whole percent, so
				// 1.15 shows x115%.
				detailText.text += "\n\n" + (hero.supRate > 1f?GlobalData.LabelNegativeColor : GlobalData.LabelPositiveColor) + LTLocalization.GetText("补给消耗") + " x" + (hero.supRate * 100f).ToString ("f0") + "%";
				break;
		case DataType.Str:
				// Cases Str through Wil read baseAttri indices 0 to 4 in that order. They add only
				// the matching effect lines, with no totalAttri line.
				detailText.text = LTLocalization.GetText("基础") + " " + hero.baseAttri[0];
				detailText.text += GetAllSpeAddData (HeroSpeAddDataType.str);
				break;
		case DataType.Agl:
				detailText.text = LTLocalization.GetText("基础") + " " + hero.baseAttri[1];
				detailText.text += GetAllSpeAddData (HeroSpeAddDataType.agl);
				break;
		case DataType.Inte:
				detailText.text = LTLocalization.GetText("基础") + " " + hero.baseAttri[2];
				detailText.text += GetAllSpeAddData (HeroSpeAddDataType.inte);
				break;
		case DataType.Con:
			detailText.text = LTLocalization.GetText("基础") + " " + hero.baseAttri[3];
			detailText.text += GetAllSpeAddData (HeroSpeAddDataType.con);
				break;
		case DataType.Wil:
			detailText.text = LTLocalization.GetText("基础") + " " + hero.baseAttri[4];
			detailText.text += GetAllSpeAddData (HeroSpeAddDataType.wil);
				break;
		}
		}
	}

	#region AddDataGetString

	/// <summary>
	/// Reads the effect from the player's combined team buff. The colour is positive when the value
	/// and the effect's speValue in heroSpeDataBase have the same sign, so a negative value on an
	/// effect whose speValue is negative still reads as positive.
	/// </summary>
	string GetTeamBuffSpeAddData(HeroSpeAddDataType heroSpeAddDataType){
		float speAddValue = RePlayer.Instance.PlayerData.GetTeamTotalBuff().speAddData.heroSpeAddData[(int)heroSpeAddDataType];
		string colorStr = speAddValue * ReGameDataController.Instance.heroSpeDataBase[(int)heroSpeAddDataType].speValue > 0 ? GlobalData.LabelPositiveColor : GlobalData.LabelNegativeColor;
		// A zero value returns empty, so the colour computed above goes unused in that case.
		if(speAddValue == 0){
			return string.Empty;
		}
		// Effects marked showPercent are stored as fractions and multiplied by 100, so 0.125 shows
		// +12.5%. Other effects print as-is, so 3 shows +3, and the format always writes an
		// explicit sign.
		if (ReGameDataController.Instance.heroSpeDataBase [(int)heroSpeAddDataType].showPercent) {
						return "\n" + colorStr + LTLocalization.GetText("团队特效") + " " + (speAddValue * 100).ToString ("+0.##;-0.##;0") + "%";
				} else {
						return "\n" + colorStr + LTLocalization.GetText("团队特效") + " " + speAddValue.ToString ("+0.##;-0.##;0");
				}
	}

	/// <summary>
	/// The talent bonus comes from hero.baseSpeAddData. The colour, zero and percent rules match
	/// the team-buff helper.
	/// </summary>
	string GetHeroBaseAddData(HeroSpeAddDataType heroSpeAddDataType){
		float speAddValue = hero.baseSpeAddData.heroSpeAddData[(int)heroSpeAddDataType];
		string colorStr = speAddValue * ReGameDataController.Instance.heroSpeDataBase[(int)heroSpeAddDataType].speValue > 0 ? GlobalData.LabelPositiveColor : GlobalData.LabelNegativeColor;
		if(speAddValue == 0){
			return string.Empty;
		}
		if (ReGameDataController.Instance.heroSpeDataBase [(int)heroSpeAddDataType].showPercent) {
			return "\n" + colorStr + LTLocalization.GetText("天赋") + " " + (speAddValue * 100).ToString ("+0.##;-0.##;0") + "%";
		} else {
			return "\n" + colorStr + LTLocalization.GetText("天赋") + " " + speAddValue.ToString ("+0.##;-0.##;0");
		}
	}

	/// <summary>
	/// Each slot adds a line only when the slot exists and its value for this effect is nonzero.
	/// The order is weapon, armor, then the decorations. speAddValue and colorStr are overwritten
	/// per slot, so each line stands on its own.
	/// </summary>
	string GetEquipSpeAddData(HeroSpeAddDataType heroSpeAddDataType){
		string changeStr = string.Empty;
		float speAddValue = 0;
		string colorStr = string.Empty;
		if(hero.weapon != null && hero.weapon.speAddData.heroSpeAddData[(int)heroSpeAddDataType] != 0){
			speAddValue = hero.weapon.speAddData.heroSpeAddData[(int)heroSpeAddDataType];
			colorStr = speAddValue * ReGameDataController.Instance.heroSpeDataBase[(int)heroSpeAddDataType].speValue > 0 ? GlobalData.LabelPositiveColor : GlobalData.LabelNegativeColor;
			changeStr += "\n" + colorStr + LTLocalization.GetText("武器") + " " + LTLocalization.GetText("特效") + " " + (ReGameDataController.Instance.heroSpeDataBase [(int)heroSpeAddDataType].showPercent ? (speAddValue * 100).ToString ("+0.##;-0.##;0") + "%" : speAddValue.ToString ("+0.##;-0.##;0"));
		}
		if(hero.armor != null && hero.armor.speAddData.heroSpeAddData[(int)heroSpeAddDataType] != 0){
			speAddValue = hero.armor.speAddData.heroSpeAddData[(int)heroSpeAddDataType];
			colorStr = speAddValue * ReGameDataController.Instance.heroSpeDataBase[(int)heroSpeAddDataType].speValue > 0 ? GlobalData.LabelPositiveColor : GlobalData.LabelNegativeColor;
		 	changeStr += "\n" + colorStr + LTLocalization.GetText("防具") + " " + LTLocalization.GetText("特效") + " " + (ReGameDataController.Instance.heroSpeDataBase [(int)heroSpeAddDataType].showPercent ? (speAddValue * 100).ToString ("+0.##;-0.##;0") + "%" : speAddValue.ToString ("+0.##;-0.##;0"));
		}
		// Exactly two decoration slots are read, indices 0 and 1, labelled 1 and 2; a null slot is
		// skipped.
		for(int i=0;i<2;i++){
			if(hero.decoration[i] != null && hero.decoration[i].speAddData.heroSpeAddData [(int)heroSpeAddDataType] != 0){
				speAddValue = hero.decoration[i].speAddData.heroSpeAddData[(int)heroSpeAddDataType];
				colorStr = speAddValue * ReGameDataController.Instance.heroSpeDataBase[(int)heroSpeAddDataType].speValue > 0 ? GlobalData.LabelPositiveColor : GlobalData.LabelNegativeColor;
				changeStr += "\n" + colorStr + LTLocalization.GetText("饰品") + (i+1) + " " + LTLocalization.GetText("特效") + " " + (ReGameDataController.Instance.heroSpeDataBase [(int)heroSpeAddDataType].showPercent ? (speAddValue * 100).ToString ("+0.##;-0.##;0") + "%" : speAddValue.ToString ("+0.##;-0.##;0"));
			}
		}
		return changeStr;
	}

	/// <summary>
	/// Collects four personal sources in order: age, height in cm, weight in kg and hobby. Each
	/// getter is called twice, once to test for zero and once to read the value.
	/// </summary>
	string GetHobbySpeAddData(HeroSpeAddDataType heroSpeAddDataType){
		string changeStr = string.Empty;
		float speAddValue = 0;
		string colorStr = string.Empty;
		if(hero.GetAgeSpeAdd().heroSpeAddData[(int)heroSpeAddDataType] != 0){
			speAddValue = hero.GetAgeSpeAdd().heroSpeAddData[(int)heroSpeAddDataType];
			colorStr = speAddValue * ReGameDataController.Instance.heroSpeDataBase[(int)heroSpeAddDataType].speValue > 0 ? GlobalData.LabelPositiveColor : GlobalData.LabelNegativeColor;
			changeStr += "\n" + colorStr + LTLocalization.GetText("年龄") + " " + hero.age + " " + (ReGameDataController.Instance.heroSpeDataBase [(int)heroSpeAddDataType].showPercent ? (speAddValue * 100).ToString ("+0.##;-0.##;0") + "%" : speAddValue.ToString ("+0.##;-0.##;0"));
		}
		if(hero.GetHeightSpeAdd().heroSpeAddData[(int)heroSpeAddDataType] != 0){
			speAddValue = hero.GetHeightSpeAdd().heroSpeAddData[(int)heroSpeAddDataType];
			colorStr = speAddValue * ReGameDataController.Instance.heroSpeDataBase[(int)heroSpeAddDataType].speValue > 0 ? GlobalData.LabelPositiveColor : GlobalData.LabelNegativeColor;
			changeStr += "\n" + colorStr + LTLocalization.GetText("身高") + " "+hero.height+"cm " + (ReGameDataController.Instance.heroSpeDataBase [(int)heroSpeAddDataType].showPercent ? (speAddValue * 100).ToString ("+0.##;-0.##;0") + "%" : speAddValue.ToString ("+0.##;-0.##;0"));
		}
		if(hero.GetWeightSpeAdd().heroSpeAddData[(int)heroSpeAddDataType] != 0){
			speAddValue = hero.GetWeightSpeAdd().heroSpeAddData[(int)heroSpeAddDataType];
			colorStr = speAddValue * ReGameDataController.Instance.heroSpeDataBase[(int)heroSpeAddDataType].speValue > 0 ? GlobalData.LabelPositiveColor : GlobalData.LabelNegativeColor;
			changeStr += "\n" + colorStr + LTLocalization.GetText("体重") + " "+hero.weight+"kg " + (ReGameDataController.Instance.heroSpeDataBase [(int)heroSpeAddDataType].showPercent ? (speAddValue * 100).ToString ("+0.##;-0.##;0") + "%" : speAddValue.ToString ("+0.##;-0.##;0"));
		}
		if(hero.GetHobbySpeAddData().heroSpeAddData[(int)heroSpeAddDataType] != 0){
			speAddValue = hero.GetHobbySpeAddData().heroSpeAddData[(int)heroSpeAddDataType];
			colorStr = speAddValue * ReGameDataController.Instance.heroSpeDataBase[(int)heroSpeAddDataType].speValue > 0 ? GlobalData.LabelPositiveColor : GlobalData.LabelNegativeColor;
			// The hobby value itself goes through localization as a key before it is printed.
			changeStr += "\n" + colorStr + LTLocalization.GetText("爱好")  + " " + LTLocalization.GetText(hero.hobby) + " " + (ReGameDataController.Instance.heroSpeDataBase [(int)heroSpeAddDataType].showPercent ? (speAddValue * 100).ToString ("+0.##;-0.##;0") + "%" : speAddValue.ToString ("+0.##;-0.##;0"));
		}
		return changeStr;
	}

	/// <summary>
	/// Lines come in a fixed order: talent, personal traits, equipment, then team buff. NPCs get no
	/// team-buff line, and the result is empty when every source is zero.
	/// </summary>
	string GetAllSpeAddData(HeroSpeAddDataType heroSpeAddDataType){
		string changeStr = GetHeroBaseAddData(heroSpeAddDataType) + GetHobbySpeAddData(heroSpeAddDataType) + GetEquipSpeAddData(heroSpeAddDataType) + (!hero.isNPC ? GetTeamBuffSpeAddData(heroSpeAddDataType) : string.Empty);
		return changeStr;
	}

	/// <summary>
	/// attriId indexes both totalAttri and AttriName, and the shown percent is value × effectRate,
	/// so 7 × 2 prints +14%. Because the colour test is &gt; 0, an attribute of 0 gets the negative
	/// colour.
	/// </summary>
	string GetAttriSpeAddData(int attriId,int effectRate){
		return "\n" + (hero.totalAttri[attriId] > 0 ? GlobalData.LabelPositiveColor : GlobalData.LabelNegativeColor) + LTLocalization.GetText(GlobalData.AttriName[attriId]) + " " + (hero.totalAttri[attriId] * effectRate).ToString ("+0.##;-0.##;0") + "%";
	}

	string GetHeavyLvSpeAddData(){
		string changeStr = string.Empty;
		if(ReGameController.Instance.worldData.playerPoint != null){
			int lightLv = 0, heavyLv = 0;
			if(hero.weapon != null){
				
				switch(hero.weapon.heavyLv){
				case 0:
					lightLv++;
					break;
				case 2:
					heavyLv++;
					break;
				}
			}
			if(hero.armor != null){
				
				switch(hero.armor.heavyLv){
				case 0:
					lightLv++;
					break;
				case 2:
					heavyLv++;
					break;
				}
			}
			if(lightLv > 0 && ReGameController.Instance.areaTypeData[ReGameController.Instance.worldData.playerPoint.areaType].lightEquipAdvantage != 0){
				changeStr += "\n" + (ReGameController.Instance.areaTypeData[ReGameController.Instance.worldData.playerPoint.areaType].lightEquipAdvantage > 0 ? GlobalData.LabelPositiveColor : GlobalData.LabelNegativeColor) + LTLocalization.GetText(ReGameController.Instance.areaTypeData[ReGameController.Instance.worldData.playerPoint.areaType].typeName) + "-" + LTLocalization.GetText("轻型装备") +"x" + lightLv + " " + (ReGameController.Instance.areaTypeData[ReGameController.Instance.worldData.playerPoint.areaType].lightEquipAdvantage > 0 ? "+" : string.Empty) + lightLv * ReGameController.Instance.areaTypeData[ReGameController.Instance.worldData.playerPoint.areaType].lightEquipAdvantage * GlobalData.HeavyLvEffectRate * 100f + "%";
			}
			if(heavyLv > 0 && ReGameController.Instance.areaTypeData[ReGameController.Instance.worldData.playerPoint.areaType].heavyEquipAdvantage != 0){
				changeStr += "\n" + (ReGameController.Instance.areaTypeData[ReGameController.Instance.worldData.playerPoint.areaType].heavyEquipAdvantage > 0 ? GlobalData.LabelPositiveColor : GlobalData.LabelNegativeColor) + LTLocalization.GetText(ReGameController.Instance.areaTypeData[ReGameController.Instance.worldData.playerPoint.areaType].typeName) + "-" + LTLocalization.GetText("重型装备") + "x" + heavyLv + " " + (ReGameController.Instance.areaTypeData[ReGameController.Instance.worldData.playerPoint.areaType].heavyEquipAdvantage > 0 ? "+" : string.Empty) + heavyLv * ReGameController.Instance.areaTypeData[ReGameController.Instance.worldData.playerPoint.areaType].heavyEquipAdvantage * GlobalData.HeavyLvEffectRate * 100f + "%";
			}
		}
		return changeStr;
	}
	#endregion
}
