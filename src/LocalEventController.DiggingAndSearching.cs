/*
 * Resolves the outcome of the digging, tomb, capsule-machine, shiny-object and search interactions
 * at the current event point. Each handler takes an EventInteractResult and turns it into
 * dialogue, resources, items, buffs or penalties. The ancient-dig handlers share state kept on the
 * EventPointData of nowEventObject: each tier adds its own step to nowDeep, then DigAncientOneTime
 * counts the attempt and compares nowDeep with treasureDeep to pay the treasure, pay scrap for
 * overshooting, or refresh the event for another try. Tomb digging takes two calls: StartDigTomb
 * refreshes the event with an index, and DigTomb later rewrites the name and description of an
 * allEventData entry through SetEventDescribe. Reward sizes scale from GetBaseRewardValue.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public partial class LocalEventController : MonoBehaviour
{
	/// <summary>
	/// Shallow dig tier. Success and BigSuccess both add 1 to nowDeep. They differ here only in
	/// dialogue, but DigAncientOneTime later doubles the treasure value and always grants an extra
	/// find on BigSuccess. Fail leaves depth unchanged, and BigFail goes through DigAncientBigFail.
	/// </summary>
	private void DigEasy(EventInteractResult result)
	{
		switch (result)
		{
			case EventInteractResult.BigSuccess:
				PlayerArmy.Instance.PlayerTalk("谨慎而精准的手法，来自全斯卡利亚最伟大的“考古队伍”");
				this.nowEventObject.GetComponent<EventPointData>().nowDeep += 1;
				break;
			case EventInteractResult.Success:
				PlayerArmy.Instance.PlayerTalk("挖掘成功，挖掘深度增加1米");
				this.nowEventObject.GetComponent<EventPointData>().nowDeep += 1;
				break;
			case EventInteractResult.Fail:
				PlayerArmy.Instance.PlayerTalk("挖掘失败");
				break;
			case EventInteractResult.BigFail:
				this.DigAncientBigFail();
				break;
		}
		// Runs for every result, after the depth change, so the treasure check sees the updated
		// depth and even a failed dig uses up one of the limited attempts.
		this.DigAncientOneTime(result);
	}

	/// <summary>
	/// Same flow as DigEasy with a step of 2. Bigger steps reach the target sooner but can jump
	/// past it: with nowDeep 3 and treasureDeep 4, a success lands on 5 and the dig fails.
	/// </summary>
	private void DigMiddle(EventInteractResult result)
	{
		switch (result)
		{
			case EventInteractResult.BigSuccess:
				PlayerArmy.Instance.PlayerTalk("稳定而坚韧的手法，来自全斯卡利亚最伟大的“考古队伍”");
				this.nowEventObject.GetComponent<EventPointData>().nowDeep += 2;
				break;
			case EventInteractResult.Success:
				PlayerArmy.Instance.PlayerTalk("挖掘成功，挖掘深度增加2米");
				this.nowEventObject.GetComponent<EventPointData>().nowDeep += 2;
				break;
			case EventInteractResult.Fail:
				PlayerArmy.Instance.PlayerTalk("挖掘失败");
				break;
			case EventInteractResult.BigFail:
				this.DigAncientBigFail();
				break;
		}
		this.DigAncientOneTime(result);
	}

	/// <summary>
	/// Step of 4. From nowDeep 0, a success hits treasureDeep 4 exactly, but it overshoots a
	/// treasureDeep of 3.
	/// </summary>
	private void DigHard(EventInteractResult result)
	{
		switch (result)
		{
			case EventInteractResult.BigSuccess:
				PlayerArmy.Instance.PlayerTalk("强大而有力的手法，来自全斯卡利亚最伟大的“考古队伍”");
				this.nowEventObject.GetComponent<EventPointData>().nowDeep += 4;
				break;
			case EventInteractResult.Success:
				PlayerArmy.Instance.PlayerTalk("挖掘成功，挖掘深度增加4米");
				this.nowEventObject.GetComponent<EventPointData>().nowDeep += 4;
				break;
			case EventInteractResult.Fail:
				PlayerArmy.Instance.PlayerTalk("挖掘失败");
				break;
			case EventInteractResult.BigFail:
				this.DigAncientBigFail();
				break;
		}
		this.DigAncientOneTime(result);
	}

	/// <summary>
	/// Shared BigFail penalty for all three tiers. The integer Range(0, 4) yields 0 to 3, so the
	/// curse buff has a 1 in 4 chance. Otherwise the soil collapses and nowDeep drops by 1; no
	/// lower bound is applied here.
	/// </summary>
	private void DigAncientBigFail()
	{
		if (UnityEngine.Random.Range(0, 4) == 0)
		{
			PlayerArmy.Instance.PlayerTalk("一股黑烟冒了出来，让人感觉浑身不适。");
			this.EventAddBuffManager("远古诅咒", 24f);
		}
		else
		{
			PlayerArmy.Instance.PlayerTalk("糟糕，部分土壤坍塌了。挖掘深度减少了1米！");
			this.nowEventObject.GetComponent<EventPointData>().nowDeep--;
		}
	}

	/// <summary>
	/// Runs after every dig. It counts the attempt, then checks the depth in three cases: an exact
	/// match pays the treasure and ends the event, overshooting pays scrap and ends it, and being
	/// short may grant a small extra find before either ending at the attempt limit or refreshing
	/// the event.
	/// </summary>
	private void DigAncientOneTime(EventInteractResult result)
	{
		// Incremented before any check, so the sixth call already sees digTime 6 at the limit test
		// below.
		this.nowEventObject.GetComponent<EventPointData>().digTime++;
		// Builds a display name from three random entries, one each from TreasureNameBefore,
		// TreasureMaterial and TreasureName. The integer Range excludes its upper bound, so
		// indices stay valid. Each list must be non-empty, because Range(0, 0) returns 0. The name
		// is built on every call, even when no message uses it.
		string text = "《" + LTLocalization.GetText(ReGameController.Instance.TreasureNameBefore[UnityEngine.Random.Range(0, ReGameController.Instance.TreasureNameBefore.Count)].name) +
					  LTLocalization.GetText(ReGameController.Instance.TreasureMaterial[UnityEngine.Random.Range(0, ReGameController.Instance.TreasureMaterial.Count)].name) +
					  LTLocalization.GetText(ReGameController.Instance.TreasureName[UnityEngine.Random.Range(0, ReGameController.Instance.TreasureName.Count)].name) + "》";

		// Treasure deep reached (Success)
		if (this.nowEventObject.GetComponent<EventPointData>().treasureDeep == this.nowEventObject.GetComponent<EventPointData>().nowDeep)
		{
			// Base value times a float in [2, 4], doubled on BigSuccess. Example: base 100 and a
			// roll of 3 give 300, or 600 on BigSuccess.
			float treasureValue = this.GetBaseRewardValue() * UnityEngine.Random.Range(2f, 4f) * ((result == EventInteractResult.BigSuccess) ? 2f : 1f);
			// The "f0" format shows the value rounded to a whole number.
			PlayerArmy.Instance.PlayerTalk(LTLocalization.GetText("考古成功！挖到一个#TreasureName#！价值#MoneyValue#").Replace("#TreasureName#", text).Replace("#MoneyValue#", treasureValue.ToString("f0")), true);
			RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.money, treasureValue), this.GetEventItemPos());
			this.EventEnd();
		}
		// Dug too deep (Fail)
		else if (this.nowEventObject.GetComponent<EventPointData>().treasureDeep < this.nowEventObject.GetComponent<EventPointData>().nowDeep)
		{
			// Reached when nowDeep has passed treasureDeep, either by a large step or by repeated
			// digging.
			PlayerArmy.Instance.PlayerTalk("考古失败！文物一旦被挖碎，就只能当垃圾卖了");
			// Consolation pay is 10% of the base value, e.g. base 100 pays 10.
			RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.money, this.GetBaseRewardValue() * 0.1f), this.GetEventItemPos());
			this.EventEnd();
		}
		// Continue digging
		else
		{
			// Only reached while nowDeep is still below treasureDeep. BigSuccess always finds an
			// extra at 1.5x, Success finds one with a 1 in 3 chance, and Fail and BigFail find
			// nothing.
			bool foundExtra = false;
			float extraMultiplier = 1f;
			switch (result)
			{
				case EventInteractResult.BigSuccess:
					foundExtra = true;
					extraMultiplier = 1.5f;
					break;
				case EventInteractResult.Success:
					foundExtra = UnityEngine.Random.Range(0, 3) == 0;
					extraMultiplier = 1f;
					break;
			}

			if (foundExtra)
			{
				// The integer Range yields 0 to 19 + 2 * treasureLv. The result is scaled,
				// truncated, and raised to at least 1. Example with treasureLv 5: Range(0, 30)
				// rolls 29, and 29 * 1.5 = 43.5 becomes 43. A roll of 0 becomes 1.
				int extraValue = Mathf.Max(1, (int)(UnityEngine.Random.Range(0, 20 + 2 * this.treasureLv) * extraMultiplier));
				RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.money, (float)extraValue), this.GetEventItemPos());
				PlayerArmy.Instance.PlayerTalk("一个价值#TreasureValue#的#TreasureName#？算是意外收获吧！"
					.Replace("#TreasureValue#", extraValue.ToString())
					.Replace("#TreasureName#", text));
			}

			// At most six attempts per event point; this limit applies only when the treasure was
			// neither reached nor passed on this call.
			if (this.nowEventObject.GetComponent<EventPointData>().digTime >= 6)
			{
				this.EventEnd();
				PlayerArmy.Instance.PlayerTalk("挖掘次数已满，不能在这儿继续浪费时间了");
			}
			else
			{
				// Below the limit, the event point is refreshed instead of ended.
				this.nowEventObject.GetComponent<EventPointData>().RefreshDigAncientEvent();
			}
		}
	}

	/// <summary>
	/// Looks up the position of the current event in allEventData and passes it on, turning 0 into
	/// -1. SetEventDescribe treats 0 as "no target" and maps -1 back to index 0, so the first entry
	/// must be encoded as -1.
	/// </summary>
	private void StartDigTomb(EventInteractResult result)
	{
		int eventIndex = this.nowEventObject.GetComponent<EventPointData>().allEventData.IndexOf(this.nowEventObject.GetComponent<EventPointData>().nowEventData);
		if (eventIndex == 0)
		{
			eventIndex = -1;
		}
		this.nowEventObject.GetComponent<EventPointData>().RefreshDigTombEvent(eventIndex);
	}

	/// <summary>
	/// On Success or BigSuccess, picks the tomb by the selected choice's text with double quotes
	/// removed. That text must equal a case label exactly. If it matches none, only the BigSuccess
	/// material bonus, if any, is given. Fail and BigFail cost morale at different strengths.
	/// </summary>
	private void DigTomb(EventInteractResult result)
	{
		if (result == EventInteractResult.BigSuccess || result == EventInteractResult.Success)
		{
			string text = this.nowEventObject.GetComponent<EventPointData>().nowEventData.eventChoices[this.eventChoiceSelectedID].choiceText.Replace("\"", string.Empty);
			this.DeactiveEventButton(false);
			// The tomb title is the choice text followed by the localized suffix.
			string eventNameText = text + LTLocalization.GetText("的墓穴");

			// A BigSuccess material bonus on top of whatever the chosen tomb yields.
			if (result == EventInteractResult.BigSuccess)
			{
				RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.material, this.GetBaseRewardValue() * 1f), this.GetEventItemPos());
				PlayerArmy.Instance.PlayerTalk("真是毫不费力，顺手挖了些废弃材料");
			}

			string eventDescribeText = "";
			// guiltHours stays 0 unless a case sets it. Three cases do, with 36, 24 and 48, and
			// the buff is applied once after the switch.
			float guiltHours = 0f;

			// Each case writes the title and description into the entry named by the choice's
			// successEventID, then gives its own mix of dialogue, resources, items or buffs.
			switch (text)
			{
				case "微笑神父":
					eventDescribeText = LTLocalization.GetText("空空如也的坟墓里只有一本宗教书籍，和一把有些老旧但制作精良的枪。");
					SetEventDescribe(eventNameText, eventDescribeText, this.nowEventObject.GetComponent<EventPointData>().nowEventData.eventChoices[this.eventChoiceSelectedID].successEventID);
					GetRandomItem(new RewardTypeLimit[]
					{
						RewardTypeLimit.weapon
					}, 1f, this.nowEventObject.transform.position);
					break;
				case "虚度光阴者":
					eventDescribeText = LTLocalization.GetText("他的坟墓里空无一物，只有悲伤与悔恨。");
					SetEventDescribe(eventNameText, eventDescribeText, this.nowEventObject.GetComponent<EventPointData>().nowEventData.eventChoices[this.eventChoiceSelectedID].successEventID);
					break;
				case "囚犯":
					// The localized text carries literal backslash-n sequences, which the Replace
					// turns into real line breaks.
					eventDescribeText = LTLocalization.GetText("一具戴着镣铐的骷髅蜷缩在墓穴角落。\\n他身上的重重铁链似乎可以拆下来作为材料使用。").Replace("\\n", "\n");
					SetEventDescribe(eventNameText, eventDescribeText, this.nowEventObject.GetComponent<EventPointData>().nowEventData.eventChoices[this.eventChoiceSelectedID].successEventID);
					PlayerArmy.Instance.PlayerTalk("进了坟墓还带着镣铐？不知是可悲还是可恨。");
					RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.metal, this.GetBaseRewardValue() * 1f), this.GetEventItemPos());
					EventAddBuffManager("正义", 12f);
					break;
				case "酒鬼":
					eventDescribeText = LTLocalization.GetText("堆积如山的空酒瓶当中，你们发现了一具尸骨，手里正握着一瓶未开封的陈年美酒。");
					SetEventDescribe(eventNameText, eventDescribeText, this.nowEventObject.GetComponent<EventPointData>().nowEventData.eventChoices[this.eventChoiceSelectedID].successEventID);
					PlayerArmy.Instance.PlayerTalk("干杯！伙计");
					RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.supply, this.GetBaseRewardValue() * 0.5f), this.GetEventItemPos());
					EventAddBuffManager("陈年佳酿", 24f);
					break;
				case "军人":
					eventDescribeText = LTLocalization.GetText("一封遗书上写到：“妈妈，把我的枪埋了吧，我已无力扣动扳机了。”");
					SetEventDescribe(eventNameText, eventDescribeText, this.nowEventObject.GetComponent<EventPointData>().nowEventData.eventChoices[this.eventChoiceSelectedID].successEventID);
					GetRandomItem(new RewardTypeLimit[]
					{
						RewardTypeLimit.weapon
					}, 0.75f, this.nowEventObject.transform.position);
					break;
				case "正直的官员":
					eventDescribeText = LTLocalization.GetText("墓穴中围绕着尸骨，摆放着大量鲜花，虽然早已干枯，但还是散发着莫名的芬芳。除此之外别无他物。");
					SetEventDescribe(eventNameText, eventDescribeText, this.nowEventObject.GetComponent<EventPointData>().nowEventData.eventChoices[this.eventChoiceSelectedID].successEventID);
					PlayerArmy.Instance.PlayerTalk("抱歉，打扰了");
					guiltHours = 36f;
					break;
				case "守财奴":
					eventDescribeText = LTLocalization.GetText("墓穴的尸骨手中紧紧攥着几枚硬币，旁边一张便条上写着：“哈哈，我的财产早就转移到了一个绝对安全的地方！ —— 致傻逼盗墓贼们”");
					SetEventDescribe(eventNameText, eventDescribeText, this.nowEventObject.GetComponent<EventPointData>().nowEventData.eventChoices[this.eventChoiceSelectedID].successEventID);
					RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.money, this.GetBaseRewardValue() * 0.1f), this.GetEventItemPos());
					break;
				case "贪官污吏":
					eventDescribeText = LTLocalization.GetText("阵阵莫名的恶臭飘出，一具尸骨躺在大堆几乎腐烂为灰烬的钞票中。不过你们还是勉强找到了几张能用的。");
					SetEventDescribe(eventNameText, eventDescribeText, this.nowEventObject.GetComponent<EventPointData>().nowEventData.eventChoices[this.eventChoiceSelectedID].successEventID);
					PlayerArmy.Instance.PlayerTalk("回去得好好洗洗这些钱，简直臭不可闻！");
					RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.money, this.GetBaseRewardValue() * 1f), this.GetEventItemPos());
					this.EventAddBuffManager("正义", 24f);
					break;
				case "肥宅":
					eventDescribeText = LTLocalization.GetText("尸骨旁摆放着几瓶落日沙士，大堆的薯片和零食，以及几个玩具人偶。这些食品够你们吃上一段时间了。");
					SetEventDescribe(eventNameText, eventDescribeText, this.nowEventObject.GetComponent<EventPointData>().nowEventData.eventChoices[this.eventChoiceSelectedID].successEventID);
					PlayerArmy.Instance.PlayerTalk("该减肥了，老弟");
					RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.supply, this.GetBaseRewardValue() * 3f), this.GetEventItemPos());
					break;
				case "模糊的字迹":
					eventDescribeText = LTLocalization.GetText("墓碑年久失修，上面的字迹已经模糊到无法辨认了。除了尸骨外，你们在墓中只发现了少量随葬品");
					SetEventDescribe(eventNameText, eventDescribeText, this.nowEventObject.GetComponent<EventPointData>().nowEventData.eventChoices[this.eventChoiceSelectedID].successEventID);
					RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.money | RewardTypeLimit.supply | RewardTypeLimit.oil | RewardTypeLimit.material | RewardTypeLimit.med, this.GetBaseRewardValue() * 0.5f), this.GetEventItemPos());
					break;
				case "善良之人":
					eventDescribeText = LTLocalization.GetText("墓上刻着：“请您放轻脚步，这里长眠着一位纯洁善良之人。”然而墓穴里并没有找到尸骨，只有一块裹尸布。");
					SetEventDescribe(eventNameText, eventDescribeText, this.nowEventObject.GetComponent<EventPointData>().nowEventData.eventChoices[this.eventChoiceSelectedID].successEventID);
					PlayerArmy.Instance.PlayerTalk("嗯，很奇怪");
					this.EventAddBuffManager("神秘祝福", 24f);
					break;
				case "邪恶之人":
					eventDescribeText = LTLocalization.GetText("腐臭不堪的墓穴中，好几条鲜艳的毒蛇在尸骨间游动。光芒照进墓穴只一瞬间，它们就蜿蜒着四散逃走了。");
					SetEventDescribe(eventNameText, eventDescribeText, this.nowEventObject.GetComponent<EventPointData>().nowEventData.eventChoices[this.eventChoiceSelectedID].successEventID);
					PlayerArmy.Instance.PlayerTalk("这附近不产毒蛇啊？");
					this.EventAddBuffManager("正义", 36f);
					break;
				case "暴怒者":
					eventDescribeText = LTLocalization.GetText("这个墓穴中散发着不同寻常的地狱般的灼热，地面上有黑色的石油在流淌。");
					SetEventDescribe(eventNameText, eventDescribeText, this.nowEventObject.GetComponent<EventPointData>().nowEventData.eventChoices[this.eventChoiceSelectedID].successEventID);
					PlayerArmy.Instance.PlayerTalk("看来这位老兄的怒气至今仍未平息。");
					RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.oil, this.GetBaseRewardValue() * 1.5f), this.GetEventItemPos());
					break;
				case "最爱的小猫咪":
					eventDescribeText = LTLocalization.GetText("打开墓穴的一瞬间，你们似乎听到了几声清脆的猫叫。墓穴中摆放着一堆罐头，还有些风化了的小鱼干。");
					SetEventDescribe(eventNameText, eventDescribeText, this.nowEventObject.GetComponent<EventPointData>().nowEventData.eventChoices[this.eventChoiceSelectedID].successEventID);
					PlayerArmy.Instance.PlayerTalk("是幻觉吗？");
					RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.supply, this.GetBaseRewardValue() * 0.5f), this.GetEventItemPos());
					this.EventAddBuffManager("可爱的宠物", 24f);
					break;
				case "永生不死者":
					eventDescribeText = LTLocalization.GetText("墓穴里堆放着大量稀奇古怪的药品。墓志铭：这位可怜人，一生致力于长生不老的研究。在尝试了各种巫医，灵药和苦修之后，他走的很安详。");
					SetEventDescribe(eventNameText, eventDescribeText, this.nowEventObject.GetComponent<EventPointData>().nowEventData.eventChoices[this.eventChoiceSelectedID].successEventID);
					PlayerArmy.Instance.PlayerTalk("一个残酷的冷笑话");
					RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.med, this.GetBaseRewardValue() * 3f), this.GetEventItemPos());
					break;
				case "平凡的农民":
					eventDescribeText = LTLocalization.GetText("墓穴里除了尸骨，还有几袋种子。散落在地上的一些已经破土而出，茁壮生长了。这儿与周遭比起来显得生机勃勃");
					SetEventDescribe(eventNameText, eventDescribeText, this.nowEventObject.GetComponent<EventPointData>().nowEventData.eventChoices[this.eventChoiceSelectedID].successEventID);
					PlayerArmy.Instance.PlayerTalk("采摘些作物回去，他应该不会介意吧...");
					RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.supply, this.GetBaseRewardValue() * 1.5f), this.GetEventItemPos());
					break;
				case "狂热信徒":
					eventDescribeText = LTLocalization.GetText("尸骨安静地躺在各式各样的宗教器皿和圣像之间，其中大部分已经碎裂或生锈了。");
					SetEventDescribe(eventNameText, eventDescribeText, this.nowEventObject.GetComponent<EventPointData>().nowEventData.eventChoices[this.eventChoiceSelectedID].successEventID);
					PlayerArmy.Instance.PlayerTalk("估计卖不了几个钱");
					RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.money, this.GetBaseRewardValue() * 0.5f), this.GetEventItemPos());
					break;
				case "受人尊敬的教师":
					eventDescribeText = LTLocalization.GetText("几十张泛黄的毕业照按照年份整齐地排列着，看得出来这是他一生最大的财富");
					SetEventDescribe(eventNameText, eventDescribeText, this.nowEventObject.GetComponent<EventPointData>().nowEventData.eventChoices[this.eventChoiceSelectedID].successEventID);
					guiltHours = 24f;
					break;
				case "富豪的幼子":
					eventDescribeText = LTLocalization.GetText("一具幼小的尸骨旁，摆放着不少珠宝首饰和玩具。");
					SetEventDescribe(eventNameText, eventDescribeText, this.nowEventObject.GetComponent<EventPointData>().nowEventData.eventChoices[this.eventChoiceSelectedID].successEventID);
					PlayerArmy.Instance.PlayerTalk("我们已经沦落到这个地步了吗？");
					RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.money, this.GetBaseRewardValue() * 2f), this.GetEventItemPos());
					guiltHours = 48f;
					break;
				case "帮派份子":
					eventDescribeText = LTLocalization.GetText("这具尸骨头部以下的大部分骨头都被钝器打碎了，胸口还插着一把匕首。\\n你们在他身上找到件还算能用的装备。").Replace("\\n", "\n");
					SetEventDescribe(eventNameText, eventDescribeText, this.nowEventObject.GetComponent<EventPointData>().nowEventData.eventChoices[this.eventChoiceSelectedID].successEventID);
					PlayerArmy.Instance.PlayerTalk("这就是我老妈不让我掺和黑帮那些破事的原因。");
					PlayerArmy.Instance.PlayerTalk("说的好像你现在干的活更安全似的。", 4);
					GetRandomItem(new RewardTypeLimit[]
					{
						RewardTypeLimit.weapon,
						RewardTypeLimit.armor,
						RewardTypeLimit.decoration
					}, 1f, this.nowEventObject.transform.position);
					break;
				case "大高个":
					// This key already contains real line breaks, so the Replace only matters if
					// the localized text has literal backslash-n sequences.
					eventDescribeText = LTLocalization.GetText("这具异常高大的尸骨被锯成了上下两段，勉强塞进了这个墓穴。\n\n看得出来他们还特意对墓穴做过一番扩建工作，并遗留了不少建筑材料在地上。").Replace("\\n", "\n");
					SetEventDescribe(eventNameText, eventDescribeText, this.nowEventObject.GetComponent<EventPointData>().nowEventData.eventChoices[this.eventChoiceSelectedID].successEventID);
					RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.material, this.GetBaseRewardValue() * 2f), this.GetEventItemPos());
					break;
				case "抑郁症患者":
					eventDescribeText = LTLocalization.GetText("墓穴里放着不少治疗精神疾病的药物。\n\n墓志铭：发现没有一种舒适的自杀方法后，他勇敢地与病魔抗争并活了下来，享年95岁。").Replace("\\n", "\n");
					SetEventDescribe(eventNameText, eventDescribeText, this.nowEventObject.GetComponent<EventPointData>().nowEventData.eventChoices[this.eventChoiceSelectedID].successEventID);
					PlayerArmy.Instance.PlayerTalk("我们都是星星，我们终将消逝");
					RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.med, this.GetBaseRewardValue() * 1.5f), this.GetEventItemPos());
					break;
				case "程序员":
					eventDescribeText = LTLocalization.GetText("尸骨旁静静地躺着一台上世纪七十年代的IBN5100电脑，下面压着张一万美金的发票。");
					SetEventDescribe(eventNameText, eventDescribeText, this.nowEventObject.GetComponent<EventPointData>().nowEventData.eventChoices[this.eventChoiceSelectedID].successEventID);
					PlayerArmy.Instance.PlayerTalk("内存高达16KB...还是把它拆了吧");
					RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.elec, this.GetBaseRewardValue() * 1f), this.GetEventItemPos());
					break;
				case "摇滚乐爱好者":
					eventDescribeText = LTLocalization.GetText("墓穴中静静躺着一张乐队ACBD的专辑“地狱快速内环”，看来他的葬礼就是在这首歌曲中进行的。");
					SetEventDescribe(eventNameText, eventDescribeText, this.nowEventObject.GetComponent<EventPointData>().nowEventData.eventChoices[this.eventChoiceSelectedID].successEventID);
					PlayerArmy.Instance.PlayerTalk("这很摇滚");
					this.EventAddBuffManager("振奋", 24f);
					break;
				case "富有才华的诗人":
					eventDescribeText = LTLocalization.GetText("散落的手稿大多已经腐坏，只有一行隐约的字迹：“把生命的突泉捧在我手里...”");
					SetEventDescribe(eventNameText, eventDescribeText, this.nowEventObject.GetComponent<EventPointData>().nowEventData.eventChoices[this.eventChoiceSelectedID].successEventID);
					PlayerArmy.Instance.PlayerTalk("这写的是啥玩意儿？");
					this.EventAddBuffManager("远古低语", 24f);
					break;
				case "惯偷":
					eventDescribeText = LTLocalization.GetText("墓穴中只有一具双手被砍断的尸骨，和一堆凌乱的日记。幸运的是，你们在日记中发现了一些附近富裕地点的信息。");
					SetEventDescribe(eventNameText, eventDescribeText, this.nowEventObject.GetComponent<EventPointData>().nowEventData.eventChoices[this.eventChoiceSelectedID].successEventID);
					PlayerArmy.Instance.PlayerTalk("看来这家伙做了不少准备工作");
					// Raises the local treasure level by 1 instead of giving an item.
					this.ChangeLocalTreasureLvWithText(1);
					break;
				case "军阀":
					eventDescribeText = LTLocalization.GetText("墓穴中的尸骨旁，躺着一把雕刻着复杂花纹的武器，但当你们刚把它拿起时，就传来一阵刺耳的防盗警报声。");
					SetEventDescribe(eventNameText, eventDescribeText, this.nowEventObject.GetComponent<EventPointData>().nowEventData.eventChoices[this.eventChoiceSelectedID].successEventID);
					PlayerArmy.Instance.PlayerTalk("到时候我的坟墓里也得装个这样的报警器");
					GetRandomItem(new RewardTypeLimit[]
					{
						RewardTypeLimit.weapon
					}, 1.5f, this.nowEventObject.transform.position);
					// Plays the alarm clip from Resources, and the local danger level rises by 1
					// as the price of the weapon.
					NGUITools.PlaySound(Resources.Load("Sound/Alarm") as AudioClip);
					this.ChangeLocalDangerLvWithText(1);
					break;
			}

			// Applied after the switch, so every guilt-setting case gets the same buff name with
			// its own duration.
			if (guiltHours > 0f)
			{
				EventAddBuffManager("负罪感", guiltHours);
			}
		}
		// Fail
		else if (result == EventInteractResult.Fail)
		{
			PlayerArmy.Instance.PlayerTalk("算了吧，这活实在是又累又恶心");
			// A plain failure gives a milder morale penalty (0.5) than BigFail (1.5).
			BigFailPunishment(BigFailPunishmentType.LoseMor, 0.5f);
		}
		// Big Fail
		else if (result == EventInteractResult.BigFail)
		{
			PlayerArmy.Instance.PlayerTalk("挖了半天尽是些尸骸和棺木，我快吐了！");
			BigFailPunishment(BigFailPunishmentType.LoseMor, 1.5f);
		}
	}

	/// <summary>
	/// A jumpEventID of 0 writes nothing, -1 targets index 0, and any other value is used directly
	/// as the index. For example, successEventID 3 rewrites allEventData[3]. Only the name and
	/// baseDescribe[0] are overwritten, so the target must have at least one description entry.
	/// </summary>
	private void SetEventDescribe(string eventNameText, string eventDescribeText, int jumpEventID)
	{
		if (jumpEventID != 0)
		{
			int index = (jumpEventID == -1) ? 0 : jumpEventID;
			this.nowEventObject.GetComponent<EventPointData>().allEventData[index].eventName = eventNameText;
			this.nowEventObject.GetComponent<EventPointData>().allEventData[index].baseDescribe[0] = eventDescribeText;
		}
	}

	private void ShowEventDescribe(string eventNameText, string eventDescribeText)
	{
		// Find looks up children by exact name under eventName, so the label objects must be named
		// EventName and EventDescribe.
		this.eventName.transform.Find("EventName").GetComponent<UILabel>().text = eventNameText;
		this.eventName.transform.Find("EventDescribe").GetComponent<UILabel>().text = eventDescribeText;
	}

	/// <summary>
	/// Only BigSuccess and Success do anything; Fail and BigFail fall out of the switch silently.
	/// On BigSuccess outside CheckVersion, the machine first tries to grant one recipe, tactic or
	/// diplomacy. A successful grant breaks out of the switch. If nothing is granted, or in
	/// CheckVersion, three gamble tickets are given.
	/// </summary>
	private void BuyEggMachine(EventInteractResult result)
	{
		switch (result)
		{
			case EventInteractResult.BigSuccess:
				PlayerArmy.Instance.PlayerTalk("一个稀有扭蛋！运气不错");
				if (ReGameDataController.Instance.Version != Version.CheckVersion)
				{
					// Half the time the machine tries for a recipe. If both recipe lookups return
					// null, the code falls through to the tickets.
					if (UnityEngine.Random.Range(0, 2) == 0)
					{
						string carPartRecipeName = LocalEventController.Instance.GetRandomCarPartRecipe();
						string carWeaponRecipeName = LocalEventController.Instance.GetRandomCarWeaponRecipe();
						if (carPartRecipeName != null || carWeaponRecipeName != null)
						{
							// A weapon recipe is picked when no part recipe is available, or, when
							// one is available, at 50% odds. Picking one skips the tickets.
							if (carPartRecipeName == null || (carWeaponRecipeName != null && UnityEngine.Random.value <= 0.5f))
							{
								RePlayer.Instance.PlayerData.GetCarWeaponRecipe(carWeaponRecipeName, false, false);
								break;
							}
							RePlayer.Instance.PlayerData.GetCarPartRecipe(carPartRecipeName, false, false);
							break;
						}
					}
					else if (UnityEngine.Random.Range(0, 2) == 0)
					{
						// The other half splits evenly between trying tactic-then-diplomacy and
						// diplomacy-then-tactic. A true return ends the case, and a false one
						// tries the other.
						if (this.GetRandomTactic())
						{
							break;
						}
						if (this.GetRandomDiplomacy())
						{
							break;
						}
					}
					else
					{
						if (this.GetRandomDiplomacy())
						{
							break;
						}
						if (this.GetRandomTactic())
						{
							break;
						}
					}
				}
				// Three tickets: the fallback when no recipe, tactic or diplomacy was granted, and
				// the only BigSuccess reward in CheckVersion.
				this.GetGambleTicket();
				this.GetGambleTicket();
				this.GetGambleTicket();
				break;
			case EventInteractResult.Success:
				// Random.value is in [0, 1], so about 60% of successes give a resource of any
				// type, worth the base value times a second random fraction. In CheckVersion this
				// branch is always taken, so no ticket is given there.
				if (UnityEngine.Random.value <= 0.6f || ReGameDataController.Instance.Version == Version.CheckVersion)
				{
					PlayerArmy.Instance.PlayerTalk("一个普通扭蛋，看看里面有啥");
					RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.noLimit, this.GetBaseRewardValue() * UnityEngine.Random.value), this.GetEventItemPos());
				}
				else
				{
					PlayerArmy.Instance.PlayerTalk("扭蛋里有张赌博劵，不算太亏");
					this.GetGambleTicket();
				}
				break;
		}
	}

	/// <summary>
	/// Each result maps to a pool of indices into GlobalData.shiningStuffName, and one index is
	/// picked uniformly. Fail has only index 0 and BigFail only index 4, so those outcomes are
	/// fixed. The result must be one of the four handled values, since the initial empty list has
	/// no element to pick.
	/// </summary>
	private void GetShiningStuff(EventInteractResult result)
	{
		List<int> list = new List<int>();
		switch (result)
		{
			case EventInteractResult.BigSuccess:
				list = new List<int>
				{
					2,
					3,
					7
				};
				break;
			case EventInteractResult.Success:
				list = new List<int>
				{
					0,
					1,
					2,
					3,
					5,
					6,
					7
				};
				break;
			case EventInteractResult.Fail:
				list = new List<int>
				{
					0
				};
				break;
			case EventInteractResult.BigFail:
				list = new List<int>
				{
					4
				};
				break;
		}

		// Switches on the name stored at the picked index; a name with no matching case gives
		// nothing.
		switch (GlobalData.shiningStuffName[list[UnityEngine.Random.Range(0, list.Count)]])
		{
			case "一枚硬币":
				PlayerArmy.Instance.PlayerTalk("一枚硬币？那些混蛋把所有水潭都当成许愿池！");
				// A flat value of 1, not scaled by the base reward value.
				RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.money, 1f), this.GetEventItemPos());
				break;
			case "一块废铁":
				PlayerArmy.Instance.PlayerTalk("一枚废铁？别怪我没劝阻过你");
				RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.metal, this.GetBaseRewardValue() * 0.75f), this.GetEventItemPos());
				break;
			case "一块黄金":
				PlayerArmy.Instance.PlayerTalk("一块黄金？看来今天是我的幸运日");
				RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.money, this.GetBaseRewardValue() * 1.5f), this.GetEventItemPos());
				break;
			case "一枚钻戒":
				PlayerArmy.Instance.PlayerTalk("一枚钻戒？这绝对能卖个好价钱！");
				RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.money, this.GetBaseRewardValue() * 3f), this.GetEventItemPos());
				break;
			case "一枚地雷":
				PlayerArmy.Instance.PlayerTalk("一枚地雷？他们的布雷兵全是盲人吗？");
				// Spawns an explosion at the event point before the HP penalty.
				this.CreateExplodeAtPos(this.nowEventObject.transform.position, "地雷爆炸");
				this.BigFailPunishment(BigFailPunishmentType.LoseHp, 1f);
				break;
			case "一枚胸针":
				PlayerArmy.Instance.PlayerTalk("一枚胸针？谁这么不小心！");
				RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.money, this.GetBaseRewardValue() * 0.75f), this.GetEventItemPos());
				break;
			case "一台手机":
				PlayerArmy.Instance.PlayerTalk("一台手机？看来是不能用了");
				RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.elec, this.GetBaseRewardValue() * 1f), this.GetEventItemPos());
				break;
		case "一件饰品":
				PlayerArmy.Instance.PlayerTalk("一件饰品？看来是有人失恋了");
				GetRandomItem(new RewardTypeLimit[]
				{
					RewardTypeLimit.decoration,
				}, 1f, this.nowEventObject.transform.position);
				break;
		}
	}

	/// <summary>
	/// BigSuccess pays twice the base value across money, supply, oil, material and med types.
	/// Success pays the base value, Fail gives nothing, and BigFail costs morale at strength 1.
	/// </summary>
	private void SearchForItem(EventInteractResult result)
	{
		switch (result)
		{
			case EventInteractResult.BigSuccess:
				PlayerArmy.Instance.PlayerTalk("收获颇丰！");
				RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.money | RewardTypeLimit.supply | RewardTypeLimit.oil | RewardTypeLimit.material | RewardTypeLimit.med, this.GetBaseRewardValue() * 2f), this.GetEventItemPos());
				break;
			case EventInteractResult.Success:
				PlayerArmy.Instance.PlayerTalk("还算有所收获");
				RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.money | RewardTypeLimit.supply | RewardTypeLimit.oil | RewardTypeLimit.material | RewardTypeLimit.med, this.GetBaseRewardValue() * 1f), this.GetEventItemPos());
				break;
			case EventInteractResult.Fail:
				PlayerArmy.Instance.PlayerTalk("一无所获");
				break;
			case EventInteractResult.BigFail:
				PlayerArmy.Instance.PlayerTalk("纯属浪费时间！");
				this.BigFailPunishment(BigFailPunishmentType.LoseMor, 1f);
				break;
		}
	}

	/// <summary>
	/// Same payouts as SearchForItem, but only BigSuccess is free of harm. Success adds a light
	/// GetWound (0.1), and Fail and BigFail give no loot with wounds at 1 and 2.
	/// </summary>
	private void SearchForItemRadiation(EventInteractResult result)
	{
		switch (result)
		{
			case EventInteractResult.BigSuccess:
				PlayerArmy.Instance.PlayerTalk("非常干净利落的操作，下次可能没这么好运气了。");
				RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.money | RewardTypeLimit.supply | RewardTypeLimit.oil | RewardTypeLimit.material | RewardTypeLimit.med, this.GetBaseRewardValue() * 2f), this.GetEventItemPos());
				break;
			case EventInteractResult.Success:
				PlayerArmy.Instance.PlayerTalk("好险，我可不想再来一次了");
				RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.money | RewardTypeLimit.supply | RewardTypeLimit.oil | RewardTypeLimit.material | RewardTypeLimit.med, this.GetBaseRewardValue() * 1f), this.GetEventItemPos());
				this.BigFailPunishment(BigFailPunishmentType.GetWound, 0.1f);
				break;
			case EventInteractResult.Fail:
				PlayerArmy.Instance.PlayerTalk("撤退！队员受到辐射损伤！");
				this.BigFailPunishment(BigFailPunishmentType.GetWound, 1f);
				break;
			case EventInteractResult.BigFail:
				PlayerArmy.Instance.PlayerTalk("撤退！队员受到大量的辐射损伤！");
				this.BigFailPunishment(BigFailPunishmentType.GetWound, 2f);
				break;
		}
	}
}
