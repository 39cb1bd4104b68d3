/*
 * Resolves the outcomes of local map events, mostly NPC talks, robberies, recruitment and doctors,
 * as part of LocalEventController. Most handlers take an EventInteractResult tier and turn it into
 * player and NPC speech, random resource rewards scaled from GetBaseRewardValue, penalties through
 * BigFailPunishment, timed buffs or new heroes. They share the controller's current event object
 * (nowEventObject and its EventPointData), the chosen option index eventChoiceSelectedID and the
 * treasureLv field. Some branches also end the encounter through EventEnd, FinishNowEventMission
 * or PlayerPassNogoEvent. The NpcTalk overloads send NPC speech to whichever NpcArmy or NPCNormal
 * component the speaker object carries.
 */
using System;
using UnityEngine;

public partial class LocalEventController : MonoBehaviour
{
	/// <summary>
	/// Only the two success tiers leave out an HP or wound penalty. The Success, Fail and BigFail
	/// tiers get harsher in that order: lose 1 HP unit, lose 2, then a wound at strength 2.
	/// </summary>
	private void RestHotSpringHot(EventInteractResult result)
	{
		switch (result)
		{
		case EventInteractResult.BigSuccess:
			PlayerArmy.Instance.PlayerTalk("这温泉感觉...挺暖和啊！");
			break;
		case EventInteractResult.Success:
			PlayerArmy.Instance.PlayerTalk("三分熟");
			this.BigFailPunishment(BigFailPunishmentType.LoseHp, 1f);
			break;
		case EventInteractResult.Fail:
			PlayerArmy.Instance.PlayerTalk("五分熟");
			this.BigFailPunishment(BigFailPunishmentType.LoseHp, 2f);
			break;
		case EventInteractResult.BigFail:
			PlayerArmy.Instance.PlayerTalk("你疯了吗？");
			this.BigFailPunishment(BigFailPunishmentType.GetWound, 2f);
			break;
		}
		// Only the two success tiers grant the spring buff. BigSuccess gets duration 72 and
		// Success gets 12, so Success pays its HP cost and still keeps a shorter buff.
		if (result == EventInteractResult.BigSuccess || result == EventInteractResult.Success)
		{
			this.EventAddBuffManager("温泉", (result == EventInteractResult.BigSuccess) ? 72f : 12f);
		}
	}

	/// <summary>
	/// Healing scales with the tier. BigSuccess gives +20 formation morale and 50 HP per hero, and
	/// Success gives half of each. Fail does nothing beyond the speech line.
	/// </summary>
	private void RestHospital(EventInteractResult result)
	{
		switch (result)
		{
		case EventInteractResult.BigSuccess:
			PlayerArmy.Instance.PlayerTalk("这点伤口算不上什么");
			PlayerArmy.Instance.ChangeFormationMor(20f);
			this.CurePlayerArmyHp(50f);
			break;
		case EventInteractResult.Success:
			PlayerArmy.Instance.PlayerTalk("进行了有效的包扎");
			PlayerArmy.Instance.ChangeFormationMor(10f);
			this.CurePlayerArmyHp(25f);
			break;
		case EventInteractResult.Fail:
			PlayerArmy.Instance.PlayerTalk("没有高超技巧,还是不要贸然行动吧");
			break;
		case EventInteractResult.BigFail:
			PlayerArmy.Instance.PlayerTalk("伤口变大了,我做了什么？");
			this.BigFailPunishment(BigFailPunishmentType.LoseHp, 1f);
			break;
		}
	}

	/// <summary>
	/// The selected choice's callSpeFucParam string is spoken as the NPC line, so the event data
	/// can carry the dialogue directly.
	/// </summary>
	public void TalkNpcSimpleText()
	{
		this.NpcTalk(this.nowEventObject.GetComponent<EventPointData>().nowEventData.eventChoices[this.eventChoiceSelectedID].callSpeFucParam);
	}

	/// <summary>
	/// Prefers a random line from randomTalkText. It falls back to meetSelfSpeak only when that
	/// list is empty, and says nothing when meetSelfSpeak is also null.
	/// </summary>
	private void TalkNpc()
	{
		if (this.nowEventObject.GetComponent<EventPointData>().nowEventData.randomTalkText.Count > 0)
		{
			// The integer Random.Range excludes its upper bound, so the index stays within
			// 0..Count-1. The id 0 picks the first speaker when the object is an NpcArmy.
			this.NpcTalk(this.nowEventObject.GetComponent<EventPointData>().nowEventData.randomTalkText[UnityEngine.Random.Range(0, this.nowEventObject.GetComponent<EventPointData>().nowEventData.randomTalkText.Count)], 0);
			return;
		}
		if (this.nowEventObject.GetComponent<EventPointData>().nowEventData.meetSelfSpeak != null)
		{
			this.NpcTalk(this.nowEventObject.GetComponent<EventPointData>().nowEventData.meetSelfSpeak, 0);
		}
	}

	/// <summary>
	/// Rescales the stored cost of every option of the current event in place. The change therefore
	/// lasts for later purchases at the same event point, and repeated calls compound.
	/// </summary>
	private void SetResourceRate(float resourceRate)
	{
		EventChoice[] eventChoices = this.nowEventObject.GetComponent<EventPointData>().nowEventData.eventChoices;
		for (int i = 0; i < eventChoices.Length; i++)
		{
			// Free options (cost 0 or less) are skipped, so a discount or surcharge never turns
			// them into paid ones.
			if (eventChoices[i].realCostResource.num > 0f)
			{
				// RoundToInt rounds halves to the even neighbour, and the result is clamped to at
				// least 1. For example, 5 × 0.5 = 2.5 becomes 2, 1 × 0.5 = 0.5 becomes 0 and is
				// then raised to 1, and 10 × 1.2 becomes 12.
				eventChoices[i].realCostResource.num = Mathf.Max(Mathf.RoundToInt(eventChoices[i].realCostResource.num * resourceRate), 1);
			}
		}
	}

	/// <summary>
	/// The haggling result sets the price multiplier for the current event's options. BigSuccess
	/// halves costs, Success takes 20% off, Fail leaves them unchanged and BigFail adds 20%.
	/// </summary>
	private void TalkNPCCheaper(EventInteractResult result)
	{
		switch (result)
		{
		case EventInteractResult.BigSuccess:
			PlayerArmy.Instance.PlayerTalk("交涉很成功");
			this.NpcTalk("说的很有道理，我会给你们打五折");
			this.SetResourceRate(0.5f);
			break;
		case EventInteractResult.Success:
			PlayerArmy.Instance.PlayerTalk("交涉成功");
			this.NpcTalk("好吧好吧，给你们打个八折");
			this.SetResourceRate(0.8f);
			break;
		case EventInteractResult.Fail:
			PlayerArmy.Instance.PlayerTalk("哎，交涉失败了");
			this.NpcTalk("便宜没好货");
			break;
		case EventInteractResult.BigFail:
			PlayerArmy.Instance.PlayerTalk("看来把对面惹恼了啊");
			this.NpcTalk("你们废话太多了！要加钱！");
			this.SetResourceRate(1.2f);
			break;
		}
	}

	/// <summary>
	/// Only the success tiers have an effect, and both lower the player's region danger level by 1.
	/// BigSuccess also grants supplies worth one base reward. Fail and BigFail fall through
	/// silently.
	/// </summary>
	private void SendNPCDanger(EventInteractResult result)
	{
		switch (result)
		{
		case EventInteractResult.BigSuccess:
			this.NpcTalk("合作愉快！这儿有些多余的补给，就当做...返利吧");
			this.ChangeLocalDangerLvWithText(-1);
			RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.supply, this.GetBaseRewardValue() * 1f), this.GetEventItemPos());
			break;
		case EventInteractResult.Success:
			this.NpcTalk("收到，我们马上出发");
			this.ChangeLocalDangerLvWithText(-1);
			break;
		}
	}

	/// <summary>
	/// Mirrors SendNPCDanger but raises the region treasure level by 1 instead of lowering danger.
	/// </summary>
	private void SendNPCTreasure(EventInteractResult result)
	{
		switch (result)
		{
		case EventInteractResult.BigSuccess:
			this.NpcTalk("合作愉快！这儿有些多余的补给，就当做...返利吧");
			this.ChangeLocalTreasureLvWithText(1);
			RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.supply, this.GetBaseRewardValue() * 1f), this.GetEventItemPos());
			break;
		case EventInteractResult.Success:
			this.NpcTalk("收到，我们马上出发");
			this.ChangeLocalTreasureLvWithText(1);
			break;
		}
	}

	/// <summary>
	/// Applies both region level changes in turn, and each one posts its own info tab.
	/// </summary>
	public void ChangeLocalDangerAndTreasureLvWithText(int dangerLv, int treasureLv)
	{
		this.ChangeLocalDangerLvWithText(dangerLv);
		this.ChangeLocalTreasureLvWithText(treasureLv);
	}

	/// <summary>
	/// The change is added to the player's current world point, and the signed value is shown in a
	/// popup. A drop in danger gets the positive colour. An increase, or a change of 0, gets the
	/// negative colour.
	/// </summary>
	public void ChangeLocalDangerLvWithText(int lv)
	{
		ReGameController.Instance.worldData.playerPoint.dangerLv += lv;
		// The format "+0;-0;0" always prints a sign for non-zero values: 2 shows as "+2", -1 as
		// "-1" and 0 as "0".
		PopInfoManager.Instance.AddInfoTab("危险", LTLocalization.GetText("地区危险等级") + ((lv < 0) ? GlobalData.LabelPositiveColor : GlobalData.LabelNegativeColor) + lv.ToString("+0;-0;0"));
	}

	/// <summary>
	/// Adds the change to the player point's treasure level. Here only an increase (lv &gt; 0) uses
	/// the positive colour, the opposite of the danger rule.
	/// </summary>
	public void ChangeLocalTreasureLvWithText(int lv)
	{
		ReGameController.Instance.worldData.playerPoint.treasureLv += lv;
		PopInfoManager.Instance.AddInfoTab("财富", LTLocalization.GetText("地区财富等级") + ((lv > 0) ? GlobalData.LabelPositiveColor : GlobalData.LabelNegativeColor) + lv.ToString("+0;-0;0"));
	}

	/// <summary>
	/// Begging for aid draws from all five resource types. BigSuccess is worth twice the base
	/// reward and Success one base reward. BigFail costs morale.
	/// </summary>
	private void AskHelpNpc(EventInteractResult result)
	{
		switch (result)
		{
		case EventInteractResult.BigSuccess:
			PlayerArmy.Instance.PlayerTalk("交涉很成功，收获了大量物资");
			this.NpcTalk("我们会全力支持");
			RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.money | RewardTypeLimit.supply | RewardTypeLimit.oil | RewardTypeLimit.material | RewardTypeLimit.med, this.GetBaseRewardValue() * 2f), this.GetEventItemPos());
			break;
		case EventInteractResult.Success:
			PlayerArmy.Instance.PlayerTalk("交涉成功，收获了一些物资");
			this.NpcTalk("好吧好吧，这些算是援助革命的");
			RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.money | RewardTypeLimit.supply | RewardTypeLimit.oil | RewardTypeLimit.material | RewardTypeLimit.med, this.GetBaseRewardValue()), this.GetEventItemPos());
			break;
		case EventInteractResult.Fail:
			PlayerArmy.Instance.PlayerTalk("哎，交涉失败了");
			this.NpcTalk("我们可没有多余的物资");
			break;
		case EventInteractResult.BigFail:
			PlayerArmy.Instance.PlayerTalk("真让人沮丧，竟然丝毫不为所动");
			this.NpcTalk("我们可没有多余的物资");
			this.BigFailPunishment(BigFailPunishmentType.LoseMor, 1f);
			break;
		}
	}

	/// <summary>
	/// Same tier layout as AskHelpNpc, but the loot is money only.
	/// </summary>
	private void RobNpc(EventInteractResult result)
	{
		switch (result)
		{
		case EventInteractResult.BigSuccess:
			PlayerArmy.Instance.PlayerTalk("哈哈，吓得屁滚尿流，一下子把钱全交出来了");
			this.NpcTalk("这些钱全都拿去吧，只要别杀我就行");
			RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.money, this.GetBaseRewardValue() * 2f), this.GetEventItemPos());
			break;
		case EventInteractResult.Success:
			PlayerArmy.Instance.PlayerTalk("很好，识时务者为俊杰");
			this.NpcTalk("这些钱拿去吧，求你们别再骚扰我了");
			RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.money, this.GetBaseRewardValue()), this.GetEventItemPos());
			break;
		case EventInteractResult.Fail:
			PlayerArmy.Instance.PlayerTalk("似乎榨不出什么油水");
			this.NpcTalk("尽管你们这么说，我已经身无分文了");
			break;
		case EventInteractResult.BigFail:
			PlayerArmy.Instance.PlayerTalk("居然对我们的威吓视而不见");
			this.NpcTalk("你们未免太贪心了点");
			this.BigFailPunishment(BigFailPunishmentType.LoseMor, 1f);
			break;
		}
	}

	/// <summary>
	/// Unlike RobNpc, the payout here grows with the position of the chosen option.
	/// </summary>
	private void RobOfficer(EventInteractResult result)
	{
		switch (result)
		{
		case EventInteractResult.BigSuccess:
			PlayerArmy.Instance.PlayerTalk("哈哈，吓得屁滚尿流，一下子把钱全交出来了");
			this.NpcTalk("这些钱全都拿去吧，只要别杀我就行");
			// Choosing option index 2 multiplies the base reward by 3 on BigSuccess.
			RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.money, this.GetBaseRewardValue() * (this.eventChoiceSelectedID + 1)), this.GetEventItemPos());
			break;
		case EventInteractResult.Success:
			PlayerArmy.Instance.PlayerTalk("很好，识时务者为俊杰");
			this.NpcTalk("这些钱拿去吧，求你们别再骚扰我了");
			// Success pays half of the BigSuccess amount. For option index 2 that is base × 0.5 ×
			// 3 = 1.5 × base.
			RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.money, this.GetBaseRewardValue() * 0.5f * (this.eventChoiceSelectedID + 1)), this.GetEventItemPos());
			break;
		case EventInteractResult.Fail:
			PlayerArmy.Instance.PlayerTalk("似乎榨不出什么油水");
			this.NpcTalk("尽管你们这么说，我已经身无分文了");
			break;
		case EventInteractResult.BigFail:
			PlayerArmy.Instance.PlayerTalk("居然对我们的威吓视而不见");
			this.NpcTalk("你们未免太贪心了点");
			this.BigFailPunishment(BigFailPunishmentType.LoseMor, 1f);
			break;
		}
	}

	/// <summary>
	/// On Fail and BigFail the officer escapes: the event object is replaced by smoke and removed.
	/// Success ends the chase with no reward.
	/// </summary>
	private void ChaseOfficer(EventInteractResult result)
	{
		switch (result)
		{
		case EventInteractResult.BigSuccess:
			PlayerArmy.Instance.PlayerTalk("哈哈这混蛋摔了个四脚朝天，口袋里的金币掉了一地！");
			RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.money, this.GetBaseRewardValue() * 1f), this.GetEventItemPos());
			break;
		case EventInteractResult.Success:
			PlayerArmy.Instance.PlayerTalk("没费多大劲就追上了。");
			break;
		case EventInteractResult.Fail:
			PlayerArmy.Instance.PlayerTalk("这混蛋跑的也太快了！");
			// The smoke is created from the object's parent and position before Destroy is
			// requested, which keeps the effect in the same place in the hierarchy.
			ReGameController.Instance.CreateSmoke(this.nowEventObject.transform.parent, this.nowEventObject.transform.position);
			UnityEngine.Object.Destroy(this.nowEventObject);
			break;
		case EventInteractResult.BigFail:
			PlayerArmy.Instance.PlayerTalk("一个接一个被绊倒，摔了个四脚朝天！");
			ReGameController.Instance.CreateSmoke(this.nowEventObject.transform.parent, this.nowEventObject.transform.position);
			UnityEngine.Object.Destroy(this.nowEventObject);
			this.BigFailPunishment(BigFailPunishmentType.LoseHp, 1f);
			break;
		}
	}

	/// <summary>
	/// In all four tiers the target is removed with a smoke effect. The tiers differ only in
	/// reward, morale and a possible HP penalty.
	/// </summary>
	private void ShootOfficer(EventInteractResult result)
	{
		// The shot sound plays before the result is checked, so it is heard whatever the outcome.
		NGUITools.PlaySound(Resources.Load("Sound/WeaponSound/狙击步枪/3") as AudioClip);
		switch (result)
		{
		case EventInteractResult.BigSuccess:
			PlayerArmy.Instance.PlayerTalk("正中靶心！");
			ReGameController.Instance.CreateSmoke(this.nowEventObject.transform.parent, this.nowEventObject.transform.position);
			UnityEngine.Object.Destroy(this.nowEventObject);
			PlayerArmy.Instance.ChangeFormationMor(20f);
			RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.money, this.GetBaseRewardValue() * 1f), this.GetEventItemPos());
			break;
		case EventInteractResult.Success:
			PlayerArmy.Instance.PlayerTalk("这是你应得的！");
			ReGameController.Instance.CreateSmoke(this.nowEventObject.transform.parent, this.nowEventObject.transform.position);
			UnityEngine.Object.Destroy(this.nowEventObject);
			RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.money, this.GetBaseRewardValue() * 1f), this.GetEventItemPos());
			break;
		case EventInteractResult.Fail:
			PlayerArmy.Instance.PlayerTalk("打偏了！这混蛋跑的也太快了。");
			ReGameController.Instance.CreateSmoke(this.nowEventObject.transform.parent, this.nowEventObject.transform.position);
			UnityEngine.Object.Destroy(this.nowEventObject);
			break;
		case EventInteractResult.BigFail:
			PlayerArmy.Instance.PlayerTalk("喂喂，打中自己人了！");
			ReGameController.Instance.CreateSmoke(this.nowEventObject.transform.parent, this.nowEventObject.transform.position);
			UnityEngine.Object.Destroy(this.nowEventObject);
			this.BigFailPunishment(BigFailPunishmentType.LoseHp, 1f);
			break;
		}
	}

	/// <summary>
	/// Same reward layout as AskHelpNpc: all five resource types, 2× base on BigSuccess and 1× base
	/// on Success.
	/// </summary>
	private void StealNpc(EventInteractResult result)
	{
		switch (result)
		{
		case EventInteractResult.BigSuccess:
			PlayerArmy.Instance.PlayerTalk("没想到藏了不少好东西啊");
			this.NpcTalk("咦，怎么又丢东西了");
			RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.money | RewardTypeLimit.supply | RewardTypeLimit.oil | RewardTypeLimit.material | RewardTypeLimit.med, this.GetBaseRewardValue() * 2f), this.GetEventItemPos());
			break;
		case EventInteractResult.Success:
			PlayerArmy.Instance.PlayerTalk("得手了");
			this.NpcTalk("咦，怎么又丢东西了");
			RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.money | RewardTypeLimit.supply | RewardTypeLimit.oil | RewardTypeLimit.material | RewardTypeLimit.med, this.GetBaseRewardValue()), this.GetEventItemPos());
			break;
		case EventInteractResult.Fail:
			PlayerArmy.Instance.PlayerTalk("没什么机会下手");
			this.NpcTalk("喂，别整天不怀好意的看着我");
			break;
		case EventInteractResult.BigFail:
			PlayerArmy.Instance.PlayerTalk("好险，差一点被发现！");
			this.NpcTalk("喂，别整天不怀好意的看着我");
			this.BigFailPunishment(BigFailPunishmentType.LoseMor, 1f);
			break;
		}
	}

	/// <summary>
	/// The two success tiers recruit the same way. BigSuccess also raises resist strength by 0.3.
	/// </summary>
	private void AskJoinNpc(EventInteractResult result)
	{
		switch (result)
		{
		case EventInteractResult.BigSuccess:
			PlayerArmy.Instance.PlayerTalk("欢迎加入，很高兴看到革命力量又壮大了一点");
			this.NpcTalk("好吧，我稍后到你们营地报道");
			// When the event object is an NPC army, its first formation entry joins directly. This
			// needs npcFormation to hold at least one entry.
			if (this.nowEventObject.GetComponent<NpcArmy>() != null)
			{
				RePlayer.Instance.GetHero(this.nowEventObject.GetComponent<NpcArmy>().npcFormation[0], true);
			}
			else
			{
				// With no NPC army present, a hero is generated at a level drawn from treasureLv.
				// For treasureLv 8 the range is Range(2, 6), and the int cast truncates to 2..6.
				RePlayer.Instance.GetHero(ReGameController.Instance.HeroGenerator((int)UnityEngine.Random.Range(this.treasureLv * 0.25f, this.treasureLv * 0.5f + 2f), false), true);
			}
			ReGameController.Instance.ChangeResistStrength(0.3f);
			break;
		case EventInteractResult.Success:
			PlayerArmy.Instance.PlayerTalk("欢迎加入");
			this.NpcTalk("好吧，我稍后到你们营地报道");
			if (this.nowEventObject.GetComponent<NpcArmy>() != null)
			{
				RePlayer.Instance.GetHero(this.nowEventObject.GetComponent<NpcArmy>().npcFormation[0], true);
			}
			else
			{
				RePlayer.Instance.GetHero(ReGameController.Instance.HeroGenerator((int)UnityEngine.Random.Range(this.treasureLv * 0.25f, this.treasureLv * 0.5f + 2f), false), true);
			}
			break;
		case EventInteractResult.Fail:
			PlayerArmy.Instance.PlayerTalk("不为所动");
			this.NpcTalk("加入你们？没什么兴趣");
			break;
		case EventInteractResult.BigFail:
			PlayerArmy.Instance.PlayerTalk("真是白费口舌！");
			this.NpcTalk("加入你们？没什么兴趣");
			this.BigFailPunishment(BigFailPunishmentType.LoseMor, 1f);
			break;
		}
	}

	/// <summary>
	/// The selected choice's callSpeFucParam is passed as the third HeroGenerator argument, so each
	/// option can ask for a different hero. The level range is the same as in AskJoinNpc.
	/// </summary>
	private void GetHeroWithJob()
	{
		RePlayer.Instance.GetHero(ReGameController.Instance.HeroGenerator((int)UnityEngine.Random.Range(this.treasureLv * 0.25f, this.treasureLv * 0.5f + 2f), false, this.nowEventObject.GetComponent<EventPointData>().nowEventData.eventChoices[this.eventChoiceSelectedID].callSpeFucParam), true);
	}

	/// <summary>
	/// Generates a hero whose level range depends on the tier. The third argument is an integer in
	/// 75..149, because the integer Range excludes 150.
	/// </summary>
	private void BuyHurtSlave(EventInteractResult result)
	{
		switch (result)
		{
		case EventInteractResult.BigSuccess:
			PlayerArmy.Instance.PlayerTalk("购买了一名受伤的奴隶");
			this.NpcTalk("摸着良心说，买下这家伙你们算赚大了");
			RePlayer.Instance.GetHero(ReGameController.Instance.HeroGenerator((int)UnityEngine.Random.Range(this.treasureLv * 0.3f, this.treasureLv * 0.5f + 2f), false, UnityEngine.Random.Range(75, 150)), true);
			break;
		case EventInteractResult.Success:
			PlayerArmy.Instance.PlayerTalk("购买了一名受伤的奴隶");
			this.NpcTalk("这是我们前两天才抓到的好货色");
			RePlayer.Instance.GetHero(ReGameController.Instance.HeroGenerator((int)UnityEngine.Random.Range(this.treasureLv * 0.2f, this.treasureLv * 0.4f + 2f), false, UnityEngine.Random.Range(75, 150)), true);
			break;
		}
	}

	/// <summary>
	/// Same as BuyHurtSlave but with higher level bands. For treasureLv 10, BigSuccess draws 4..8
	/// and Success 3..7.
	/// </summary>
	private void BuyHurtMercenary(EventInteractResult result)
	{
		switch (result)
		{
		case EventInteractResult.BigSuccess:
			PlayerArmy.Instance.PlayerTalk("招募了一名受伤的雇佣兵");
			this.NpcTalk("摸着良心说，这家伙是我们当中最强的一个");
			RePlayer.Instance.GetHero(ReGameController.Instance.HeroGenerator((int)UnityEngine.Random.Range(this.treasureLv * 0.4f, this.treasureLv * 0.6f + 2f), false, UnityEngine.Random.Range(75, 150)), true);
			break;
		case EventInteractResult.Success:
			PlayerArmy.Instance.PlayerTalk("招募了一名受伤的雇佣兵");
			this.NpcTalk("很好，我的人稍候会去你们营地报道");
			RePlayer.Instance.GetHero(ReGameController.Instance.HeroGenerator((int)UnityEngine.Random.Range(this.treasureLv * 0.3f, this.treasureLv * 0.5f + 2f), false, UnityEngine.Random.Range(75, 150)), true);
			break;
		}
	}

	/// <summary>
	/// The result is not checked: every call plays both lines and grants the fire-support buff with
	/// duration 36.
	/// </summary>
	private void BuyRobber(EventInteractResult result)
	{
		this.NpcTalk("很好。传令下去，让兄弟们为革命军提供火力支援");
		PlayerArmy.Instance.PlayerTalk("阿卡杜拉大势已去，和我们合作未尝不是个明智的选择");
		this.EventAddBuffManager("强盗火力支援", 36f);
	}

	/// <summary>
	/// Either success tier lets the player pass the blocking event. BigSuccess also hands out one
	/// base reward of mixed resources.
	/// </summary>
	private void BegRobber(EventInteractResult result)
	{
		switch (result)
		{
		case EventInteractResult.BigSuccess:
			PlayerArmy.Instance.PlayerTalk("说服很成功，还收获了一些支援物资");
			this.NpcTalk("该死的独裁者，我们支持斯卡利亚革命！");
			this.PlayerPassNogoEvent();
			RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.money | RewardTypeLimit.supply | RewardTypeLimit.oil | RewardTypeLimit.material | RewardTypeLimit.med, this.GetBaseRewardValue()), this.GetEventItemPos());
			break;
		case EventInteractResult.Success:
			PlayerArmy.Instance.PlayerTalk("说服成功了");
			this.NpcTalk("这次卖革命党一个面子，快滚吧");
			this.PlayerPassNogoEvent();
			break;
		case EventInteractResult.Fail:
			PlayerArmy.Instance.PlayerTalk("不为所动啊");
			this.NpcTalk("听不懂你在说什么，我们只认钱");
			break;
		case EventInteractResult.BigFail:
			PlayerArmy.Instance.PlayerTalk("真是白费口舌！");
			this.NpcTalk("废话越多，人死得越快");
			this.BigFailPunishment(BigFailPunishmentType.LoseMor, 1f);
			break;
		}
	}

	/// <summary>
	/// Paying off the robbers always clears the block, with no roll.
	/// </summary>
	private void GiveRobber()
	{
		PlayerArmy.Instance.PlayerTalk("乖乖给钱吧");
		this.NpcTalk("哈哈你们还算识相");
		this.PlayerPassNogoEvent();
	}

	/// <summary>
	/// Success here completes the event's mission and closes the event, instead of passing a
	/// blocking event as BegRobber does. On BigSuccess the reward is granted after EventEnd.
	/// </summary>
	private void BegKidnapper(EventInteractResult result)
	{
		switch (result)
		{
		case EventInteractResult.BigSuccess:
			PlayerArmy.Instance.PlayerTalk("说服很成功，还收获了一些支援物资");
			this.NpcTalk("该死的独裁者，我们支持斯卡利亚革命！");
			this.FinishNowEventMission();
			this.EventEnd();
			RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.money | RewardTypeLimit.supply | RewardTypeLimit.oil | RewardTypeLimit.material | RewardTypeLimit.med, this.GetBaseRewardValue()), this.GetEventItemPos());
			break;
		case EventInteractResult.Success:
			PlayerArmy.Instance.PlayerTalk("说服成功了");
			this.NpcTalk("好吧，这次就当卖革命党一个面子");
			this.FinishNowEventMission();
			this.EventEnd();
			break;
		case EventInteractResult.Fail:
			PlayerArmy.Instance.PlayerTalk("不为所动啊");
			this.NpcTalk("听不懂你在说什么，我们只认钱");
			break;
		case EventInteractResult.BigFail:
			PlayerArmy.Instance.PlayerTalk("真是白费口舌！");
			this.NpcTalk("废话越多，人死得越快");
			this.BigFailPunishment(BigFailPunishmentType.LoseMor, 1f);
			break;
		}
	}

	/// <summary>
	/// Paying the kidnapper always completes the mission and closes the event, in that order.
	/// </summary>
	private void GiveKidnapper()
	{
		PlayerArmy.Instance.PlayerTalk("乖乖给钱吧");
		this.NpcTalk("哈哈你们还算识相");
		this.FinishNowEventMission();
		this.EventEnd();
	}

	/// <summary>
	/// Both tiers restore every hero to full HP. Only BigSuccess also lowers formation wounds by
	/// 30.
	/// </summary>
	private void DoctorCureHp(EventInteractResult result)
	{
		switch (result)
		{
		case EventInteractResult.BigSuccess:
			PlayerArmy.Instance.PlayerTalk("呼，治疗很成功，部分伤势康复了");
			this.NpcTalk("下次小心点，年轻人");
			this.CurePlayerArmyHp();
			PlayerArmy.Instance.FormationChangeWound(-30f);
			break;
		case EventInteractResult.Success:
			PlayerArmy.Instance.PlayerTalk("呼，所有伤口都包扎起来了");
			this.NpcTalk("下次小心点，年轻人");
			this.CurePlayerArmyHp();
			break;
		}
	}

	/// <summary>
	/// The amount of wound reduction grows with treasureLv. With treasureLv 5, BigSuccess removes
	/// 40 + 10 = 50 and Success removes 20 + 5 = 25.
	/// </summary>
	private void DoctorCureWound(EventInteractResult result)
	{
		switch (result)
		{
		case EventInteractResult.BigSuccess:
			PlayerArmy.Instance.PlayerTalk("呼，治疗很成功，伤势康复了不少");
			this.NpcTalk("下次小心点，年轻人");
			PlayerArmy.Instance.FormationChangeWound(-40 - 2 * this.treasureLv);
			break;
		case EventInteractResult.Success:
			PlayerArmy.Instance.PlayerTalk("呼，部分伤势康复了");
			this.NpcTalk("下次小心点，年轻人");
			PlayerArmy.Instance.FormationChangeWound(-20 - this.treasureLv);
			break;
		}
	}

	/// <summary>
	/// Heals like a real doctor, but also adds one random negative buff. The milder BigSuccess
	/// outcome gives a buff of duration 6, and Success gives 12.
	/// </summary>
	private void BadDoctorCureHp(EventInteractResult result)
	{
		string badBuff = string.Empty;
		// The integer Range(0, 5) yields 0..4, and every one of those values has a case, so
		// badBuff is always set before it is used.
		switch (UnityEngine.Random.Range(0, 5))
		{
		case 0:
			badBuff = "毒蘑菇";
			break;
		case 1:
			badBuff = "恶心";
			break;
		case 2:
			badBuff = "酸性腐蚀";
			break;
		case 3:
			badBuff = "昏昏欲睡";
			break;
		case 4:
			badBuff = "烟熏火燎";
			break;
		}
		// Fail and BigFail do nothing here, although a random buff name is still drawn above.
		switch (result)
		{
		case EventInteractResult.BigSuccess:
			PlayerArmy.Instance.PlayerTalk("总觉得哪里不太对劲");
			this.NpcTalk("完美的治疗");
			this.CurePlayerArmyHp();
			this.EventAddBuffManager(badBuff, 6f);
			break;
		case EventInteractResult.Success:
			PlayerArmy.Instance.PlayerTalk("总觉得哪里不太对劲");
			this.NpcTalk("完美的治疗");
			this.CurePlayerArmyHp();
			this.EventAddBuffManager(badBuff, 12f);
			break;
		}
	}

	/// <summary>
	/// Wound reduction matches DoctorCureWound. The random negative buff lasts 12 on BigSuccess and
	/// 24 on Success.
	/// </summary>
	private void BadDoctorCureWound(EventInteractResult result)
	{
		string badBuff = string.Empty;
		switch (UnityEngine.Random.Range(0, 5))
		{
		case 0:
			badBuff = "毒蘑菇";
			break;
		case 1:
			badBuff = "恶心";
			break;
		case 2:
			badBuff = "酸性腐蚀";
			break;
		case 3:
			badBuff = "昏昏欲睡";
			break;
		case 4:
			badBuff = "烟熏火燎";
			break;
		}
		switch (result)
		{
		case EventInteractResult.BigSuccess:
			PlayerArmy.Instance.PlayerTalk("总觉得哪里不太对劲");
			this.NpcTalk("完美的治疗");
			PlayerArmy.Instance.FormationChangeWound(-40 - 2 * this.treasureLv);
			this.EventAddBuffManager(badBuff, 12f);
			break;
		case EventInteractResult.Success:
			PlayerArmy.Instance.PlayerTalk("总觉得哪里不太对劲");
			this.NpcTalk("完美的治疗");
			PlayerArmy.Instance.FormationChangeWound(-20 - this.treasureLv);
			this.EventAddBuffManager(badBuff, 24f);
			break;
		}
	}

	/// <summary>
	/// The fight is started before the event is closed.
	/// </summary>
	private void StartFightEnemy()
	{
		this.AttackEnemy();
		this.EventEnd();
	}

	/// <summary>
	/// Heals each hero by exactly its missing HP, passed as negative self-damage. For example,
	/// realmaxhp 100 and hp 30 gives TakeSelfDamage(-70), which brings the hero to full.
	/// </summary>
	private void CurePlayerArmyHp()
	{
		for (int i = 0; i < PlayerArmy.Instance.heroSkeleton.Count; i++)
		{
			HeroData heroData = PlayerArmy.Instance.heroSkeleton[i].GetComponent<Hero>().heroData;
			PlayerArmy.Instance.heroSkeleton[i].GetComponent<Hero>().TakeSelfDamage(-(heroData.realmaxhp - heroData.hp), false);
		}
	}

	/// <summary>
	/// Applies the same flat heal to every hero in heroSkeleton, however much HP each one is
	/// missing.
	/// </summary>
	private void CurePlayerArmyHp(float num)
	{
		for (int i = 0; i < PlayerArmy.Instance.heroSkeleton.Count; i++)
		{
			PlayerArmy.Instance.heroSkeleton[i].GetComponent<Hero>().TakeSelfDamage(-num, false);
		}
	}

	/// <summary>
	/// Calls RecoverWound on each hero's data in heroSkeleton.
	/// </summary>
	private void CurePlayerArmyWound()
	{
		for (int i = 0; i < PlayerArmy.Instance.heroSkeleton.Count; i++)
		{
			HeroData heroData = PlayerArmy.Instance.heroSkeleton[i].GetComponent<Hero>().heroData;
			heroData.RecoverWound();
		}
	}

	/// <summary>
	/// Picks the speaker and forwards the text along with the flag that marks it as untranslated.
	/// </summary>
	public void NpcTalk(string talkText, bool notranslation)
	{
		GameObject speakerObject = this.nowEventObject;
		// Uses Unity's overloaded null check, so a destroyed or unassigned event object also leads
		// to the current enemy army speaking.
		if (speakerObject == null)
		{
			speakerObject = FightController.Instance.EnemyArmy.gameObject;
		}
		// An NpcArmy takes priority over NPCNormal. If neither component exists, nothing is said.
		if (speakerObject.GetComponent<NpcArmy>() != null)
		{
			speakerObject.GetComponent<NpcArmy>().HeroTalk(talkText, notranslation);
			return;
		}
		if (speakerObject.GetComponent<NPCNormal>() != null)
		{
			speakerObject.GetComponent<NPCNormal>().HeroTalk(talkText, notranslation);
		}
	}

	/// <summary>
	/// Shortcut that leaves translation on.
	/// </summary>
	public void NpcTalk(string talkText)
	{
		this.NpcTalk(talkText, false);
	}

	/// <summary>
	/// Shortcut that leaves translation on and picks a speaker by id.
	/// </summary>
	public void NpcTalk(string talkText, int id)
	{
		this.NpcTalk(talkText, id, false);
	}

	/// <summary>
	/// Same routing as the two-argument version. Only NpcArmy receives the id, because NPCNormal
	/// has a single speaker.
	/// </summary>
	public void NpcTalk(string talkText, int id, bool notranslation)
	{
		GameObject speakerObject = this.nowEventObject;
		if (speakerObject == null)
		{
			speakerObject = FightController.Instance.EnemyArmy.gameObject;
		}
		if (speakerObject.GetComponent<NpcArmy>() != null)
		{
			speakerObject.GetComponent<NpcArmy>().HeroTalk(id, talkText, notranslation);
			return;
		}
		if (speakerObject.GetComponent<NPCNormal>() != null)
		{
			speakerObject.GetComponent<NPCNormal>().HeroTalk(talkText, notranslation);
		}
	}

	/// <summary>
	/// param is the reward multiplier as text. For example, "1.5" pays money worth 1.5 × base.
	/// float.Parse throws on text that is not a number and reads it using the current culture.
	/// </summary>
	private void AcceptReward(string param)
	{
		float rewardRate = float.Parse(param);
		RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.money, this.GetBaseRewardValue() * rewardRate), this.GetEventItemPos());
		PlayerArmy.Instance.PlayerTalk("那我们就收下了，下次小心点");
	}

	/// <summary>
	/// Same as AcceptReward, but the reward is paid as supplies.
	/// </summary>
	private void AcceptRewardSupply(string param)
	{
		float rewardRate = float.Parse(param);
		RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.supply, this.GetBaseRewardValue() * rewardRate), this.GetEventItemPos());
		PlayerArmy.Instance.PlayerTalk("那我们就收下了，下次小心点");
	}

	/// <summary>
	/// Turning the reward down gains 0.1 resist strength instead of resources.
	/// </summary>
	private void RefuseReward()
	{
		ReGameController.Instance.ChangeResistStrength(0.1f);
		PlayerArmy.Instance.PlayerTalk("留着吧，你比我们更需要这些");
	}

	/// <summary>
	/// Freeing the slave gains 0.2 resist strength, which is more than refusing a reward.
	/// </summary>
	private void FreeSlave()
	{
		ReGameController.Instance.ChangeResistStrength(0.2f);
		PlayerArmy.Instance.PlayerTalk("你自由了，快回家去吧");
	}

	/// <summary>
	/// A cure removes the chosen option's button and shows button 2. Fail leaves the button so the
	/// player can try again. BigFail has two equally likely outcomes.
	/// </summary>
	private void CureHurtCarvan(EventInteractResult result)
	{
		switch (result)
		{
		case EventInteractResult.BigSuccess:
			PlayerArmy.Instance.PlayerTalk("治疗很成功，商人给了我们一大袋金币作为报酬");
			RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.money, this.GetBaseRewardValue() * 2f), this.GetEventItemPos());
			this.eventButton[this.eventChoiceSelectedID].SetActive(false);
			this.eventButton[2].SetActive(true);
			break;
		case EventInteractResult.Success:
			PlayerArmy.Instance.PlayerTalk("治疗成功，商人给了我们一小袋金币作为报酬");
			RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.money, this.GetBaseRewardValue()), this.GetEventItemPos());
			this.eventButton[this.eventChoiceSelectedID].SetActive(false);
			this.eventButton[2].SetActive(true);
			break;
		case EventInteractResult.Fail:
			PlayerArmy.Instance.PlayerTalk("治疗效果不佳，要再试试吗？");
			break;
		case EventInteractResult.BigFail:
			// The integer Range(0, 2) returns 0 or 1, which gives a 50/50 split between losing
			// supplies and losing the patient.
			if (UnityEngine.Random.Range(0, 2) == 0)
			{
				PlayerArmy.Instance.PlayerTalk("使用了大量的补给，依旧没有任何起色");
				this.BigFailPunishment(BigFailPunishmentType.LoseSupply, 1f);
			}
			else
			{
				PlayerArmy.Instance.PlayerTalk("糟糕，这家伙没挺过来");
				// Only the chosen button is hidden, and button 2 is not shown, so this path gives
				// no reward.
				this.eventButton[this.eventChoiceSelectedID].SetActive(false);
			}
			break;
		}
	}
}
