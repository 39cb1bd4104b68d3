/*
 * Handles the outcomes of local map events. Each handler reads either the interaction result or
 * the selected choice index (eventChoiceSelectedID), then applies rewards, penalties, dialogue and
 * sounds to the event held in nowEventObject and its EventPointData. The broken-facility handlers
 * change brokenRate, which is kept between 0 and 1. Hitting 1 restores the event's original event
 * data, and hitting 0 ends the event. Item rewards are scaled from GetBaseRewardValue() and
 * dropped at the middle of the event's collider through GetEventItemPos.
 */
using System;
using UnityEngine;
using DG.Tweening;

public partial class LocalEventController : MonoBehaviour
{
	#region 事件方法

	/** 拆卸设施 */
	void TearBrokenEvent(EventInteractResult result)
	{
		// If the result matches none of the four cases, the change stays 0 but is still applied,
		// so the description is refreshed and the bounds are re-checked.
		float brokenRateChange = 0;
		switch(result)
		{
		case EventInteractResult.BigSuccess:
			PlayerArmy.Instance.PlayerTalk("干得漂亮！拆下了一些关键的材料");
			// Every outcome lowers integrity, and worse results lower it more: BigSuccess removes
			// 5–15% while BigFail removes 35–45%. Only the two successes yield material, worth
			// 1.5x or 0.75x the base reward.
			brokenRateChange = -UnityEngine.Random.Range(0.05f, 0.15f);
			RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.material, GetBaseRewardValue() * 1.5f), GetEventItemPos());
			break;
		case EventInteractResult.Success:
			PlayerArmy.Instance.PlayerTalk("不错，拆下了一些建筑材料");
			brokenRateChange = -UnityEngine.Random.Range(0.15f, 0.25f);
			RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.material, GetBaseRewardValue() * .75f), GetEventItemPos());
			break;
		case EventInteractResult.Fail:
			PlayerArmy.Instance.PlayerTalk("一无所获");
			brokenRateChange = -UnityEngine.Random.Range(0.25f, 0.35f);
			break;
		case EventInteractResult.BigFail:
			PlayerArmy.Instance.PlayerTalk("整个设施被拆的七零八落，却没几样能用的东西");
			brokenRateChange = -UnityEngine.Random.Range(0.35f, 0.45f);
			break;
		}
		ChangeNowEventBrokenRate(brokenRateChange);
	}

	void ChangeNowEventBrokenRate(float brokenRateChange)
	{
		// Clamped to [0,1]. For example, a rate of 0.2 with a change of -0.3 becomes 0, which
		// takes the "scrapped" branch below. The description is refreshed before the bound checks
		// run.
		nowEventObject.GetComponent<EventPointData>().brokenRate = Mathf.Clamp(nowEventObject.GetComponent<EventPointData>().brokenRate + brokenRateChange, 0, 1);
		RefreshEventDescribe();

		// Full integrity counts as repaired: isBroken is cleared, morale rises by 50, and the
		// current event is swapped back to the allEventData entry at originEventID.
		if(nowEventObject.GetComponent<EventPointData>().brokenRate >= 1)
		{
			NGUITools.PlaySound(Resources.Load("Sound/BigSuccess") as AudioClip);
			PlayerArmy.Instance.PlayerTalk("勉强让设施运转起来了，真是可喜可贺");
			PlayerArmy.Instance.ChangeFormationMor(50);
			nowEventObject.GetComponent<EventPointData>().isBroken = false;
			nowEventObject.GetComponent<EventPointData>().SetNowEvent(nowEventObject.GetComponent<EventPointData>().allEventData[nowEventObject.GetComponent<EventPointData>().originEventID]);
		}
		else if(nowEventObject.GetComponent<EventPointData>().brokenRate <= 0)
		{
			NGUITools.PlaySound(Resources.Load("Sound/BigFail") as AudioClip);
			PlayerArmy.Instance.PlayerTalk("在我们的不懈努力下，这座设施彻底报废了");
			EventEnd();
		}
		else
		{
			// Between the bounds, the change is shown as a percentage. Positive values get the
			// positive colour and a "+". Negative values carry their own minus sign, so -0.234 is
			// shown as "-23%".
			PlayerArmy.Instance.PlayerTalk(LTLocalization.GetText("设施完整度") + (brokenRateChange>0?GlobalData.LabelPositiveColor+"+":GlobalData.LabelNegativeColor+string.Empty) + (brokenRateChange*100).ToString("f0") + "%", true);
		}
	}

	/// <summary>
	/// Choice 0 recruits a hero, choice 2 adds 10 to daily money income, and choice 3 pays money
	/// worth 3x the base reward but lowers resist strength by 1. Choice 1 only changes dialogue.
	/// </summary>
	void JudgeLandRent()
	{
		switch(eventChoiceSelectedID)
		{
		case 0:
			// The float range is cast to int, which truncates. With treasureLv 10 the range is 4
			// to 7, so the hero level is in practice 4, 5 or 6.
			RePlayer.Instance.GetHero(ReGameController.Instance.HeroGenerator((int)UnityEngine.Random.Range(treasureLv * 0.4f, treasureLv * 0.5f + 2), false), true);
			PlayerArmy.Instance.PlayerTalk("农民对我们感恩戴德，并如约选出了村里最精干的青年");
			NpcTalk("大家都听到革命军大人的判决了，地租全免！都回家干活去吧！");
			break;
		case 1:
			PlayerArmy.Instance.PlayerTalk("这似乎是目前最合理的选择，可惜双方都不太满意的样子...");
			NpcTalk("大家都听到革命军大人的判决了，地租减半！都回家干活去吧！");
			break;
		case 2:
			RePlayer.Instance.PlayerData.moneyPerDay += 10f;
			PlayerArmy.Instance.PlayerTalk("地主礼貌地感谢了我们，并答应每天将地租的一部分汇入我们账户。");
			NpcTalk("大家都听到革命军大人的判决了，地租必须照常上交！都回家干活去吧！");
			PopInfoManager.Instance.AddInfoTab("0", LTLocalization.GetText("金钱") + " " + LTLocalization.GetText("每日产出") + GlobalData.LabelPositiveColor + "+10");
			break;
		case 3:
			RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.money, GetBaseRewardValue() * 3f), GetEventItemPos());
			ReGameController.Instance.ChangeResistStrength(-1);
			PlayerArmy.Instance.PlayerTalk("一切为了革命，一切属于革命！");
			NpcTalk("大家都听到革命军大人的判决了，地租上交给革命军！看来你们跟阿卡杜拉也没啥区别。");
			break;
		}
	}

	/// <summary>
	/// A choice index maps to 3-id portions, so choice 0 eats 3 and choice 3 eats none. Every call
	/// counts as one meal. Each portion heals 10 HP and adds 10 morale.
	/// </summary>
	void EatBadFridge()
	{
		nowEventObject.GetComponent<EventPointData>().badFridgeData.EatTimeCount++;
		nowEventObject.GetComponent<EventPointData>().badFridgeData.EatNumCount += (3-eventChoiceSelectedID);
		if(eventChoiceSelectedID != 3)
		{
			CurePlayerArmyHp(10*(3-eventChoiceSelectedID));
			PlayerArmy.Instance.ChangeFormationMor(10*(3-eventChoiceSelectedID));
		}


		// The trap springs on the third meal, whatever was chosen before.
		if(nowEventObject.GetComponent<EventPointData>().badFridgeData.EatTimeCount >= 3)
		{
			// eatNum sums the portions over all meals, from 0 to 9. When it is nonzero, the fight
			// starts with Poison valued at half a point per portion, so 6 portions gives 3.
			int eatNum = nowEventObject.GetComponent<EventPointData>().badFridgeData.EatNumCount;
			// Eating nothing in total turns the fight into a player sneak attack with a
			// fixed value of 1.
			AttackEnemy(true, 1, eatNum==0?true:false, eatNum==0?FightAdvantage.sneakAttack:FightAdvantage.Poison, eatNum==0?1:(eatNum*0.5f));

			PlayerArmy.Instance.PlayerTalk(eatNum==0?"这果然是个陷阱，还好我们留了一手！":"该死！食物里被下毒了！");
			NpcTalk(eatNum==0?"该死，居然没上当！这下麻烦了":"哈哈，吃的越多，死得越快！");

		}else{
			PlayerArmy.Instance.PlayerTalk("真香啊！要再来点吗？");
		}
	}

	/** 补给站白嫖 */
	void CheckFreeSupplyStation(EventInteractResult result)
	{
		// Only choices 0 and 1 produce clue text. Any other index does nothing. In both handled
		// choices, BigFail costs 1 morale.
		switch (eventChoiceSelectedID)
		{
		case 0:
			switch (result)
			{
			case EventInteractResult.BigSuccess:
				PlayerArmy.Instance.PlayerTalk("门口和帐篷上有大量被清洗过的痕迹，还有星星点点的血迹");
				break;
			case EventInteractResult.Success:
				PlayerArmy.Instance.PlayerTalk("门口和帐篷上有大量被清洗过的痕迹，还有零零散散的红点，是颜料吗？");
				break;
			case EventInteractResult.Fail:
				PlayerArmy.Instance.PlayerTalk("看不出有什么特别的");
				break;
			case EventInteractResult.BigFail:
				PlayerArmy.Instance.PlayerTalk("纯属浪费时间！");
				BigFailPunishment(BigFailPunishmentType.LoseMor, 1);
				break;
			}
			break;

		case 1:
			switch (result)
			{
			case EventInteractResult.BigSuccess:
				PlayerArmy.Instance.PlayerTalk("后面有几个空麻袋，还有大量拖行的痕迹");
				break;
			case EventInteractResult.Success:
				PlayerArmy.Instance.PlayerTalk("后面有几个空麻袋，估计是装粮食的吧");
				break;
			case EventInteractResult.Fail:
				PlayerArmy.Instance.PlayerTalk("看不出有什么特别的");
				break;
			case EventInteractResult.BigFail:
				PlayerArmy.Instance.PlayerTalk("纯属浪费时间！");
				BigFailPunishment(BigFailPunishmentType.LoseMor, 1);
				break;
			}
			break;
		}
	}

	/** 切开组织 */
	void CutMedPointRight()
	{
		PlayerArmy.Instance.PlayerTalk("在目标组织内部发现了一些新型药物...你确定这还能用？");
		// The item id is parsed from the selected choice's callSpeFucParam and granted with amount
		// 2. int.Parse throws if that string is not an integer.
		RePlayer.Instance.GetItem(new GetResource(int.Parse(nowEventObject.GetComponent<EventPointData>().nowEventData.eventChoices[eventChoiceSelectedID].callSpeFucParam), 2), GetEventItemPos());
		NGUITools.PlaySound(Resources.Load("Sound/Success") as AudioClip);
	}

	void CutMedPointWrong()
	{
		PlayerArmy.Instance.PlayerTalk("切开组织后并没有任何新发现");
		PlayerArmy.Instance.PlayerTalk("真是桩恶心的差事", 4);
		BigFailPunishment(BigFailPunishmentType.LoseMor, 0.5f);
		NGUITools.PlaySound(Resources.Load("Sound/Fail") as AudioClip);
	}
	/** 解锁特殊实验室门 */
	public void OpenSpeLabDoor()
	{
		bool openSign = false;
		// The door code depends on the day modulo 7. Choice 0 opens on days 0, 2 and 4; choice 1
		// on 1 and 3; choice 2 on 5; choice 3 on 6. For example, day 10 gives 3, so only choice 1
		// opens the door.
		int intDay = ReGameController.Instance.worldData.day % 7;
		switch (eventChoiceSelectedID)
		{
		case 0:
			if (intDay == 0 || intDay == 2 || intDay == 4)
			{
				openSign = true;
			}
			break;
		case 1:
			if (intDay == 1 || intDay == 3)
			{
				openSign = true;
			}
			break;
		case 2:
			if (intDay == 5)
			{
				openSign = true;
			}
			break;
		case 3:
			if (intDay == 6)
			{
				openSign = true;
			}
			break;
		}
		if (openSign)
		{
			// Requires a Door component on the event object. Only the correct code ends the event.
			nowEventObject.GetComponent<Door>().opened = true;
			PlayerArmy.Instance.PlayerTalk("密码正确，门打开了");
			NGUITools.PlaySound(Resources.Load("Sound/Success") as AudioClip);

			EventEnd();
		}
		else
		{
			// A wrong code hides the event buttons instead of ending the event.
			HideEventButton();
			PlayerArmy.Instance.PlayerTalk("密码错误，门被锁死了");
			NGUITools.PlaySound(Resources.Load("Sound/Alarm") as AudioClip);
		}
	}

	/// <summary>
	/// Choices 0–2 each generate a level-2 hero of a named type. Choice 3 generates a level-3 hero
	/// through the overload that takes 100f.
	/// </summary>
	void NewArmyCampGetHero()
	{
		switch(eventChoiceSelectedID)
		{
			case 0:
			RePlayer.Instance.GetHero(ReGameController.Instance.HeroGenerator(2, false, "防暴部队"), true);
				break;

			case 1:
			RePlayer.Instance.GetHero(ReGameController.Instance.HeroGenerator(2, false, "民兵"), true);
				break;

			case 2:
			RePlayer.Instance.GetHero(ReGameController.Instance.HeroGenerator(2, false, "工兵"), true);
				break;

			case 3:
			RePlayer.Instance.GetHero(ReGameController.Instance.HeroGenerator(3, false, 100f), true);
				break;
		}
	}

	void DealWithBigSon()
	{
		switch(eventChoiceSelectedID)
		{
		case 0:
			NGUITools.PlaySound(Resources.Load("Sound/WeaponSound/狙击步枪/3") as AudioClip);
			// Builds a bonus with only moraleRecoverMulti set to 0.02 and adds it to every
			// formation member. The description is shown over the heroSkeleton at the same index,
			// so heroSkeleton needs at least formation.Count entries.
			HeroSpeAddData addData = new HeroSpeAddData();
			addData.heroSpeAddData[(int)HeroSpeAddDataType.moraleRecoverMulti] = 0.02f;
			string describe = ReGameDataController.Instance.GetSpeDescribeText(addData, false);
			for(int i=0; i<RePlayer.Instance.PlayerData.formation.Count; i++){
				RePlayer.Instance.PlayerData.formation[i].baseSpeAddData += addData;
				PlayerArmy.Instance.heroSkeleton[i].GetComponent<Hero>().HeroHeadShow(describe);
			}
			PlayerArmy.Instance.PlayerTalk("我代表革命政府宣判你死刑！");
			PlayerArmy.Instance.PlayerTalk("全队士气获取速率增加了2%", 4);
			break;
		case 1:
			NGUITools.PlaySound(Resources.Load("Sound/Helicopter") as AudioClip, 1f);
			ReGameController.Instance.ChangeResistStrength(5);
			PlayerArmy.Instance.PlayerTalk("去革命法庭上说你那些鬼话吧");
			break;
		case 2:
			NGUITools.PlaySound(Resources.Load("Sound/Helicopter") as AudioClip, 1f);
			RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.money, GetBaseRewardValue()*6), GetEventItemPos());
			PlayerArmy.Instance.PlayerTalk("霸主国比我们对你更感兴趣，算你走运");
			break;
		}
		// Queued after every choice, including indexes with no case. The delay is a random integer
		// from 24 to 47.
		ReGameController.Instance.AddNewspaperEventTimeLine("领袖长子阿勒夫下落不明！", UnityEngine.Random.Range(24, 48));
	}

	/// <summary>
	/// Every result costs HP: 1 point, or 2 on BigFail. Only the two successes grant the logistics
	/// buff (36 or 18) and activate a child object. Transform.Find must locate that child, or the
	/// SetActive call fails.
	/// </summary>
	void SaveFireRefugee(EventInteractResult result)
	{
		switch (result)
		{
		case EventInteractResult.BigSuccess:
			PlayerArmy.Instance.PlayerTalk("虽然有些惊险，但我们成功救出了一名难民");
			BigFailPunishment(BigFailPunishmentType.LoseHp, 1);

			EventAddBuffManager("难民后勤援助", 36);

			nowEventObject.transform.Find("SaveRefugee").gameObject.SetActive(true);
			break;
		case EventInteractResult.Success:
			PlayerArmy.Instance.PlayerTalk("火势很大，我们只救出一具焦黑的尸体，安息吧。");
			BigFailPunishment(BigFailPunishmentType.LoseHp, 1);

			EventAddBuffManager("难民后勤援助", 18);

			nowEventObject.transform.Find("SaveRefugeeBody").gameObject.SetActive(true);
			break;
		case EventInteractResult.Fail:
			PlayerArmy.Instance.PlayerTalk("火势越来越大，安全起见还是撤退吧");
			BigFailPunishment(BigFailPunishmentType.LoseHp, 1);
			break;
		case EventInteractResult.BigFail:
			PlayerArmy.Instance.PlayerTalk("火势太凶猛了！我们损伤惨重！");
			BigFailPunishment(BigFailPunishmentType.LoseHp, 2);
			break;
		}
	}

	/// <summary>
	/// These three wrappers bind camp index 1, 2 or 3, so each camp gets a handler that takes only
	/// the result.
	/// </summary>
	void SearchFireRefugeeCamp1(EventInteractResult result)
	{
		SearchFireRefugeeCamp(result, 1);
	}

	void SearchFireRefugeeCamp2(EventInteractResult result)
	{
		SearchFireRefugeeCamp(result, 2);
	}

	void SearchFireRefugeeCamp3(EventInteractResult result)
	{
		SearchFireRefugeeCamp(result, 3);
	}

	void SearchFireRefugeeCamp(EventInteractResult result, int id)
	{
		// Index 1 selects supply, 2 money and 3 med. Any other index keeps the supply default.
		RewardTypeLimit rewardTypeLimit = RewardTypeLimit.supply;
		switch(id)
		{
		case 1:
			rewardTypeLimit = RewardTypeLimit.supply;
			break;
		case 2:
			rewardTypeLimit = RewardTypeLimit.money;
			break;
		case 3:
			rewardTypeLimit = RewardTypeLimit.med;
			break;
		}
		switch (result)
		{
		// A better result means more loot for less damage: BigSuccess gives 4x the base reward for
		// 0.5 HP, while Success gives 2x for 1 HP.
		case EventInteractResult.BigSuccess:
			PlayerArmy.Instance.PlayerTalk("虽然有些惊险，但收获颇丰");
			RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(rewardTypeLimit, GetBaseRewardValue() * 4), GetEventItemPos());
			BigFailPunishment(BigFailPunishmentType.LoseHp, 0.5f);
			break;
		case EventInteractResult.Success:
			PlayerArmy.Instance.PlayerTalk("火势很大，我们只抢救下这些东西");
			RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(rewardTypeLimit, GetBaseRewardValue() * 2), GetEventItemPos());
			BigFailPunishment(BigFailPunishmentType.LoseHp, 1);
			break;
		case EventInteractResult.Fail:
			PlayerArmy.Instance.PlayerTalk("火势越来越大，安全起见还是撤退吧");
			BigFailPunishment(BigFailPunishmentType.LoseHp, 1);
			break;
		case EventInteractResult.BigFail:
			PlayerArmy.Instance.PlayerTalk("火势太凶猛了！我们损伤惨重！");
			BigFailPunishment(BigFailPunishmentType.LoseHp, 2);
			break;
		}
	}

	/// <summary>
	/// Choices 0 and 1 grant the same 24 intel buff. Choices 2 and 3 only change dialogue.
	/// </summary>
	void TalkBurnOfficer()
	{
		switch (eventChoiceSelectedID)
		{
		case 0:
			PlayerArmy.Instance.PlayerTalk("很关键的情报。安息吧，战士");
			EventAddBuffManager("军官秘密情报", 24);
			break;
		case 1:
			PlayerArmy.Instance.PlayerTalk("很关键的情报...你可以去死了");
			EventAddBuffManager("军官秘密情报", 24);
			break;
		case 2:
			PlayerArmy.Instance.PlayerTalk("他摇了摇头，很快就断气了...至少不是个懦夫");
			break;
		case 3:
			PlayerArmy.Instance.PlayerTalk("他摇了摇头，很快就断气了...");
			break;
		}
	}
	#endregion


	/// <summary>
	/// Every reward in this file is dropped at the middle of the current event's collider.
	/// </summary>
	Vector3 GetEventItemPos()
	{
		return GetNowEventColliderMiddle();
	}
}
