using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Headquarters screen: the tactic card slots, the special practice and the simple missions.
/// A hero clicked in the practice list is shown in practiceShowHero, and choosing a special
/// ability (ChooseSpePractice) starts that hero's practice; ReGameController counts it down and
/// adds the ability when it ends. A hero clicked in the mission list is sent on the open mission
/// in nowActiveSimpleMissionObj, or on the first mission without a hero, and is locked until it
/// is back; clicking a hero on a running mission calls it back. A finished mission pays its hero
/// and frees the hero and the slot when the screen shows it.
/// </summary>
public class HQUIController : MonoBehaviour
{
	// The slots that show the equipped tactic cards, one for each entry of tacticsEquiped.
	public List<GameObject> tacticEquipedObj;

	public GameObject practiceShowHero;
	// Days a special practice takes before the practice time rate is applied.
	public float practiceDays = 7f;

	// One object per mission slot, each with a "Hero" HeroIcon child and an optional "Name" label.
	public List<GameObject> simpleMissionObj;
	public int nowActiveSimpleMissionObj = -1;

	private static HQUIController _instance;
	public static HQUIController Instance
	{
		get
		{
			return _instance;
		}
	}

	void Awake()
	{
		_instance = this;
	}

	void OnEnable()
	{
		RefreshUI();
	}

	public void RefreshUI()
	{
		for (int i = 0; i < tacticEquipedObj.Count; i++)
		{
			tacticEquipedObj[i].SetActive(i < RePlayer.Instance.PlayerData.maxTacticCount);
			tacticEquipedObj[i].GetComponent<TacticIcon>().tacticData = i < RePlayer.Instance.PlayerData.tacticsEquiped.Count ? RePlayer.Instance.PlayerData.tacticsEquiped[i] : null;
		}

		if (practiceShowHero != null && IsHero(RePlayer.Instance.PlayerData.practiceHero))
		{
			practiceShowHero.GetComponent<HeroIcon>().heroData = RePlayer.Instance.PlayerData.practiceHero;
		}

		for (int i = 0; i < simpleMissionObj.Count; i++)
		{
			ReSimpleMissionData mission = GetMission(i);
			if (mission != null && mission.leftHours <= 0 && IsHero(mission.workingHero))
			{
				FinishSimpleMission(mission);
				ReGameController.Instance.worldData.SimpleMissions[i] = null;
				mission = null;
			}
			simpleMissionObj[i].SetActive(mission != null);
			if (mission == null)
			{
				continue;
			}
			simpleMissionObj[i].transform.Find("Hero").GetComponent<HeroIcon>().heroData = mission.workingHero;
			if (simpleMissionObj[i].transform.Find("Name") != null)
			{
				simpleMissionObj[i].transform.Find("Name").GetComponent<UILabel>().text = LTLocalization.GetText(mission.name);
			}
		}
		if (nowActiveSimpleMissionObj >= simpleMissionObj.Count || (nowActiveSimpleMissionObj != -1 && GetMission(nowActiveSimpleMissionObj) == null))
		{
			nowActiveSimpleMissionObj = -1;
		}
	}

	/// <summary>
	/// Shows the hero as the one to practise; clicking the shown hero again clears it. Nothing
	/// changes while a practice is running.
	/// </summary>
	public void HeroPracticeIconClicked(HeroData heroData)
	{
		if (IsHero(RePlayer.Instance.PlayerData.practiceHero))
		{
			ReGameController.Instance.ShowTextOnMouse("特训进行中");
			NGUITools.PlaySound(Resources.Load("Sound/WrongClick") as AudioClip);
			return;
		}
		HeroIcon showIcon = practiceShowHero.GetComponent<HeroIcon>();
		showIcon.heroData = showIcon.heroData == heroData ? null : heroData;
		RePrefabController.PlayNPCSound(Resources.Load("Sound/NPC/" + heroData.sex.ToString() + "Meet" + UnityEngine.Random.Range(0, 2).ToString()) as AudioClip, 1.0f, heroData.pitch);
	}

	/// <summary>
	/// Starts the shown hero's practice of special ability speID (an index of heroSpeDataBase).
	/// </summary>
	public void ChooseSpePractice(int speID)
	{
		HeroData heroData = practiceShowHero.GetComponent<HeroIcon>().heroData;
		if (IsHero(RePlayer.Instance.PlayerData.practiceHero) || !IsHero(heroData) || heroData.locked)
		{
			NGUITools.PlaySound(Resources.Load("Sound/WrongClick") as AudioClip);
			return;
		}
		RePlayer.Instance.PlayerData.practiceHero = heroData;
		RePlayer.Instance.PlayerData.practiceSpeID = speID;
		RePlayer.Instance.PlayerData.practiceLeftTime = practiceDays * RePlayer.Instance.PlayerData.spePracticeTimeRate;

		heroData.locked = true;
		heroData.lockReason = "特训中";
		heroData.lockTotalTime = RePlayer.Instance.PlayerData.practiceLeftTime;
		heroData.lockLeftTime = RePlayer.Instance.PlayerData.practiceLeftTime;
		RePlayer.Instance.BackupHero(heroData);

		PopInfoManager.Instance.AddInfoTab("CampBuildingIcon0", LTLocalization.GetText(heroData.name) + " " + LTLocalization.GetText("特训开始"));
		NGUITools.PlaySound(Resources.Load("Sound/Button/ConfirmButton") as AudioClip);
		RefreshUI();
	}

	public void HeroSimpleMissionIconClicked(HeroData heroData)
	{
		// A hero already on a mission is called back; the mission keeps its time left.
		for (int i = 0; i < simpleMissionObj.Count; i++)
		{
			ReSimpleMissionData mission = GetMission(i);
			if (mission != null && mission.workingHero == heroData)
			{
				if (mission.leftHours <= 0)
				{
					NGUITools.PlaySound(Resources.Load("Sound/WrongClick") as AudioClip);
					return;
				}
				mission.workingHero = null;
				Unlock(heroData);
				nowActiveSimpleMissionObj = i;
				NGUITools.PlaySound(Resources.Load("Sound/IronArmor") as AudioClip, 0.5f);
				RefreshUI();
				return;
			}
		}

		int slot = -1;
		if (nowActiveSimpleMissionObj != -1 && GetMission(nowActiveSimpleMissionObj) != null && !IsHero(GetMission(nowActiveSimpleMissionObj).workingHero))
		{
			slot = nowActiveSimpleMissionObj;
		}
		else
		{
			for (int i = 0; i < simpleMissionObj.Count; i++)
			{
				if (GetMission(i) != null && !IsHero(GetMission(i).workingHero))
				{
					slot = i;
					break;
				}
			}
		}
		if (slot == -1)
		{
			NGUITools.PlaySound(Resources.Load("Sound/WrongClick") as AudioClip);
			return;
		}

		ReSimpleMissionData target = GetMission(slot);
		target.workingHero = heroData;
		// Lock time is counted in days, mission time in hours.
		heroData.locked = true;
		heroData.lockReason = "派遣中";
		heroData.lockTotalTime = target.leftHours / 24f;
		heroData.lockLeftTime = target.leftHours / 24f;
		RePlayer.Instance.BackupHero(heroData);
		nowActiveSimpleMissionObj = slot;

		RePrefabController.PlayNPCSound(Resources.Load("Sound/NPC/" + heroData.sex.ToString() + "Meet" + UnityEngine.Random.Range(0, 2).ToString()) as AudioClip, 1.0f, heroData.pitch);
		RefreshUI();
	}

	/// <summary>
	/// Pays a finished mission's experience and special reward to its hero and unlocks the hero;
	/// the emptied slot gets a new mission at the weekly refill.
	/// </summary>
	private void FinishSimpleMission(ReSimpleMissionData mission)
	{
		HeroData heroData = mission.workingHero;
		RePlayer.Instance.GetExp(heroData, mission.addExp);
		// The code gives no amounts for the special rewards: each is a tenth of the mission's experience.
		float reward = mission.addExp / 10f;
		switch (mission.speRewardType)
		{
		case SimpleMissionSpeRewardTypeLimit.moneyPerDay:
			RePlayer.Instance.PlayerData.moneyPerDay += reward;
			break;
		case SimpleMissionSpeRewardTypeLimit.supplyPerDay:
			RePlayer.Instance.PlayerData.supplyPerDay += reward;
			break;
		case SimpleMissionSpeRewardTypeLimit.oilPerDay:
			RePlayer.Instance.PlayerData.oilPerDay += reward;
			break;
		case SimpleMissionSpeRewardTypeLimit.dipFavor:
			ReGameController.Instance.ForceChangeFavorExp(ReGameController.Instance.worldData.diplomacyForceData[mission.dipForceID], mission.addExp);
			break;
		case SimpleMissionSpeRewardTypeLimit.teamMate:
			// A recruit of the hero shop's level.
			RePlayer.Instance.GetHero(ReGameController.Instance.HeroGenerator(Mathf.Clamp((int)Random.Range(ReGameController.Instance.worldData.lastPoint.dangerLv * 0.25f, ReGameController.Instance.worldData.lastPoint.dangerLv * 0.5f + 1), 1, 5), false));
			break;
		case SimpleMissionSpeRewardTypeLimit.resistStrength:
			ReGameController.Instance.ChangeResistStrength(reward);
			break;
		case SimpleMissionSpeRewardTypeLimit.carBluePrint:
			string carPartRecipe = LocalEventController.Instance.GetRandomCarPartRecipe();
			if (carPartRecipe != null)
			{
				RePlayer.Instance.PlayerData.GetCarPartRecipe(carPartRecipe, false, false);
			}
			break;
		case SimpleMissionSpeRewardTypeLimit.cookRecipe:
			ReFoodData foodData = LocalEventController.Instance.GetRandomFoodRecipe();
			if (foodData != null)
			{
				RePlayer.Instance.PlayerData.AddFoodRecipe(foodData.name, true);
			}
			break;
		case SimpleMissionSpeRewardTypeLimit.recoverBuff:
			// As many percent of wound resistance as the reward, for as long as the hero was away.
			HeroBuffData buff = new HeroBuffData();
			buff.name = LTLocalization.GetText(GlobalData.SimpleMissionSpeRewardTypeName[(int)mission.speRewardType]);
			buff.time = heroData.lockTotalTime * 24f;
			buff.speAddData.heroSpeAddData[(int)HeroSpeAddDataType.woundResist] = reward / 100f;
			RePlayer.Instance.PlayerData.TeamAddBuff(buff);
			break;
		}
		Unlock(heroData);
	}

	/// <summary>
	/// A hero back from a mission, called back or finished, is free again.
	/// </summary>
	private void Unlock(HeroData heroData)
	{
		heroData.locked = false;
		heroData.lockReason = string.Empty;
		heroData.lockLeftTime = 0f;
	}

	/// <summary>
	/// The mission of slot i, or null when the slot is not open or holds no mission.
	/// </summary>
	private ReSimpleMissionData GetMission(int i)
	{
		if (i < 0 || i >= ReGameController.Instance.worldData.maxSimpleMissionCount || i >= ReGameController.Instance.worldData.SimpleMissions.Count)
		{
			return null;
		}
		ReSimpleMissionData mission = ReGameController.Instance.worldData.SimpleMissions[i];
		if (mission == null || mission.name == null || mission.name == string.Empty)
		{
			return null;
		}
		return mission;
	}

	private bool IsHero(HeroData heroData)
	{
		return heroData != null && heroData.name != null && heroData.name != string.Empty;
	}
}
