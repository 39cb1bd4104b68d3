/*
 * Resolves the player's choices in several local events: a wrestling match, a fire-trapped relic,
 * an altar of paired buttons, following and repairing a truck, and a generic repair of a broken
 * event. Most handlers take an EventInteractResult (BigSuccess, Success, Fail or BigFail), play
 * dialogue through PlayerArmy and NpcTalk, and then change state on the EventPointData of
 * nowEventObject or on global singletons. Wrestling rounds share wristData. Each round moves
 * winPercent through ManageWristWinPercentChangeNum, which reads the current stamina, and then
 * checks for a win, a loss or the round limit before draining stamina. The relic and truck
 * handlers depend on call order: early checks reveal later buttons, and the haveSpeTrap and
 * truckState values decide how later handlers behave.
 */
using UnityEngine;

public partial class LocalEventController : MonoBehaviour{

    /// <summary>
    /// Strength move in a wrestling round. It gives large swings in winPercent and costs stamina on
    /// both sides. Random.Range on ints excludes its upper bound, so Range(4, 7) gives 4 to 6, and
    /// a BigSuccess moves winPercent by 8, 10 or 12 before the stamina modifier is applied.
    /// </summary>
    private void WristUseStr(EventInteractResult result)
    {
        int winChangeNum = 0;
        int playerStaminaCost = 0;
        int enemyStaminaCost = 0;
        switch (result)
        {
            // Only the win swing is doubled on a big result. The stamina costs just use a higher
            // range for the losing side.
            case EventInteractResult.BigSuccess:
                PlayerArmy.Instance.PlayerTalk("接招！");
                NpcTalk("糟了");
                winChangeNum = Random.Range(4, 7) * 2;
                playerStaminaCost = -Random.Range(4, 7);
                enemyStaminaCost = -Random.Range(6, 9);
                break;
            case EventInteractResult.Success:
                PlayerArmy.Instance.PlayerTalk("喝呀");
                NpcTalk("什么");
                winChangeNum = Random.Range(4, 7);
                playerStaminaCost = -Random.Range(4, 7);
                enemyStaminaCost = -Random.Range(5, 8);
                break;
            case EventInteractResult.Fail:
                PlayerArmy.Instance.PlayerTalk("什么");
                NpcTalk("喝呀");
                winChangeNum = -Random.Range(4, 7);
                playerStaminaCost = -Random.Range(5, 8);
                enemyStaminaCost = -Random.Range(4, 7);
                break;
            case EventInteractResult.BigFail:
                PlayerArmy.Instance.PlayerTalk("糟了");
                NpcTalk("接招！");
                winChangeNum = -Random.Range(4, 7) * 2;
                playerStaminaCost = -Random.Range(6, 9);
                enemyStaminaCost = -Random.Range(4, 7);
                break;
        }

        // The modifier reads the stamina as it stood before this round, because the costs below
        // are applied only after it.
        winChangeNum = ManageWristWinPercentChangeNum(winChangeNum);


        nowEventObject.GetComponent<EventPointData>().wristData.winPercent += winChangeNum;
        // The round counter goes up before the end checks, so the draw check sees the round that
        // has just been played.
        nowEventObject.GetComponent<EventPointData>().wristData.round++;

        // The end checks run in a fixed order. Reaching 100 wins even on the last round, and a win
        // or loss takes priority over a draw when both would apply.
        if(nowEventObject.GetComponent<EventPointData>().wristData.winPercent >= 100)
        {
            WristWin();
        }
        else if (nowEventObject.GetComponent<EventPointData>().wristData.winPercent <= 0)
        {
            WristLose();
        }
        else if (nowEventObject.GetComponent<EventPointData>().wristData.round > GlobalData.WristRoundNum)
        {
            // The match ends in a draw only once the round count exceeds GlobalData.WristRoundNum.
            // If that value is 5, a sixth resolved round triggers WristDraw unless winPercent has
            // already left the 1 to 99 range.
            WristDraw();
        }
        else
        {
            // Stamina is floored at zero, so an exhausted side pays no more. Stamina is changed
            // only while the match goes on and is not touched on the round that ends it.
            nowEventObject.GetComponent<EventPointData>().wristData.playerStamina = Mathf.Max(0, playerStaminaCost + nowEventObject.GetComponent<EventPointData>().wristData.playerStamina);
            nowEventObject.GetComponent<EventPointData>().wristData.enemyStamina = Mathf.Max(0, enemyStaminaCost + nowEventObject.GetComponent<EventPointData>().wristData.enemyStamina);
            // A new set of choices is generated for the next round only when the match has not
            // ended.
            nowEventObject.GetComponent<EventPointData>().GenerateWristChoice();
        }
    }

    /// <summary>
    /// Stamina-pressure move. It shifts winPercent by only 1 or 2 but drains much more of the other
    /// side's stamina. Later strength moves then profit through the stamina gap used in
    /// ManageWristWinPercentChangeNum.
    /// </summary>
    private void WristUseCon(EventInteractResult result)
    {
        int winChangeNum = 0;
        int playerStaminaCost = 0;
        int enemyStaminaCost = 0;
        switch (result)
        {
            case EventInteractResult.BigSuccess:
                PlayerArmy.Instance.PlayerTalk("接招！");
                NpcTalk("糟了");
                winChangeNum = Random.Range(1, 3);
                playerStaminaCost = -Random.Range(1, 3);
                enemyStaminaCost = -Random.Range(12, 15);
                break;
            case EventInteractResult.Success:
                PlayerArmy.Instance.PlayerTalk("喝呀");
                NpcTalk("什么");
                winChangeNum = Random.Range(1, 3);
                playerStaminaCost = -Random.Range(1, 3);
                enemyStaminaCost = -Random.Range(6, 9);
                break;
            case EventInteractResult.Fail:
                PlayerArmy.Instance.PlayerTalk("什么");
                NpcTalk("喝呀");
                winChangeNum = -Random.Range(1, 3);
                playerStaminaCost = -Random.Range(6, 9);
                enemyStaminaCost = -Random.Range(1, 3);
                break;
            // BigFail shifts winPercent by the same -1 or -2 as Fail. Only the player's stamina
            // cost is heavier.
            case EventInteractResult.BigFail:
                PlayerArmy.Instance.PlayerTalk("糟了");
                NpcTalk("接招！");
                winChangeNum = -Random.Range(1, 3);
                playerStaminaCost = -Random.Range(12, 15);
                enemyStaminaCost = -Random.Range(1, 3);
                break;
        }

        // The rest of this method matches WristUseStr step for step: apply the swing, count the
        // round, check win, loss and draw, then drain stamina and offer new choices.
        winChangeNum = ManageWristWinPercentChangeNum(winChangeNum);


        nowEventObject.GetComponent<EventPointData>().wristData.winPercent += winChangeNum;
        nowEventObject.GetComponent<EventPointData>().wristData.round++;

        if (nowEventObject.GetComponent<EventPointData>().wristData.winPercent >= 100)
        {
            WristWin();
        }
        else if (nowEventObject.GetComponent<EventPointData>().wristData.winPercent <= 0)
        {
            WristLose();
        }
        else if (nowEventObject.GetComponent<EventPointData>().wristData.round > GlobalData.WristRoundNum)
        {
            WristDraw();
        }
        else
        {
            nowEventObject.GetComponent<EventPointData>().wristData.playerStamina = Mathf.Max(0, playerStaminaCost + nowEventObject.GetComponent<EventPointData>().wristData.playerStamina);
            nowEventObject.GetComponent<EventPointData>().wristData.enemyStamina = Mathf.Max(0, enemyStaminaCost + nowEventObject.GetComponent<EventPointData>().wristData.enemyStamina);
            nowEventObject.GetComponent<EventPointData>().GenerateWristChoice();
        }
    }

    /// <summary>
    /// Scales a raw win swing by the stamina gap, measured in the direction of the swing. Being
    /// ahead on stamina enlarges gains and shrinks losses, and being behind does the opposite. An
    /// advantage counts 3% per point and a disadvantage 1.5% per point, and the factor never drops
    /// below 0.5.
    /// </summary>
    private int ManageWristWinPercentChangeNum(int winChangeNum)
    {
        // The gap is player stamina minus enemy stamina, with its sign flipped for a loss or zero
        // swing. For a swing of -6 with player 30 and enemy 20, the gap is -10, so the factor is 1
        // - 0.15 = 0.85 and the swing becomes -5.1, which rounds to -5.
        int staminaGap = (winChangeNum > 0 ? 1 : -1) * (nowEventObject.GetComponent<EventPointData>().wristData.playerStamina - nowEventObject.GetComponent<EventPointData>().wristData.enemyStamina);
        // For a swing of 6 with player 30 and enemy 20, the gap is 10, the factor is 1.3 and 7.8
        // rounds to 8. At a gap of -34 or below, the raw factor falls under 0.5 and is held at
        // 0.5.
        int ConfirmWinChangeNum = Mathf.RoundToInt(winChangeNum * Mathf.Max((1 + staminaGap * (staminaGap > 0 ? 0.03f : 0.015f)),0.5f));

        // A nonzero swing keeps its sign and moves at least 1 point, even after heavy damping. A
        // zero swing reaches neither branch and stays 0.
        if (winChangeNum > 0)
        {
            ConfirmWinChangeNum = Mathf.Max(1, ConfirmWinChangeNum);
        }
        else if (winChangeNum < 0)
        {
            ConfirmWinChangeNum = Mathf.Min(-1, ConfirmWinChangeNum);
        }

        return ConfirmWinChangeNum;
    }

    /// <summary>
    /// Changes the base success chance of the first two event choices, which keeps until the event
    /// data is replaced. The result also shows in a popup tab.
    /// </summary>
    private void WristCheat(EventInteractResult result)
    {
        int choiceChanceAdd = 0;
        switch (result)
        {
            case EventInteractResult.BigSuccess:
                PlayerArmy.Instance.PlayerTalk("计策很成功，一鼓作气吧");
                choiceChanceAdd = 20;
                break;
            case EventInteractResult.Success:
                PlayerArmy.Instance.PlayerTalk("计策成功了");
                choiceChanceAdd = 10;
                break;
            case EventInteractResult.Fail:
                PlayerArmy.Instance.PlayerTalk("计策失败了");
                choiceChanceAdd = -5;
                break;
            case EventInteractResult.BigFail:
                PlayerArmy.Instance.PlayerTalk("糟糕，弄巧成拙了");
                choiceChanceAdd = -10;
                break;
        }

        // choiceChanceAdd stays zero only for a result outside the four handled cases, and then
        // nothing is changed or shown.
        if(choiceChanceAdd != 0)
        {
            nowEventObject.GetComponent<EventPointData>().nowEventData.eventChoices[0].baseChance += choiceChanceAdd;            
            nowEventObject.GetComponent<EventPointData>().nowEventData.eventChoices[1].baseChance += choiceChanceAdd;
            // The format "+#;-#;0" puts an explicit sign on the number, so +20 shows as "+20" and
            // -5 as "-5". The colour tag before it is picked by the sign.
            PopInfoManager.Instance.AddInfoTab("普通事件标记", LTLocalization.GetText("成功率") + (choiceChanceAdd > 0 ? GlobalData.LabelPositiveColor : GlobalData.LabelNegativeColor)  + choiceChanceAdd.ToString("+#;-#;0") + "%");
        }
    }

    /// <summary>
    /// Reports the number of opponents beaten. wirstTestSuccessCount is used as a direct index into
    /// GlobalData.WristSuccessRateText, so the count has to stay within that array's bounds.
    /// </summary>
    private void AskWristResult()
    {
        NpcTalk(LTLocalization.GetText("你们总共战胜了#WristSuccessNum#个对手，#RateDescribe#").Replace("#WristSuccessNum#", wirstTestSuccessCount.ToString()).Replace("#RateDescribe#", LTLocalization.GetText(GlobalData.WristSuccessRateText[wirstTestSuccessCount])),true);
    }

    /// <summary>
    /// Gives one reward per success count, from 0 to 3. The announcement indexes
    /// GlobalData.WristRewardText with the same count, so a count outside 0 to 3 still gets the
    /// text but falls through the switch with no reward.
    /// </summary>
    private void GetWristReward(EventInteractResult result)
    {
        NpcTalk(LTLocalization.GetText("让我看看...奖品是#WristRewardText#").Replace("#WristRewardText#", LTLocalization.GetText(GlobalData.WristRewardText[wirstTestSuccessCount])), true);

        switch (wirstTestSuccessCount)
        {
            case 0:
                // Builds a one-off bonus with only maxHpAdd set, adds it to the base bonuses of
                // every hero in the formation, and shows its description above each hero.
                HeroSpeAddData tempHeroSpeAddData = new HeroSpeAddData();
                tempHeroSpeAddData.heroSpeAddData[(int)HeroSpeAddDataType.maxHpAdd] = 1;
                string newText = ReGameDataController.Instance.GetSpeDescribeText(tempHeroSpeAddData, false);
                for (int i = 0; i < RePlayer.Instance.PlayerData.formation.Count; i++)
                {
                    // formation and heroSkeleton are walked with the same index, so the two lists
                    // have to be in the same order and heroSkeleton has to be at least as long.
                    RePlayer.Instance.PlayerData.formation[i].baseSpeAddData += tempHeroSpeAddData;
                    PlayerArmy.Instance.heroSkeleton[i].GetComponent<Hero>().HeroHeadShow(newText);
                }                
                PlayerArmy.Instance.PlayerTalk("味道有点奇怪，但感觉生命力真的变强了");
                NGUITools.PlaySound(Resources.Load("Sound/Drink") as AudioClip);
                break;
            case 1:
                RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.med, GetBaseRewardValue() * 2), GetEventItemPos());
                PlayerArmy.Instance.PlayerTalk("很实用的奖品");
                break;
            case 2:
                // Sets a persistent world flag instead of granting an item. Whatever handles bar
                // prices reads it later.
                ReGameController.Instance.worldData.haveBarHalfDiscount = true;
                PlayerArmy.Instance.PlayerTalk("赞啊，现在就来一杯怎么样！");
                break;
            case 3:
                HeroSpeAddData tempHeroSpeAddData2 = new HeroSpeAddData();
                tempHeroSpeAddData2.heroSpeAddData[(int)HeroSpeAddDataType.str] = 1;
                string newText2 = ReGameDataController.Instance.GetSpeDescribeText(tempHeroSpeAddData2, false);
                for (int i = 0; i < RePlayer.Instance.PlayerData.formation.Count; i++)
                {
                    RePlayer.Instance.PlayerData.formation[i].baseSpeAddData += tempHeroSpeAddData2;
                    PlayerArmy.Instance.heroSkeleton[i].GetComponent<Hero>().HeroHeadShow(newText2);
                }
                PlayerArmy.Instance.PlayerTalk("欧耶！戴上后感觉充满力量！");
                break;
        }
    }

    /// <summary>
    /// Entering the relic is resolved only by the haveSpeTrap flag, not by the roll. If the trap
    /// was never disabled through DisableSpeRelicTrap, entering sets off the fire, ends the event
    /// and inflicts a level 2 HP loss.
    /// </summary>
    private void GoInsideSpeRelic(EventInteractResult result)
    {

        if (nowEventObject.GetComponent<EventPointData>().nowEventData.haveSpeTrap)
        {
            nowEventObject.GetComponent<EventPointData>().StartFire();
            // The event is ended before the penalty and the shock effect are applied, so no
            // further choices stay open after the trap fires.
            EventEnd();
            BigFailPunishment(BigFailPunishmentType.LoseHp, 2);
            PlotController.Instance.PlotShock();
            PlayerArmy.Instance.PlayerTalk("糟糕，门框上喷出了熊熊烈火！我们伤亡惨重，撤退！");
            
        }
        else
        {
            PlayerArmy.Instance.PlayerTalk("如此壮丽的古代建筑，可惜门口的考古学家永远看不到了");
        }
    }

    /// <summary>
    /// First step of the trap chain. Any success unhides choice 2 in the event data, shows its
    /// button and hides button 1, which swaps the door check for the stair check. A failure leaves
    /// the buttons as they are, so the check can be tried again.
    /// </summary>
    private void CheckSpeRelicDoor(EventInteractResult result)
    {
        switch (result)
        {
            case EventInteractResult.BigSuccess:
                PlayerArmy.Instance.PlayerTalk("门框周围有很多细小的空洞，有石油滴落的痕迹");
                PlayerArmy.Instance.PlayerTalk("这是个喷火陷阱！检查下台阶上是否有触发器吧。", 4);
                nowEventObject.GetComponent<EventPointData>().nowEventData.eventChoices[2].hide = false;
                eventButton[2].SetActive(true);
                eventButton[1].SetActive(false);
                break;
            case EventInteractResult.Success:
                PlayerArmy.Instance.PlayerTalk("门框周围有很多细小的空洞，有石油滴落的痕迹");
                nowEventObject.GetComponent<EventPointData>().nowEventData.eventChoices[2].hide = false;
                eventButton[2].SetActive(true);
                eventButton[1].SetActive(false);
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

    /// <summary>
    /// Second step of the chain. Success shows button 3, the disable action, and hides button 2.
    /// Unlike the door check, this does not clear a hide flag in the event data.
    /// </summary>
    private void CheckSpeRelicStair(EventInteractResult result)
    {
        switch (result)
        {
            case EventInteractResult.BigSuccess:
                PlayerArmy.Instance.PlayerTalk("这些台阶非常松动，还有奇怪的接缝，看来是个踩上去就会触发的喷火陷阱");
                eventButton[3].SetActive(true);
                eventButton[2].SetActive(false);
                break;
            case EventInteractResult.Success:
                PlayerArmy.Instance.PlayerTalk("这些台阶非常松动，还有奇怪的接缝，看来像是触发器的样子。");
                eventButton[3].SetActive(true);
                eventButton[2].SetActive(false);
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

    /// <summary>
    /// Final step. Success clears haveSpeTrap, which is what makes GoInsideSpeRelic safe, and hides
    /// buttons 1 to 3. A BigFail costs HP but leaves the trap armed.
    /// </summary>
    private void DisableSpeRelicTrap(EventInteractResult result)
    {
        switch (result)
        {
            case EventInteractResult.BigSuccess:
                PlayerArmy.Instance.PlayerTalk("很好，陷阱解除了，还拆了些材料下来");
                nowEventObject.GetComponent<EventPointData>().nowEventData.haveSpeTrap = false;
                eventButton[1].SetActive(false);
                eventButton[2].SetActive(false);
                eventButton[3].SetActive(false);
                break;
            case EventInteractResult.Success:
                PlayerArmy.Instance.PlayerTalk("很好，陷阱解除了。差点变成烤肉串！");
                nowEventObject.GetComponent<EventPointData>().nowEventData.haveSpeTrap = false;
                eventButton[1].SetActive(false);
                eventButton[2].SetActive(false);
                eventButton[3].SetActive(false);
                break;
            case EventInteractResult.Fail:
                PlayerArmy.Instance.PlayerTalk("解除失败了");
                break;
            case EventInteractResult.BigFail:
                PlayerArmy.Instance.PlayerTalk("意外触发了机关！");
                BigFailPunishment(BigFailPunishmentType.LoseHp, 1);
                break;
        }
    }

    /// <summary>
    /// First press of the two-step altar selection. It stores the selected choice ID as the first
    /// character of the combination code.
    /// </summary>
    private void SpeAncientButtonClicked1()
    {
        SpeAncientButtonChoice = eventChoiceSelectedID.ToString();      
    }

    /// <summary>
    /// Second press. It appends the second choice ID, so order matters: pressing 0 then 1 gives
    /// "01", which is a different combination from "10".
    /// </summary>
    private void SpeAncientButtonClicked2()
    {
        SpeAncientButtonChoice += eventChoiceSelectedID.ToString();

        // Combinations already used are kept in choiceSelected. A repeat plays a fail sound and
        // does not count toward the limit of three.
        if (choiceSelected.Contains(SpeAncientButtonChoice))
        {            
            PlayerArmy.Instance.PlayerTalk("这种组合已经选择过了，因此仪器一点反应都没有");
            NGUITools.PlaySound(Resources.Load("Sound/Fail") as AudioClip);
        }
        else
        {
            // Each new combination is counted and recorded before its reward is applied.
            SpeAncientButtonCount++;
            choiceSelected.Add(SpeAncientButtonChoice);
            NGUITools.PlaySound(Resources.Load("Sound/BigSuccess") as AudioClip);
            // The codes run from "00" to "33", one for each pair of choice IDs 0 to 3. Any other
            // code is recorded and counted but gives no reward. Item amounts are multiples of
            // GetBaseRewardValue, from 0.25x up to 3x.
            switch (SpeAncientButtonChoice)
            {
                case "00":
                    PlayerArmy.Instance.PlayerTalk("喷出了大量深色的陈年葡萄酒！真是不虚此行啊！");
                    EventAddBuffManager("陈年佳酿", 96);
                    break;

                case "01":
                    PlayerArmy.Instance.PlayerTalk("喷出了大量石油，拿桶接一些吧");
                    RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.oil, GetBaseRewardValue() * 2), GetEventItemPos());
                    break;

                case "02":
                    PlayerArmy.Instance.PlayerTalk("掉下来几块生锈的金属");
                    RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.metal, 1), GetEventItemPos());
                    break;

                case "03":
                    PlayerArmy.Instance.PlayerTalk("掉下来一些黑色发霉的食物，肯定是不能吃了");
                    break;

                case "10":
                    PlayerArmy.Instance.PlayerTalk("喷出一股黄色的骚臭液体...谁先尝尝？");
                    RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.supply, 1), GetEventItemPos());
                    break;

                case "11":
                    PlayerArmy.Instance.PlayerTalk("掉下来几大块香甜的黄油！这下有口福咯！");
                    EventAddBuffManager("珍馐美味", 48);
                    RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.supply, GetBaseRewardValue()), GetEventItemPos());
                    break;

                case "12":
                    PlayerArmy.Instance.PlayerTalk("黄金！大量的黄金掉落下来了！");
                    RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.money, GetBaseRewardValue() * 3), GetEventItemPos());
                    break;

                case "13":
                    PlayerArmy.Instance.PlayerTalk("掉下来一大堆松软的面包！我先尝几个！");
                    RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.supply, GetBaseRewardValue() * 2), GetEventItemPos());
                    break;

                case "20":
                    PlayerArmy.Instance.PlayerTalk("泛着蓝光的奇特液体，喝下去之后感觉头脑异常清醒");
                    HeroSpeAddData tempHeroSpeAddData = new HeroSpeAddData();
                    tempHeroSpeAddData.heroSpeAddData[(int)HeroSpeAddDataType.inte] = 1;
                    string newText = ReGameDataController.Instance.GetSpeDescribeText(tempHeroSpeAddData, false);
                    for (int i = 0; i < RePlayer.Instance.PlayerData.formation.Count; i++)
                    {
                        RePlayer.Instance.PlayerData.formation[i].baseSpeAddData += tempHeroSpeAddData;
                        PlayerArmy.Instance.heroSkeleton[i].GetComponent<Hero>().HeroHeadShow(newText);
                    }
                    break;

                case "21":
                    PlayerArmy.Instance.PlayerTalk("掉下来了几粒...深海鱼油？好吧，还挺科学的");
                    EventAddBuffManager("深海鱼油", 96);
                    break;

                case "22":
                    PlayerArmy.Instance.PlayerTalk("这是某种...干扰机器人？...管他呢，收下再说");
                    RePlayer.Instance.PlayerData.AddTacticLv("干扰机器人");
                    break;

                case "23":
                    PlayerArmy.Instance.PlayerTalk("掉下来一大堆坚果？也行吧");
                    RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.supply, GetBaseRewardValue() * 1.5f), GetEventItemPos());
                    break;

                case "30":
                    PlayerArmy.Instance.PlayerTalk("一股甘甜的清泉喷涌而出，感觉所有的伤痛都被治愈了！");
                    CurePlayerArmyHp();
                    CurePlayerArmyWound();
                    break;

                case "31":
                    PlayerArmy.Instance.PlayerTalk("喷出了大量香气扑鼻的橄榄油，我们现在滑得和泥鳅一样了");
                    EventAddBuffManager("神圣橄榄油", 36);
                    break;

                case "32":
                    PlayerArmy.Instance.PlayerTalk("掉下几块闪耀着奇特光泽，且异常坚固的金属，加装到护甲上好了");
                    HeroSpeAddData tempHeroSpeAddData2 = new HeroSpeAddData();
                    tempHeroSpeAddData2.heroSpeAddData[(int)HeroSpeAddDataType.defAdd] = 0.5f;
                    string newText2 = ReGameDataController.Instance.GetSpeDescribeText(tempHeroSpeAddData2, false);
                    for (int i = 0; i < RePlayer.Instance.PlayerData.formation.Count; i++)
                    {
                        RePlayer.Instance.PlayerData.formation[i].baseSpeAddData += tempHeroSpeAddData2;
                        PlayerArmy.Instance.heroSkeleton[i].GetComponent<Hero>().HeroHeadShow(newText2);
                    }
                    break;

                case "33":
                    PlayerArmy.Instance.PlayerTalk("掉下来几块难以形容的“食物”，但是我这辈子吃过的最美味的东西！");
                    EventAddBuffManager("珍馐美味", 96);
                    RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.supply, GetBaseRewardValue() * 0.25f), GetEventItemPos());
                    break;
            }

            // After three distinct combinations the event ends. The later index arguments passed
            // to PlayerTalk order the closing lines.
            if (SpeAncientButtonCount >= 3)
            {
                EventEnd();
                PlayerArmy.Instance.PlayerTalk("整个祭坛黯淡了下来，看来按钮已经失效了", 2);
                PlayerArmy.Instance.PlayerTalk("真是一次奇妙的经历，我可以回去吹上三天三夜", 3);
            }
        }
    }

    /// <summary>
    /// The choice is correct when the selected choice ID equals AreaGameController's
    /// startCarMoveDirection. Choice IDs must therefore be laid out in the same order as the
    /// direction values.
    /// </summary>
    private void FollowCarTrack()
    {
        if (eventChoiceSelectedID == AreaGameController.Instance.startCarMoveDirection)
        {
            FollowCarTrackRight();
        }
        else
        {
            FollowCarTrackWrong();
        }
    }

    private void FollowCarTrackWrong()
    {
        PlayerArmy.Instance.PlayerTalk("希望还来得及");
        PlayerArmy.Instance.PlayerTalk("找错路了...浪费了不少时间");
        // A wrong path costs 10 in-game hours. This is advanced by a coroutine, so the time passes
        // after this method returns.
        StartCoroutine(ReGameController.Instance.QuickPassTime(10));
        PopInfoManager.Instance.AddInfoTab("定位汽车按钮", LTLocalization.GetText("任务耗时") + GlobalData.LabelNegativeColor + " +10" + LTLocalization.GetText("小时"));
        NGUITools.PlaySound(Resources.Load("Sound/BigFail") as AudioClip);
    }

    private void FollowCarTrackRight()
    {
        PlayerArmy.Instance.PlayerTalk("你真是个天才");
        PlayerArmy.Instance.PlayerTalk("找对路了，继续追踪吧");
        NGUITools.PlaySound(Resources.Load("Sound/BigSuccess") as AudioClip);
    }

    /// <summary>
    /// Reveals the truck's direction by using startCarMoveDirection as an index into
    /// GlobalData.CarMoveDirectionText. A BigSuccess also adds 3 to the main mission's StartHour,
    /// which the popup shows as 3 hours saved.
    /// </summary>
    private void CheckCarTrack(EventInteractResult result)
    {
        switch (result)
        {
            case EventInteractResult.BigSuccess:
                PlayerArmy.Instance.PlayerTalk(LTLocalization.GetText("很明显，重型卡车的车辙印向[b]#CarMoveDirection#[/b]延伸而去").Replace("#CarMoveDirection#", LTLocalization.GetText(GlobalData.CarMoveDirectionText[AreaGameController.Instance.startCarMoveDirection])),true);
                MissionController.Instance.mainMissions[0].StartHour += 3;
                PopInfoManager.Instance.AddInfoTab("定位汽车按钮", LTLocalization.GetText("任务耗时") + GlobalData.LabelPositiveColor + " -3" + LTLocalization.GetText("小时"));
                break;
            case EventInteractResult.Success:
                PlayerArmy.Instance.PlayerTalk(LTLocalization.GetText("重型卡车的车辙印似乎是向[b]#CarMoveDirection#[/b]延伸着").Replace("#CarMoveDirection#", LTLocalization.GetText(GlobalData.CarMoveDirectionText[AreaGameController.Instance.startCarMoveDirection])),true);
                break;
            case EventInteractResult.Fail:
                PlayerArmy.Instance.PlayerTalk("车辙印太乱了，实在难以辨别");
                break;
            case EventInteractResult.BigFail:
                PlayerArmy.Instance.PlayerTalk("眼睛都找花了，白费力气！");
                BigFailPunishment(BigFailPunishmentType.LoseMor, 1);
                break;
        }
    }

    /// <summary>
    /// Opening line of the truck hunter conversation. It has no roll and no effect on state.
    /// </summary>
    private void TalkTruckHunter0()
    {
        NpcTalk(LTLocalization.GetText("各位革命党老爷！我说什么来着，你们真是人民的大救星啊！"));
        PlayerArmy.Instance.PlayerTalk("......");
    }

    private void TalkTruckHunter1(EventInteractResult result)
    {
        switch (result)
        {
            case EventInteractResult.BigSuccess:
                PlayerArmy.Instance.PlayerTalk("上一个像你这么满口喷粪的人坟头草已经一丈有余了");
                NpcTalk("...好吧好吧，我道歉，我道歉");
                break;
            case EventInteractResult.Success:
                PlayerArmy.Instance.PlayerTalk("最好看看清楚你在和谁说话！");
                NpcTalk("...好吧好吧，当我没说");
                break;
            case EventInteractResult.Fail:
                PlayerArmy.Instance.PlayerTalk("我们要生气了哦~");
                NpcTalk("来啊，笑死人了！");
                break;
            case EventInteractResult.BigFail:
                PlayerArmy.Instance.PlayerTalk("信不信我小拳拳捶你胸口");
                NpcTalk("滚啊！");
                BigFailPunishment(BigFailPunishmentType.LoseMor, 1);
                // This is the only branch of the hunter conversation that ends the event early.
                EventEnd();
                break;
        }
    }

    private void TalkTruckHunter2(EventInteractResult result)
    {
        switch (result)
        {
            case EventInteractResult.BigSuccess:
                PlayerArmy.Instance.PlayerTalk("混乱只是暂时的！一旦推翻阿卡杜拉，美好的未来在等着我们！");
                NpcTalk("说的很有道理！");
                break;
            case EventInteractResult.Success:
                PlayerArmy.Instance.PlayerTalk("革命党战斗的目的是把斯卡利亚交还到人民手中！");
                NpcTalk("好吧，还算有点道理");
                break;
            case EventInteractResult.Fail:
                PlayerArmy.Instance.PlayerTalk("我们额...是...人民的朋友");
                NpcTalk("我不想听你们那些蛊惑人心的口号！");
                break;
            case EventInteractResult.BigFail:
                PlayerArmy.Instance.PlayerTalk("我们额...是...");
                NpcTalk("一群毒蛇！没话说了吧！");
                BigFailPunishment(BigFailPunishmentType.LoseMor, 1);
                break;
        }
    }

    private void TalkTruckHunter3(EventInteractResult result)
    {
        switch (result)
        {
            case EventInteractResult.BigSuccess:
                PlayerArmy.Instance.PlayerTalk("我们是雇佣兵，革命党是我们的死对头！");
                NpcTalk(LTLocalization.GetText("太好了！有啥我帮的上忙的尽管说！"));
                break;
            case EventInteractResult.Success:
                PlayerArmy.Instance.PlayerTalk("我们是雇佣兵，可不是什么革命党");
                NpcTalk(LTLocalization.GetText("抱歉抱歉，狗日的战争害得我疑心病越来越重"));
                break;
            case EventInteractResult.Fail:
                PlayerArmy.Instance.PlayerTalk("我们额...是雇佣兵...真的！");
                NpcTalk(LTLocalization.GetText("怎么看你们都不像"));
                break;
            case EventInteractResult.BigFail:
                PlayerArmy.Instance.PlayerTalk("我们额...是...真的！");
                NpcTalk(LTLocalization.GetText("下次撒谎的时候请镇定点"));
                BigFailPunishment(BigFailPunishmentType.LoseMor, 1);
                break;
        }
    }

    /// <summary>
    /// Gives the truck's direction outright from the same startCarMoveDirection index used by
    /// CheckCarTrack.
    /// </summary>
    private void AskTruckDirection()
    {
        NpcTalk(LTLocalization.GetText("那个伤痕累累的大家伙？没错，刚刚经过这里，径直向[b]#CarMoveDirection#[/b]开去了").Replace("#CarMoveDirection#", LTLocalization.GetText(GlobalData.CarMoveDirectionText[AreaGameController.Instance.startCarMoveDirection])),true);
    }

    /// <summary>
    /// One repair attempt on the truck. truckState moves by 5 to 6 on a BigSuccess, 3 to 4 on a
    /// Success, -1 on a Fail and -2 to -3 on a BigFail, because int Random.Range excludes its upper
    /// bound. At 100 the truck is repaired, and at 0 the run ends.
    /// </summary>
    private void FixTruck(EventInteractResult result)
    {
        int changeValue = 0;
        switch (result)
        {
            case EventInteractResult.BigSuccess:
                PlayerArmy.Instance.PlayerTalk("干得漂亮！成功修复了关键部位");
                changeValue = Random.Range(5, 7);
                break;
            case EventInteractResult.Success:
                PlayerArmy.Instance.PlayerTalk("不错，修好了部分损坏零件");
                changeValue = Random.Range(3, 5);
                break;
            case EventInteractResult.Fail:
                PlayerArmy.Instance.PlayerTalk("糟糕，好像越来越破了");
                changeValue = -1;
                break;
            case EventInteractResult.BigFail:
                PlayerArmy.Instance.PlayerTalk("啊！手一滑弄坏了重要部件");
                changeValue = -Random.Range(2, 4);
                break;
        }

        // truckState is clamped to 0 to 100, so an overshoot lands exactly on a boundary and
        // triggers that branch.
        truckState = Mathf.Clamp(truckState + changeValue, 0, 100);
        // Smoke eases as repairs progress: a state of 0 gives emission 20, a state of 50 gives 10,
        // and a state of 100 gives 0.
        nowEventObject.transform.Find("Smoke").GetComponent<ParticleEmitter>().minEmission = 20 - truckState / 5;
        nowEventObject.transform.Find("Smoke").GetComponent<ParticleEmitter>().maxEmission = 20 - truckState / 5;
        RefreshEventDescribe();

        if (truckState >= 100)
        {
            NGUITools.PlaySound(Resources.Load("Sound/BigSuccess") as AudioClip);
            NGUITools.PlaySound(Resources.Load("Sound/CarStart") as AudioClip);
            PlayerArmy.Instance.PlayerTalk("总算彻底修好了这辆卡车。是时候返回营地，准备出发了！");
            // Sets the speech of the sibling event object named Harith, so that event greets the
            // player differently from now on.
            nowEventObject.transform.parent.Find("Harith").GetComponent<EventPointData>().nowEventData.autoSelfSpeak = "精湛的维修技术，令人印象深刻！";

            // A saved GameRound of 0 finishes the mission at once. Any other value first offers a
            // choice of jobs for Harith, and ChangeHarithJob finishes the mission after that
            // choice.
            if(ReGameDataController.playerPrefData.playerPrefData.GetInt("GameRound") == 0)
            {             
                MissionController.Instance.FinishMainMission1();
                EventEnd();
            }
            else
            {
                nowEventObject.GetComponent<EventPointData>().GenerateChangeHarithJobChoice(nowEventObject.GetComponent<EventPointData>().nowEventData);
            }
        }
        else if(truckState <= 0)
        {
            NGUITools.PlaySound(Resources.Load("Sound/BigFail") as AudioClip);

            // Destruction shows a restart prompt, spawns an explosion at the truck and ends the
            // event. The version check chooses between two branches that do the same thing.
            if (ReGameDataController.Instance.Version == Version.SpeShowVersion)
            {
                ReGameController.Instance.sureMenu.transform.Find("Text").GetComponent<UILabel>().text = LTLocalization.GetText("唯一的载具彻底损坏，革命道路也走到了尽头。\\n但是别灰心，反抗的种子已经深埋进土壤，请重新挑战吧！").Replace("\\n", "\n");
                ReGameController.Instance.CallSureMenu("SpeShowRestart", string.Empty, string.Empty, false, "title");
                CreateExplodeAtPos(nowEventObject.transform.position);
                EventEnd();
            }
            else
            {
                ReGameController.Instance.sureMenu.transform.Find("Text").GetComponent<UILabel>().text = LTLocalization.GetText("唯一的载具彻底损坏，革命道路也走到了尽头。\\n但是别灰心，反抗的种子已经深埋进土壤，请重新挑战吧！").Replace("\\n", "\n");
                ReGameController.Instance.CallSureMenu("SpeShowRestart", string.Empty, string.Empty, false, "title");
                CreateExplodeAtPos(nowEventObject.transform.position);
                EventEnd();
            }
        }
        else
        {
            // A positive change gets a "+" prefix, while a negative change already carries its "-"
            // sign, so the label reads "+4" or "-2".
            PlayerArmy.Instance.PlayerTalk(LTLocalization.GetText("卡车状态值") + (changeValue > 0 ? GlobalData.LabelPositiveColor + "+" : GlobalData.LabelNegativeColor + "")  + changeValue, true, 2);
        }
    }

    /// <summary>
    /// Maps the selected choice ID onto GlobalData.HarithPossibleJobs. It then replaces the job of
    /// the first special NPC and rebuilds its skill list from that job's data, so no earlier skills
    /// are kept.
    /// </summary>
    private void ChangeHarithJob()
    {
        string newJob = GlobalData.HarithPossibleJobs[eventChoiceSelectedID];
        ReGameController.Instance.reSpeNpcData[0].jobName = newJob;
        ReGameController.Instance.reSpeNpcData[0].skillData.Clear();
        for(int i = 0; i < ReGameDataController.Instance.GetJobData(newJob).skill.Count; i++)
        {
            ReGameController.Instance.reSpeNpcData[0].skillData.Add(ReGameDataController.Instance.GetJobData(newJob).skill[i]);
        }

        // The mission is finished and the event ended only after the job and skills have been
        // updated.
        MissionController.Instance.FinishMainMission1();

        EventEnd();
    }

    /// <summary>
    /// Float Random.Range includes both bounds, so a BigSuccess changes the rate by 0.2 to 0.4 and
    /// a Fail by -0.05 to -0.1. ChangeNowEventBrokenRate handles how the change is applied and any
    /// limits on it.
    /// </summary>
    private void FixBrokenEvent(EventInteractResult result)
    {
        float changeValue = 0;
        switch (result)
        {
            case EventInteractResult.BigSuccess:
                PlayerArmy.Instance.PlayerTalk("干得漂亮！成功修复了关键部位");
                changeValue = Random.Range(0.2f, 0.4f);
                break;
            case EventInteractResult.Success:
                PlayerArmy.Instance.PlayerTalk("不错，修好了部分损坏零件");
                changeValue = Random.Range(0.1f, 0.2f);
                break;
            case EventInteractResult.Fail:
                PlayerArmy.Instance.PlayerTalk("糟糕，好像越来越破了");
                changeValue = -Random.Range(0.05f, 0.1f);
                break;
            case EventInteractResult.BigFail:
                PlayerArmy.Instance.PlayerTalk("啊！手一滑弄坏了重要部件");
                changeValue = -Random.Range(0.1f, 0.2f);
                break;
        }

        ChangeNowEventBrokenRate(changeValue);
    }
}
