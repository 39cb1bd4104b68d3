/*
 * Handlers for a set of map events (trap case, sleeping sniper, spring bag, witch, cactus monk,
 * traders, gold vein, lock test, shooting range, arm wrestling), each reacting to the chosen
 * option and, where it takes one, its EventInteractResult. They speak lines, grant loot, heroes,
 * experience or stat bonuses, apply punishments, and edit the EventPointData of nowEventObject.
 * Some state lives on that event data: haveSpeTrap, per-choice baseChance and nowLeftTimes,
 * autoSelfSpeak and shootPracticeData. Other state lives in controller fields, such as
 * researchSpringBagTime, lockPickTestSuccessCount and wirstTestSuccessCount. Several events are
 * multi-step: repeated actions build up a counter or shrink a value until a later handler pays
 * out, ends the event, or calls SetNowEvent(1) to move the point to its next stage.
 */
using System;
using UnityEngine;

public partial class LocalEventController : MonoBehaviour
{
	/// <summary>
	/// The roll result is ignored; the outcome depends only on the haveSpeTrap flag, which
	/// CheckTrapCase clears on a success. Checking first therefore turns this into a plain armor
	/// reward, while opening an unchecked trapped case explodes and costs health at punishment
	/// scale 2.
	/// </summary>
	private void OpenTrapArmorCase(EventInteractResult result)
	{
		if (this.nowEventObject.GetComponent<EventPointData>().nowEventData.haveSpeTrap)
		{
			PlayerArmy.Instance.PlayerTalk("这是个陷阱！谁这么恶趣味");
			this.CreateExplodeAtPos(this.nowEventObject.transform.position);
			this.BigFailPunishment(BigFailPunishmentType.LoseHp, 2f);
		}
		else
		{
			PlayerArmy.Instance.PlayerTalk("不错的护甲，怎么会出现在这种鬼地方？");
			// One item restricted to the armor category, at reward rate 1, dropped at the case's
			// position.
			this.GetRandomItem(new RewardTypeLimit[]
			{
				RewardTypeLimit.armor
			}, 1f, this.nowEventObject.transform.position);
		}
	}

	/// <summary>
	/// Both success results clear haveSpeTrap on the same event data that OpenTrapArmorCase reads,
	/// so this must run before opening to disarm the case. Fail leaves the flag untouched, and
	/// BigFail only costs morale.
	/// </summary>
	private void CheckTrapCase(EventInteractResult result)
	{
		switch (result)
		{
		case EventInteractResult.BigSuccess:
			PlayerArmy.Instance.PlayerTalk("发现了一条陷阱引线，剪断后还能用");
			// A big success also salvages the trap's wire as an elec resource worth the event's
			// base reward value.
			RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.elec, this.GetBaseRewardValue()), this.GetEventItemPos());
			this.nowEventObject.transform.GetComponent<EventPointData>().nowEventData.haveSpeTrap = false;
			break;
		case EventInteractResult.Success:
			PlayerArmy.Instance.PlayerTalk("发现了一条陷阱引线，先剪断再说");
			this.nowEventObject.transform.GetComponent<EventPointData>().nowEventData.haveSpeTrap = false;
			break;
		case EventInteractResult.Fail:
			PlayerArmy.Instance.PlayerTalk("看不出有什么特别的");
			break;
		case EventInteractResult.BigFail:
			PlayerArmy.Instance.PlayerTalk("纯属浪费时间！");
			this.BigFailPunishment(BigFailPunishmentType.LoseMor, 1f);
			break;
		}
	}

	/// <summary>
	/// The recruited hero's level is a random float truncated to int and scaled by treasureLv. For
	/// example, at treasureLv 10 a BigSuccess draws from 3.5 to 9, giving mostly levels 3 to 8,
	/// while a Success draws from 2.5 to 7, giving mostly 2 to 6. Only BigFail calls EventEnd; Fail
	/// leaves the event open.
	/// </summary>
	private void GetSleepSniper(EventInteractResult result)
	{
		switch (result)
		{
		case EventInteractResult.BigSuccess:
			PlayerArmy.Instance.PlayerTalk("绑回营地去。他会同意加入我们的");
			// The trailing true is passed the same way as in the other RePlayer grant calls in
			// this file.
			RePlayer.Instance.GetHero(ReGameController.Instance.HeroGenerator((int)UnityEngine.Random.Range((float)this.treasureLv * 0.35f, (float)this.treasureLv * 0.7f + 2f), false), true);
			break;
		case EventInteractResult.Success:
			PlayerArmy.Instance.PlayerTalk("绑回营地去。他会同意加入我们的");
			RePlayer.Instance.GetHero(ReGameController.Instance.HeroGenerator((int)UnityEngine.Random.Range((float)this.treasureLv * 0.25f, (float)this.treasureLv * 0.5f + 2f), false), true);
			break;
		case EventInteractResult.Fail:
			PlayerArmy.Instance.PlayerTalk("差点惊醒他，还是算了吧");
			break;
		case EventInteractResult.BigFail:
			PlayerArmy.Instance.PlayerTalk("他被惊醒了！然后一溜烟就在草丛里跑没影了");
			this.EventEnd();
			break;
		}
	}

	/// <summary>
	/// Ignores the roll and pays twice the base experience reward. The blood effect is spawned at
	/// the event object with that object passed as the second argument.
	/// </summary>
	private void KillSleepSniper(EventInteractResult result)
	{
		PlayerArmy.Instance.PlayerTalk("算是种不错的死法了");
		RePlayer.Instance.GetExp(2 * this.GetBaseExpReward(), true);
		NGUITools.PlaySound(Resources.Load("Sound/Player/PlayerDie1") as AudioClip);
		this.CreateExplodeAtPos(this.nowEventObject.transform.position, this.nowEventObject, "飙血");
	}

	private void LeaveSleepSniper(EventInteractResult result)
	{
		PlayerArmy.Instance.PlayerTalk("哎，睡吧睡吧");
	}

	private void ResearchSpringBag(EventInteractResult result)
	{
		switch (result)
		{
		case EventInteractResult.BigSuccess:
			PlayerArmy.Instance.PlayerTalk(GlobalData.springBagText[this.researchSpringBagTime]);
			this.researchSpringBagTime++;
			this.nowEventObject.GetComponent<EventPointData>().nowEventData.eventChoices[1].baseChance -= 5;
			break;
		case EventInteractResult.Success:
			PlayerArmy.Instance.PlayerTalk(GlobalData.springBagText[this.researchSpringBagTime]);
			this.researchSpringBagTime++;
			this.nowEventObject.GetComponent<EventPointData>().nowEventData.eventChoices[1].baseChance -= 10;
			break;
		case EventInteractResult.Fail:
			PlayerArmy.Instance.PlayerTalk("看不出有什么特别的");
			break;
		case EventInteractResult.BigFail:
			PlayerArmy.Instance.PlayerTalk("纯属浪费时间！");
			this.BigFailPunishment(BigFailPunishmentType.LoseMor, 1f);
			break;
		}
		// This runs after every result, fails included, so the second button is hidden as soon as
		// the fifth success lands and the springBagText index never needs to go past 4.
		if (this.researchSpringBagTime >= 5)
		{
			this.eventButton[1].SetActive(false);
		}
	}

	/// <summary>
	/// Only pays out once ResearchSpringBag has succeeded five times; earlier searches just report
	/// an empty bag and leave the event open.
	/// </summary>
	private void SearchSpringBag(EventInteractResult result)
	{
		if (this.researchSpringBagTime >= 5)
		{
			PlayerArmy.Instance.PlayerTalk("夹层里有件珍贵的饰品，看来这就是被运送的货物了");
			PlayerArmy.Instance.PlayerTalk("问题是运货的人呢？", 4);
			int extraLevel = 4;
			// The level is treasureLv plus twice extraLevel, scaled to 35%–65%, rounded, then plus
			// 1. For example, treasureLv 10 gives 18, a range of 6.3 to 11.7, rounded to 6 to 12,
			// for a final level of 7 to 13.
			RePlayer.Instance.GetDecoration(ReGameController.Instance.DecorationGenerator(1 + Mathf.RoundToInt(UnityEngine.Random.Range(((float)this.treasureLv + (float)extraLevel * 2f) * 0.35f, ((float)this.treasureLv + (float)extraLevel * 2f) * 0.65f))), true);
			this.EventEnd();
		}
		else
		{
			PlayerArmy.Instance.PlayerTalk("包里空无一物");
		}
	}

	/// <summary>
	/// A fixed scare: screen shock plus a small morale punishment at scale 0.1, whatever the roll
	/// was.
	/// </summary>
	private void RestBadSpring(EventInteractResult result)
	{
		PlayerArmy.Instance.PlayerTalk("操！温泉水底有具尸体！");
		PlayerArmy.Instance.PlayerTalk("好吧，至少我们找到行李的主人了", 4);
		PlotController.Instance.PlotShock();
		this.BigFailPunishment(BigFailPunishmentType.LoseMor, 0.1f);
	}

	/// <summary>
	/// The witch's reply is picked by eventChoiceSelectedID, so WitchTalkText needs an entry for
	/// every choice index that routes here.
	/// </summary>
	private void AskWitch()
	{
		this.NpcTalk(GlobalData.WitchTalkText[this.eventChoiceSelectedID]);
		NGUITools.PlaySound(Resources.Load("Sound/ScaryLaugh") as AudioClip);
	}

	/// <summary>
	/// Sets weather 3, costs morale, plays the laugh twice and spawns two smoke effects under the
	/// event object's parent. It then hides the NPC's skeleton so the witch disappears from view,
	/// without calling EventEnd.
	/// </summary>
	private void ScareWitch()
	{
		EnvironmentController.Instance.ChangeWeather(3);
		PlayerArmy.Instance.PlayerTalk("咳咳咳！烟雾弹？这算哪门子女巫？");
		PlayerArmy.Instance.PlayerTalk("还真下起暴雨了啊");
		this.NpcTalk("淋点雨冷静下吧！嘎嘎嘎！我们会再见的！");
		PlotController.Instance.PlotShock();
		this.BigFailPunishment(BigFailPunishmentType.LoseMor, 1f);
		NGUITools.PlaySound(Resources.Load("Sound/ClownLaugh") as AudioClip);
		NGUITools.PlaySound(Resources.Load("Sound/ClownLaugh") as AudioClip);
		this.CreateExplodeAtPos(this.nowEventObject.transform.position, this.nowEventObject.transform.parent.gameObject, "烟雾");
		this.CreateExplodeAtPos(this.nowEventObject.transform.position, this.nowEventObject.transform.parent.gameObject, "烟雾");
		this.nowEventObject.GetComponent<NPCNormal>().heroSkeleton.gameObject.SetActive(false);
	}

	/// <summary>
	/// EventEnd is called before the dialogue and buffs, so the event closes whatever follows. All
	/// four mushroom buffs are applied together, each with the value 24.
	/// </summary>
	private void TasteWitch(EventInteractResult result)
	{
		this.EventEnd();
		PlayerArmy.Instance.PlayerTalk("口感...很奇妙");
		PlayerArmy.Instance.PlayerTalk("眼前出现了五颜六色的幻觉", 2);
		PlayerArmy.Instance.PlayerTalk("真神在对我微笑...嘎嘎嘎！", 3);
		PlayerArmy.Instance.PlayerTalk("味觉完全麻痹了，这里面加了什么鬼东西？", 4);
		this.EventAddBuffManager("狂暴蘑菇", 24f);
		this.EventAddBuffManager("麻醉蘑菇", 24f);
		this.EventAddBuffManager("兴奋蘑菇", 24f);
		this.EventAddBuffManager("镇静蘑菇", 24f);
	}

	private void TalkMonk()
	{
		this.NpcTalk("这是种沙漠传统苦修方法，用仙人掌针刺的疼痛激发无限生命能量！");
	}

	/// <summary>
	/// The roll maps to a permanent max HP bonus of 3, 2, 1 or none. Success and Fail also cost
	/// health at scale 0.5 or 1, and BigFail costs health at scale 2 with no bonus.
	/// </summary>
	private void StartPainPractice(EventInteractResult result)
	{
		int addValue = 0;
		switch (result)
		{
		case EventInteractResult.BigSuccess:
			PlayerArmy.Instance.PlayerTalk("感觉像挠痒痒！");
			addValue = 3;
			break;
		case EventInteractResult.Success:
			PlayerArmy.Instance.PlayerTalk("好痛！总算挺过来了！");
			this.BigFailPunishment(BigFailPunishmentType.LoseHp, 0.5f);
			addValue = 2;
			break;
		case EventInteractResult.Fail:
			PlayerArmy.Instance.PlayerTalk("好痛！能放弃吗？");
			this.BigFailPunishment(BigFailPunishmentType.LoseHp, 1f);
			addValue = 1;
			break;
		case EventInteractResult.BigFail:
			PlayerArmy.Instance.PlayerTalk("好痛！感觉失血过多了");
			this.BigFailPunishment(BigFailPunishmentType.LoseHp, 2f);
			break;
		}
		if (addValue > 0)
		{
			// The bonus is built once as a HeroSpeAddData with only maxHpAdd set, and its
			// description text is generated once and reused for every hero.
			HeroSpeAddData heroSpeAddData = new HeroSpeAddData();
			heroSpeAddData.heroSpeAddData[(int)HeroSpeAddDataType.maxHpAdd] = (float)addValue;
			string speDescribeText = ReGameDataController.Instance.GetSpeDescribeText(heroSpeAddData, false);
			int i = 0;
			// Adds the bonus to each formation member's baseSpeAddData. heroSkeleton is indexed in
			// step with formation, so it must hold at least formation.Count entries.
			while (i < RePlayer.Instance.PlayerData.formation.Count)
			{
				RePlayer.Instance.PlayerData.formation[i].baseSpeAddData += heroSpeAddData;
				PlayerArmy.Instance.heroSkeleton[i].GetComponent<Hero>().HeroHeadShow(speDescribeText);
				PlayerArmy.Instance.heroSkeleton[i].GetComponent<Hero>().StartLean();
				i++;
			}
		}
		// When choice 1 has no uses left, the event point advances to stage 1 of its event.
		if (this.nowEventObject.GetComponent<EventPointData>().nowEventData.eventChoices[1].nowLeftTimes == 0)
		{
			this.nowEventObject.GetComponent<EventPointData>().SetNowEvent(1);
		}
	}

	private void TalkMonk2()
	{
		this.NpcTalk("充满热情地拥抱每一棵仙人掌吧！感受生命的悸动！");
	}

	/// <summary>
	/// Works like StartPainPractice but grants constitution: 2 on BigSuccess, 1 on Success, and
	/// none on either fail.
	/// </summary>
	private void StartPainPractice2(EventInteractResult result)
	{
		int addValue = 0;
		string text = string.Empty;
		switch (result)
		{
		case EventInteractResult.BigSuccess:
			PlayerArmy.Instance.PlayerTalk("虽然有点痛，但体质大大增强了");
			text = "你们很强大！祝你们好运！";
			addValue = 2;
			break;
		case EventInteractResult.Success:
			PlayerArmy.Instance.PlayerTalk("虽然有点痛，但体质增强了");
			text = "你们很强大！祝你们好运！";
			this.BigFailPunishment(BigFailPunishmentType.LoseHp, 0.5f);
			addValue = 1;
			break;
		case EventInteractResult.Fail:
			PlayerArmy.Instance.PlayerTalk("好痛！能放弃吗？");
			text = "虽然失败了，但希望你们记住这份坚韧的感觉";
			this.BigFailPunishment(BigFailPunishmentType.LoseHp, 1f);
			break;
		case EventInteractResult.BigFail:
			PlayerArmy.Instance.PlayerTalk("好痛！感觉失血过多了");
			text = "虽然失败了，但希望你们记住这份坚韧的感觉";
			this.BigFailPunishment(BigFailPunishmentType.LoseHp, 2f);
			break;
		}
		// The monk's reaction is stored in autoSelfSpeak as well as spoken now, so the event data
		// keeps the last outcome's line.
		this.nowEventObject.GetComponent<EventPointData>().nowEventData.autoSelfSpeak = text;
		this.NpcTalk(text);
		if (addValue > 0)
		{
			HeroSpeAddData heroSpeAddData = new HeroSpeAddData();
			heroSpeAddData.heroSpeAddData[(int)HeroSpeAddDataType.con] = (float)addValue;
			string speDescribeText = ReGameDataController.Instance.GetSpeDescribeText(heroSpeAddData, false);
			int i = 0;
			while (i < RePlayer.Instance.PlayerData.formation.Count)
			{
				RePlayer.Instance.PlayerData.formation[i].baseSpeAddData += heroSpeAddData;
				PlayerArmy.Instance.heroSkeleton[i].GetComponent<Hero>().HeroHeadShow(speDescribeText);
				PlayerArmy.Instance.heroSkeleton[i].GetComponent<Hero>().StartLean();
				i++;
			}
		}
	}

	private void TalkBadTrader()
	{
		this.NpcTalk("...额...集千年灵气之神器饰品！具有延年益寿，驱邪避厄，美白抗癌等神奇功效！");
	}

	/// <summary>
	/// Always gives a level-0 decoration, stores the trader's farewell in autoSelfSpeak and ends
	/// the event.
	/// </summary>
	private void BuyBadTrader()
	{
		RePlayer.Instance.GetDecoration(ReGameController.Instance.DecorationGenerator(0), true);
		this.NpcTalk("谢谢惠顾！商品不退不换！");
		this.nowEventObject.GetComponent<EventPointData>().nowEventData.autoSelfSpeak = "谢谢惠顾！商品不退不换！";
		PlayerArmy.Instance.PlayerTalk("这什么鬼东西？");
		this.EventEnd();
	}

	/// <summary>
	/// Haggling sets the resource rate to 0.3 on BigSuccess or 0.7 on Success. Every result lowers
	/// choice 2's baseChance: by 5 or 10 on a success, and by 15 or 30 on a fail, so later attempts
	/// get harder, and faster after failures.
	/// </summary>
	private void CheaperBadTrader(EventInteractResult result)
	{
		switch (result)
		{
		case EventInteractResult.BigSuccess:
			PlayerArmy.Instance.PlayerTalk("诚心买，给个底价吧！");
			this.NpcTalk("看你们这么诚心，打个五折好了！");
			this.SetResourceRate(0.3f);
			this.nowEventObject.GetComponent<EventPointData>().nowEventData.eventChoices[2].baseChance -= 5;
			break;
		case EventInteractResult.Success:
			PlayerArmy.Instance.PlayerTalk("老板啊，不能再便宜点了吗？");
			this.NpcTalk("好吧好吧，再给你们打个七折！");
			this.SetResourceRate(0.7f);
			this.nowEventObject.GetComponent<EventPointData>().nowEventData.eventChoices[2].baseChance -= 10;
			break;
		case EventInteractResult.Fail:
			PlayerArmy.Instance.PlayerTalk("说服失败，对面好像有点生气");
			this.NpcTalk("不买滚蛋！");
			this.nowEventObject.GetComponent<EventPointData>().nowEventData.eventChoices[2].baseChance -= 15;
			break;
		case EventInteractResult.BigFail:
			PlayerArmy.Instance.PlayerTalk("杀价太狠，对面好像生气了");
			this.NpcTalk("不买滚蛋！");
			this.nowEventObject.GetComponent<EventPointData>().nowEventData.eventChoices[2].baseChance -= 30;
			break;
		}
	}

	/// <summary>
	/// Each dig shrinks the nugget: by 0.12 on BigSuccess and 0.08 otherwise. It also pays money at
	/// 80%, 40%, 20% or 1% of the base reward value.
	/// </summary>
	private void DigHugeGold(EventInteractResult result)
	{
		float rewardRate = 0f;
		switch (result)
		{
		case EventInteractResult.BigSuccess:
			PlayerArmy.Instance.PlayerTalk("好大一块金子！");
			this.nowEventObject.transform.localScale -= Vector3.one * 0.12f;
			rewardRate = 0.8f;
			break;
		case EventInteractResult.Success:
			PlayerArmy.Instance.PlayerTalk("收获颇丰！");
			this.nowEventObject.transform.localScale -= Vector3.one * 0.08f;
			rewardRate = 0.4f;
			break;
		case EventInteractResult.Fail:
			PlayerArmy.Instance.PlayerTalk("收获不多");
			this.nowEventObject.transform.localScale -= Vector3.one * 0.08f;
			rewardRate = 0.2f;
			break;
		case EventInteractResult.BigFail:
			PlayerArmy.Instance.PlayerTalk("糟糕，只挖到些碎石块");
			this.nowEventObject.transform.localScale -= Vector3.one * 0.08f;
			rewardRate = 0.01f;
			break;
		}
		// rewardRate stays 0 only when result matches none of the four cases; in that case nothing
		// is paid.
		if (rewardRate != 0f)
		{
			RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.money, this.GetBaseRewardValue() * rewardRate), this.GetEventItemPos());
		}
		// Depletion is judged from the shrinking scale. For example, starting from scale 1 with
		// only 0.08 digs, it takes 12 digs to reach 0.04.
		if (this.nowEventObject.transform.localScale.x < 0.1f)
		{
			PlayerArmy.Instance.PlayerTalk("挖的一干二净了");
			PlayerArmy.Instance.PlayerTalk("可惜并没有什么矿脉", 4);
			// On depletion the scale is reset to 0.75 and the sprite is swapped for the one named
			// after the current sprite plus "End" under Indoor/Furniture, before the event ends.
			this.nowEventObject.transform.localScale = Vector3.one * 0.75f;
			this.nowEventObject.GetComponent<SpriteRenderer>().sprite = (Resources.Load("Indoor/Furniture/" + this.nowEventObject.GetComponent<SpriteRenderer>().sprite.name + "End", typeof(Sprite)) as Sprite);
			this.EventEnd();
		}
	}

	private void TalkStrangeChef()
	{
		this.NpcTalk("当然是...嘿嘿嘿各种动物...骆驼，野兔，蜥蜴...嘿嘿嘿");
	}

	/// <summary>
	/// Buys supplies worth half the base reward value. The event is not ended here, so the purchase
	/// can repeat as far as this method is concerned.
	/// </summary>
	private void BuyStrangeChef()
	{
		RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.supply, this.GetBaseRewardValue() * 0.5f), this.GetEventItemPos());
		this.NpcTalk("又鲜又香的肉，吃一次就会上瘾的...嘿嘿嘿");
		PlayerArmy.Instance.PlayerTalk("确实不贵啊，要再买点吗？");
	}

	/// <summary>
	/// The roll is ignored; haggling with the chef never changes anything.
	/// </summary>
	private void CheaperStrangeChef(EventInteractResult result)
	{
		PlayerArmy.Instance.PlayerTalk("老板啊，不能再便宜点了吗？");
		this.NpcTalk("不行不行，弄到这些“肉”可是很费力的...嘿嘿嘿");
	}

	private void TalkLockDeveloper0()
	{
		this.NpcTalk("我们是斯卡利亚最大的门业公司，主要生产并出售各类房门、锁具及保险柜。");
	}

	private void TalkLockDeveloper1()
	{
		this.NpcTalk("没听上去那么高端，工作基本上就是研发或改良一些更可靠的新型锁具而已。");
	}

	private void TalkLockDeveloper2()
	{
		this.NpcTalk("欢迎所有人来挑战我司的新型保险柜。除广告宣传外，我们也可以顺便测试其防盗性能。");
	}

	private void TalkLockDeveloper3()
	{
		this.NpcTalk("共有六个保险柜，每个都只有一次开锁机会！最终打开的保险柜越多，奖励越丰厚！");
	}

	/// <summary>
	/// Each success adds to lockPickTestSuccessCount, a controller field that later sets the
	/// reward. BigSuccess also adds 30 morale to the formation.
	/// </summary>
	private void LockPickTestLocker(EventInteractResult result)
	{
		switch (result)
		{
		case EventInteractResult.BigSuccess:
			PlayerArmy.Instance.PlayerTalk("没想到这么轻松");
			PlayerArmy.Instance.ChangeFormationMor(30f);
			this.lockPickTestSuccessCount++;
			NGUITools.PlaySound(Resources.Load("Sound/Door/BigDoorOpen1") as AudioClip, 0.5f);
			break;
		case EventInteractResult.Success:
			PlayerArmy.Instance.PlayerTalk("哦！锁竟然开了，我做了什么？");
			this.lockPickTestSuccessCount++;
			NGUITools.PlaySound(Resources.Load("Sound/Door/BigDoorOpen1") as AudioClip, 0.5f);
			break;
		case EventInteractResult.Fail:
			PlayerArmy.Instance.PlayerTalk("咦，发卡不会断里面了吧？");
			break;
		case EventInteractResult.BigFail:
			PlayerArmy.Instance.PlayerTalk("捣鼓了半天，这破锁居然一点反应都没有");
			this.BigFailPunishment(BigFailPunishmentType.LoseMor, 1f);
			break;
		}
	}

	/// <summary>
	/// Adjusts choice 0's baseChance by +20, +10, -5 or -10 and shows the change in a popup. The
	/// format "+#;-#;0" renders 20 as "+20" and -5 as "-5", and the colour tag is chosen by the
	/// sign.
	/// </summary>
	private void MakeLockPickEasy(EventInteractResult result)
	{
		int chanceChange = 0;
		switch (result)
		{
		case EventInteractResult.BigSuccess:
			PlayerArmy.Instance.PlayerTalk("彻底冷静下来了，一鼓作气吧");
			chanceChange = 20;
			break;
		case EventInteractResult.Success:
			PlayerArmy.Instance.PlayerTalk("手不再颤抖了");
			chanceChange = 10;
			break;
		case EventInteractResult.Fail:
			PlayerArmy.Instance.PlayerTalk("完全冷静不下来");
			chanceChange = -5;
			break;
		case EventInteractResult.BigFail:
			PlayerArmy.Instance.PlayerTalk("糟糕，手抖的更厉害了");
			chanceChange = -10;
			break;
		}
		if (chanceChange != 0)
		{
			this.nowEventObject.GetComponent<EventPointData>().nowEventData.eventChoices[0].baseChance += chanceChange;
			PopInfoManager.Instance.AddInfoTab("普通事件标记", LTLocalization.GetText("开锁成功率") + ((chanceChange > 0) ? GlobalData.LabelPositiveColor : GlobalData.LabelNegativeColor) + chanceChange.ToString("+#;-#;0") + "%");
		}
	}

	private void AskLockTestFinalResult()
	{
		// The success count indexes LockPickTestSuccessRateText directly, so that table needs an
		// entry for every count the lock test can reach.
		this.NpcTalk(LTLocalization.GetText("你们总共打开了#LockPickSuccessNum#个保险箱，#RateDescribe#").Replace("#LockPickSuccessNum#", this.lockPickTestSuccessCount.ToString()).Replace("#RateDescribe#", LTLocalization.GetText(GlobalData.LockPickTestSuccessRateText[this.lockPickTestSuccessCount])), true);
	}

	private void GetFinalResult()
	{
		// The squaring and division by 6 are integer operations, done before the float multiply.
		// For example, counts 1 and 2 give 0, 4 gives 16/6 = 2, and 6 gives 6 times the base
		// reward value; the product is then truncated to int.
		int reward = (int)(this.GetBaseRewardValue() * (float)(this.lockPickTestSuccessCount * this.lockPickTestSuccessCount / 6));
		this.NpcTalk(LTLocalization.GetText("根据成绩，你们的奖金是#RewardNum#，请收好").Replace("#RewardNum#", reward.ToString()), true);
		RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.money, (float)reward), this.GetEventItemPos());
	}

	private void TalkBarViewer0()
	{
		this.NpcTalk("你们是外星人？扳手腕！把对方手腕扳下去！这是附近最具荷尔蒙的赛事，内战都阻挡不了大家的热情！");
	}

	private void TalkBarViewer1()
	{
		this.NpcTalk("就是前面这位，去年第三名。耐力不足，但爆发惊人。我昨天和他握手的时候，骨头差点被碾碎！");
	}

	private void TalkBarViewer2()
	{
		this.NpcTalk("去年的亚军，爆发不足，但是耐力很惊人，据说扳上一天一夜都不会累！和他比赛得速战速决。");
	}

	private void TalkBarViewer3()
	{
		this.NpcTalk("看到他手上那个金护腕了吗？那是冠军的奖品。这家伙爆发和耐力都很足，和他比赛必是场硬仗！");
	}

	/// <summary>
	/// Starts the range by generating the first set of shot choices on the event point.
	/// </summary>
	private void StartShootPractice()
	{
		this.nowEventObject.GetComponent<EventPointData>().GenerateShootPracticeChoice();
		NGUITools.PlaySound(Resources.Load("Sound/StartFight") as AudioClip);
	}

	private void ShootPracticeShoot(EventInteractResult result)
	{
		NGUITools.PlaySound(Resources.Load("Sound/WeaponSound/狙击步枪/3") as AudioClip);
		// The base ring depends on which choice was picked; Random.Range with ints excludes the
		// maximum. Choice 0 gives 2–4, choice 1 gives 5–7, and choice 2 gives 8–10.
		int baseRing = UnityEngine.Random.Range((this.eventChoiceSelectedID + 1) * 3 - 1, (this.eventChoiceSelectedID + 1) * 3 + 2);
		int ringOffset = 0;
		// BigSuccess adds 3, Success adds nothing, Fail subtracts 4–6 and BigFail subtracts 7–9.
		// For example, choice 2 with base 9 and a BigSuccess gives 12, which is clamped to 10.
		switch (result)
		{
		case EventInteractResult.BigSuccess:
			ringOffset = 3;
			break;
		case EventInteractResult.Success:
			break;
		case EventInteractResult.Fail:
			ringOffset = -UnityEngine.Random.Range(4, 7);
			break;
		case EventInteractResult.BigFail:
			ringOffset = -UnityEngine.Random.Range(7, 10);
			break;
		}
		int ring = Mathf.Clamp(baseRing + ringOffset, 0, 10);
		PlayerArmy.Instance.PlayerTalk(LTLocalization.GetText("命中#RingNum#环！").Replace("#RingNum#", ring.ToString()), true);
		this.nowEventObject.GetComponent<EventPointData>().shootPracticeData.shootTimeCount++;
		this.nowEventObject.GetComponent<EventPointData>().shootPracticeData.shootRingCount += ring;
		// The stage switches only once shootTimeCount is strictly greater than shootTimeTotal.
		// Until then, new choices are generated for the next shot.
		if (this.nowEventObject.GetComponent<EventPointData>().shootPracticeData.shootTimeCount > this.nowEventObject.GetComponent<EventPointData>().shootPracticeData.shootTimeTotal)
		{
			this.nowEventObject.GetComponent<EventPointData>().SetNowEvent(1);
		}
		else
		{
			this.nowEventObject.GetComponent<EventPointData>().GenerateShootPracticeChoice();
		}
	}

	/// <summary>
	/// Same roll-to-chance mapping as MakeLockPickEasy, but applied to choices 0 through 2, the
	/// three shot choices, so the event data must hold at least three choices.
	/// </summary>
	private void HelpShootPractice(EventInteractResult result)
	{
		int chanceChange = 0;
		switch (result)
		{
		case EventInteractResult.BigSuccess:
			PlayerArmy.Instance.PlayerTalk("彻底冷静下来了，一鼓作气吧");
			chanceChange = 20;
			break;
		case EventInteractResult.Success:
			PlayerArmy.Instance.PlayerTalk("手不再颤抖了");
			chanceChange = 10;
			break;
		case EventInteractResult.Fail:
			PlayerArmy.Instance.PlayerTalk("完全冷静不下来");
			chanceChange = -5;
			break;
		case EventInteractResult.BigFail:
			PlayerArmy.Instance.PlayerTalk("糟糕，手抖的更厉害了");
			chanceChange = -10;
			break;
		}
		if (chanceChange != 0)
		{
			for (int i = 0; i < 3; i++)
			{
				this.nowEventObject.GetComponent<EventPointData>().nowEventData.eventChoices[i].baseChance += chanceChange;
			}
			PopInfoManager.Instance.AddInfoTab("普通事件标记", LTLocalization.GetText("射击成功率") + ((chanceChange > 0) ? GlobalData.LabelPositiveColor : GlobalData.LabelNegativeColor) + chanceChange.ToString("+#;-#;0") + "%");
		}
	}

	/// <summary>
	/// Thresholds are checked from the top: 45 or more gives agility +2, 35 gives agility +1, 25
	/// gives accuracy +2, 15 gives accuracy +1, 5 gives double base experience, and anything lower
	/// gives single experience. For example, a total of 38 earns agility +1.
	/// </summary>
	private void CheckFinalPracticeResult()
	{
		if (this.nowEventObject.GetComponent<EventPointData>().shootPracticeData.shootRingCount >= 45)
		{
			PlayerArmy.Instance.PlayerTalk(LTLocalization.GetText("一共#FinalResult#环?难以置信！奥运冠军也就不过如此了吧！").Replace("#FinalResult#", this.nowEventObject.GetComponent<EventPointData>().shootPracticeData.shootRingCount.ToString()), true);
			HeroSpeAddData heroSpeAddData = new HeroSpeAddData();
			heroSpeAddData.heroSpeAddData[(int)HeroSpeAddDataType.agl] = 2f;
			string speDescribeText = ReGameDataController.Instance.GetSpeDescribeText(heroSpeAddData, false);
			for (int i = 0; i < RePlayer.Instance.PlayerData.formation.Count; i++)
			{
				RePlayer.Instance.PlayerData.formation[i].baseSpeAddData += heroSpeAddData;
				PlayerArmy.Instance.heroSkeleton[i].GetComponent<Hero>().HeroHeadShow(speDescribeText);
			}
			PlayerArmy.Instance.PlayerTalk("全队敏捷增加了2点", 4);
		}
		else if (this.nowEventObject.GetComponent<EventPointData>().shootPracticeData.shootRingCount >= 35)
		{
			PlayerArmy.Instance.PlayerTalk(LTLocalization.GetText("一共#FinalResult#环?相当惊人的成绩！我都不知道自己是怎么做到的").Replace("#FinalResult#", this.nowEventObject.GetComponent<EventPointData>().shootPracticeData.shootRingCount.ToString()), true);
			HeroSpeAddData heroSpeAddData2 = new HeroSpeAddData();
			heroSpeAddData2.heroSpeAddData[(int)HeroSpeAddDataType.agl] = 1f;
			string speDescribeText2 = ReGameDataController.Instance.GetSpeDescribeText(heroSpeAddData2, false);
			for (int j = 0; j < RePlayer.Instance.PlayerData.formation.Count; j++)
			{
				RePlayer.Instance.PlayerData.formation[j].baseSpeAddData += heroSpeAddData2;
				PlayerArmy.Instance.heroSkeleton[j].GetComponent<Hero>().HeroHeadShow(speDescribeText2);
			}
			PlayerArmy.Instance.PlayerTalk("全队敏捷增加了1点", 4);
		}
		else if (this.nowEventObject.GetComponent<EventPointData>().shootPracticeData.shootRingCount >= 25)
		{
			PlayerArmy.Instance.PlayerTalk(LTLocalization.GetText("一共#FinalResult#环?优秀的成绩，看来我们还挺有射击天赋的嘛！").Replace("#FinalResult#", this.nowEventObject.GetComponent<EventPointData>().shootPracticeData.shootRingCount.ToString()), true);
			HeroSpeAddData heroSpeAddData3 = new HeroSpeAddData();
			heroSpeAddData3.heroSpeAddData[(int)HeroSpeAddDataType.accAdd] = 2f;
			string speDescribeText3 = ReGameDataController.Instance.GetSpeDescribeText(heroSpeAddData3, false);
			for (int k = 0; k < RePlayer.Instance.PlayerData.formation.Count; k++)
			{
				RePlayer.Instance.PlayerData.formation[k].baseSpeAddData += heroSpeAddData3;
				PlayerArmy.Instance.heroSkeleton[k].GetComponent<Hero>().HeroHeadShow(speDescribeText3);
			}
			PlayerArmy.Instance.PlayerTalk("全队命中增加了2点", 4);
		}
		else if (this.nowEventObject.GetComponent<EventPointData>().shootPracticeData.shootRingCount >= 15)
		{
			PlayerArmy.Instance.PlayerTalk(LTLocalization.GetText("一共#FinalResult#环?成绩一般，我们本来能做的更好").Replace("#FinalResult#", this.nowEventObject.GetComponent<EventPointData>().shootPracticeData.shootRingCount.ToString()), true);
			HeroSpeAddData heroSpeAddData4 = new HeroSpeAddData();
			heroSpeAddData4.heroSpeAddData[(int)HeroSpeAddDataType.accAdd] = 1f;
			string speDescribeText4 = ReGameDataController.Instance.GetSpeDescribeText(heroSpeAddData4, false);
			for (int l = 0; l < RePlayer.Instance.PlayerData.formation.Count; l++)
			{
				RePlayer.Instance.PlayerData.formation[l].baseSpeAddData += heroSpeAddData4;
				PlayerArmy.Instance.heroSkeleton[l].GetComponent<Hero>().HeroHeadShow(speDescribeText4);
			}
			PlayerArmy.Instance.PlayerTalk("全队命中增加了1点", 4);
		}
		else if (this.nowEventObject.GetComponent<EventPointData>().shootPracticeData.shootRingCount >= 5)
		{
			PlayerArmy.Instance.PlayerTalk(LTLocalization.GetText("一共#FinalResult#环?成绩不太理想，看来以后得加强训练了").Replace("#FinalResult#", this.nowEventObject.GetComponent<EventPointData>().shootPracticeData.shootRingCount.ToString()), true);
			PlayerArmy.Instance.PlayerTalk("全队获取了大量经验", 4);
			RePlayer.Instance.GetExp(this.GetBaseExpReward() * 2, true);
		}
		else
		{
			PlayerArmy.Instance.PlayerTalk(LTLocalization.GetText("一共#FinalResult#环?下次射击的时候别闭着眼睛了").Replace("#FinalResult#", this.nowEventObject.GetComponent<EventPointData>().shootPracticeData.shootRingCount.ToString()), true);
			PlayerArmy.Instance.PlayerTalk("全队获取了少量经验", 4);
			RePlayer.Instance.GetExp(this.GetBaseExpReward(), true);
		}
	}

	/// <summary>
	/// Starts the arm-wrestling bout by generating its choices on the event point.
	/// </summary>
	private void StartWrist()
	{
		this.nowEventObject.GetComponent<EventPointData>().GenerateWristChoice();
		NGUITools.PlaySound(Resources.Load("Sound/StartFight") as AudioClip);
	}

	/// <summary>
	/// Only dialogue; the event is not ended.
	/// </summary>
	private void WristEscape()
	{
		this.NpcTalk("哼，临阵脱逃是可耻的！");
		PlayerArmy.Instance.PlayerTalk("......");
	}

	/// <summary>
	/// Only a win increments wirstTestSuccessCount. Win, loss and draw all end the event.
	/// </summary>
	private void WristWin()
	{
		this.NpcTalk("有两下子，我认输！");
		PlayerArmy.Instance.PlayerTalk("赢了！不过手好酸...");
		this.wirstTestSuccessCount++;
		NGUITools.PlaySound(Resources.Load("Sound/FightWin") as AudioClip);
		this.EventEnd();
	}

	private void WristLose()
	{
		this.NpcTalk("有力的对手，不过我略胜一筹");
		PlayerArmy.Instance.PlayerTalk("失败了！看来该健身了啊");
		NGUITools.PlaySound(Resources.Load("Sound/BigFail") as AudioClip);
		this.EventEnd();
	}

	private void WristDraw()
	{
		this.NpcTalk("坚韧的对手，值得尊敬");
		PlayerArmy.Instance.PlayerTalk("平局了！可惜就差一点");
		NGUITools.PlaySound(Resources.Load("Sound/Fail") as AudioClip);
		this.EventEnd();
	}
}
