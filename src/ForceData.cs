using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// The player's force: resources, heroes, items, car, recipes, tactics, team buffs and the rates
/// that buildings, tech and events change. Saved with BinaryFormatter inside ReGameData, so every
/// field type reached from here must be serializable.
/// </summary>
[System.Serializable]
public class ForceData
{
	// 资源
	public float money;
	public float supply;
	public float oil;
	public int stone;
	public int wood;
	public int metal;
	public int elec;

	// 本次探索获得、尚未带回营地的资源
	public float tempMoney;
	public float tempSupply;
	public float tempOil;
	public int tempStone;
	public int tempWood;
	public int tempMetal;
	public int tempElec;

	// 每日产出/消耗
	public float moneyPerDay;
	public float supplyPerDay;
	public float oilPerDay;
	public float SupplyCostPerDay; // RePlayer.CountAllArmyInfo sums the heroes' supplyCost here
	public float buildingResistStrengthPerDay;
	public float heroResistStrengthPerDay;

	// 补给配给率 (2 is the neutral 100% that carries no buff)
	public int supplyRateID;
	public float supplyRateChangeLeftTime;

	// 英雄
	public int maxMemberNum;
	public List<HeroData> heros;
	public List<HeroData> formation;
	public List<HeroData> backup;
	public List<HeroData> deadHeros;
	public List<HeroData> dismissedHeros;
	public List<int> armyAttri; // per attribute, the highest in the formation
	public float armyTrophieRate;

	// 特训
	public HeroData practiceHero;
	public float practiceLeftTime;
	public int practiceSpeID;

	// 医院
	public int maxMedCureHeroCount;
	public List<HeroData> medCureHero; // one entry per bed

	// 物品
	public int maxItemNum;
	public List<ReWeaponData> weapons;
	public List<ReArmorData> armors;
	public List<ReDecorationData> decorations;
	public List<ReMedicineData> meds;
	public List<ReWeaponData> tempWeapons;
	public List<ReArmorData> tempArmors;
	public List<ReDecorationData> tempDecorations;
	public List<ReMedicineData> tempMeds;
	public List<int> armorExp; // by armorID
	public List<int> decorationExp; // by rareLv - 2

	// 车辆
	public CarData carData;
	public int carWeaponPosUnlockNum;
	public int carHeroPosUnlockNum;
	public List<CarPartAndWeaponUnlockData> carPartUnlocked;
	public List<CarPartAndWeaponUnlockData> carWeaponUnlocked;
	public float turboSpeedAddRate;
	public float turboOilCostAddRate;

	// 烹饪
	public List<FoodRecipe> foodRecipes;
	public int foodRecipeFinished;
	public float cookSuccessRateAdd;
	public float cookExpRate;
	public float cookCostRate;
	public ReFoodData cookFood;
	public HeroBuffData cookBuff;
	public EventInteractResult cookResult;

	// 战术
	public List<TacticData> tactics;
	public List<TacticData> tacticsEquiped;
	public int maxTacticCount;

	// 团队增益
	public List<HeroBuffData> teamBuff;

	// 科技
	public List<int> technologyLv;
	public float techCost;

	// 外交
	public int maxDiplomacyMissionNum;
	public float diplomacyRate;
	public float diplomacyMissionRewardRate;

	// 各种倍率
	public float simpleMissionTimeRate;
	public float woundRecoverRate;
	public float woundRecoverCostRate;
	public float localTravelSpeed;
	public float forgeCostRate;
	public float forgeSuccessRate;
	public float enhanceSuccessRateAdd;
	public float spyRate;
	public float scanRate;
	public float shopPriceRate;
	public int shopItemLv;
	public float spePracticeTimeRate;
	public float gambleWinRate;

	// 统计
	public int scenePassed;
	public int enemyKilled;

	public ForceData()
	{
		heros = new List<HeroData>();
		formation = new List<HeroData>();
		backup = new List<HeroData>();
		deadHeros = new List<HeroData>();
		dismissedHeros = new List<HeroData>();
		// One entry per attribute (GlobalData.AttriShortName).
		armyAttri = new List<int>(new int[GlobalData.AttriShortName.Length]);
		armyTrophieRate = 1f;
		maxMemberNum = 4;

		practiceHero = null;
		practiceSpeID = -1;

		// Three beds; building 2 opens them one by one through maxMedCureHeroCount.
		medCureHero = new List<HeroData>() { null, null, null };

		maxItemNum = 10;
		weapons = new List<ReWeaponData>();
		armors = new List<ReArmorData>();
		decorations = new List<ReDecorationData>();
		meds = new List<ReMedicineData>();
		tempWeapons = new List<ReWeaponData>();
		tempArmors = new List<ReArmorData>();
		tempDecorations = new List<ReDecorationData>();
		tempMeds = new List<ReMedicineData>();
		armorExp = new List<int>();
		// Decoration rarity runs 2 to 6.
		decorationExp = new List<int>() { 0, 0, 0, 0, 0 };

		carData = new CarData();
		// Four weapon and four crew positions; building 3 unlocks the rest.
		carWeaponPosUnlockNum = 1;
		carHeroPosUnlockNum = 2;
		carPartUnlocked = new List<CarPartAndWeaponUnlockData>();
		carWeaponUnlocked = new List<CarPartAndWeaponUnlockData>();

		foodRecipes = new List<FoodRecipe>();
		cookExpRate = 1f;
		cookCostRate = 1f;
		cookFood = null;
		cookBuff = null;

		supplyRateID = 2;

		tactics = new List<TacticData>();
		// Three slots, as the HUD shows; maxTacticCount says how many are open.
		tacticsEquiped = new List<TacticData>() { null, null, null };

		teamBuff = new List<HeroBuffData>();

		// One level per technology (AddPlayerTechLv handles ids 0 to 23).
		technologyLv = new List<int>(new int[24]);
		techCost = 1f;

		maxDiplomacyMissionNum = 1;
		diplomacyRate = 1f;
		diplomacyMissionRewardRate = 1f;

		simpleMissionTimeRate = 1f;
		woundRecoverRate = 1f;
		woundRecoverCostRate = 1f;
		localTravelSpeed = 1f;
		forgeCostRate = 1f;
		spyRate = 1f;
		scanRate = 1f;
		shopPriceRate = 1f;
		spePracticeTimeRate = 1f;
		gambleWinRate = 1f;
	}

	#region 英雄

	/// <summary>
	/// The first of the player's heroes with this name, or null.
	/// </summary>
	public HeroData GetHeroData(string heroName)
	{
		for (int i = 0; i < heros.Count; i++)
		{
			if (heros[i] != null && heros[i].name == heroName)
			{
				return heros[i];
			}
		}
		return null;
	}

	/// <summary>
	/// Index in the formation of the hero flagged as team leader; 0 when none is flagged, as
	/// RePlayer.CountAllArmyInfo then makes formation[0] the leader.
	/// </summary>
	public int GetTeamLeaderID()
	{
		for (int i = 0; i < formation.Count; i++)
		{
			if (formation[i] != null && formation[i].teamLeader)
			{
				return i;
			}
		}
		return 0;
	}

	public void ChangeMaxHeroNum(int num)
	{
		maxMemberNum += num;
	}

	#endregion

	#region 团队增益

	public HeroBuffData TeamAddBuff(HeroBuffData buff)
	{
		return TeamAddBuff(buff, true);
	}

	/// <summary>
	/// Stores a copy of the buff for the whole team and returns that copy, whose time then runs
	/// down in teamBuff. isBuff is the caller's word on whether the buff helps or harms.
	/// </summary>
	public HeroBuffData TeamAddBuff(HeroBuffData buff, bool isBuff)
	{
		HeroBuffData buffClone = (HeroBuffData)buff.Clone();
		teamBuff.Add(buffClone);
		SetHerosDirty();
		return buffClone;
	}

	/// <summary>
	/// Removes every team buff of this name.
	/// </summary>
	public void TeamRemoveBuff(string buffName)
	{
		for (int i = teamBuff.Count - 1; i >= 0; i--)
		{
			if (teamBuff[i] != null && teamBuff[i].name == buffName)
			{
				TeamRemoveBuff(teamBuff[i]);
			}
		}
	}

	/// <summary>
	/// Removing the meal's buff ends the meal, so the pot can cook again.
	/// </summary>
	public void TeamRemoveBuff(HeroBuffData buff)
	{
		if (!teamBuff.Remove(buff))
		{
			return;
		}
		if (buff == cookBuff)
		{
			cookBuff = null;
			cookFood = null;
		}
		SetHerosDirty();
	}

	public bool TeamHaveBuff(string buffName)
	{
		for (int i = 0; i < teamBuff.Count; i++)
		{
			if (teamBuff[i] != null && teamBuff[i].name == buffName)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// The sum of all team buffs; a new object each call.
	/// </summary>
	public HeroBuffData GetTeamTotalBuff()
	{
		HeroBuffData total = new HeroBuffData();
		for (int i = 0; i < teamBuff.Count; i++)
		{
			if (teamBuff[i] != null)
			{
				total = total + teamBuff[i];
			}
		}
		return total;
	}

	// CountAllArmyInfo recounts only dirty heroes, and each one adds the team total.
	void SetHerosDirty()
	{
		for (int i = 0; i < heros.Count; i++)
		{
			if (heros[i] != null)
			{
				heros[i].heroDetailDirty = true;
			}
		}
	}

	#endregion

	#region 战术

	public void AddTacticLv(string tacticName)
	{
		AddTacticLv(tacticName, true);
	}

	/// <summary>
	/// A new tactic comes from the tactic database at level 1; an owned one gains a level, up to
	/// GlobalData.MaxTacticLv, and its skill grows by tacticSkillPerLv. needSpeShow asks the
	/// camp to show it.
	/// </summary>
	public void AddTacticLv(string tacticName, bool needSpeShow)
	{
		for (int i = 0; i < tactics.Count; i++)
		{
			if (tactics[i].name == tacticName)
			{
				if (tactics[i].lv < GlobalData.MaxTacticLv)
				{
					tactics[i].lv++;
					tactics[i].tacticSkill = tactics[i].tacticSkill + tactics[i].tacticSkillPerLv;
					tactics[i].needSpeShow = needSpeShow;
				}
				return;
			}
		}
		for (int i = 0; i < ReGameDataController.Instance.tacticDataBase.Count; i++)
		{
			if (ReGameDataController.Instance.tacticDataBase[i].name == tacticName)
			{
				TacticData tactic = (TacticData)ReGameDataController.Instance.tacticDataBase[i].Clone();
				tactic.lv = 1;
				tactic.needSpeShow = needSpeShow;
				tactic.seen = false;
				tactics.Add(tactic);
				ReGameDataController.playerPrefData.playerPrefData.SetKey("TacticCollectionID" + tacticName, "1");
				return;
			}
		}
	}

	/// <summary>
	/// 0 when the tactic is not owned.
	/// </summary>
	public int GetTacticLv(string tacticName)
	{
		for (int i = 0; i < tactics.Count; i++)
		{
			if (tactics[i].name == tacticName)
			{
				return tactics[i].lv;
			}
		}
		return 0;
	}

	public int GetTacticEquipedCount()
	{
		int count = 0;
		for (int i = 0; i < tacticsEquiped.Count; i++)
		{
			if (tacticsEquiped[i] != null && tacticsEquiped[i].name != null && tacticsEquiped[i].name != string.Empty)
			{
				count++;
			}
		}
		return count;
	}

	#endregion

	#region 菜谱/蓝图

	/// <summary>
	/// Learns the recipe once; a known recipe is left as it is.
	/// </summary>
	public void AddFoodRecipe(string foodName, bool needSpeShow)
	{
		if (HaveFoodRecipe(foodName))
		{
			return;
		}
		FoodRecipe recipe = new FoodRecipe();
		recipe.name = foodName;
		recipe.exp = 0f;
		recipe.needSpeShow = needSpeShow;
		recipe.seen = false;
		foodRecipes.Add(recipe);
	}

	public bool HaveFoodRecipe(string foodName)
	{
		return GetFoodRecipe(foodName) != null;
	}

	public FoodRecipe GetFoodRecipe(string foodName)
	{
		for (int i = 0; i < foodRecipes.Count; i++)
		{
			if (foodRecipes[i].name == foodName)
			{
				return foodRecipes[i];
			}
		}
		return null;
	}

	/// <summary>
	/// recipe is "id:lv". A new blueprint starts with num 1; one already held gains one.
	/// </summary>
	public void GetCarPartRecipe(string recipe, bool seen, bool showed)
	{
		AddRecipe(carPartUnlocked, recipe, seen, showed);
	}

	public void GetCarWeaponRecipe(string recipe, bool seen, bool showed)
	{
		AddRecipe(carWeaponUnlocked, recipe, seen, showed);
	}

	public CarPartAndWeaponUnlockData FindCarPartRecipe(string recipe)
	{
		return FindRecipe(carPartUnlocked, recipe);
	}

	public CarPartAndWeaponUnlockData FindCarWeaponRecipe(string recipe)
	{
		return FindRecipe(carWeaponUnlocked, recipe);
	}

	void AddRecipe(List<CarPartAndWeaponUnlockData> unlocked, string recipe, bool seen, bool showed)
	{
		CarPartAndWeaponUnlockData data = FindRecipe(unlocked, recipe);
		if (data != null)
		{
			data.num++;
		}
		else
		{
			unlocked.Add(new CarPartAndWeaponUnlockData(recipe, seen, showed));
		}
	}

	CarPartAndWeaponUnlockData FindRecipe(List<CarPartAndWeaponUnlockData> unlocked, string recipe)
	{
		for (int i = 0; i < unlocked.Count; i++)
		{
			if (unlocked[i].recipe == recipe)
			{
				return unlocked[i];
			}
		}
		return null;
	}

	#endregion
}
