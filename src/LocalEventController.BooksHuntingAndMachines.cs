/*
 * Applies the outcomes of map event choices: eating sugar beans, reading books, tracking and
 * fighting animals, using a console, machine tools and experiments, mixing potions, and staging a
 * cannon trap, an ambush and a final boss car. Most handlers receive an EventInteractResult and
 * scale rewards or penalties by it. Several read the chosen option's callSpeFucParam from the
 * EventPointData on nowEventObject, indexed by eventChoiceSelectedID. Rewards and harm go out
 * through the RePlayer, PlayerArmy and ReGameController singletons. Some handlers store the chosen
 * ID in shared fields that later calls read, so ChangeCannonAngle must run before
 * ManageCannonVault and SetBombBossRate before EndFinalBossCar.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

public partial class LocalEventController : MonoBehaviour {

    /// <summary>
    /// Gives the whole team a timed buff with a time of 120 and records in player prefs that this
    /// bean was taken. The bean index picks the single stat. Indices 0 to 4 roll a flat attribute
    /// bonus from 2 to 10, because Unity's integer Random.Range excludes its upper bound. The buff
    /// name is the raw text key, not localized.
    /// </summary>
    void TakeSugarBean(string beanIDString)
    {
        // int.Parse throws on a non-numeric parameter, before any state has changed.
        int beanID = int.Parse(beanIDString);
        // Column 0 of SugarBeanText is both the pref key marking this bean as taken and the buff
        // name; column 1 is the text spoken at the end.
        ReGameDataController.playerPrefData.playerPrefData.SetKey(GlobalData.SugarBeanText[beanID,0],"true");
        HeroBuffData heroBuffData = new HeroBuffData();
        heroBuffData.name = GlobalData.SugarBeanText[beanID, 0];
        heroBuffData.time = 120;

        switch (beanID)
        {
            case 0:    
                heroBuffData.speAddData.heroSpeAddData[(int)HeroSpeAddDataType.str] = UnityEngine.Random.Range(2, 11);
                break;
            case 1:
                heroBuffData.speAddData.heroSpeAddData[(int)HeroSpeAddDataType.con] = UnityEngine.Random.Range(2, 11);
                break;
            case 2:
                heroBuffData.speAddData.heroSpeAddData[(int)HeroSpeAddDataType.agl] = UnityEngine.Random.Range(2, 11);
                break;
            case 3:
                heroBuffData.speAddData.heroSpeAddData[(int)HeroSpeAddDataType.inte] = UnityEngine.Random.Range(2, 11);
                break;
            case 4:
                heroBuffData.speAddData.heroSpeAddData[(int)HeroSpeAddDataType.wil] = UnityEngine.Random.Range(2, 11);
                break;
            case 5:
                // Percentage beans roll 4..20 and divide by 100, giving 0.04..0.20; a roll of 13
                // gives atkMulti 0.13. The float divisor keeps the division from truncating to
                // zero.
                heroBuffData.speAddData.heroSpeAddData[(int)HeroSpeAddDataType.atkMulti] = UnityEngine.Random.Range(4, 21) / 100f;
                break;
            case 6:
                heroBuffData.speAddData.heroSpeAddData[(int)HeroSpeAddDataType.accAdd] = UnityEngine.Random.Range(4, 21) / 100f; ;
                break;
            case 7:
                heroBuffData.speAddData.heroSpeAddData[(int)HeroSpeAddDataType.maxHpMulti] = UnityEngine.Random.Range(4, 21) / 100f;
                break;
            case 8:
                heroBuffData.speAddData.heroSpeAddData[(int)HeroSpeAddDataType.moraleRecoverMulti] = UnityEngine.Random.Range(4, 21) / 100f; ;
                break;
            case 9:
                heroBuffData.speAddData.heroSpeAddData[(int)HeroSpeAddDataType.defMulti] = UnityEngine.Random.Range(4, 21) / 100f;
                break;
            case 10:
                heroBuffData.speAddData.heroSpeAddData[(int)HeroSpeAddDataType.speedMulti] = UnityEngine.Random.Range(4, 21) / 100f;
                break;
            case 11:
                heroBuffData.speAddData.heroSpeAddData[(int)HeroSpeAddDataType.evadeAdd] = UnityEngine.Random.Range(4, 21) / 100f; ;
                break;
            default:
                break;

        }

        // The buff is applied before the spoken line, which appends the localized column-1 text
        // and a full-width question mark.
        RePlayer.Instance.PlayerData.TeamAddBuff(heroBuffData);
        PlayerArmy.Instance.PlayerTalk(LTLocalization.GetText("额...这个是...") + LTLocalization.GetText(GlobalData.SugarBeanText[beanID, 1]) + "？");
    }

    /// <summary>
    /// Follows the same flow as TakeSugarBean but uses SpeSugarBeanText and localizes the buff
    /// name. Some cases set several stats from one shared roll, so those stats rise together.
    /// </summary>
    void TakeSpeSugarBean(string beanIDString)
    {
        int beanID = int.Parse(beanIDString);
        ReGameDataController.playerPrefData.playerPrefData.SetKey(GlobalData.SpeSugarBeanText[beanID, 0], "true");
        HeroBuffData heroBuffData = new HeroBuffData();
        heroBuffData.name = LTLocalization.GetText(GlobalData.SpeSugarBeanText[beanID, 0]);
        heroBuffData.time = 120;
        int speValue = 0;

        switch (beanID)
        {
            case 0:
                // One roll of 1..5 is applied to all five attributes; a roll of 3 gives +3 to
                // each.
                speValue = UnityEngine.Random.Range(1, 6);
                heroBuffData.speAddData.heroSpeAddData[(int)HeroSpeAddDataType.str] = speValue;
                heroBuffData.speAddData.heroSpeAddData[(int)HeroSpeAddDataType.agl] = speValue;
                heroBuffData.speAddData.heroSpeAddData[(int)HeroSpeAddDataType.inte] = speValue;
                heroBuffData.speAddData.heroSpeAddData[(int)HeroSpeAddDataType.con] = speValue;
                heroBuffData.speAddData.heroSpeAddData[(int)HeroSpeAddDataType.wil] = speValue;
                break;
            case 1:
                // Evade rolls 4..40 over 100, so 0.04..0.40, twice the top of the regular evade
                // bean.
                heroBuffData.speAddData.heroSpeAddData[(int)HeroSpeAddDataType.evadeAdd] = UnityEngine.Random.Range(4, 41) / 100f;
                break;
            case 2:
                // One roll v of 1..10 drives three stats: atkAdd v/2, and accAdd and speedAdd
                // v/100; v = 6 gives 3, 0.06 and 0.06.
                speValue = UnityEngine.Random.Range(1, 11);
                heroBuffData.speAddData.heroSpeAddData[(int)HeroSpeAddDataType.atkAdd] = speValue / 2f;
                heroBuffData.speAddData.heroSpeAddData[(int)HeroSpeAddDataType.accAdd] = speValue / 100f;
                heroBuffData.speAddData.heroSpeAddData[(int)HeroSpeAddDataType.speedAdd] = speValue / 100f;       
                break;
            case 3:
                // v of 1..10 gives defAdd v and block and anti-crit rates v/50, so v = 10 gives
                // 10, 0.2 and 0.2.
                speValue = UnityEngine.Random.Range(1, 11);
                heroBuffData.speAddData.heroSpeAddData[(int)HeroSpeAddDataType.defAdd] = speValue;
                heroBuffData.speAddData.heroSpeAddData[(int)HeroSpeAddDataType.blockRateAdd] = speValue/50f;
                heroBuffData.speAddData.heroSpeAddData[(int)HeroSpeAddDataType.antiCritRateAdd] = speValue/50f;
                break;
            default:
                break;

        }
        RePlayer.Instance.PlayerData.TeamAddBuff(heroBuffData);
        // Unlike the regular bean, no question mark is appended here.
        PlayerArmy.Instance.PlayerTalk(LTLocalization.GetText("额...这个是...") + LTLocalization.GetText(GlobalData.SpeSugarBeanText[beanID, 1]));
    }

    /// <summary>
    /// Applies the buff named by the selected choice's parameter. BigSuccess gives a duration of
    /// 48, and every other result, failures included, gives 24. The NPC line is picked the same
    /// way.
    /// </summary>
    void ReHelpAddBuff(EventInteractResult result)
    {
        string addBuffName = nowEventObject.GetComponent<EventPointData>().nowEventData.eventChoices[eventChoiceSelectedID].callSpeFucParam;
        EventAddBuffManager(addBuffName,result==EventInteractResult.BigSuccess?48:24);
        NpcTalk(result==EventInteractResult.BigSuccess?"非常成功的操作，我得记录下来":"不错不错，你们已经准备好了");  
    }


    /// <summary>
    /// Sorts books by membership in three ReGameDataController lists, checked in the order bad,
    /// normal, good, so a name found in an earlier list wins. Bad books cost experience, and normal
    /// books grant base experience, doubled on BigSuccess. Good books either raise the team
    /// leader's stats or trigger a special effect. A name in none of the lists does nothing except
    /// end the event.
    /// </summary>
    void ReadBook(EventInteractResult result)
    {
        // Stays true on every path except a leader rereading a stat book, where EventEnd is not
        // called.
        bool eventEnd = true;
        string bookName = nowEventObject.GetComponent<EventPointData>().nowEventData.eventChoices[eventChoiceSelectedID].callSpeFucParam;
        if (ReGameDataController.Instance.reBadBookData.Contains(bookName))
        {
            // BigSuccess passes a scale of 0.5, one third of the 1.5 that every other result,
            // success included, passes.
            BigFailPunishment(BigFailPunishmentType.LoseExp, result==EventInteractResult.BigSuccess? 0.5f: 1.5f);
            PlayerArmy.Instance.PlayerTalk(result==EventInteractResult.BigSuccess? "这写的什么鬼东西，还好只读了个开头": "头痛，这里面写的都是什么鬼东西！");
        }
        else if (ReGameDataController.Instance.reNormalBookData.Contains(bookName))
        {
            RePlayer.Instance.GetExp(result == EventInteractResult.BigSuccess? GetBaseExpReward() * 2: GetBaseExpReward(),true);
            PlayerArmy.Instance.PlayerTalk(result==EventInteractResult.BigSuccess?"嗯嗯，写的很有道理。我们获得了大量经验":"没怎么看懂...只获得了少量经验");
        }
        else if (ReGameDataController.Instance.reGoodBookData.Contains(bookName))
        {
            // A non-null result from GetBookSpeAdd marks a stat book; good books missing from that
            // table fall through to the special-effect switch below.
            if (GetBookSpeAdd(bookName, result) != null)
            {
                // Only the team leader learns the book. Its formation entry tracks read titles, so
                // each hero gains a given book's stats once.
                int heroID = RePlayer.Instance.PlayerData.GetTeamLeaderID();
                // bookReaded can be null, so it is created here before Contains is called on it.
                if (RePlayer.Instance.PlayerData.formation[heroID].bookReaded == null)
                {
                    RePlayer.Instance.PlayerData.formation[heroID].bookReaded = new List<string>();
                }
                if (RePlayer.Instance.PlayerData.formation[heroID].bookReaded.Contains(bookName))
                {
                    PlayerArmy.Instance.PlayerTalk(heroID, "我已经学习过这本书了", false);
                    // EventEnd is skipped, so the event is left open after the refusal line.
                    eventEnd = false;
                }
                else
                {
                    RePlayer.Instance.PlayerData.formation[heroID].bookReaded.Add(bookName);
                    // GetBookSpeAdd builds fresh data on each call from only the name and result,
                    // so these repeat calls yield the same values as the null check above. For
                    // example, BigSuccess on a +1 strength book adds 2 strength to baseSpeAddData.
                    RePlayer.Instance.PlayerData.formation[heroID].baseSpeAddData += GetBookSpeAdd(bookName, result);
                    string speText;
                    speText = ReGameDataController.Instance.GetSpeDescribeText(GetBookSpeAdd(bookName, result), false);
                    // heroSkeleton is indexed with the same hero ID as formation, so the two lists
                    // must stay aligned.
                    RePlayer.Instance.ShowTextAtLevelUpPos(speText, PlayerArmy.Instance.heroSkeleton[heroID].transform.position);
                    PlayerArmy.Instance.PlayerTalk(heroID,(result == EventInteractResult.BigSuccess? LTLocalization.GetText("我的能力大幅提升了"): LTLocalization.GetText("我的能力提升了")) + ":" + speText, true);
                }
            }
            else
            {
                // Handles good books that have no stat table; each name here gives a one-off
                // effect. A good book not named here gives nothing but still ends the event.
                switch (bookName)
                {
                    case "本地精确地图":
                        ChangeLocalDangerLvWithText(-1);
                        PlayerArmy.Instance.PlayerTalk("锁定了一条更加安全的路线");
                        break;
                    case "破旧藏宝图":
                        ChangeLocalTreasureLvWithText(1);
                        PlayerArmy.Instance.PlayerTalk("我们锁定了一条资源更多的路线");
                        break;
                    case "军事学概论":
                        // Gives four times base experience on BigSuccess and twice otherwise,
                        // double the normal-book rate.
                        RePlayer.Instance.GetExp(GetBaseExpReward() * (result == EventInteractResult.BigSuccess?4:2), true);
                        PlayerArmy.Instance.PlayerTalk("嗯嗯，写的很有道理。我们获得了大量经验");
                        break;
                    case "革命军宣传小册子":
                        // Adds 80 morale on BigSuccess and 40 otherwise.
                        PlayerArmy.Instance.ChangeFormationMor(result == EventInteractResult.BigSuccess ? 80 : 40);
                        PlayerArmy.Instance.PlayerTalk("革命万岁！");
                        break;
                    default:
                        break;
                }
            }
        }
        if (eventEnd)
        {
            EventEnd();
        }
    }

    /// <summary>
    /// Returns the stat bonus a good book grants, or null for any name not in the table; ReadBook
    /// uses that null to tell stat books from special ones. Each call allocates new data, scaled by
    /// two on BigSuccess through HeroSpeAddData's multiplication operator.
    /// </summary>
    HeroSpeAddData GetBookSpeAdd(string bookName, EventInteractResult result)
    {
        HeroSpeAddData returnData = new HeroSpeAddData();
        switch (bookName)
        {
            case "特种兵训练法":
                returnData.heroSpeAddData[(int)HeroSpeAddDataType.str] = 1;
                returnData.heroSpeAddData[(int)HeroSpeAddDataType.agl] = 1;
                returnData.heroSpeAddData[(int)HeroSpeAddDataType.inte] = 1;
                returnData.heroSpeAddData[(int)HeroSpeAddDataType.con] = 1;
                returnData.heroSpeAddData[(int)HeroSpeAddDataType.wil] = 1;
                break;
            case "健身并不难":
                returnData.heroSpeAddData[(int)HeroSpeAddDataType.str] = 1;
                break;
            case "智力训练二十讲":
                returnData.heroSpeAddData[(int)HeroSpeAddDataType.inte] = 1;
                break;
            case "巧手指南":
                returnData.heroSpeAddData[(int)HeroSpeAddDataType.agl] = 1;
                break;
            case "30分钟负重训练法":
                returnData.heroSpeAddData[(int)HeroSpeAddDataType.con] = 1;
                break;
            case "加油！你能行！":
                returnData.heroSpeAddData[(int)HeroSpeAddDataType.wil] = 1;
                break;
            case "三天学会土制炸弹":
                returnData.heroSpeAddData[(int)HeroSpeAddDataType.atkMulti] = 0.02f;
                break;
            case "世界枪械大全":
                returnData.heroSpeAddData[(int)HeroSpeAddDataType.accAdd] = 0.02f;
                break;
            case "枪王教你快速装弹":
                returnData.heroSpeAddData[(int)HeroSpeAddDataType.speedMulti] = 0.02f;
                break;
            case "金属锻造与强化":
                // defMulti, like expRateMulti below, gets 0.04 instead of the usual 0.02, so it
                // becomes 0.08 on BigSuccess.
                returnData.heroSpeAddData[(int)HeroSpeAddDataType.defMulti] = 0.04f;
                break;
            case "跟电影主角学习躲子弹":
                returnData.heroSpeAddData[(int)HeroSpeAddDataType.evadeAdd] = 0.02f;
                break;
            case "射击学与人体解剖":
                returnData.heroSpeAddData[(int)HeroSpeAddDataType.critRateAdd] = 0.01f;
                returnData.heroSpeAddData[(int)HeroSpeAddDataType.critDamAdd] = 0.02f;
                break;
            case "军事心理学":
                returnData.heroSpeAddData[(int)HeroSpeAddDataType.moraleRecoverMulti] = 0.02f;
                break;
            case "中世纪铠甲格斗":
                returnData.heroSpeAddData[(int)HeroSpeAddDataType.blockRateAdd] = 0.02f;
                break;
            case "掩体射击教学":
                returnData.heroSpeAddData[(int)HeroSpeAddDataType.antiCritRateAdd] = 0.02f;
                break;
            case "战地急救手册":
                returnData.heroSpeAddData[(int)HeroSpeAddDataType.woundResist] = 0.02f;
                break;
            case "高效学习法":
                returnData.heroSpeAddData[(int)HeroSpeAddDataType.expRateMulti] = 0.04f;
                break;
            case "图解外科手术入门":
                returnData.heroSpeAddData[(int)HeroSpeAddDataType.medMulti] = 0.02f;
                break;
            case "忍饥挨饿100天":
                // This is the only negative entry; with BigSuccess it becomes -0.12.
                returnData.heroSpeAddData[(int)HeroSpeAddDataType.supMulti] = -0.06f;
                break;
            default:
                returnData = null;
                break;
        }
        if (returnData != null)
        {
            // For example, the five-attribute book returns +1 each on Success and +2 each on
            // BigSuccess.
            return returnData * (result == EventInteractResult.BigSuccess? 2 : 1);
        }
        return (returnData != null) ? returnData : null;
    }

    /// <summary>
    /// Adjusts the base chance of every choice on the current event except index 0: +20 on
    /// BigSuccess, +10 on Success, -10 on BigFail, and nothing on Fail. Changes are written into
    /// nowEventData and stack, so two BigSuccess calls raise each chance by 40. No bound is applied
    /// here.
    /// </summary>
    void AddHunterRate(EventInteractResult result)
    {
        //设置成功率（大成功、成功、失败、大失败）
        switch (result)
        {
            case EventInteractResult.BigSuccess:
                PlayerArmy.Instance.PlayerTalk("找到了一条完美的捷径");
                // The loop starts at 1, so choice 0 keeps its chance.
                for (int i = 1; i < nowEventObject.GetComponent<EventPointData>().nowEventData.eventChoices.Length; i++)
                {
                    nowEventObject.GetComponent<EventPointData>().nowEventData.eventChoices[i].baseChance += 20;
                }
                // The pop-up text joins the localized label, a color prefix and the literal delta.
                PopInfoManager.Instance.AddInfoTab("普通事件标记", LTLocalization.GetText("追踪成功率") + GlobalData.LabelPositiveColor + "+20%");
                break;
            case EventInteractResult.Success:
                PlayerArmy.Instance.PlayerTalk("找到了一条捷径");
                for (int i = 1; i < nowEventObject.GetComponent<EventPointData>().nowEventData.eventChoices.Length; i++)
                {
                    nowEventObject.GetComponent<EventPointData>().nowEventData.eventChoices[i].baseChance += 10;
                }
                PopInfoManager.Instance.AddInfoTab("普通事件标记", LTLocalization.GetText("追踪成功率") + GlobalData.LabelPositiveColor + "+10%");
                break;
            case EventInteractResult.Fail:
                PlayerArmy.Instance.PlayerTalk("没有发现更好的道路");
                break;
            case EventInteractResult.BigFail:
                PlayerArmy.Instance.PlayerTalk("糟糕，我们迷路了吗？");
                for (int i = 1; i < nowEventObject.GetComponent<EventPointData>().nowEventData.eventChoices.Length; i++)
                {
                    nowEventObject.GetComponent<EventPointData>().nowEventData.eventChoices[i].baseChance -= 10;
                }
                PopInfoManager.Instance.AddInfoTab("普通事件标记", LTLocalization.GetText("追踪成功率") + GlobalData.LabelNegativeColor + "-10%");
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Success and BigSuccess call FindHunterAnimal on the event point, and BigSuccess also adds 20
    /// morale. Fail only speaks, and BigFail applies a morale loss at scale 1.
    /// </summary>
    void GoHunterRoad(EventInteractResult result)
    {
        switch (result)
        {
            case EventInteractResult.BigSuccess:
                PlayerArmy.Instance.PlayerTalk("没费多大劲就追上了猎物");
                nowEventObject.GetComponent<EventPointData>().FindHunterAnimal();
                PlayerArmy.Instance.ChangeFormationMor(20);
                break;
            case EventInteractResult.Success:
                PlayerArmy.Instance.PlayerTalk("追踪成功了，看看是啥");
                nowEventObject.GetComponent<EventPointData>().FindHunterAnimal();
                break;
            case EventInteractResult.Fail:
                PlayerArmy.Instance.PlayerTalk("可恶，最后还是跟丢了啊");
                break;
            case EventInteractResult.BigFail:
                PlayerArmy.Instance.PlayerTalk("哎，白忙活一场");
                BigFailPunishment(BigFailPunishmentType.LoseMor, 1);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Reads HunterAnimalID from the event point to index HunterAnimalData, which supplies the
    /// animal name, supply reward rate and hurt rate.
    /// </summary>
    void FightHunterAnimal(EventInteractResult result)
    {
        int animalID = nowEventObject.GetComponent<EventPointData>().HunterAnimalID;

        switch (result)
        {
            case EventInteractResult.BigSuccess:

                // The #AnimalName# token is replaced after the template is localized, so the
                // localized text must keep that token.
                PlayerArmy.Instance.PlayerTalk(LTLocalization.GetText("一头巨型#AnimalName#？这下赚大了！").Replace("#AnimalName#", LTLocalization.GetText(RePrefabController.Instance.HunterAnimalData[animalID].animalName)));
                // The supply value is the base reward times the animal's supplyRate, doubled here.
                // A base of 100 with supplyRate 1.5 gives 150 on Success and 300 on BigSuccess.
                RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.supply, 2 * GetBaseRewardValue() * RePrefabController.Instance.HunterAnimalData[animalID].supplyRate), GetEventItemPos());
                break;
            case EventInteractResult.Success:
                PlayerArmy.Instance.PlayerTalk(LTLocalization.GetText("一头#AnimalName#？这下够吃一阵了！").Replace("#AnimalName#", LTLocalization.GetText(RePrefabController.Instance.HunterAnimalData[animalID].animalName)));
                RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.supply, GetBaseRewardValue() * RePrefabController.Instance.HunterAnimalData[animalID].supplyRate), GetEventItemPos());
                break;
            case EventInteractResult.Fail:
                PlayerArmy.Instance.PlayerTalk("糟糕！慌乱中被反咬了一口！");
                // HP loss scales with the animal's hurtRate: half of it on Fail, all of it on
                // BigFail.
                BigFailPunishment(BigFailPunishmentType.LoseHp, 0.5f * RePrefabController.Instance.HunterAnimalData[animalID].hurtRate);
                break;
            case EventInteractResult.BigFail:
                PlayerArmy.Instance.PlayerTalk("糟糕！慌乱中被咬到了要害！");
                BigFailPunishment(BigFailPunishmentType.LoseHp, 1 * RePrefabController.Instance.HunterAnimalData[animalID].hurtRate);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Takes no result, so the BigSuccess sound always plays. The choice parameter, parsed as an
    /// integer, picks one of eight fixed effects. A value outside 0..7 plays the sound and does
    /// nothing else.
    /// </summary>
    void StartConsole()
    {
        NGUITools.PlaySound(Resources.Load("Sound/BigSuccess") as AudioClip);

        switch (int.Parse(nowEventObject.GetComponent<EventPointData>().nowEventData.eventChoices[eventChoiceSelectedID].callSpeFucParam))
        {
            case 0:
                PlayerArmy.Instance.PlayerTalk("革命万岁！");
                ReGameController.Instance.ChangeResistStrength(10);
                break;
            case 1:
                PlayerArmy.Instance.PlayerTalk("成功误导了政府军大部队，最低危险等级降低了1级");
                ReGameController.Instance.ChangeMinDangerLv(-1);
                break;
            case 2:
                PlayerArmy.Instance.PlayerTalk("守卫部队被我们耍的团团转了");
                ChangeLocalDangerLvWithText(-3);
                break;
            case 3:
                PlayerArmy.Instance.PlayerTalk("成功误导运输部队，为本地运来了大量物资");
                ChangeLocalTreasureLvWithText(3);
                break;
            case 4:
                PlayerArmy.Instance.PlayerTalk("强大的武器");
                GetRandomItem(new RewardTypeLimit[]{ RewardTypeLimit.weapon},3, nowEventObject.transform.position);
                break;
            case 5:
                PlayerArmy.Instance.PlayerTalk("合作愉快");
                // Float Random.Range includes both ends and the cast truncates. With treasureLv 2
                // the range is 2..4, which yields 2 or 3, and 4 only on an exact hit.
                RePlayer.Instance.GetHero(ReGameController.Instance.HeroGenerator((int)UnityEngine.Random.Range( treasureLv * 0.5f + 1, treasureLv * 0.5f + 3),false));
                break;
            case 6:
                PlayerArmy.Instance.PlayerTalk("重获新生");
                CreateExplodeAtPos(nowEventObject.transform.position,"大治疗");
                CurePlayerArmyWound();
                CurePlayerArmyHp();
                break;
            case 7:
                string speText;
                PlayerArmy.Instance.PlayerTalk("卓有成效");
                HeroSpeAddData heroAdd2 = new HeroSpeAddData();
                heroAdd2.heroSpeAddData[(int)HeroSpeAddDataType.str] = 1;
                heroAdd2.heroSpeAddData[(int)HeroSpeAddDataType.agl] = 1;
                heroAdd2.heroSpeAddData[(int)HeroSpeAddDataType.inte] = 1;
                heroAdd2.heroSpeAddData[(int)HeroSpeAddDataType.con] = 1;
                heroAdd2.heroSpeAddData[(int)HeroSpeAddDataType.wil] = 1;
                // Every formation member gains +1 to all five attributes in its base data.
                // heroSkeleton is indexed by the same i, so it needs at least as many entries as
                // formation.
                for (int i = 0; i < RePlayer.Instance.PlayerData.formation.Count; i++)
                {
                    RePlayer.Instance.PlayerData.formation[i].baseSpeAddData += heroAdd2;
                    speText = ReGameDataController.Instance.GetSpeDescribeText(heroAdd2, false);
                    RePlayer.Instance.ShowTextAtLevelUpPos(speText, PlayerArmy.Instance.heroSkeleton[i].transform.position);
                }
                break;
        }
    }

    /// <summary>
    /// Parses the choice parameter before checking the result, so it must be numeric even on
    /// failure. On success, values 0..4 give a resource worth the base value times 2 on BigSuccess
    /// or times 1 otherwise. Values 5..8 add a named buff lasting 24 or 12, and other values give
    /// only the spoken line.
    /// </summary>
    void StartMachineTool(EventInteractResult result)
    {
        int nowCallSpe = int.Parse(nowEventObject.GetComponent<EventPointData>().nowEventData.eventChoices[eventChoiceSelectedID].callSpeFucParam);
        if (result == EventInteractResult.Success || result == EventInteractResult.BigSuccess)
        {
            float rate = result == EventInteractResult.BigSuccess ? 2f : 1;
            PlayerArmy.Instance.PlayerTalk(result == EventInteractResult.BigSuccess ? "非常完美的操作！" : "操作成功了");
            switch (nowCallSpe)
            {
                case 0:
                    RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.oil, GetBaseRewardValue() *rate),GetEventItemPos());
                    break;
                case 1:
                    RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.wood, GetBaseRewardValue() * rate), GetEventItemPos());
                    break;
                case 2:
                    RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.stone, GetBaseRewardValue() * rate), GetEventItemPos());
                    break;
                case 3:
                    RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.metal, GetBaseRewardValue() * rate), GetEventItemPos());
                    break;
                case 4:
                    RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.elec, GetBaseRewardValue() * rate), GetEventItemPos());
                    break;
                case 5:
                    EventAddBuffManager("强力弹药", result == EventInteractResult.BigSuccess? 24: 12);
                    break;
                case 6:
                    EventAddBuffManager("校准枪械", result == EventInteractResult.BigSuccess ? 24 : 12);
                    break;
                case 7:
                    EventAddBuffManager("修补护甲", result == EventInteractResult.BigSuccess ? 24 : 12);
                    break;
                case 8:
                    EventAddBuffManager("轻量护具", result == EventInteractResult.BigSuccess ? 24 : 12);
                    break;
            }
        }
        else
        {
            PlayerArmy.Instance.PlayerTalk(result == EventInteractResult.BigFail ? "差点把手指切下来！" : "操作失败了");
            // Plain Fail costs nothing beyond the line; only BigFail takes HP, at scale 1.
            if (result == EventInteractResult.BigFail)
            {
                BigFailPunishment(BigFailPunishmentType.LoseHp,1);
            }
        }
    }

    /// <summary>
    /// Has the same shape as StartMachineTool but uses a larger multiplier, 3 on BigSuccess and 1.5
    /// on Success. For example, case 0 passes 60 or 120 to CurePlayerArmyHp, case 2 passes -30 or
    /// -60 to FormationChangeWound, and buffs last 18 or 36.
    /// </summary>
    void StartExperiment(EventInteractResult result)
    {
        int nowCallSpe = int.Parse(nowEventObject.GetComponent<EventPointData>().nowEventData.eventChoices[eventChoiceSelectedID].callSpeFucParam);
        if (result == EventInteractResult.Success || result == EventInteractResult.BigSuccess)
        {
            float rate = result == EventInteractResult.BigSuccess ? 3f : 1.5f;
            PlayerArmy.Instance.PlayerTalk(result == EventInteractResult.BigSuccess ? "非常完美的试验！" : "试验成功了！");
            switch (nowCallSpe)
            {
                case 0:
                    CreateExplodeAtPos(nowEventObject.transform.position, "治疗");
                    CurePlayerArmyHp(40 * rate);
                    break;
                case 1:
                    CreateExplodeAtPos(nowEventObject.transform.position, "士气提升");
                    PlayerArmy.Instance.ChangeFormationMor(40 * rate);
                    break;
                case 2:
                    CreateExplodeAtPos(nowEventObject.transform.position, "治疗");
                    PlayerArmy.Instance.FormationChangeWound(-20 * rate);
                    break;
                case 3:
                    RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.money, GetBaseRewardValue() * rate), GetEventItemPos());
                    break;
                case 4:
                    RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.supply, GetBaseRewardValue() * rate), GetEventItemPos());
                    break;
                case 5:
                    EventAddBuffManager("强酸弹药", 12 * rate);
                    break;
                case 6:
                    EventAddBuffManager("隐形药剂", 12 * rate);
                    break;
                case 7:
                    // Gives one tenth of the normal supply reward: a base of 100 yields 15 on
                    // Success and 30 on BigSuccess.
                    RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.supply, GetBaseRewardValue() *rate * 0.1f), GetEventItemPos());
                    break;
                case 8:
                    EventAddBuffManager("陈年佳酿", 12 * rate);
                    break;
                case 9:
                    EventAddBuffManager("精力充沛", 12 * rate);
                    break;
                case 10:
                    EventAddBuffManager("振奋", 12 * rate);
                    break;
            }
        }
        else
        {
            // Every failure harms the team: Fail applies HP loss at scale 1 and BigFail at scale
            // 2.
            int damageRate = result == EventInteractResult.BigFail ? 2 : 1;
            PlayerArmy.Instance.PlayerTalk(result == EventInteractResult.BigFail ? "一个致命失误！" : "试验失败了");
            // Integer Random.Range(0, 2) returns 0 or 1, giving an even pick between the two
            // effect names.
            CreateExplodeAtPos(nowEventObject.transform.position,UnityEngine.Random.Range(0, 2) == 0 ? "地雷爆炸" : "毒气");
            BigFailPunishment(BigFailPunishmentType.LoseHp,damageRate);
        }
    }

    /// <summary>
    /// Each call appends the selected choice ID to the event point's AddPotionList. Once the list
    /// holds three entries, the IDs are joined into a string and matched against fixed recipes, so
    /// order matters. Until then only a neutral line and sound play, and the event stays open.
    /// After a recipe resolves, the list is cleared and the event ends.
    /// </summary>
    void AddPotion()
    {
        nowEventObject.GetComponent<EventPointData>().AddPotionList.Add(eventChoiceSelectedID);
        if (nowEventObject.GetComponent<EventPointData>().AddPotionList.Count >= 3)
        {
            // IDs are concatenated as decimal text, so choices 2, 1 and 0 give "210". Only the
            // first three entries are read.
            string potionComplex = nowEventObject.GetComponent<EventPointData>().AddPotionList[0].ToString() + nowEventObject.GetComponent<EventPointData>().AddPotionList[1].ToString() + nowEventObject.GetComponent<EventPointData>().AddPotionList[2].ToString();
            switch (potionComplex)
            {
                case "210":
                    // Every recipe buff here uses a duration of 999.
                    EventAddBuffManager("超级精炼", 999);
                    NGUITools.PlaySound(Resources.Load("Sound/BigSuccess") as AudioClip);
                    break;
                case "123":
                    EventAddBuffManager("镇静止痛", 999);
                    NGUITools.PlaySound(Resources.Load("Sound/BigSuccess") as AudioClip);
                    break;
                case "201":
                    EventAddBuffManager("肾上腺素", 999);
                    NGUITools.PlaySound(Resources.Load("Sound/BigSuccess") as AudioClip);
                    break;
                case "000":
                    CreateExplodeAtPos(nowEventObject.transform.position,"猛毒");
                    // Picking ingredient 0 three times deals a flat 100 damage to the formation.
                    PlayerArmy.Instance.FormationTakeDamage(100);
                    NGUITools.PlaySound(Resources.Load("Sound/BigFail") as AudioClip);
                    break;
                case "010":
                    EventAddBuffManager("嗜血狂暴", 999);
                    NGUITools.PlaySound(Resources.Load("Sound/BigSuccess") as AudioClip);
                    break;
                case "332":
                    EventAddBuffManager("机体自愈", 999);
                    NGUITools.PlaySound(Resources.Load("Sound/BigSuccess") as AudioClip);
                    break;
                case "132":
                    PlayerArmy.Instance.PlayerTalk("感觉前所未有的强大");
                    string speText;
                    HeroSpeAddData heroAdd2 = new HeroSpeAddData();
                    heroAdd2.heroSpeAddData[(int)HeroSpeAddDataType.str] = 1;
                    heroAdd2.heroSpeAddData[(int)HeroSpeAddDataType.agl] = 1;
                    heroAdd2.heroSpeAddData[(int)HeroSpeAddDataType.inte] = 1;
                    heroAdd2.heroSpeAddData[(int)HeroSpeAddDataType.con] = 1;
                    heroAdd2.heroSpeAddData[(int)HeroSpeAddDataType.wil] = 1;
                    for (int i = 0; i < RePlayer.Instance.PlayerData.formation.Count; i++)
                    {
                        RePlayer.Instance.PlayerData.formation[i].baseSpeAddData += heroAdd2;
                        speText = ReGameDataController.Instance.GetSpeDescribeText(heroAdd2, false);
                        RePlayer.Instance.ShowTextAtLevelUpPos(speText, PlayerArmy.Instance.heroSkeleton[i].transform.position);
                    }
                    NGUITools.PlaySound(Resources.Load("Sound/BigSuccess") as AudioClip);
                    break;
                // Any combination not listed above explodes and costs HP at scale 3.
                default:
                    CreateExplodeAtPos(nowEventObject.transform.position, "炸药爆炸");
                    BigFailPunishment(BigFailPunishmentType.LoseHp, 3);
                    NGUITools.PlaySound(Resources.Load("Sound/BigFail") as AudioClip);
                    break;
            }
            // Clearing the list here makes the next mix start from an empty list.
            nowEventObject.GetComponent<EventPointData>().AddPotionList.Clear();
            EventEnd();
        }
        else
        {
            PlayerArmy.Instance.PlayerTalk("嗯...");
            NGUITools.PlaySound(Resources.Load("Sound/Success") as AudioClip);
        }
    }

    /// <summary>
    /// Success and BigSuccess store the selected choice ID minus one as the cannon angle. Fail
    /// keeps the previous angle, and BigFail stores -2. The trap sprite is then reloaded from the
    /// stored angle on every path.
    /// </summary>
    public void ChangeCannonAngle(EventInteractResult result)
    {
        switch (result)
        {
            case EventInteractResult.BigSuccess:
                PlayerArmy.Instance.PlayerTalk("炮管已调整到相应角度");
                cannonAngleChoiceID = eventChoiceSelectedID -1;
                break;
            case EventInteractResult.Success:
                PlayerArmy.Instance.PlayerTalk("炮管已调整到相应角度");
                cannonAngleChoiceID = eventChoiceSelectedID -1;
                break;
            case EventInteractResult.Fail:
                PlayerArmy.Instance.PlayerTalk("捣鼓了半天还是纹丝不动");
                break;
            case EventInteractResult.BigFail:
                // -2 stays distinct in the field, but it is clamped to -1 for the sprite below, so
                // it shows the -1 image.
                cannonAngleChoiceID = -2;
                PlayerArmy.Instance.PlayerTalk("糟糕！一枚炮弹爆炸了！不过陷阱也炸坏了");
                CreateExplodeAtPos(nowEventObject.transform.position, "炸药爆炸");
                BigFailPunishment(BigFailPunishmentType.LoseHp, 2);
                break;
        }
        int realAngleID = Mathf.Max(cannonAngleChoiceID, -1);
        // The sprite path is the fixed prefix plus the clamped ID; for example, choice 2 loads the
        // image with suffix 1.
        nowEventObject.GetComponent<SpriteRenderer>().sprite = Resources.Load("火炮/火炮陷阱" + realAngleID, typeof(Sprite)) as Sprite;
    }

    /// <summary>
    /// Acts only when cannonAngleChoiceID is 2, which ChangeCannonAngle sets when choice 3
    /// succeeds. It then sets the CannonVault event's door event to entry 9 of gateEventData and
    /// appends that entry's localized description.
    /// </summary>
    public void ManageCannonVault()
    {
        if (cannonAngleChoiceID == 2)
        {
            // GameObject.Find runs once per line, and an object named CannonVault must exist in
            // the scene or these lines throw.
            GameObject.Find("CannonVault").GetComponent<EventPointData>().randomDoorEventID[0] = 9;
            GameObject.Find("CannonVault").GetComponent<EventPointData>().doorEvent = 9;
            GameObject.Find("CannonVault").GetComponent<EventPointData>().nowEventData.baseDescribe[0] += LTLocalization.GetText(AllDoorEventData.Instance.gateEventData[9].baseDescribe[0]);
        }
    }

    /// <summary>
    /// On Success or BigSuccess, records the chosen trap in ambushTrapID, and BigSuccess also
    /// grants an elec resource at the base value. Fail leaves the field unchanged, and BigFail
    /// explodes at the event point and costs HP at scale 1.
    /// </summary>
    public void SetAmbushTrap(EventInteractResult result)
    {
        switch (result)
        {
            case EventInteractResult.BigSuccess:
                PlayerArmy.Instance.PlayerTalk("陷阱设置很成功，节省了不少电子元件");
                ambushTrapID = eventChoiceSelectedID;
                RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.elec, GetBaseRewardValue()), GetEventItemPos());
                break;
            case EventInteractResult.Success:
                PlayerArmy.Instance.PlayerTalk("陷阱设置成功");
                ambushTrapID = eventChoiceSelectedID;
                break;
            case EventInteractResult.Fail:
                PlayerArmy.Instance.PlayerTalk("陷阱设置失败，我们得换个简单点的方式");
                break;
            case EventInteractResult.BigFail:
                PlayerArmy.Instance.PlayerTalk("糟糕！陷阱提前爆炸了！");
                CreateExplodeAtPos(nowEventObject.transform.position);
                BigFailPunishment(BigFailPunishmentType.LoseHp, 1);
                break;
        }
    }

    /// <summary>
    /// On Success or BigSuccess, stores the chosen ID in ambushPointID and activates every object
    /// in speInteractTarget; BigSuccess also adds 30 morale. BigFail costs morale at scale 1.
    /// </summary>
    public void SetAmbushPoint(EventInteractResult result)
    {
        switch (result)
        {
            case EventInteractResult.BigSuccess:
                PlayerArmy.Instance.PlayerTalk("隐蔽很成功，是时候给敌人致命一击了");
                ambushPointID = eventChoiceSelectedID;
                PlayerArmy.Instance.ChangeFormationMor(30);
                for (int i = 0; i < nowEventObject.GetComponent<EventPointData>().speInteractTarget.Count; i++)
                {
                    nowEventObject.GetComponent<EventPointData>().speInteractTarget[i].SetActive(true);
                }
                NGUITools.PlaySound(Resources.Load("Sound/CarQuickStop") as AudioClip);
                break;
            case EventInteractResult.Success:
                PlayerArmy.Instance.PlayerTalk("隐蔽成功，敌人已经出现了");
                ambushPointID = eventChoiceSelectedID;
                for (int i = 0; i < nowEventObject.GetComponent<EventPointData>().speInteractTarget.Count; i++)
                {
                    nowEventObject.GetComponent<EventPointData>().speInteractTarget[i].SetActive(true);
                }
                NGUITools.PlaySound(Resources.Load("Sound/CarQuickStop") as AudioClip);
                break;
            case EventInteractResult.Fail:
                PlayerArmy.Instance.PlayerTalk("隐蔽失败，我们得换个简单点的方式");
                break;
            case EventInteractResult.BigFail:
                PlayerArmy.Instance.PlayerTalk("不行不行，这儿肯定藏不下我们几个");
                BigFailPunishment(BigFailPunishmentType.LoseMor,1);
                break;
        }
    }

    /// <summary>
    /// Picks the car search result directly from the selected choice ID; IDs outside 0..3 do
    /// nothing.
    /// </summary>
    public void SearchAmbushCar()
    {
        switch (eventChoiceSelectedID)
        {
            case 0:
                PlayerArmy.Instance.PlayerTalk("驾驶座下方弹出的小机关里，藏着把备用枪械");
                RePlayer.Instance.GetWeapon(ReGameController.Instance.WeaponGenerator(treasureLv, 2));
                break;
            case 1:
                PlayerArmy.Instance.PlayerTalk("副驾前方的储物盒里放着好几叠钞票，这下赚大了");
                RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.money, GetBaseRewardValue()), GetEventItemPos());
                break;
            case 2:
                PlayerArmy.Instance.PlayerTalk("座位上散落着几份加密文件，或许这里面有什么重要的情报");
                // Choice 2 releases the event's forceStop flag and hides the no-go icon before
                // starting plot 37.
                nowEventObject.GetComponent<EventPointData>().nowEventData.forceStop = false;
                AreaGameController.Instance.noGoIcon.SetActive(false);
                PlotController.Instance.PlotHappen(37);
                break;
            case 3:
                PlayerArmy.Instance.PlayerTalk("后备箱里有十几卷皮革制品...好吧，只是牛皮而已。");
                break;
        }
    }

    /// <summary>
    /// Stores the choice ID plus one, so any non-negative choice leaves bombBossRateID at 1 or more
    /// and never at 0.
    /// </summary>
    public void SetBombBossRate()
    {
        bombBossRateID = eventChoiceSelectedID + 1;
        PlayerArmy.Instance.PlayerTalk("好吧，希望你做出了...正确的选择");
    }

    /// <summary>
    /// Plays plot 39 only while bombBossRateID is 0, a value SetBombBossRate never writes for a
    /// non-negative choice ID.
    /// </summary>
    public void EndFinalBossCar()
    {
        if (bombBossRateID == 0)
        {
            PlotController.Instance.PlotHappen(39);
        }
    }

    
}
