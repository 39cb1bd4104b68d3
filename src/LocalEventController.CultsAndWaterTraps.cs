/*
 * Resolves the player's choices at map events: each handler reacts to the outcome roll
 * (EventInteractResult) or to the picked choice index (eventChoiceSelectedID) with army speech,
 * buffs, rewards, morale or HP loss and changes to the current event object. Multi-step events
 * (oil drilling, potion mixing, bribe negotiation, water trap) keep their progress on that
 * object's EventPointData between calls. A step either closes the event with EventEnd or calls
 * RefreshEventDescribe so the player can choose again. The water trap runs on coroutines:
 * OpenWaterTrapCase stores waterTrapCover and starts ManageWaterTrap. ManageWaterTrap floods the
 * room while nowEventData.haveSpeTrap stays true, CheckIfWaterTrapFinished clears that flag, and
 * the fill loop then hands over to CloseWaterTrap to drain.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class LocalEventController : MonoBehaviour
{
    /// <summary>
    /// Both success outcomes give the whisper buff and differ only in its length (24 versus 12).
    /// Both failures give the curse for 999, and only BigFail also costs 10 morale. A result
    /// outside the four cases does nothing.
    /// </summary>
    private void WorshipScarecrow(EventInteractResult result)
    {
        switch (result)
        {
            case EventInteractResult.BigSuccess:
                PlayerArmy.Instance.PlayerTalk("有美妙的声音在往我脑子里钻！");

                //增加1天魔神低语
                EventAddBuffManager("魔神低语", 24);

                break;

            case EventInteractResult.Success:
                PlayerArmy.Instance.PlayerTalk("有奇怪的声音在往我脑子里钻！");

                //增加0.5天魔神低语
                EventAddBuffManager("魔神低语", 12);
                break;

            case EventInteractResult.Fail:
                PlayerArmy.Instance.PlayerTalk("头好痛...感觉不太对劲");

                //增加永久魔神诅咒
                EventAddBuffManager("魔神诅咒", 999);
                break;

            case EventInteractResult.BigFail:
                PlayerArmy.Instance.PlayerTalk("我看到了世界末日！");

                BigFailPunishment(BigFailPunishmentType.LoseMor, 10);

                //增加永久魔神诅咒
                EventAddBuffManager("魔神诅咒", 999);
                break;
        }
    }

    /// <summary>
    /// Only the two success outcomes set the event object on fire, and a plain Success still costs
    /// 1 morale. Both failures give the curse and leave the object unburnt, costing 2 or 10 morale.
    /// </summary>
    private void BurnScarecrow(EventInteractResult result)
    {
        switch (result)
        {
            case EventInteractResult.BigSuccess:
                PlayerArmy.Instance.PlayerTalk("邪恶清除！");

                //增加1天正义
                EventAddBuffManager("正义", 24);

                nowEventObject.GetComponent<EventPointData>().StartFire();


                break;

            case EventInteractResult.Success:
                PlayerArmy.Instance.PlayerTalk("这么诡异的东西还是烧了好");

                BigFailPunishment(BigFailPunishmentType.LoseMor, 1);

                nowEventObject.GetComponent<EventPointData>().StartFire();

                break;

            case EventInteractResult.Fail:
                PlayerArmy.Instance.PlayerTalk("头好痛...感觉不太对劲");

                BigFailPunishment(BigFailPunishmentType.LoseMor, 2);

                //增加永久魔神诅咒
                EventAddBuffManager("魔神诅咒", 999);
                break;

            case EventInteractResult.BigFail:
                PlayerArmy.Instance.PlayerTalk("我看到了世界末日！！！");

                BigFailPunishment(BigFailPunishmentType.LoseMor, 10);

                //增加永久魔神诅咒
                EventAddBuffManager("魔神诅咒", 999);
                break;
        }
    }

    /// <summary>
    /// Leaving needs no roll and always applies the curse.
    /// </summary>
    private void LeaveScarecrow()
    {
        PlayerArmy.Instance.PlayerTalk("头好痛...感觉不太对劲");

        //增加永久魔神诅咒
        EventAddBuffManager("魔神诅咒", 999);
    }

    /// <summary>
    /// Shows lore text only and changes no game state.
    /// </summary>
    private void SearchCultCamp0()
    {
        AreaGameController.Instance.ShowPaperInfo("古旧的书籍", "魔神说，给我你的肉。先知便割下自己的肉，肉很快复生了。魔神说，[u]给我肉的人，我会给他超越的力量[/u]，对笃信者的赏赐，不应当不丰厚。\\n\\n魔神说，给我你的血。先知便放出自己的血，血很快复生了。魔神说，[u]给我血的人，我会让他知晓未来[/u]，对笃信者的赏赐，不应当不丰厚。\\n\\n魔神说，给我你的骨。先知便折断自己的骨，骨很快复生了。魔神说，[u]给我骨的人，我会帮他消除灾厄，强化精神[/u]，对笃信者的赏赐，不应当不丰厚。");
    }

    private void SearchCultCamp1()
    {
        PlayerArmy.Instance.PlayerTalk("巨型稻草人的小号试验版本，兴许能卖点钱？");

        // Money reward sized by GetBaseRewardValue, dropped at GetEventItemPos.
        RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.money, GetBaseRewardValue()), GetEventItemPos());
    }

    private void SearchCultCamp2()
    {
        AreaGameController.Instance.ShowPaperInfo("写着潦草字迹的纸条", "利用那个漆黑小雕像，以及伊欧德之书中所记载的方法，我在众多信徒面前展现了“神迹”。之前编造的所谓“魔神”形象深入人心，目前来说，绝大多数信徒已经对我的先知身份深信不疑了。\\n\\n下一步，应当趁现在战争胶着的混乱时期，同时也是教团影响力和控制力大减之时，在农夫，难民，流寇等低教育低收入人群中大肆传播、扩大我们“魔神教”的影响力，并鼓动那些对国家现状和战争不满者的极端情绪。很快，他们都会死心塌地为“魔神教”卖命的！");
    }

    /// <summary>
    /// A cursed team gets only the curse lifted and no willpower. An uncursed team gets +1
    /// willpower on every formation member.
    /// </summary>
    private void PourBone()
    {
        if (RePlayer.Instance.PlayerData.TeamHaveBuff("魔神诅咒"))
        {
            RemoveCultCurse();
        }
        else
        {
            PlayerArmy.Instance.PlayerTalk("某种钢铁般的意识注入了我们大脑");

            // One bonus object with only the wil slot set to 1 is built once. It is added to each
            // hero's baseSpeAddData, and its description text is also made once for the head
            // popups.
            HeroSpeAddData heroSpeAddData = new HeroSpeAddData();
            heroSpeAddData.heroSpeAddData[(int)HeroSpeAddDataType.wil] = 1;

            string s = ReGameDataController.Instance.GetSpeDescribeText(heroSpeAddData, false);

            // heroSkeleton is indexed with the same i as formation, so it must hold at least as
            // many entries in the same order.
            for (int i = 0; i < RePlayer.Instance.PlayerData.formation.Count; i++)
            {
                RePlayer.Instance.PlayerData.formation[i].baseSpeAddData += heroSpeAddData;
                PlayerArmy.Instance.heroSkeleton[i].GetComponent<Hero>().HeroHeadShow(s);
            }
        }
    }

    private void PourMeat()
    {
        PlayerArmy.Instance.PlayerTalk("有美妙的声音在往我脑子里钻！");

        //增加3天魔神低语
        EventAddBuffManager("魔神低语", 72);
    }

    private void PourBlood()
    {
        PlayerArmy.Instance.PlayerTalk("别在意，只是邪教在蛊惑人心罢了");

        PlayerArmy.Instance.PlayerTalk("有人在低语：更多的杀戮！更多的鲜血！未来这么绝望吗？");

        //增加3天魔神之眼
        EventAddBuffManager("魔神之眼", 72);
    }

    /// <summary>
    /// Public and guarded, so calling it on a team without the curse shows no lines and removes
    /// nothing.
    /// </summary>
    public void RemoveCultCurse()
    {
        //魔神诅咒解除
        if (RePlayer.Instance.PlayerData.TeamHaveBuff("魔神诅咒"))
        {
            PlayerArmy.Instance.PlayerTalk("感觉舒服多了");
            PlayerArmy.Instance.PlayerTalk("魔神诅咒的效果已经消除");
            RePlayer.Instance.PlayerData.TeamRemoveBuff("魔神诅咒");
        }
    }

    /// <summary>
    /// Each outcome changes the ruin's scale evenly on all axes: BigSuccess -0.16, Success -0.08,
    /// Fail -0.02, and BigFail +0.16. From scale 1, five BigSuccesses reach 0.20, and ten Successes
    /// reach 0.20 (nine leave 0.28).
    /// </summary>
    private void MoveHugeRuin(EventInteractResult result)
    {
        switch (result)
        {
            case EventInteractResult.BigSuccess:
                PlayerArmy.Instance.PlayerTalk("工作卓有成效，清理了大量石块");
                nowEventObject.transform.localScale -= Vector3.one * 0.16f;
                break;

            case EventInteractResult.Success:
                PlayerArmy.Instance.PlayerTalk("清理了部分石块，废墟堆变小了些");
                nowEventObject.transform.localScale -= Vector3.one * 0.08f;
                break;

            case EventInteractResult.Fail:
                PlayerArmy.Instance.PlayerTalk("只搬了一点就腰酸背痛了");
                nowEventObject.transform.localScale -= Vector3.one * 0.02f;
                break;

            case EventInteractResult.BigFail:
                PlayerArmy.Instance.PlayerTalk("糟糕！上面落下了更多的瓦砾！");
                nowEventObject.transform.localScale += Vector3.one * 0.16f;
                break;
        }

        // Only x is tested, which is enough because every change above is uniform.
        if (nowEventObject.transform.localScale.x <= 0.25f)
        {
            PlayerArmy.Instance.PlayerTalk("这种活我永远不想干第二次了");
            // Scale goes back to 1 because the cleared look comes from a different sprite. It is
            // loaded from "Indoor/Furniture/" plus the current sprite name plus "End".
            nowEventObject.transform.localScale = Vector3.one;
            nowEventObject.GetComponent<SpriteRenderer>().sprite = (Sprite)Resources.Load("Indoor/Furniture/" + nowEventObject.GetComponent<SpriteRenderer>().sprite.name + "End", typeof(Sprite));
            // Both success and fail routes of the picked choice now point to event ID 1, so later
            // picks of that choice lead there whatever the roll.
            nowEventObject.GetComponent<EventPointData>().nowEventData.eventChoices[eventChoiceSelectedID].successEventID = 1;
            nowEventObject.GetComponent<EventPointData>().nowEventData.eventChoices[eventChoiceSelectedID].failEventID = 1;
        }
    }

    /// <summary>
    /// The roll is ignored; the armour buff is always added for 12.
    /// </summary>
    private void PutOnSuperDef(EventInteractResult result)
    {
        PlayerArmy.Instance.PlayerTalk("这身装备简直刀枪不入！可惜实在太过沉重了");

        //增加0.5天护甲的加成
        EventAddBuffManager("超重型防爆装备", 12);
    }

    /// <summary>
    /// The roll is ignored; the explosives buff is always added for 999.
    /// </summary>
    private void OpenHugeBombCase(EventInteractResult result)
    {
        PlayerArmy.Instance.PlayerTalk("搬运时得小心点，我可不想变成肉酱");

        //获得永久炸药加成
        EventAddBuffManager("充足炸药", 999);
    }

    /// <summary>
    /// Choice index i stands for branch mission i+2 and for event i+1. For example, choice 0 checks
    /// mission 2 and, if that has not happened, routes its success to event 1. If it has happened,
    /// only the mouse text is shown and the routing stays unchanged.
    /// </summary>
    private void JumpBillBoard()
    {
        if (ReGameController.Instance.worldData.BranchMissionHappened.Contains(eventChoiceSelectedID + 2))
        {
            //提示已经开始一个悬赏了
            ReGameController.Instance.ShowTextOnMouse("已接受过该悬赏");
        }
        else
        {
            nowEventObject.GetComponent<EventPointData>().nowEventData.eventChoices[eventChoiceSelectedID].successEventID = eventChoiceSelectedID + 1;
        }
    }

    /// <summary>
    /// eventChoiceSelectedID is the drilling strength. Stronger than speOilWellEvent.maxStrength
    /// costs 2 attempts (leftTime), lowers the cap by 2 and adds no depth. Otherwise the pick costs
    /// 1 attempt and adds 2^strength metres. Hitting targetDepth exactly pays oil and finishes
    /// branch mission "6". Overshooting or running out of attempts sets the well on fire and ends
    /// the event.
    /// </summary>
    private void SpeOilWellDig(EventInteractResult result)
    {
        if (eventChoiceSelectedID > nowEventObject.GetComponent<EventPointData>().speOilWellEvent.maxStrength)
        {
            nowEventObject.GetComponent<EventPointData>().speOilWellEvent.leftTime -= 2;

            PlayerArmy.Instance.PlayerTalk("糟糕！钻探力度过大，钻机受损");

            // The cap is lowered by 2 but never below 0.
            if (nowEventObject.GetComponent<EventPointData>().speOilWellEvent.maxStrength > 0)
            {
                nowEventObject.GetComponent<EventPointData>().speOilWellEvent.maxStrength = Mathf.Max(0, nowEventObject.GetComponent<EventPointData>().speOilWellEvent.maxStrength - 2);
            }

            // Even the failed branch can use up the last attempts and end the event.
            if (nowEventObject.GetComponent<EventPointData>().speOilWellEvent.leftTime <= 0)
            {
                //音效
                NGUITools.PlaySound(Resources.Load("Sound/BigFail") as AudioClip);

                PlayerArmy.Instance.PlayerTalk("这下机器彻底报废了");

                nowEventObject.GetComponent<EventPointData>().StartFire();

                EventEnd();
            }
            else
            {
                //音效
                NGUITools.PlaySound(Resources.Load("Sound/Fail") as AudioClip);

                RefreshEventDescribe();
            }
        }
        else
        {
            nowEventObject.GetComponent<EventPointData>().speOilWellEvent.leftTime -= 1;

            // Choice 0 always resets the cap to 3, whatever it was before, so the weakest dig is
            // the way to win back strength.
            if (eventChoiceSelectedID == 0)
            {
                //如果是最弱选项，则增加最高强度
                nowEventObject.GetComponent<EventPointData>().speOilWellEvent.maxStrength = 3;
            }
            else
            {
                //如果挖掘力度没超，有50%降低下一次强度上限
                if (nowEventObject.GetComponent<EventPointData>().speOilWellEvent.maxStrength > 0 && Random.Range(0, 2) == 0)
                {
                    nowEventObject.GetComponent<EventPointData>().speOilWellEvent.maxStrength -= 1;
                }
            }

            // Depth per strength: 0→1, 1→2, 2→4, 3→8. For a target of 7, picks 2, 1, 0 give 4+2+1
            // and hit it exactly.
            int addDepth = (int)(Mathf.Pow(2, eventChoiceSelectedID));
            nowEventObject.GetComponent<EventPointData>().speOilWellEvent.nowDepth += addDepth;

            // Depth is tested before attempts, so reaching the exact target on the last attempt
            // still counts as success.
            if (nowEventObject.GetComponent<EventPointData>().speOilWellEvent.nowDepth == nowEventObject.GetComponent<EventPointData>().speOilWellEvent.targetDepth)
            {
                //音效
                NGUITools.PlaySound(Resources.Load("Sound/BigSuccess") as AudioClip);

                PlayerArmy.Instance.PlayerTalk("壮观的黑色喷泉！我们成功了！");

                // Oil reward is ten times the base reward value.
                RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.oil, GetBaseRewardValue() * 10), GetEventItemPos());

                MissionController.Instance.FinishBranchMission("6");

                EventEnd();
            }
            else if (nowEventObject.GetComponent<EventPointData>().speOilWellEvent.nowDepth > nowEventObject.GetComponent<EventPointData>().speOilWellEvent.targetDepth)
            {
                //音效
                NGUITools.PlaySound(Resources.Load("Sound/BigFail") as AudioClip);

                PlayerArmy.Instance.PlayerTalk("挖掘过深，钻机彻底损坏了！");

                nowEventObject.GetComponent<EventPointData>().StartFire();

                EventEnd();
            }
            else if (nowEventObject.GetComponent<EventPointData>().speOilWellEvent.leftTime <= 0)
            {
                //音效
                NGUITools.PlaySound(Resources.Load("Sound/BigFail") as AudioClip);

                PlayerArmy.Instance.PlayerTalk("挖掘次数达到上限，钻机彻底损坏了！");

                nowEventObject.GetComponent<EventPointData>().StartFire();

                EventEnd();
            }
            else
            {
                //音效
                NGUITools.PlaySound(Resources.Load("Sound/Success") as AudioClip);

                PlayerArmy.Instance.PlayerTalk(LTLocalization.GetText("钻探深度增加了#AddDepth#米").Replace("#AddDepth#", addDepth.ToString()), true);

                RefreshEventDescribe();
            }
        }
    }

    /// <summary>
    /// The roll is ignored; branch mission "11" is always handed out before the dialogue.
    /// </summary>
    private void ListenStrangeDoctor(EventInteractResult result)
    {
        GetRandomBranchMission("11");

        NpcTalk("我前天路过一片无人荒野时，捡到了个专业防毒面具。可这玩意儿一般只出现在精密的化学实验室里，你们说奇怪不？");

        PlayerArmy.Instance.PlayerTalk("确实，有空我们会去探查一下");
    }

    private void ReadDrugPaper()
    {
        AreaGameController.Instance.ShowPaperInfo("实验日志", "7月6日\\n加入大量的1号试剂，此后不论是否加入2或3号试剂，结果均表现为剧毒的挥发性液体，似乎可作为攻击手段使用。\\n\\n7月7日\\n这次试着加入大量2号试剂，产生了一种非常易燃易爆的化合物，幸好没有发生意外。而如果加入3号试剂为主，会产生大量的强力治疗性药剂，可惜这种药剂的利润率太低，意义不大。\\n\\n7月10日\\n交货时间又快到了，虽然不想制备那种货，但我的化疗账单快到期了，没有多少选择的余地。不过这次可以尝试一种新的配比，让枯燥的工作变得稍微有趣些。\\n\\n7月11日\\n没想到这种精妙的方法在眼皮子底下藏了这么久！3种试剂均衡加入，就可以制成超高纯度的成品，这种货在黑市上简直就是无价之宝。可惜实验室剩余原料不足，必须尽快采购。");
    }

    /// <summary>
    /// Each pick appends its choice index to AddPotionList, and index minus 1 is the reagent slot,
    /// so the reagent choices must be IDs 1 to 3. At three or more entries the mix resolves in
    /// priority order: two or more of reagent 1 gives poison, then reagent 2 gives an explosion,
    /// then reagent 3 gives medicine. Only a mix with no reagent counted twice pays money and
    /// lowers resistance strength by 5.
    /// </summary>
    private void AddDrugPotion(EventInteractResult result)
    {
        nowEventObject.GetComponent<EventPointData>().AddPotionList.Add(eventChoiceSelectedID);

        if(nowEventObject.GetComponent<EventPointData>().AddPotionList.Count >= 3)
        {
            // Counts per reagent; e.g. list [3,3,1] gives {1,0,2} and so resolves to medicine.
            int[] numG = new int[3];
            for (int i = 0; i < nowEventObject.GetComponent<EventPointData>().AddPotionList.Count; i++)
            {
                numG[nowEventObject.GetComponent<EventPointData>().AddPotionList[i] - 1]++;
            }

            if (numG[0] >= 2)
            {
                //音效
                NGUITools.PlaySound(Resources.Load("Sound/BigFail") as AudioClip);

                CreateExplodeAtPos(nowEventObject.transform.position, "猛毒");

                // Poison and explosion both cost HP through the same punishment with value 2.
                BigFailPunishment(BigFailPunishmentType.LoseHp, 2f);

                PlayerArmy.Instance.PlayerTalk("生成了大量剧毒的气体...该死");
            }
            else if (numG[1] >= 2)
            {
                //音效
                NGUITools.PlaySound(Resources.Load("Sound/BigFail") as AudioClip);

                CreateExplodeAtPos(nowEventObject.transform.position, "地雷爆炸");

                BigFailPunishment(BigFailPunishmentType.LoseHp, 2f);

                PlayerArmy.Instance.PlayerTalk("发生了猛烈的爆炸...该死");
            }
            else if (numG[2] >= 2)
            {
                //音效
                NGUITools.PlaySound(Resources.Load("Sound/BigSuccess") as AudioClip);

                RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.med, GetBaseRewardValue() * 5), GetEventItemPos());

                PlayerArmy.Instance.PlayerTalk("生成了一些治愈性药剂，正确的选择");
            }
            else
            {
                //音效
                NGUITools.PlaySound(Resources.Load("Sound/BigSuccess") as AudioClip);

                // The balanced mix pays ten times the base reward, double the medicine reward's
                // factor of five.
                RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.money, GetBaseRewardValue() * 10), GetEventItemPos());

                PlayerArmy.Instance.PlayerTalk("这玩意儿能卖个大价钱，不过革命总部对此可能会有点“意见”");

                ReGameController.Instance.ChangeResistStrength(-5);
            }

            EventEnd();
        }
        else
        {
            //音效
            NGUITools.PlaySound(Resources.Load("Sound/Success") as AudioClip);

            // While under three entries, the choice's own text is used as the potion name in the
            // message.
            PlayerArmy.Instance.PlayerTalk(LTLocalization.GetText("加入了一份#PotionName#").Replace("#PotionName#", nowEventObject.GetComponent<EventPointData>().nowEventData.eventChoices[eventChoiceSelectedID].choiceText), true);
        }
    }

    /// <summary>
    /// Dialogue only; the roll is ignored.
    /// </summary>
    private void TalkSpeReArmy0(EventInteractResult result)
    {
        NpcTalk("你们一定听说过，著名的腐败政客萨希尔！总部有确切情报，这混蛋就躲在附近");
    }

    private void TalkSpeReArmy1(EventInteractResult result)
    {
        NpcTalk("很简单，尽量活捉那家伙就行了。不过要小心，那些高价雇来的保镖可不是吃素的。");
    }

    private void TalkSpeReArmy2(EventInteractResult result)
    {
        NpcTalk("如你所见，我的队员们经过长途跋涉已经疲惫不堪，恐怕无法继续追击下去了");
    }

    /// <summary>
    /// Hands out branch mission "9", the same ID that both the hand-over and the negotiation later
    /// finish.
    /// </summary>
    private void AcceptCaptureMission()
    {
        GetRandomBranchMission("9");

        NpcTalk("非常感谢，祝你们好运！");

        PlayerArmy.Instance.PlayerTalk("没问题，交给我们吧");
    }

    /// <summary>
    /// Dialogue only; it opens the bribe offer and changes no state.
    /// </summary>
    private void StartTalkSpeOfficer()
    {
        PlayerArmy.Instance.PlayerTalk("那要看你愿意出多少了");

        NpcTalk("很好很好，100资金，就当各位没见过我，如何？");
    }

    /// <summary>
    /// Handing the officer over raises resistance strength by 5 plus half of treasureLv. For
    /// example, treasureLv 4 gives 7.
    /// </summary>
    private void TurnOfficerOverSpe()
    {
        PlayerArmy.Instance.PlayerTalk("带着你那些沾血的臭钱，去接受审判吧！");

        NpcTalk("该死！饶命啊！我加价！我加价！");

        ReGameController.Instance.ChangeResistStrength(5 + treasureLv * 0.5f);
        // Smoke is spawned under the event object's parent at its position before the object is
        // destroyed.
        ReGameController.Instance.CreateSmoke(nowEventObject.transform.parent, nowEventObject.transform.position);
        MissionController.Instance.FinishBranchMission("9");
        // Destroy is requested before EventEnd runs.
        Destroy(nowEventObject);
        EventEnd();
    }

    /// <summary>
    /// One negotiation round with the officer. Choices 0 and 1 behave identically: they cost 5 own
    /// patience, add 5 to the enemy's and scale moneyNum by 1.4, 1.2, 1.1 or 0.8 by outcome,
    /// rounded. Choice 2 lowers enemy patience, and choice 3 raises own patience. The change in
    /// (self minus enemy) patience is then added to the base chance of choices 0 and 1.
    /// </summary>
    private void TalkSpeOfficer(EventInteractResult result)
    {
        SpeNegotiateEvent speNegotiateEvent = nowEventObject.GetComponent<EventPointData>().speNegotiateEvent;
        // Captured before any change so that differP measures only this round's shift.
        int thisRoundP = speNegotiateEvent.selfPatient - speNegotiateEvent.enemyPatient;
        switch (eventChoiceSelectedID)
        {
            case 0:
                speNegotiateEvent.enemyPatient += 5;
                speNegotiateEvent.selfPatient -= 5;
                switch (result)
                {
                    case EventInteractResult.BigSuccess:
                        NpcTalk("说得好，我愿意加价！");
                        // Rounded each round, so 100 raised by Success then Fail becomes 120 and
                        // then 132.
                        speNegotiateEvent.moneyNum = Mathf.RoundToInt(speNegotiateEvent.moneyNum * 1.4f);
                        break;
                    case EventInteractResult.Success:
                        NpcTalk("好吧好吧，加价总行了吧！");
                        speNegotiateEvent.moneyNum = Mathf.RoundToInt(speNegotiateEvent.moneyNum * 1.2f);
                        break;
                    case EventInteractResult.Fail:
                        NpcTalk("稍微加点价，就当给你们个面子！");
                        speNegotiateEvent.moneyNum = Mathf.RoundToInt(speNegotiateEvent.moneyNum * 1.1f);
                        break;
                    case EventInteractResult.BigFail:
                        NpcTalk("我就这么多钱，没得商量！");
                        speNegotiateEvent.moneyNum = Mathf.RoundToInt(speNegotiateEvent.moneyNum * 0.8f);
                        break;
                }
                break;
            case 1:
                speNegotiateEvent.enemyPatient += 5;
                speNegotiateEvent.selfPatient -= 5;
                switch (result)
                {
                    case EventInteractResult.BigSuccess:
                        NpcTalk("说得好，我愿意加价！");
                        speNegotiateEvent.moneyNum = Mathf.RoundToInt(speNegotiateEvent.moneyNum * 1.4f);
                        break;
                    case EventInteractResult.Success:
                        NpcTalk("好吧好吧，加价总行了吧！");
                        speNegotiateEvent.moneyNum = Mathf.RoundToInt(speNegotiateEvent.moneyNum * 1.2f);
                        break;
                    case EventInteractResult.Fail:
                        NpcTalk("稍微加点价，就当给你们个面子！");
                        speNegotiateEvent.moneyNum = Mathf.RoundToInt(speNegotiateEvent.moneyNum * 1.1f);
                        break;
                    case EventInteractResult.BigFail:
                        NpcTalk("我就这么多钱，没得商量！");
                        speNegotiateEvent.moneyNum = Mathf.RoundToInt(speNegotiateEvent.moneyNum * 0.8f);
                        break;
                }
                break;
            case 2:
                switch (result)
                {
                    case EventInteractResult.BigSuccess:
                        PlayerArmy.Instance.PlayerTalk("很好，对方的耐心大大下降了");
                        speNegotiateEvent.enemyPatient -= 40;
                        break;
                    case EventInteractResult.Success:
                        PlayerArmy.Instance.PlayerTalk("很好，对方的耐心下降了");
                        speNegotiateEvent.enemyPatient -= 20;
                        break;
                    case EventInteractResult.Fail:
                        PlayerArmy.Instance.PlayerTalk("对方的耐心下降了一点");
                        speNegotiateEvent.enemyPatient -= 5;
                        break;
                    case EventInteractResult.BigFail:
                        PlayerArmy.Instance.PlayerTalk("糟糕，对方看穿了我们的伎俩，耐心反而上升了");
                        speNegotiateEvent.enemyPatient += 20;
                        break;
                }
                break;
            case 3:
                switch (result)
                {
                    case EventInteractResult.BigSuccess:
                        PlayerArmy.Instance.PlayerTalk("先冷静下来制定详细的策略吧");
                        speNegotiateEvent.selfPatient += 40;
                        break;
                    case EventInteractResult.Success:
                        PlayerArmy.Instance.PlayerTalk("先冷静一下吧");
                        speNegotiateEvent.selfPatient += 20;
                        break;
                    case EventInteractResult.Fail:
                        PlayerArmy.Instance.PlayerTalk("只冷静下来一点点");
                        speNegotiateEvent.selfPatient += 5;
                        break;
                    case EventInteractResult.BigFail:
                        PlayerArmy.Instance.PlayerTalk("再这么拖时间，队员的耐心只会越来越差");
                        speNegotiateEvent.selfPatient -= 20;
                        break;
                }
                break;
        }

        // Both patiences stay within 0 to 100. A BigSuccess on choice 2 against enemy patience 10
        // clamps to 0, so the shift counts only 10, not 40.
        speNegotiateEvent.selfPatient = Mathf.Clamp(speNegotiateEvent.selfPatient, 0, 100);
        speNegotiateEvent.enemyPatient = Mathf.Clamp(speNegotiateEvent.enemyPatient, 0, 100);

        int newP = speNegotiateEvent.selfPatient - speNegotiateEvent.enemyPatient;
        int differP = newP - thisRoundP;
        // Example: self 50 and enemy 50 give 0; a choice 2 Success drops the enemy to 30, so
        // choices 0 and 1 gain 20 base chance. A choice 0 pick moves the gap by -10 and lowers
        // them by 10.
        nowEventObject.GetComponent<EventPointData>().nowEventData.eventChoices[0].baseChance += differP;
        nowEventObject.GetComponent<EventPointData>().nowEventData.eventChoices[1].baseChance += differP;

        speNegotiateEvent.nowRound++;

        // The deal closes after the last round or when either side's patience reaches 0. The
        // officer then pays the current moneyNum and branch mission "9" is finished.
        if (speNegotiateEvent.nowRound > speNegotiateEvent.totalRound || speNegotiateEvent.selfPatient <= 0 || speNegotiateEvent.enemyPatient <= 0)
        {
            PlayerArmy.Instance.PlayerTalk("滚吧，别让我们再看到你！");

            NpcTalk("时间差不多了，我会按约定价格付你们一笔钱的");

            RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.money, speNegotiateEvent.moneyNum), nowEventObject.transform.position);

            MissionController.Instance.FinishBranchMission("9");

            EventEnd();
        }
        else
        {
            // Otherwise the event stays open with the updated text for the next round.
            RefreshEventDescribe();
        }
    }


    /// <summary>
    /// Only success outcomes disable a part of the trap; failures just say so and leave the choice
    /// available to retry.
    /// </summary>
    private void StopWaterTrap(EventInteractResult result)
    {
        switch (result)
        {
            case EventInteractResult.BigSuccess:
                CheckIfWaterTrapFinished();
                break;

            case EventInteractResult.Success:
                CheckIfWaterTrapFinished();
                break;

            case EventInteractResult.Fail:
                PlayerArmy.Instance.PlayerTalk("破解失败，再试试吧！", false, 1);
                break;

            case EventInteractResult.BigFail:
                PlayerArmy.Instance.PlayerTalk("破解失败，再试试吧！", false, 1);
                break;
        }
    }

    /// <summary>
    /// Hides the picked choice and its button. Hidden choices slow the water in ManageWaterTrap,
    /// and when all of them are hidden haveSpeTrap is cleared, which makes that coroutine switch to
    /// draining.
    /// </summary>
    private void CheckIfWaterTrapFinished()
    {
        nowEventObject.GetComponent<EventPointData>().nowEventData.eventChoices[eventChoiceSelectedID].hide = true;
        eventButton[eventChoiceSelectedID].SetActive(false);

        bool haveRest = false;
        for (int i = 0; i < nowEventObject.GetComponent<EventPointData>().nowEventData.eventChoices.Length; i++)
        {
            if (!nowEventObject.GetComponent<EventPointData>().nowEventData.eventChoices[i].hide)
            {
                haveRest = true;
                break;
            }
        }

        if (!haveRest)
        {
            // Cleared before EventEnd; the fill coroutine sees the flag on its next tick.
            nowEventObject.GetComponent<EventPointData>().nowEventData.haveSpeTrap = false;
            EventEnd();
            PlayerArmy.Instance.PlayerTalk("呼~机关彻底报废了，总算又逃过一劫");
            PlayerArmy.Instance.PlayerTalk("泡澡感觉不赖，但还是别来第二次了", 4);
        }
        else
        {
            PlayerArmy.Instance.PlayerTalk("破坏部分机关，出水速度变慢了");
        }
    }

    /// <summary>
    /// Every tick of at least 0.01 s of real time, unaffected by time scale, the water cover's y
    /// scale rises by 0.002 minus 0.0003 per hidden choice and is capped at 1. With two hidden
    /// choices it rises 0.0014 a tick, and from 0 with none hidden it takes 250 ticks to reach 0.5.
    /// </summary>
    private IEnumerator ManageWaterTrap()
    {
        float nextLoseHp = 1;
        while (true)
        {
            yield return new WaitForSecondsRealtime(0.01f);

            // Checks null before the component, so a removed event object also stops the flooding.
            if (nowEventObject != null && nowEventObject.GetComponent<EventPointData>().nowEventData.haveSpeTrap)
            {
                int hideNum = 0;
                for (int i = 0; i < nowEventObject.GetComponent<EventPointData>().nowEventData.eventChoices.Length; i++)
                {
                    if (nowEventObject.GetComponent<EventPointData>().nowEventData.eventChoices[i].hide)
                    {
                        hideNum++;
                    }
                }
                waterTrapCover.transform.localScale = new Vector3(waterTrapCover.transform.localScale.x, Mathf.Min(1, waterTrapCover.transform.localScale.y + 0.002f - hideNum * 0.0003f), waterTrapCover.transform.localScale.z);
                // The filling sound is at y*2 and the pouring sound at 1 - y*2, so pouring fades
                // out as the water nears 0.5. For example, at y 0.3 the pour volume is 0.4.
                waterTrapCover.GetComponent<AudioSource>().volume = waterTrapCover.transform.localScale.y * 2;
                if (!waterTrapCover.GetComponent<AudioSource>().isPlaying)
                {
                    waterTrapCover.GetComponent<AudioSource>().Play();
                }

                waterTrapCover.transform.Find("PourWaterSound").GetComponent<AudioSource>().volume = 1 - waterTrapCover.transform.localScale.y * 2;
                if (!waterTrapCover.transform.Find("PourWaterSound").GetComponent<AudioSource>().isPlaying && waterTrapCover.transform.Find("PourWaterSound").GetComponent<AudioSource>().volume>0)
                {
                    waterTrapCover.transform.Find("PourWaterSound").GetComponent<AudioSource>().Play();
                }
                else if (waterTrapCover.transform.Find("PourWaterSound").GetComponent<AudioSource>().isPlaying && waterTrapCover.transform.Find("PourWaterSound").GetComponent<AudioSource>().volume == 0)
                {
                    waterTrapCover.transform.Find("PourWaterSound").GetComponent<AudioSource>().Stop();
                }

                // The timer keeps falling while the water is low, so damage hits on the first tick
                // past 0.5 and then again every 100 ticks.
                nextLoseHp -= 0.01f;
                if (waterTrapCover.transform.localScale.y > 0.5f && nextLoseHp < 0)
                {
                    nextLoseHp = 1;
                    // Damage grows with depth above half: at y 0.8 it is 3 per hit.
                    PlayerArmy.Instance.FormationTakeDamage((waterTrapCover.transform.localScale.y - 0.5f) * 10);

                    //音效
                    NGUITools.PlaySound(Resources.Load("Sound/呛水") as AudioClip);
                }

            }
            else
            {
                // Starts the drain and ends this loop, so only one of the two coroutines drives
                // the cover at a time.
                StartCoroutine(CloseWaterTrap());
                break;
            }
        }
    }

    /// <summary>
    /// Lowers the water by 0.01 per tick, about 100 ticks from full. Both sounds are set to y*2, so
    /// the pouring sound plays again while draining.
    /// </summary>
    private IEnumerator CloseWaterTrap()
    {
        while (true)
        {
            yield return new WaitForSecondsRealtime(0.01f);

            waterTrapCover.transform.localScale = new Vector3(waterTrapCover.transform.localScale.x, waterTrapCover.transform.localScale.y - 0.01f, waterTrapCover.transform.localScale.z);
            waterTrapCover.GetComponent<AudioSource>().volume = waterTrapCover.transform.localScale.y * 2;

            waterTrapCover.transform.Find("PourWaterSound").GetComponent<AudioSource>().volume = waterTrapCover.transform.localScale.y * 2;
            if (!waterTrapCover.transform.Find("PourWaterSound").GetComponent<AudioSource>().isPlaying && waterTrapCover.transform.Find("PourWaterSound").GetComponent<AudioSource>().volume > 0)
            {
                waterTrapCover.transform.Find("PourWaterSound").GetComponent<AudioSource>().Play();
            }
            else if (waterTrapCover.transform.Find("PourWaterSound").GetComponent<AudioSource>().isPlaying && waterTrapCover.transform.Find("PourWaterSound").GetComponent<AudioSource>().volume == 0)
            {
                waterTrapCover.transform.Find("PourWaterSound").GetComponent<AudioSource>().Stop();
            }

            // At or below 0 the y scale is set back to 0.01 rather than 0, and both sounds are
            // stopped before the loop ends.
            if (waterTrapCover.transform.localScale.y <= 0)
            {
                waterTrapCover.transform.localScale = new Vector3(waterTrapCover.transform.localScale.x, 0.01f, waterTrapCover.transform.localScale.z);
                waterTrapCover.GetComponent<AudioSource>().Stop();
                waterTrapCover.transform.Find("PourWaterSound").GetComponent<AudioSource>().Stop();
                break;
            }
        }
    }

    private void OpenWaterTrapCase(EventInteractResult result)
    {
        PlayerArmy.Instance.PlayerTalk("这是个陷阱！整个房间开始不断注水！");
        PlayerArmy.Instance.PlayerTalk("得赶紧想办法关闭机关，在我们淹死之前！",4);
        // The room index comes from the choice's callSpeFucParam through int.Parse, which throws
        // on non-numeric text. The cover is the child "WaterTrapCover" under that room's
        // roomAbove.
        waterTrapCover = RoomController.Instance.rooms[int.Parse(nowEventObject.GetComponent<EventPointData>().nowEventData.eventChoices[eventChoiceSelectedID].callSpeFucParam)].GetComponent<OneRoomController>().roomAbove.transform.Find("WaterTrapCover").gameObject;
        // Each call starts its own ManageWaterTrap loop.
        StartCoroutine(ManageWaterTrap());
    }

    /// <summary>
    /// Gives only hints about the trap by outcome; BigFail alone costs 1 morale.
    /// </summary>
    private void CheckWaterTrapCase(EventInteractResult result)
    {
        switch (result)
        {
            case EventInteractResult.BigSuccess:
                PlayerArmy.Instance.PlayerTalk("半干的的水渍，周围湿润的痕迹，看来这附近有个和水有关的陷阱");
                PlayerArmy.Instance.PlayerTalk("那我们最好先做足准备了",4);
                break;

            case EventInteractResult.Success:
                PlayerArmy.Instance.PlayerTalk("真奇怪，这附近有大量水渍和铁锈，似乎被长期浸泡过？");
                break;


            case EventInteractResult.Fail:
                PlayerArmy.Instance.PlayerTalk("看不出有什么特别的");
                break;

            case EventInteractResult.BigFail:
                PlayerArmy.Instance.PlayerTalk("纯属浪费时间！");
                BigFailPunishment(BigFailPunishmentType.LoseMor, 1);
                break;
        }
    }

    private void OpenTrapWeaponCase(EventInteractResult result)
    {
        // The event's haveSpeTrap flag alone decides between an explosion with HP loss and one
        // weapon reward at the object's position.
        if (nowEventObject.GetComponent<EventPointData>().nowEventData.haveSpeTrap)
        {
            PlayerArmy.Instance.PlayerTalk("这是个陷阱！谁这么恶趣味");
            CreateExplodeAtPos(nowEventObject.transform.position);
            BigFailPunishment(BigFailPunishmentType.LoseHp, 2f);
        }
        else
        {
            PlayerArmy.Instance.PlayerTalk("不错的武器，怎么会出现在这种鬼地方？");
            GetRandomItem(new RewardTypeLimit[] { RewardTypeLimit.weapon }, 1, nowEventObject.transform.position);
        }
    }
}
