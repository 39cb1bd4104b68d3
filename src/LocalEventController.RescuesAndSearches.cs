/*
 * Resolves the outcomes of local map events: repairs, searches for people and gear, healing or
 * killing the wounded, captives and deserters, and rewards from rescued groups. Most handlers take
 * an EventInteractResult roll; others branch on eventChoiceSelectedID. Each turns that input into
 * a PlayerTalk line plus effects through the RePlayer, ReGameController and PopInfoManager
 * singletons, or through BigFailPunishment. The handlers share nowEventObject, its EventPointData,
 * eventChoiceSelectedID and treasureLv, so those must already be set for the current event before
 * a handler runs. The people-search handlers form a chain: SearchForPeople stores a state label
 * with RefreshSearchForPeopleEvent, and SaveHeavyHurt, KillHeavyHurt and SaveCapture later replace
 * that label.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using GameAnalyticsSDK;
using UnityEngine;
using Random = UnityEngine.Random;

public partial class LocalEventController : MonoBehaviour
{
	/// <summary>
	/// Every one of the four results calls BigFailPunishment with LoseHp, so a repair always costs
	/// health. Only the scale differs: 0.2 on BigSuccess, 1 on Success and Fail. Success and Fail
	/// differ only in their dialogue. BigFail also costs materials.
	/// </summary>
	private void RepairFireTower(EventInteractResult result)
	{
		switch (result)
		{
		case EventInteractResult.BigSuccess:
			PlayerArmy.Instance.PlayerTalk("修复很迅速！这次几乎没有受到伤害");
			// The best roll still goes through the punishment path, at a fifth of the Success and
			// Fail penalty.
			this.BigFailPunishment(BigFailPunishmentType.LoseHp, 0.2f);
			break;
		case EventInteractResult.Success:
			PlayerArmy.Instance.PlayerTalk("勉强算是修复完成了");
			this.BigFailPunishment(BigFailPunishmentType.LoseHp, 1f);
			break;
		case EventInteractResult.Fail:
			PlayerArmy.Instance.PlayerTalk("敲敲打打半天，似乎更破了...");
			this.BigFailPunishment(BigFailPunishmentType.LoseHp, 1f);
			break;
		case EventInteractResult.BigFail:
			PlayerArmy.Instance.PlayerTalk("真倒霉，弄坏了不少材料");
			// The material loss is applied before the HP loss, so the two BigFail penalties are
			// applied one after the other.
			this.BigFailPunishment(BigFailPunishmentType.LoseMaterial, 1f);
			this.BigFailPunishment(BigFailPunishmentType.LoseHp, 1f);
			break;
		}
	}
	/// <summary>
	/// Pays money and supply as two separate GetRandomResource rolls, each scaled from
	/// GetBaseRewardValue. Fail costs nothing and BigFail only costs materials, so unlike
	/// RepairFireTower this handler never takes HP.
	/// </summary>
	private void RepairRequest(EventInteractResult result)
	{
		switch (result)
		{
		case EventInteractResult.BigSuccess:
			PlayerArmy.Instance.PlayerTalk("轻松修复，收获了一大份谢礼");
			// If GetBaseRewardValue returns 100, BigSuccess asks for 150 money and 150 supply, and
			// Success asks for 75 of each. GetEventItemPos is evaluated once per item.
			RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.money, this.GetBaseRewardValue() * 1.5f), this.GetEventItemPos());
			RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.supply, this.GetBaseRewardValue() * 1.5f), this.GetEventItemPos());
			break;
		case EventInteractResult.Success:
			PlayerArmy.Instance.PlayerTalk("勉强算是修复完成了，收获了一份谢礼");
			RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.money, this.GetBaseRewardValue() * 0.75f), this.GetEventItemPos());
			RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.supply, this.GetBaseRewardValue() * 0.75f), this.GetEventItemPos());
			break;
		case EventInteractResult.Fail:
			PlayerArmy.Instance.PlayerTalk("敲敲打打半天，似乎更破了...");
			break;
		case EventInteractResult.BigFail:
			PlayerArmy.Instance.PlayerTalk("真倒霉，弄坏了不少材料");
			this.BigFailPunishment(BigFailPunishmentType.LoseMaterial, 1f);
			break;
		}
	} // 搜寻>普通人
	/// <summary>
	/// Turns a search roll into a state label for the event point, then rewires which event that
	/// point shows next. It resets the point through ResetSearchForPeopleEvent and then refreshes
	/// it with the label. When nothing is recovered, only dialogue and HP loss happen.
	/// </summary>
	private void SearchForPeople(EventInteractResult result)
	{
		// string.Empty means "no outcome". Every branch that finds a person sets foundPersonState to a
		// non-empty label.
		string foundPersonState = string.Empty;
		switch (result)
		{
		case EventInteractResult.BigSuccess:
			PlayerArmy.Instance.PlayerTalk("幸好动作够快，这家伙只受了点擦伤");
			foundPersonState = "轻伤";
			break;
		case EventInteractResult.Success:
		{
			PlayerArmy.Instance.PlayerTalk("让我们看看千辛万苦救出来什么人");
			// Without a parameter, 0.2 is the chance that a living survivor is only lightly hurt.
			// corpseChance is a fixed 0.15 chance of finding a corpse, and that roll is made first.
			float lightWoundChance = 0.2f;
			float corpseChance = 0.15f;
			// callSpeFucParam is the per-choice override for lightWoundChance. float.Parse uses
			// the current culture and throws FormatException on text that is not a number, so a
			// configured value must be a plain number.
			if (this.nowEventObject.GetComponent<EventPointData>().nowEventData.eventChoices[this.eventChoiceSelectedID].callSpeFucParam != null && this.nowEventObject.GetComponent<EventPointData>().nowEventData.eventChoices[this.eventChoiceSelectedID].callSpeFucParam != string.Empty)
			{
				lightWoundChance = float.Parse(this.nowEventObject.GetComponent<EventPointData>().nowEventData.eventChoices[this.eventChoiceSelectedID].callSpeFucParam);
			}
			// Random.value includes both 0 and 1. With the defaults, the corpse roll takes 15%,
			// and the light-wound roll splits the remaining 85% into 17% light and 68% heavy.
			if (Random.value <= corpseChance)
			{
				foundPersonState = "尸体";
				break;
			}
			foundPersonState = ((Random.value > lightWoundChance) ? "重伤" : "轻伤");
			break;
		}
		case EventInteractResult.Fail:
			// HP is lost before the roll, so both Fail outcomes cost 0.75 of the punishment, with
			// or without a body found.
			this.BigFailPunishment(BigFailPunishmentType.LoseHp, 0.75f);
			// The int overload of Random.Range excludes the upper bound, so it yields 0, 1 or 2,
			// and a body is found one time in three.
			if (Random.Range(0, 3) == 0)
			{
				PlayerArmy.Instance.PlayerTalk("我们顶着危险赶到时，这家伙已经咽气了");
				foundPersonState = "尸体";
			}
			else
			{
				PlayerArmy.Instance.PlayerTalk("队员在搜救中受了轻伤，安全起见还是撤退吧");
			}
			break;
		case EventInteractResult.BigFail:
			PlayerArmy.Instance.PlayerTalk("队员在搜救中受了重伤，撤退，撤退！");
			this.BigFailPunishment(BigFailPunishmentType.LoseHp, 1.5f);
			break;
		}
		// An empty foundPersonState means nobody was recovered. This happens on BigFail and on the
		// two-in-three Fail rolls, and then the event point is left unchanged.
		if (foundPersonState != string.Empty)
		{
			// The event name is compared with the localized text, so this match depends on the
			// current language table. The point needs a direct child named EventObj, which is
			// hidden and replaced by smoke.
			if (this.nowEventObject.GetComponent<EventPointData>().nowEventData.eventName == LTLocalization.GetText("人质"))
			{
				this.nowEventObject.transform.Find("EventObj").gameObject.SetActive(false);
				ReGameController.Instance.CreateSmoke(this.nowEventObject.transform);
			}
			// EndEvent ends the point on any result. SuccessEndEvent ends it only on BigSuccess or
			// Success, and FailEndEvent only on Fail or BigFail. BigFail never reaches this block
			// because it sets no label, so the fail side can only trigger on a Fail that finds a
			// corpse.
			if (this.nowEventObject.GetComponent<EventPointData>().nowEventData.eventChoices[this.eventChoiceSelectedID].endEventType == EndEventType.EndEvent || ((result == EventInteractResult.BigSuccess || result == EventInteractResult.Success) && this.nowEventObject.GetComponent<EventPointData>().nowEventData.eventChoices[this.eventChoiceSelectedID].endEventType == EndEventType.SuccessEndEvent) || ((result == EventInteractResult.BigFail || result == EventInteractResult.Fail) && this.nowEventObject.GetComponent<EventPointData>().nowEventData.eventChoices[this.eventChoiceSelectedID].endEventType == EndEventType.FailEndEvent))
			{
				// -2 is passed straight to ResetSearchForPeopleEvent. The endEventType is then set
				// to None, so the same choice cannot end the point a second time.
				this.nowEventObject.GetComponent<EventPointData>().ResetSearchForPeopleEvent(-2);
				this.nowEventObject.GetComponent<EventPointData>().nowEventData.eventChoices[this.eventChoiceSelectedID].endEventType = EndEventType.None;
			}
			else
			{
				// successEventID redirects the point once and is then zeroed. A later success on
				// the same choice falls through to the index-based reset below.
				if ((result == EventInteractResult.BigSuccess || result == EventInteractResult.Success) && this.nowEventObject.GetComponent<EventPointData>().nowEventData.eventChoices[this.eventChoiceSelectedID].successEventID != 0)
				{
					this.nowEventObject.GetComponent<EventPointData>().ResetSearchForPeopleEvent(this.nowEventObject.GetComponent<EventPointData>().nowEventData.eventChoices[this.eventChoiceSelectedID].successEventID);
					this.nowEventObject.GetComponent<EventPointData>().nowEventData.eventChoices[this.eventChoiceSelectedID].successEventID = 0;
				}
				else if ((result == EventInteractResult.BigFail || result == EventInteractResult.Fail) && this.nowEventObject.GetComponent<EventPointData>().nowEventData.eventChoices[this.eventChoiceSelectedID].failEventID != 0)
				{
					// Like the success redirect, failEventID is used once and then cleared. It can
					// only be reached by a Fail that rolled a corpse.
					this.nowEventObject.GetComponent<EventPointData>().ResetSearchForPeopleEvent(this.nowEventObject.GetComponent<EventPointData>().nowEventData.eventChoices[this.eventChoiceSelectedID].failEventID);
					this.nowEventObject.GetComponent<EventPointData>().nowEventData.eventChoices[this.eventChoiceSelectedID].failEventID = 0;
				}
				else
				{
					// IndexOf returns -1 when nowEventData is not in allEventData. Mapping index 0
					// to -1 means both the first entry and a missing entry reach
					// ResetSearchForPeopleEvent as -1.
					int nowEventIndex = this.nowEventObject.GetComponent<EventPointData>().allEventData.IndexOf(this.nowEventObject.GetComponent<EventPointData>().nowEventData);
					if (nowEventIndex == 0)
					{
						nowEventIndex = -1;
					}
					this.nowEventObject.GetComponent<EventPointData>().ResetSearchForPeopleEvent(nowEventIndex);
				}
			}
			// The label is applied after the reset, so it lands on whatever event the reset left
			// on the point.
			this.nowEventObject.GetComponent<EventPointData>().RefreshSearchForPeopleEvent(foundPersonState);
		}
	} // 事件 - 杀死垂死之人
	/// <summary>
	/// Ends a dying NPC without a roll. It plays a shot sound, puts smoke at the point's position
	/// under its parent, and removes the point object. If the resource at that path is not an
	/// AudioClip, the as cast yields null.
	/// </summary>
	private void KillHurtNpc()
	{
		PlayerArmy.Instance.PlayerTalk("这样至少可以减轻你的痛苦，安息吧");
		NGUITools.PlaySound(Resources.Load("Sound/WeaponSound/狙击步枪/3") as AudioClip);
		ReGameController.Instance.CreateSmoke(this.nowEventObject.transform.parent, this.nowEventObject.transform.position);
		// Unity defers Destroy to the end of the frame, so nowEventObject still points at a live
		// object for the rest of this call chain.
		UnityEngine.Object.Destroy(this.nowEventObject);
	} // 治疗难民
	/// <summary>
	/// Success results reward materials scaled from GetBaseRewardValue and raise resist strength:
	/// 0.75 and +0.2 on BigSuccess, 0.5 and +0.1 on Success. Fail does nothing beyond dialogue, so
	/// the player can try again.
	/// </summary>
	private void CureRefugee(EventInteractResult result)
	{
		switch (result)
		{
		case EventInteractResult.BigSuccess:
			PlayerArmy.Instance.PlayerTalk("治疗很成功，真值得庆祝！");
			this.NpcTalk("感谢救命之恩！我有不少废旧材料可以作为报答");
			RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.material, 0.75f * this.GetBaseRewardValue()), this.GetEventItemPos());
			ReGameController.Instance.ChangeResistStrength(0.2f);
			break;
		case EventInteractResult.Success:
			PlayerArmy.Instance.PlayerTalk("治疗成功，伤员已脱离生命危险");
			this.NpcTalk("感谢救命之恩！我只有些废旧材料作为报答了");
			RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.material, 0.5f * this.GetBaseRewardValue()), this.GetEventItemPos());
			ReGameController.Instance.ChangeResistStrength(0.1f);
			break;
		case EventInteractResult.Fail:
			PlayerArmy.Instance.PlayerTalk("治疗效果不佳，要再试试吗？");
			break;
		case EventInteractResult.BigFail:
			// BigFail is a coin flip. Either supply is lost and the refugee remains, or the
			// refugee dies and the event object is destroyed with smoke.
			if (Random.Range(0, 2) == 0)
			{
				PlayerArmy.Instance.PlayerTalk("使用了大量的补给，依旧没有任何起色");
				this.BigFailPunishment(BigFailPunishmentType.LoseSupply, 1f);
			}
			else
			{
				PlayerArmy.Instance.PlayerTalk("糟糕，这家伙没挺过来");
				ReGameController.Instance.CreateSmoke(this.nowEventObject.transform.parent, this.nowEventObject.transform.position);
				UnityEngine.Object.Destroy(this.nowEventObject);
			}
			break;
		}
	} // 治疗普通人
	/// <summary>
	/// Only BigFail has an effect beyond dialogue. It uses the same coin flip as CureRefugee:
	/// either lose supply, or lose the NPC and destroy its event object. CureReNpc reuses this
	/// method for its dialogue and failure handling.
	/// </summary>
	private void CureNpc(EventInteractResult result)
	{
		switch (result)
		{
		case EventInteractResult.BigSuccess:
			PlayerArmy.Instance.PlayerTalk("治疗很成功，真值得庆祝！");
			break;
		case EventInteractResult.Success:
			PlayerArmy.Instance.PlayerTalk("治疗成功，伤员已脱离生命危险");
			break;
		case EventInteractResult.Fail:
			PlayerArmy.Instance.PlayerTalk("治疗效果不佳，要再试试吗？");
			break;
		case EventInteractResult.BigFail:
			if (Random.Range(0, 2) == 0)
			{
				PlayerArmy.Instance.PlayerTalk("使用了大量的补给，依旧没有任何起色");
				this.BigFailPunishment(BigFailPunishmentType.LoseSupply, 1f);
			}
			else
			{
				PlayerArmy.Instance.PlayerTalk("糟糕，这家伙没挺过来");
				ReGameController.Instance.CreateSmoke(this.nowEventObject.transform.parent, this.nowEventObject.transform.position);
				UnityEngine.Object.Destroy(this.nowEventObject);
			}
			break;
		}
	} // 治疗回归难民
	/// <summary>
	/// Runs CureNpc first, so dialogue and any BigFail destruction happen before the bonus. It then
	/// adds resist strength only on success: 0.5 on BigSuccess, 0.25 on Success.
	/// </summary>
	private void CureReNpc(EventInteractResult result)
	{
		this.CureNpc(result);
		switch (result)
		{
		case EventInteractResult.BigSuccess:
			ReGameController.Instance.ChangeResistStrength(0.5f);
			break;
		case EventInteractResult.Success:
			ReGameController.Instance.ChangeResistStrength(0.25f);
			break;
		}
	} // 治疗战俘
	/// <summary>
	/// Both success results call ManageCaptureEvent before the dialogue, and BigSuccess also adds
	/// 20 formation morale.
	/// </summary>
	private void SaveCapture(EventInteractResult result)
	{
		switch (result)
		{
		case EventInteractResult.BigSuccess:
			this.nowEventObject.GetComponent<EventPointData>().ManageCaptureEvent();
			PlayerArmy.Instance.PlayerTalk("治疗很成功，真值得庆祝！");
			PlayerArmy.Instance.ChangeFormationMor(20f);
			break;
		case EventInteractResult.Success:
			this.nowEventObject.GetComponent<EventPointData>().ManageCaptureEvent();
			PlayerArmy.Instance.PlayerTalk("治疗成功，伤员已脱离生命危险");
			break;
		case EventInteractResult.Fail:
			PlayerArmy.Instance.PlayerTalk("治疗效果不佳，要再试试吗？");
			break;
		case EventInteractResult.BigFail:
			if (Random.Range(0, 2) == 0)
			{
				PlayerArmy.Instance.PlayerTalk("使用了大量的补给，依旧没有任何起色");
				this.BigFailPunishment(BigFailPunishmentType.LoseSupply, 1f);
			}
			else
			{
				PlayerArmy.Instance.PlayerTalk("糟糕，这家伙没挺过来");
				// A captive who dies becomes a corpse label on the same point, unlike CureNpc,
				// which destroys the object.
				this.nowEventObject.GetComponent<EventPointData>().RefreshSearchForPeopleEvent("尸体");
			}
			break;
		}
	} // 杀死战俘
	/// <summary>
	/// Has no roll. It always adds 60 formation morale, more than any cure in this file gives.
	/// </summary>
	private void KillCapture()
	{
		string[] killLines = new string[]
		{
			"这就是和革命军作对的下场",
			"下辈子当个好人吧！",
			"罪孽深重，让真神来审判你吧！"
		};
		// Random.Range(0, Length) excludes Length, so each of the three lines has a one-in-three
		// chance.
		PlayerArmy.Instance.PlayerTalk(killLines[Random.Range(0, killLines.Length)]);
		PlayerArmy.Instance.ChangeFormationMor(60f);
	} // 治疗重伤
	/// <summary>
	/// Success results move the point's state to the light-wound label, and BigSuccess also adds 20
	/// morale. BigFail uses the same coin flip as SaveCapture: lose supply, or the wounded person
	/// becomes a corpse.
	/// </summary>
	private void SaveHeavyHurt(EventInteractResult result)
	{
		switch (result)
		{
		case EventInteractResult.BigSuccess:
			this.nowEventObject.GetComponent<EventPointData>().RefreshSearchForPeopleEvent("轻伤");
			PlayerArmy.Instance.PlayerTalk("治疗很成功，真值得庆祝！");
			PlayerArmy.Instance.ChangeFormationMor(20f);
			break;
		case EventInteractResult.Success:
			this.nowEventObject.GetComponent<EventPointData>().RefreshSearchForPeopleEvent("轻伤");
			PlayerArmy.Instance.PlayerTalk("治疗成功，伤员已脱离生命危险");
			break;
		case EventInteractResult.Fail:
			PlayerArmy.Instance.PlayerTalk("治疗效果不佳，要再试试吗？");
			break;
		case EventInteractResult.BigFail:
			if (Random.Range(0, 2) == 0)
			{
				PlayerArmy.Instance.PlayerTalk("使用了大量的补给，依旧没有任何起色");
				this.BigFailPunishment(BigFailPunishmentType.LoseSupply, 1f);
			}
			else
			{
				PlayerArmy.Instance.PlayerTalk("糟糕，这家伙没挺过来");
				this.nowEventObject.GetComponent<EventPointData>().RefreshSearchForPeopleEvent("尸体");
			}
			break;
		}
	} // 杀死重伤
	/// <summary>
	/// Has no roll. The heavily wounded person is always turned into a corpse label on the same
	/// point.
	/// </summary>
	private void KillHeavyHurt()
	{
		PlayerArmy.Instance.PlayerTalk("安息吧");
		this.nowEventObject.GetComponent<EventPointData>().RefreshSearchForPeopleEvent("尸体");
	} // 搜寻>搜寻装备
	/// <summary>
	/// Picks one of the three equipment searches with the same result. The first flip sends half of
	/// all searches to weapons, and the second splits the rest, so armor and decoration each get
	/// one quarter.
	/// </summary>
	private void SearchForEquip(EventInteractResult result)
	{
		int equipRoll = Random.Range(0, 2);
		switch (equipRoll)
		{
		case 0:
			this.SearchForWeapon(result);
			break;
		case 1:
			if (Random.Range(0, 2) == 0)
			{
				this.SearchForArmor(result);
			}
			else
			{
				this.SearchForDecoration(result);
			}
			break;
		}
	} // 辐射武器
	/// <summary>
	/// Even a successful search applies GetWound, so every result costs wounds: 1.5 on either
	/// success, 2 on Fail, 3 on BigFail. The item type is drawn from weapon, armor or decoration,
	/// with a value rate of 3 on BigSuccess and 2 on Success.
	/// </summary>
	private void SearchForEquipRadio(EventInteractResult result)
	{
		switch (result)
		{
		case EventInteractResult.BigSuccess:
			PlayerArmy.Instance.PlayerTalk("我们顶着辐射找到了一件统帅级装备");
			this.GetRandomItem(new RewardTypeLimit[]
			{ RewardTypeLimit.weapon, RewardTypeLimit.armor, RewardTypeLimit.decoration }, 3f, this.nowEventObject.transform.position);
			this.BigFailPunishment(BigFailPunishmentType.GetWound, 1.5f);
			break;
		case EventInteractResult.Success:
			PlayerArmy.Instance.PlayerTalk("我们顶着辐射找到了一件头领级装备");
			this.GetRandomItem(new RewardTypeLimit[]
			{ RewardTypeLimit.weapon, RewardTypeLimit.armor, RewardTypeLimit.decoration }, 2f, this.nowEventObject.transform.position);
			this.BigFailPunishment(BigFailPunishmentType.GetWound, 1.5f);
			break;
		case EventInteractResult.Fail:
			PlayerArmy.Instance.PlayerTalk("受到了巨量的辐射！");
			this.BigFailPunishment(BigFailPunishmentType.GetWound, 2f);
			break;
		case EventInteractResult.BigFail:
			PlayerArmy.Instance.PlayerTalk("已经到极限了吗？");
			this.BigFailPunishment(BigFailPunishmentType.GetWound, 3f);
			break;
		}
	}
	/// <summary>
	/// Uses the same item draw and value rates as SearchForEquipRadio but applies no wounds. Only
	/// BigFail is punished, with a morale loss.
	/// </summary>
	private void SearchForEquipGood(EventInteractResult result)
	{
		switch (result)
		{
		case EventInteractResult.BigSuccess:
			PlayerArmy.Instance.PlayerTalk("找到了一件统帅级的装备");
			this.GetRandomItem(new RewardTypeLimit[]
			{
				RewardTypeLimit.weapon,
				RewardTypeLimit.armor,
				RewardTypeLimit.decoration
			}, 3f, this.nowEventObject.transform.position);
			break;
		case EventInteractResult.Success:
			PlayerArmy.Instance.PlayerTalk("找到了一件头领级的装备");
			this.GetRandomItem(new RewardTypeLimit[]
			{
				RewardTypeLimit.weapon,
				RewardTypeLimit.armor,
				RewardTypeLimit.decoration
			}, 2f, this.nowEventObject.transform.position);
			break;
		case EventInteractResult.Fail:
			PlayerArmy.Instance.PlayerTalk("没有一样完好能用的");
			break;
		case EventInteractResult.BigFail:
			PlayerArmy.Instance.PlayerTalk("忙了这么久竟然一无所获");
			this.BigFailPunishment(BigFailPunishmentType.LoseMor, 1f);
			break;
		}
	} // 放行逃兵
	/// <summary>
	/// result is never read, so the outcome is fixed: resist strength drops by 2.
	/// </summary>
	private void FreeEscapeSolider(EventInteractResult result)
	{
		ReGameController.Instance.ChangeResistStrength(-2f);
		PlayerArmy.Instance.PlayerTalk("你走吧，路上小心");
	} // 杀死逃兵
	/// <summary>
	/// result is never read. Killing the deserter raises resist strength by 1 and plays the same
	/// shot sound as KillHurtNpc.
	/// </summary>
	private void KillEscapeSolider(EventInteractResult result)
	{
		ReGameController.Instance.ChangeResistStrength(1f);
		PlayerArmy.Instance.PlayerTalk("临阵脱逃者格杀勿论");
		NGUITools.PlaySound(Resources.Load("Sound/WeaponSound/狙击步枪/3") as AudioClip);
	} // 事件 - 救下短期给补给的合作方
	/// <summary>
	/// Only the two success results do anything. The supply amount is 3 or 1.5 times
	/// GetBaseRewardValue. Fail and BigFail produce neither dialogue nor reward.
	/// </summary>
	private void SavePeopleGetSupplyShort(EventInteractResult result)
	{
		switch (result)
		{
		case EventInteractResult.BigSuccess:
			PlayerArmy.Instance.PlayerTalk("对方送来了两大箱粮食，看来暂时不用饿肚子");
			RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.supply, 3f * this.GetBaseRewardValue()), this.GetEventItemPos());
			break;
		case EventInteractResult.Success:
			PlayerArmy.Instance.PlayerTalk("对方送来了一大箱粮食，这下够吃上一阵了");
			RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.supply, 1.5f * this.GetBaseRewardValue()), this.GetEventItemPos());
			break;
		}
	} // 长期补给
	/// <summary>
	/// Adds a permanent per-day supply increase: 4 on BigSuccess, 2 on Success.
	/// </summary>
	private void SavePeopleGetSupplyLong(EventInteractResult result)
	{
		int dailySupplyGain = 0;
		switch (result)
		{
		case EventInteractResult.BigSuccess:
			PlayerArmy.Instance.PlayerTalk("你这样可靠的合作伙伴，是我们革命军最大的财富");
			dailySupplyGain = 4;
			break;
		case EventInteractResult.Success:
			PlayerArmy.Instance.PlayerTalk("眼光放长远点，希望我们能够长期合作");
			dailySupplyGain = 2;
			break;
		}
		// On Fail and BigFail, dailySupplyGain stays 0 and supplyPerDay is unchanged.
		RePlayer.Instance.PlayerData.supplyPerDay += dailySupplyGain;
		// The info tab is added for every result, so Fail and BigFail still show a tab reading +0.
		PopInfoManager.Instance.AddInfoTab("1", LTLocalization.GetText("补给") + " " + LTLocalization.GetText("每日产出") + GlobalData.LabelPositiveColor + "+" + dailySupplyGain);
	} // 短期金钱
	/// <summary>
	/// Mirrors SavePeopleGetSupplyShort with money, using the same 3 and 1.5 multipliers. Fail and
	/// BigFail have no effect.
	/// </summary>
	private void SavePeopleGetMoneyShort(EventInteractResult result)
	{
		switch (result)
		{
		case EventInteractResult.BigSuccess:
			PlayerArmy.Instance.PlayerTalk("对方送来了两大箱金币，看来暂时不用担心破产了");
			RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.money, 3f * this.GetBaseRewardValue()), this.GetEventItemPos());
			break;
		case EventInteractResult.Success:
			PlayerArmy.Instance.PlayerTalk("对方送来了一大箱金币，这下够花上一阵了");
			RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.money, 1.5f * this.GetBaseRewardValue()), this.GetEventItemPos());
			break;
		}
	} // 长期金钱
	/// <summary>
	/// Mirrors SavePeopleGetSupplyLong but raises moneyPerDay. It also shows a +0 tab on failures.
	/// </summary>
	private void SavePeopleGetMoneyLong(EventInteractResult result)
	{
		int dailyMoneyGain = 0;
		switch (result)
		{
		case EventInteractResult.BigSuccess:
			PlayerArmy.Instance.PlayerTalk("你这样可靠的合作伙伴，是我们革命军最大的财富");
			dailyMoneyGain = 4;
			break;
		case EventInteractResult.Success:
			PlayerArmy.Instance.PlayerTalk("眼光放长远点，希望我们能够长期合作");
			dailyMoneyGain = 2;
			break;
		}
		RePlayer.Instance.PlayerData.moneyPerDay += dailyMoneyGain;
		PopInfoManager.Instance.AddInfoTab("0", LTLocalization.GetText("金钱") + " " + LTLocalization.GetText("每日产出") + GlobalData.LabelPositiveColor + "+" + dailyMoneyGain);
	} // 短期石油
	/// <summary>
	/// result is never read, so every roll gives money equal to 5 times GetBaseRewardValue.
	/// </summary>
	private void SavePeopleGetOilShort(EventInteractResult result)
	{
		PlayerArmy.Instance.PlayerTalk("对方送来了满满一卡车石油，我能在里面游个泳吗？");
		RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.oil, 5f * this.GetBaseRewardValue()), this.GetEventItemPos());
	}  // 长期石油
	/// <summary>
	/// result is never read. oilPerDay always rises by exactly 1, and the tab text is fixed to
	/// match.
	/// </summary>
	private void SavePeopleGetOilLong(EventInteractResult result)
	{
		PlayerArmy.Instance.PlayerTalk("你这样可靠的合作伙伴，是我们革命军最大的财富");
		RePlayer.Instance.PlayerData.oilPerDay++;
		PopInfoManager.Instance.AddInfoTab("2", LTLocalization.GetText("石油") + " " + LTLocalization.GetText("每日产出") + GlobalData.LabelPositiveColor + "+1");
	} // 兵器贩卖
	/// <summary>
	/// Branches on the choice the player picked rather than on a roll. Choice IDs outside 0 to 3
	/// produce only the dialogue line.
	/// </summary>
	private void SaveSpeWeaponDealer()
	{
		PlayerArmy.Instance.PlayerTalk("这群人虽然整天神神秘秘的，但至少都很慷慨");
		switch (this.eventChoiceSelectedID)
		{
		case 0:
			this.GetRandomTactic();
			this.GetRandomTactic();
			break;
		case 1:
			// These rewards spawn at this controller's own transform, not at GetEventItemPos or
			// the event object's position.
			RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.med, this.GetBaseRewardValue() * 5f), base.transform.position);
			break;
		case 2:
			this.GetRandomCarWeapon();
			// Each recipe call falls back to money on its own if its blueprint pool is empty, so
			// this choice can pay zero, one or two money drops.
			this.GetRandomCarPart();
			break;
		case 3:
			RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.wood, this.GetBaseRewardValue() * 1.25f), base.transform.position);
			RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.stone, this.GetBaseRewardValue() * 1.25f), base.transform.position);
			RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.metal, this.GetBaseRewardValue() * 1.25f), base.transform.position);
			RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.elec, this.GetBaseRewardValue() * 1.25f), base.transform.position);
			break;
		}
	} // 事件 - 各路商人所需物资
	/// <summary>
	/// Choices 0 to 2 each give one item of a fixed type at value rate 3. Choice 3 gives money at 5
	/// times the base value. Any other ID gives only the dialogue line.
	/// </summary>
	private void SaveSpeWeaponSeller()
	{
		PlayerArmy.Instance.PlayerTalk("那我就笑纳了");
		switch (this.eventChoiceSelectedID)
		{
		case 0:
			this.GetRandomItem(new RewardTypeLimit[]
			{ RewardTypeLimit.weapon }, 3f, this.nowEventObject.transform.position);
			break;
		case 1:
			this.GetRandomItem(new RewardTypeLimit[]
			{ RewardTypeLimit.armor }, 3f, this.nowEventObject.transform.position);
			break;
		case 2:
			this.GetRandomItem(new RewardTypeLimit[]
			{ RewardTypeLimit.decoration }, 3f, this.nowEventObject.transform.position);
			break;
		case 3:
			RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.money, this.GetBaseRewardValue() * 5f), base.transform.position);
			break;
		}
	} // 事件 - 各路头头所需物资
	/// <summary>
	/// Choice 0 pays supply at 5 times the base value. Choice 1 grants a hero with one of three
	/// tribe job names. Choice 2 adds four buffs. Choice 3 passes -1 and 1 to
	/// ChangeLocalDangerAndTreasureLvWithText.
	/// </summary>
	private void SaveTribeHead()
	{
		PlayerArmy.Instance.PlayerTalk("部落或许会成为我们最坚实的后盾");
		switch (this.eventChoiceSelectedID)
		{
		case 0:
			RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.supply, this.GetBaseRewardValue() * 5f), base.transform.position);
			break;
		case 1:
		{
			List<string> tribeJobNames = new List<string>
			{
				"部落勇士",
				"部落祭司",
				"部落巫医"
			};
			// The hero class is one of the three listed, picked with equal odds. The int overload
			// of Random.Range excludes tribeJobNames.Count.
			RePlayer.Instance.GetHero(ReGameController.Instance.HeroGenerator(5, false, tribeJobNames[Random.Range(0, tribeJobNames.Count)]), true);
			break;
		}
		case 2:
			// All four buffs get the same 72 argument, so they are added together and share that
			// value.
			this.EventAddBuffManager("狂暴蘑菇", 72f);
			this.EventAddBuffManager("麻醉蘑菇", 72f);
			this.EventAddBuffManager("兴奋蘑菇", 72f);
			this.EventAddBuffManager("镇静蘑菇", 72f);
			break;
		case 3:
			this.ChangeLocalDangerAndTreasureLvWithText(-1, 1);
			break;
		}
	} // 事件 - 各路教会所需物资
	/// <summary>
	/// Same choice layout as SaveTribeHead: money, a hero from three church job names, one buff,
	/// and a shared god-experience gain.
	/// </summary>
	private void SavePreacherHead()
	{
		PlayerArmy.Instance.PlayerTalk("真神将与我们同在");
		switch (this.eventChoiceSelectedID)
		{
		case 0:
			RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.money, this.GetBaseRewardValue() * 5f), base.transform.position);
			break;
		case 1:
		{
			List<string> churchJobNames = new List<string>
			{
				"传教士",
				"教会战士",
				"教会牧师"
			};
			RePlayer.Instance.GetHero(ReGameController.Instance.HeroGenerator(5, false, churchJobNames[Random.Range(0, churchJobNames.Count)]), true);
			break;
		}
		case 2:
			this.EventAddBuffManager("神秘祝福", 96f);
			break;
		case 3:
			// Loops over every index of godData, so each god entry gets 10 experience, however
			// many entries there are.
			for (int i = 0; i < ReGameController.Instance.godData.Count; i++)
			{
				ReGameController.Instance.ChangeGodExp(i, 10);
			}
			break;
		}
	} // 事件 - 救下的本地部落
	/// <summary>
	/// Choice 0 gives a resource built from GetResource with id 50 and a count that grows with
	/// treasureLv. Choice 1 raises the local treasure level by 1. Choice 2 adds a buff with value
	/// 24.
	/// </summary>
	private void SaveLocalTriber()
	{
		PlayerArmy.Instance.PlayerTalk("感谢帮助");
		switch (this.eventChoiceSelectedID)
		{
		case 0:
			// treasureLv / 4 shifts both bounds. For example, at treasureLv 8 both bounds rise by
			// 2, to 4 and 8, and the drawn value is then rounded to a whole count.
			RePlayer.Instance.GetItem(new GetResource(50, Mathf.RoundToInt((float)Random.Range(2 + this.treasureLv / 4, 6 + this.treasureLv / 4))), this.GetEventItemPos());
			break;
		case 1:
			this.ChangeLocalTreasureLvWithText(1);
			break;
		case 2:
			this.EventAddBuffManager("远古低语", 24f);
			break;
		}
	} // 事件 - 救下的传教士
	/// <summary>
	/// Choices 0 to 2 share one branch that differs only in the god index read from the choice's
	/// callSpeFucParam. Choice 3 gives supply at the base value.
	/// </summary>
	private void SavePreacher()
	{
		switch (this.eventChoiceSelectedID)
		{
		case 0:
		case 1:
		case 2:
		{
			// int.Parse throws if callSpeFucParam is null or not a number. The parsed value is
			// also used as an index into godData, so it must be a valid position in that list.
			int godID = int.Parse(this.nowEventObject.GetComponent<EventPointData>().nowEventData.eventChoices[this.eventChoiceSelectedID].callSpeFucParam);
			ReGameController.Instance.ChangeGodExp(godID, 5);
			// ChangeGodExp runs before GetGodLv is read, so if the 5 experience causes a level-up,
			// the buff already uses the new level.
			this.EventAddBuffManager(ReGameController.Instance.godData[godID].godName, 24f, ReGameController.Instance.GetGodLv(godID));
			PlayerArmy.Instance.PlayerTalk("感觉神清气爽，或许还真有点用？");
			break;
		}
		case 3:
			RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.supply, this.GetBaseRewardValue()), base.transform.position);
			PlayerArmy.Instance.PlayerTalk("哈，真甜！");
			break;
		}
	} // 随机获取一个武器图纸
	/// <summary>
	/// Gets the recipe through LocalEventController.Instance rather than this. A null name is
	/// treated as "no recipe left to give", and the player is paid money at 1.5 times
	/// GetBaseRewardValue instead.
	/// </summary>
	public void GetRandomCarWeapon()
	{
		string randomCarWeaponRecipe = LocalEventController.Instance.GetRandomCarWeaponRecipe();
		if (randomCarWeaponRecipe == null)
		{
			PopInfoManager.Instance.AddInfoTab("sell", LTLocalization.GetText("蓝图已满，自动出售"));
			RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.money, this.GetBaseRewardValue() * 1.5f), base.transform.position);
		}
		else
		{
			RePlayer.Instance.PlayerData.GetCarWeaponRecipe(randomCarWeaponRecipe, false, false);
		}
	} // 随机获取一个载具部件图纸
	/// <summary>
	/// Same fallback rule as GetRandomCarWeapon, applied to vehicle part recipes. The money drop
	/// spawns at this controller's position.
	/// </summary>
	public void GetRandomCarPart()
	{
		string randomCarPartRecipe = LocalEventController.Instance.GetRandomCarPartRecipe();
		if (randomCarPartRecipe == null)
		{
			PopInfoManager.Instance.AddInfoTab("sell", LTLocalization.GetText("蓝图已满，自动出售"));
			RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.money, this.GetBaseRewardValue() * 1.5f), base.transform.position);
		}
		else
		{
			RePlayer.Instance.PlayerData.GetCarPartRecipe(randomCarPartRecipe, false, false);
		}
	} // 检索武器
	/// <summary>
	/// Weapon quality comes from treasureLv plus a second argument: 2 on BigSuccess, and 0 or 1 on
	/// Success.
	/// </summary>
	private void SearchForWeapon(EventInteractResult result)
	{
		switch (result)
		{
		case EventInteractResult.BigSuccess:
			PlayerArmy.Instance.PlayerTalk("这可是个好货色");
			RePlayer.Instance.GetWeapon(ReGameController.Instance.WeaponGenerator(this.treasureLv, 2f), true);
			break;
		case EventInteractResult.Success:
			PlayerArmy.Instance.PlayerTalk("还算能用");
			// The int overload excludes 2, so a Success weapon gets 0 or 1, always below the
			// BigSuccess value.
			RePlayer.Instance.GetWeapon(ReGameController.Instance.WeaponGenerator(this.treasureLv, Random.Range(0, 2)), true);
			break;
		case EventInteractResult.Fail:
			PlayerArmy.Instance.PlayerTalk("没有一样完好能用的");
			break;
		case EventInteractResult.BigFail:
			PlayerArmy.Instance.PlayerTalk("忙了这么久竟然一无所获");
			this.BigFailPunishment(BigFailPunishmentType.LoseMor, 1f);
			break;
		}
	} // 检索护具
	/// <summary>
	/// Value rate 1 on BigSuccess and 0 on Success. The int is passed where the other item calls
	/// pass a float, and the drop position is Vector3.zero rather than the event object's position.
	/// </summary>
	private void SearchForArmor(EventInteractResult result)
	{
		int armorValueRate = 0;
		switch (result)
		{
		case EventInteractResult.BigSuccess:
			PlayerArmy.Instance.PlayerTalk("找到了还算不错的护具");
			armorValueRate = 1;
			this.GetRandomItem(new RewardTypeLimit[]
			{ RewardTypeLimit.armor }, armorValueRate, Vector3.zero);
			break;
		case EventInteractResult.Success:
			PlayerArmy.Instance.PlayerTalk("找到了还算能用的护具");
			armorValueRate = 0;
			this.GetRandomItem(new RewardTypeLimit[]
			{ RewardTypeLimit.armor }, armorValueRate, Vector3.zero);
			break;
		case EventInteractResult.Fail:
			PlayerArmy.Instance.PlayerTalk("没有一样完好能用的");
			break;
		case EventInteractResult.BigFail:
			PlayerArmy.Instance.PlayerTalk("忙了这么久竟然一无所获");
			this.BigFailPunishment(BigFailPunishmentType.LoseMor, 1f);
			break;
		}
	} // 检索饰品
	/// <summary>
	/// Both success branches share one level formula, which rareBonus lifts on BigSuccess. Fail
	/// gives nothing, and BigFail costs morale like the other equipment searches.
	/// </summary>
	private void SearchForDecoration(EventInteractResult result)
	{
		float rareBonus = 0f;
		switch (result)
		{
		case EventInteractResult.BigSuccess:
			PlayerArmy.Instance.PlayerTalk("这是件很不错的饰品，赚到了！");
			rareBonus = 1f;
			// Example: treasureLv 4 with rareBonus 1 gives a base of 6. Random.Range(2.1, 3.9) then
			// rounds to 2 to 4, plus 1 gives level 3 to 5. For Success, rareBonus is 0, so the range is
			// 1.4 to 2.6, which gives level 2 to 4.
			RePlayer.Instance.GetDecoration(ReGameController.Instance.DecorationGenerator(1 + Mathf.RoundToInt(Random.Range((this.treasureLv + rareBonus * 2f) * 0.35f, (this.treasureLv + rareBonus * 2f) * 0.65f))), true);
			break;
		case EventInteractResult.Success:
			PlayerArmy.Instance.PlayerTalk("这件饰品还算能用");
			rareBonus = 0f;
			RePlayer.Instance.GetDecoration(ReGameController.Instance.DecorationGenerator(1 + Mathf.RoundToInt(Random.Range((this.treasureLv + rareBonus * 2f) * 0.35f, (this.treasureLv + rareBonus * 2f) * 0.65f))), true);
			break;
		case EventInteractResult.Fail:
			PlayerArmy.Instance.PlayerTalk("没有一样完好能用的");
			break;
		case EventInteractResult.BigFail:
			PlayerArmy.Instance.PlayerTalk("忙了这么久竟然一无所获");
			this.BigFailPunishment(BigFailPunishmentType.LoseMor, 1f);
			break;
		}
	}
}
