/*
 * Turns the outcome of an interaction with a map event point into game effects. Most handlers take
 * an EventInteractResult, switch over BigSuccess, Success, Fail and BigFail, and pair a
 * PlayerArmy.PlayerTalk line with an effect: a resource from ReGameController.GetRandomResource
 * handed to RePlayer.GetItem at GetEventItemPos, a BigFailPunishment, a buff, a morale change or a
 * shift in local danger and treasure level. A few handlers take no result and act at once. All of
 * them read the shared nowEventObject and its EventPointData, so that field must point at the
 * active event before any handler runs. Reward sizes are multiples of GetBaseRewardValue, and the
 * dirty bomb handlers mark mission targets finished before calling EventEnd.
 */
using UnityEngine;

public partial class LocalEventController : MonoBehaviour
{
    #region 基础事件逻辑判定

    /// <summary>
    /// Statue pulling pays in stone. BigSuccess asks for stone worth 4 times GetBaseRewardValue and
    /// Success for 2 times. Fail only speaks, and BigFail speaks and then applies a GetWound
    /// punishment.
    /// </summary>
    void TearStatue(EventInteractResult result)
    {
        // The switch has no default branch, so a result other than the four listed cases gives no
        // line and no effect. The same holds for every switch on EventInteractResult below.
        switch (result)
        {
            case EventInteractResult.BigSuccess:
                PlayerArmy.Instance.PlayerTalk("我还没使劲呢！");
                // Traced example: if GetBaseRewardValue returns 5, GetRandomResource is asked for
                // stone worth 20 here and worth 10 on Success.
                RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.stone, 4 * GetBaseRewardValue()), GetEventItemPos());
                break;
            case EventInteractResult.Success:
                // 扯下一些石材
                PlayerArmy.Instance.PlayerTalk("获取了一些可用的石材");
                RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.stone, 2 * GetBaseRewardValue()), GetEventItemPos());
                break;
            case EventInteractResult.Fail:
                PlayerArmy.Instance.PlayerTalk("实在不擅长这种苦力活");
                break;
            case EventInteractResult.BigFail:
                PlayerArmy.Instance.PlayerTalk("我的腰都快断了！");
                BigFailPunishment(BigFailPunishmentType.GetWound);
                break;
        }
    }

    /// <summary>
    /// Has the same four outcomes as TearStatue but gives half the stone (2 times and 1 times the
    /// base value). Any success also sets off an alarm, which is the price of the reward.
    /// </summary>
    void TearStoneDanger(EventInteractResult result)
    {
        switch (result)
        {
            case EventInteractResult.BigSuccess:
                PlayerArmy.Instance.PlayerTalk("我还没使劲呢！");
                // 扯下一些石材
                RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.stone, 2 * GetBaseRewardValue()), GetEventItemPos());
                break;
            case EventInteractResult.Success:
                PlayerArmy.Instance.PlayerTalk("获取了一些可用的石材");
                RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.stone, 1 * GetBaseRewardValue()), GetEventItemPos());
                break;
            case EventInteractResult.Fail:
                PlayerArmy.Instance.PlayerTalk("实在不擅长这种苦力活");
                break;
            case EventInteractResult.BigFail:
                PlayerArmy.Instance.PlayerTalk("我的腰都快断了！");
                BigFailPunishment(BigFailPunishmentType.GetWound);
                break;
        }
        // This check runs after the switch, so the reward and its line come before the alarm. Fail
        // and BigFail never reach this block, so only a successful pull raises the danger level
        // here.
        if (result == EventInteractResult.BigSuccess || result == EventInteractResult.Success)
        {
            PlayerArmy.Instance.PlayerTalk("警报触发！看来一路上会更加艰险了");
            // Spawns the named explosion effect at the event point and plays the clip loaded from
            // the Resources path "Sound/Alarm" through NGUITools. It then reuses BigFailPunishment
            // with AddDangerLv to apply the cost.
            CreateExplodeAtPos(nowEventObject.transform.position, "警报灯");
            NGUITools.PlaySound(Resources.Load("Sound/Alarm") as AudioClip);
            BigFailPunishment(BigFailPunishmentType.AddDangerLv);
        }
    }

    /// <summary>
    /// Matches TearStoneDanger except that the stone amounts are those of TearStatue (4 times and 2
    /// times the base value). The alarm block is a copy of the one in TearStoneDanger, so any
    /// change to the alarm has to be made in both methods.
    /// </summary>
    void TearStatueDanger(EventInteractResult result)
    {
        switch (result)
        {
            case EventInteractResult.BigSuccess:
                PlayerArmy.Instance.PlayerTalk("我还没使劲呢！");
                RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.stone, 4 * GetBaseRewardValue()), GetEventItemPos());
                break;
            case EventInteractResult.Success:
                PlayerArmy.Instance.PlayerTalk("获取了一些可用的石材");
                RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.stone, 2 * GetBaseRewardValue()), GetEventItemPos());
                break;
            case EventInteractResult.Fail:
                PlayerArmy.Instance.PlayerTalk("实在不擅长这种苦力活");
                break;
            case EventInteractResult.BigFail:
                PlayerArmy.Instance.PlayerTalk("我的腰都快断了！");
                BigFailPunishment(BigFailPunishmentType.GetWound);
                break;
        }
        if (result == EventInteractResult.BigSuccess || result == EventInteractResult.Success)
        {
            PlayerArmy.Instance.PlayerTalk("警报触发！看来一路上会更加艰险了");
            CreateExplodeAtPos(nowEventObject.transform.position, "警报灯");
            NGUITools.PlaySound(Resources.Load("Sound/Alarm") as AudioClip);
            BigFailPunishment(BigFailPunishmentType.AddDangerLv);
        }
    }

    /// <summary>
    /// Trap smashing gives no items. BigSuccess adds 20 formation morale through
    /// ChangeFormationMor, Success and Fail only speak, and BigFail wounds the party.
    /// </summary>
    void BreakTrap(EventInteractResult result)
    {
        switch (result)
        {
            case EventInteractResult.BigSuccess:
                PlayerArmy.Instance.PlayerTalk("这种事情再简单不过了！");
                PlayerArmy.Instance.ChangeFormationMor(20);
                break;
            case EventInteractResult.Success:
                PlayerArmy.Instance.PlayerTalk("这个陷阱已经被暴力破坏了");
                break;
            case EventInteractResult.Fail:
                PlayerArmy.Instance.PlayerTalk("未免太过坚固了");
                break;
            case EventInteractResult.BigFail:
                PlayerArmy.Instance.PlayerTalk("砸到自己人了！");
                BigFailPunishment(BigFailPunishmentType.GetWound);
                break;
        }
    }

    /// <summary>
    /// 破解机关, 有互动
    /// </summary>
    /// <param name="result"></param>
    void BreakTrapWithInte(EventInteractResult result)
    {
        // Only BigSuccess pays out, with material worth one GetBaseRewardValue. BigFail costs hit
        // points (LoseHp) instead of the wound that BreakTrap uses.
        switch (result)
        {
            case EventInteractResult.BigSuccess:
                PlayerArmy.Instance.PlayerTalk("轻松解决，顺便弄了点材料下来");
                var reward = ReGameController.Instance.GetRandomResource(RewardTypeLimit.material, GetBaseRewardValue());
                RePlayer.Instance.GetItem(reward, GetEventItemPos());
                break;
            case EventInteractResult.Success:
                PlayerArmy.Instance.PlayerTalk("找到了破解机关的方法");
                break;
            case EventInteractResult.Fail:
                PlayerArmy.Instance.PlayerTalk("完全找不到破解的方法");
                break;
            case EventInteractResult.BigFail:
                PlayerArmy.Instance.PlayerTalk("误触机关了！");
                BigFailPunishment(BigFailPunishmentType.LoseHp);
                break;
        }
    }

    /// <summary>
    /// 路边风景
    /// </summary>
    /// <param name="result"></param>
    void FindTravelRoad(EventInteractResult result)
    {
        // BigSuccess gives the sightseeing buff with 36 as its second argument, plus 20 morale.
        // Success halves both values (18 and 10). BigFail calls LoseMor, so a bad roll takes away
        // the morale that a good roll would add.
        switch (result)
        {
            case EventInteractResult.BigSuccess:
                PlayerArmy.Instance.PlayerTalk("没想到附近还有这样美丽的景色！");// 有情调的美景
                EventAddBuffManager("观光之旅", 36f);
                PlayerArmy.Instance.ChangeFormationMor(20);
                break;
            case EventInteractResult.Success:
                PlayerArmy.Instance.PlayerTalk("虽然时机不对，但偶尔放松一下也是件好事。"); // 自豪的风景
                EventAddBuffManager("观光之旅", 18f);
                PlayerArmy.Instance.ChangeFormationMor(10);
                break;
            case EventInteractResult.Fail:
                PlayerArmy.Instance.PlayerTalk("现在可不是观光的时候！");
                break;
            case EventInteractResult.BigFail:
                PlayerArmy.Instance.PlayerTalk("纯属浪费时间！");
                BigFailPunishment(BigFailPunishmentType.LoseMor);
                break;
        }
    }

    /// <summary>
    /// 查看附近的特殊地点
    /// </summary>
    void FindSpePoint()
    {
        // No roll is taken. The handler speaks and then asks the current point's EventPointData to
        // rebuild its special-point event.
        PlayerArmy.Instance.PlayerTalk("看看有啥好地方");
        // 刷新附近的特殊地点
        nowEventObject.GetComponent<EventPointData>().RefreshGoSpePointEvent();
    }


    void GoSpePoint(EventInteractResult result)
    {
        // eventChoiceSelectedID selects a choice of nowEventData, and that choice's
        // callSpeFucParam must hold an integer string; int.Parse throws FormatException otherwise.
        // The parsed value indexes AreaGameController.eventPrefabData, so "3" would spawn
        // eventPrefabData[3].eventPrefab.
        var targetGoID = int.Parse(nowEventObject.GetComponent<EventPointData>().nowEventData.eventChoices[eventChoiceSelectedID].callSpeFucParam);
        // The new point is parented to the same parent as the current point and moved onto its
        // position, so it takes the old point's place in the area.
        var createGO = NGUITools.AddChild(nowEventObject.transform.parent.gameObject, AreaGameController.Instance.eventPrefabData[targetGoID].eventPrefab);
        createGO.transform.position = nowEventObject.transform.position;
        // The smoke sits 0.1 units toward negative z from the new object. For example, an object
        // at (2, 5, 0) gets its smoke at (2, 5, -0.1).
        ReGameController.Instance.CreateSmoke(createGO.transform, createGO.transform.position - new Vector3(0, 0, 0.1f));
        // The old point is only deactivated, not destroyed. The new object is handed to EventStart
        // first, and its BoxCollider is switched off only after that call.
        nowEventObject.SetActive(false);
        EventStart(createGO);
        createGO.GetComponent<BoxCollider>().enabled = false;
    }

    /// <summary>
    /// 侦测地形
    /// </summary>
    /// <param name="result"></param>
    void SpyLocal(EventInteractResult result)
    {
        // BigSuccess moves danger by -1 and treasure by +1 in a single combined call, while
        // Success raises treasure only. Good results go through the WithText helpers, but BigFail
        // raises danger through BigFailPunishment.
        switch (result)
        {
            case EventInteractResult.BigSuccess:
                PlayerArmy.Instance.PlayerTalk("太好了！锁定了一条资源更多，同时更加安全的路线");
                ChangeLocalDangerAndTreasureLvWithText(-1, 1);
                // 更改 危险度/资源度
                break;
            case EventInteractResult.Success:
                PlayerArmy.Instance.PlayerTalk("我们锁定了一条资源更多的路线");
                ChangeLocalTreasureLvWithText(1);// 更改 资源度
                break;
            case EventInteractResult.Fail:
                PlayerArmy.Instance.PlayerTalk("没有找到什么特别之处");
                break;
            case EventInteractResult.BigFail:
                PlayerArmy.Instance.PlayerTalk("糟糕，我们好像迷路了！");
                BigFailPunishment(BigFailPunishmentType.AddDangerLv); //增加 地点危险度
                break;
        }
    }

    /// <summary>
    /// 请求盗贼头子提供帮助
    /// </summary>
    void RobberHeadHelp()
    {
        // No roll is taken, so every call lowers the local danger level by one.
        PlayerArmy.Instance.PlayerTalk("让你的弟兄们给政府军制造点“麻烦”，这就是最好的酬劳");
        ChangeLocalDangerLvWithText(-1);
    }

    /// <summary>
    /// 侦察容易的路线
    /// </summary>
    /// <param name="result"></param>
    void TakeEasyRoad(EventInteractResult result)
    {
        // BigSuccess lowers danger only. Success lowers danger but also lowers treasure, trading
        // resources for safety. BigFail raises danger.
        switch (result)
        {
            case EventInteractResult.BigSuccess:
                PlayerArmy.Instance.PlayerTalk("锁定了一条更加安全的路线");
                ChangeLocalDangerLvWithText(-1);
                // 更改 危险度-1
                break;
            case EventInteractResult.Success:
                PlayerArmy.Instance.PlayerTalk("锁定了一条更加安全，但较为贫瘠的路线");
                ChangeLocalDangerAndTreasureLvWithText(-1, -1);// 更改 危险度-1/资源度-1
                break;
            case EventInteractResult.Fail:
                PlayerArmy.Instance.PlayerTalk("怎么好像走错路了");
                break;
            case EventInteractResult.BigFail:
                PlayerArmy.Instance.PlayerTalk("糟糕，我们好像迷路了！");
                BigFailPunishment(BigFailPunishmentType.AddDangerLv); //增加 地点危险度
                break;
        }
    }

    /// <summary>
    /// 寻找资源丰富的路线
    /// </summary>
    /// <param name="result"></param>
    void TakeHardRoad(EventInteractResult result)
    {
        // Mirrors TakeEasyRoad. BigSuccess raises treasure alone, Success raises treasure and
        // danger together, and BigFail raises danger.
        switch (result)
        {
            case EventInteractResult.BigSuccess:
                PlayerArmy.Instance.PlayerTalk("锁定了一条资源更多的路线");
                ChangeLocalTreasureLvWithText(1);// 更改 资源度+1
                break;
            case EventInteractResult.Success:
                PlayerArmy.Instance.PlayerTalk("锁定了一条资源更多，但有些危险的路线");
                ChangeLocalDangerAndTreasureLvWithText(1, 1);// 更改 危险度+1/资源度+1
                break;
            case EventInteractResult.Fail:
                PlayerArmy.Instance.PlayerTalk("怎么好像走错路了");
                break;
            case EventInteractResult.BigFail:
                PlayerArmy.Instance.PlayerTalk("糟糕，我们好像迷路了！");
                BigFailPunishment(BigFailPunishmentType.AddDangerLv);
                break;
        }
    }

    /// <summary>
    /// BigSuccess gives wood worth 2 times the base value and Success 1 times. BigFail costs hit
    /// points rather than a wound.
    /// </summary>
    void CutTree(EventInteractResult result)
    {
        switch (result)
        {
            case EventInteractResult.BigSuccess:
                PlayerArmy.Instance.PlayerTalk("这些木材能排上大用场");
                RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.wood, 2 * GetBaseRewardValue()), GetEventItemPos());
                break;
            case EventInteractResult.Success:
                PlayerArmy.Instance.PlayerTalk("砍伐了一些可用的木材");
                RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.wood, GetBaseRewardValue()), GetEventItemPos());
                break;
            case EventInteractResult.Fail:
                PlayerArmy.Instance.PlayerTalk("实在不擅长这种苦力活");
                break;
            case EventInteractResult.BigFail:
                PlayerArmy.Instance.PlayerTalk("太专心砍到队友了！赶紧先止血");
                BigFailPunishment(BigFailPunishmentType.LoseHp);
                break;
        }
    }

    void DigTreeHole()
    {
        // IndexOf gives the position of the current event in allEventData, or -1 when the event is
        // not in the list.
        var eventID = nowEventObject.GetComponent<EventPointData>().allEventData.IndexOf(nowEventObject.GetComponent<EventPointData>().nowEventData);
        // Position 0 is also mapped to -1, so RefreshDigTreeHoleEvent receives -1 both for the
        // first event in the list and for an event missing from it. Any other position, such as 2,
        // passes through unchanged.
        if (eventID == 0)
        {
            eventID = -1;
        }
        nowEventObject.GetComponent<EventPointData>().RefreshDigTreeHoleEvent(eventID);
    }

    /// <summary>
        /// 观察七叉树洞
        /// </summary>
        /// <param name="result"></param>
    void WatchTreeHole(EventInteractResult result)
    {
        // TreeHoleText is read as a two-dimensional table with one row per digTargetID. BigSuccess
        // shows column 0 after a localized prefix, and Success shows column 1 after a different
        // prefix and a colon. Each piece is localized separately before the pieces are joined.
        switch (result)
        {
            case EventInteractResult.BigSuccess:
                // True is passed in every PlayerTalk call in this file whose text is built from
                // LTLocalization.GetText pieces; calls with a fixed literal line leave it out.
                PlayerArmy.Instance.PlayerTalk(LTLocalization.GetText("这很可能是") + LTLocalization.GetText(GlobalData.TreeHoleText[nowEventObject.GetComponent<EventPointData>().digTargetID, 0]),true);
                break;
            case EventInteractResult.Success:
                PlayerArmy.Instance.PlayerTalk(LTLocalization.GetText("观察到了") + ": " + LTLocalization.GetText(GlobalData.TreeHoleText[nowEventObject.GetComponent<EventPointData>().digTargetID, 1]), true);
                break;
            case EventInteractResult.Fail:
                PlayerArmy.Instance.PlayerTalk("没看出来啥东西");
                break;
            case EventInteractResult.BigFail:
                PlayerArmy.Instance.PlayerTalk("纯属浪费时间！");
                // This is the only bad-roll cost of watching, and it comes with an explicit second
                // argument of 0.5f.
                BigFailPunishment(BigFailPunishmentType.LoseMor, 0.5f);
                break;
        }
    }

    /// <summary>
    /// 根据树洞物品的探查洞察更加深入的信息
    /// </summary>
    /// <param name="result"></param>
        void ResearchTreeHole(EventInteractResult result)
    {
        // Shares digCheckSuccessTime on EventPointData across repeated calls. Both kinds of
        // success increment the counter, but only Success uses it to choose a column.
        switch (result)
        {
            case EventInteractResult.BigSuccess:
                PlayerArmy.Instance.PlayerTalk(LTLocalization.GetText("这很可能是") + LTLocalization.GetText(GlobalData.TreeHoleText[nowEventObject.GetComponent<EventPointData>().digTargetID, 0]), true);
                nowEventObject.GetComponent<EventPointData>().digCheckSuccessTime += 1;
                break;
            case EventInteractResult.Success:
                // The column is 2 plus the counter, read before the increment: the first Success
                // shows column 2 and the next shows column 3. BigSuccess shows column 0 but still
                // increments, so BigSuccess followed by Success shows column 3 and skips column 2.
                // The row needs a column for every index reached, or the array access throws
                // IndexOutOfRangeException.
                PlayerArmy.Instance.PlayerTalk(LTLocalization.GetText("观察到了") + ": " + LTLocalization.GetText(GlobalData.TreeHoleText[nowEventObject.GetComponent<EventPointData>().digTargetID, 2 + nowEventObject.GetComponent<EventPointData>().digCheckSuccessTime]), true);
                nowEventObject.GetComponent<EventPointData>().digCheckSuccessTime += 1;
                break;
            case EventInteractResult.Fail:
                PlayerArmy.Instance.PlayerTalk("没看出来啥东西");
                break;
            case EventInteractResult.BigFail:
                PlayerArmy.Instance.PlayerTalk("纯属浪费时间！");
                BigFailPunishment(BigFailPunishmentType.LoseMor, 0.5f);
                break;
        }
    }

    void SureDigTreeHole()
    {
        // No roll is taken. The dig speaks the guessed name from column 0 followed by
        // DigTreeTalkText for the same digTargetID. The outcome then depends only on digTargetID.
        PlayerArmy.Instance.PlayerTalk(LTLocalization.GetText(GlobalData.TreeHoleText[nowEventObject.GetComponent<EventPointData>().digTargetID, 0]) + "？" + LTLocalization.GetText(GlobalData.DigTreeTalkText[nowEventObject.GetComponent<EventPointData>().digTargetID]), true);
        // Cases exist only for IDs 0 to 19, and any other ID gets just the spoken line. The cases
        // fall into three groups: rewards that are multiples of GetBaseRewardValue, buffs through
        // EventAddBuffManager, and BigFailPunishment calls with an explicit second argument.
        switch (nowEventObject.GetComponent<EventPointData>().digTargetID)
        {
            // 一次动物
            // ID +0
            case 0:
                // Pairs a buff with a second argument of 24 and a gain of 20 formation morale.
                EventAddBuffManager("可爱的动物", 24f);
                PlayerArmy.Instance.ChangeFormationMor(20);
                break;
            // 二次动物
            // ID +1
            case 1:
                // Pays supply worth half the base value, the same as case 6.
                RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.supply, GetBaseRewardValue() * 0.5f), GetEventItemPos());
                // The amount passed to FormationChangeWound is negative and grows with treasureLv.
                // For example, treasureLv 3 gives -20 - 3 = -23.
                PlayerArmy.Instance.FormationChangeWound(-20 - treasureLv);
                break;
            // 木头堆
            // ID +2
            case 2:
                RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.wood, GetBaseRewardValue() * 1f), GetEventItemPos());
                break;
            // 金矿
            // ID +3
            case 3:
                // Pays money worth 1 times the base value; case 17 pays the same type at 2 times.
                RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.money, GetBaseRewardValue() * 1f), GetEventItemPos());
                break;
            // 银矿
            // ID +4
            case 4:
                RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.material, GetBaseRewardValue() * 1f), GetEventItemPos());
                break;
            // 石油
            // ID +5
            case 5:
                RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.oil, GetBaseRewardValue() * 1f), GetEventItemPos());
                break;
            // 迷你背包
            // ID +6
            case 6:
                RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.supply, GetBaseRewardValue() * 0.5f), GetEventItemPos());
                break;
            // 正常背包
            // ID +7
            case 7:
                RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.supply, GetBaseRewardValue() * 1f), GetEventItemPos());
                break;
            // 腹泻
            // ID +8
            case 8:
                // Applies the same buff name as case 12 with 24 instead of 12, plus a LoseMor
                // punishment that case 12 lacks.
                EventAddBuffManager("恶心", 24f);
                BigFailPunishment(BigFailPunishmentType.LoseMor, 0.5f);
                break;
            // 染血铜片
            // ID +9
            case 9:
                // Cases 9 and 10 both call LoseHp with 0.5f, and case 10 adds a GetWound call with
                // the same argument.
                BigFailPunishment(BigFailPunishmentType.LoseHp, 0.5f);
                break;
            // 铜片穿刺
            // ID +10
            case 10:
                BigFailPunishment(BigFailPunishmentType.LoseHp, 0.5f);
                BigFailPunishment(BigFailPunishmentType.GetWound, 0.5f);
                break;
            // 5000的大出血
            // ID +11
            case 11:
                // Uses LoseHp with 1f, where cases 9 and 10 use 0.5f.
                BigFailPunishment(BigFailPunishmentType.LoseHp, 1f);
                break;
            // 恶心废物
            // ID +12
            case 12:
                EventAddBuffManager("恶心", 12f);
                break;
            // 毒气
            // ID +13
            case 13:
                // Spawns an explosion effect under its own name before the wound, as case 14 does
                // with another name.
                CreateExplodeAtPos(nowEventObject.transform.position, "猛毒");
                BigFailPunishment(BigFailPunishmentType.GetWound, 1f);
                break;
            // 爆炸起火
            // ID +14
            case 14:
                // Case 14 is the only case that also calls StartFire on the point and then
                // EventEnd, so the fire is started before the event closes. No other case here
                // calls EventEnd.
                CreateExplodeAtPos(nowEventObject.transform.position, "炸药爆炸"); ;
                BigFailPunishment(BigFailPunishmentType.LoseHp, 1f);
                EventAddBuffManager("烟熏火燎", 24f);
                nowEventObject.transform.GetComponent<EventPointData>().StartFire();
                EventEnd();
                break;
            // 陈年佳酿
            // ID +15
            case 15:
                EventAddBuffManager("陈年佳酿", 12f);
                // Adds 40 morale, the largest ChangeFormationMor amount in this file.
                PlayerArmy.Instance.ChangeFormationMor(40);
                break;
            // 惊悚
            // ID +16
            case 16:
                EventAddBuffManager("惊悚", 12f);
                BigFailPunishment(BigFailPunishmentType.LoseMor, 1f);
                break;
            // 金矿
            // ID +17
            case 17:
                // Pays money at 2 times the base value, double the amount in case 3.
                RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.money, GetBaseRewardValue() * 2f), GetEventItemPos());
                break;
            // 诅咒
            // ID +18
            case 18:
                // The only case that pairs a buff with a money reward.
                EventAddBuffManager("远古诅咒", 18f);
                RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.money, GetBaseRewardValue() * 1f), GetEventItemPos());
                break;
            // 鱿鱼哥
            // ID +19
            case 19:
                // Only a LoseMor penalty at 0.5f, with no buff or item.
                BigFailPunishment(BigFailPunishmentType.LoseMor, 0.5f);
                break;
        }
    }

    /// <summary>
    /// 割取大麻
    /// </summary>
    /// <param name="result"></param>
    void CutDrug(EventInteractResult result)
    {
        // BigSuccess pays money worth 3 times the base value. Success pays 1.5 times but also
        // applies LoseMor at 0.5f, and Fail applies the same morale loss with no pay.
        switch (result)
        {
            case EventInteractResult.BigSuccess:
                PlayerArmy.Instance.PlayerTalk("这下可以去黑市大赚一笔了！");
                RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.money, GetBaseRewardValue() * 3), GetEventItemPos());
                break;
            case EventInteractResult.Success:
                PlayerArmy.Instance.PlayerTalk("这玩意虽然有害，但至少可以在黑市上卖个好价钱");
                RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.money, GetBaseRewardValue() * 1.5f), GetEventItemPos());
                BigFailPunishment(BigFailPunishmentType.LoseMor, 0.5f);
                break;
            case EventInteractResult.Fail:
                PlayerArmy.Instance.PlayerTalk("乱割一气，毫无收获");
                BigFailPunishment(BigFailPunishmentType.LoseMor, 0.5f);
                break;
            case EventInteractResult.BigFail:
                // BigFailPunishment receives LoseHp and LoseMor combined as flags and returns a
                // BigFailPunishmentType. The line is chosen by comparing that value with each
                // single flag, so a returned value equal to neither flag, such as the combination
                // itself, applies the punishment without a line.
                var pType = BigFailPunishment(BigFailPunishmentType.LoseHp | BigFailPunishmentType.LoseMor);
                if (pType == BigFailPunishmentType.LoseHp)
                {
                    PlayerArmy.Instance.PlayerTalk("真倒霉，一不小心就把手弄伤了");
                }
                else if (pType == BigFailPunishmentType.LoseMor)
                {
                    PlayerArmy.Instance.PlayerTalk("忙活了这么久，啥都没弄到");
                }
                break;
        }
    }

    /// <summary>
    /// 割取药材
    /// </summary>
    /// <param name="result"></param>
    void CutDrugForMed(EventInteractResult result)
    {
        // Works like CutDrug but pays med instead of money. The multipliers (3 and 1.5), the
        // morale penalties and the BigFail flag handling are the same.
        switch (result)
        {
            case EventInteractResult.BigSuccess:
                PlayerArmy.Instance.PlayerTalk("巫医很满意，并给了我们双倍的药品酬劳");
                RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.med, GetBaseRewardValue() * 3), GetEventItemPos());
                break;
            case EventInteractResult.Success:
                PlayerArmy.Instance.PlayerTalk("部落的巫医们对这东西向来很感兴趣");
                RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.med, GetBaseRewardValue() * 1.5f), GetEventItemPos());
                BigFailPunishment(BigFailPunishmentType.LoseMor, 0.5f);
                break;
            case EventInteractResult.Fail:
                PlayerArmy.Instance.PlayerTalk("乱割一气，毫无收获");
                BigFailPunishment(BigFailPunishmentType.LoseMor, 0.5f);
                break;
            case EventInteractResult.BigFail:
                var pType = BigFailPunishment(BigFailPunishmentType.LoseHp | BigFailPunishmentType.LoseMor);
                if (pType == BigFailPunishmentType.LoseHp)
                {
                    PlayerArmy.Instance.PlayerTalk("真倒霉，一不小心就把手弄伤了");
                }
                else if (pType == BigFailPunishmentType.LoseMor)
                {
                    PlayerArmy.Instance.PlayerTalk("忙活了这么久，啥都没弄到");
                }
                break;
        }
    }

    /// <summary>
    /// 割取医药草
    /// </summary>
    /// <param name="result"></param>
    void CutMedGrass(EventInteractResult result)
    {
        // Builds a GetResource with a first argument of 50 and a count drawn by Random.Range, with
        // both bounds raised by treasureLv / 4.
        switch (result)
        {
            case EventInteractResult.BigSuccess:
                PlayerArmy.Instance.PlayerTalk("哟，大丰收！");
                // Traced example: with treasureLv 4, the BigSuccess bounds are 3 and 7 and the
                // Success bounds are 2 and 4. Mathf.RoundToInt turns the draw into a whole count.
                RePlayer.Instance.GetItem(new GetResource(50, Mathf.RoundToInt(Random.Range(2 + treasureLv / 4, 6 + treasureLv / 4))), GetEventItemPos());
                break;
            case EventInteractResult.Success:
                PlayerArmy.Instance.PlayerTalk("还算有所收获");
                RePlayer.Instance.GetItem(new GetResource(50, Mathf.RoundToInt(Random.Range(1 + treasureLv / 4, 3 + treasureLv / 4))), GetEventItemPos());
                break;
            case EventInteractResult.Fail:
                PlayerArmy.Instance.PlayerTalk("这种农活并不是我所擅长的");
                break;
            case EventInteractResult.BigFail:
                // Uses the same combined-flag punishment and line selection as CutDrug.
                var pType = BigFailPunishment(BigFailPunishmentType.LoseHp | BigFailPunishmentType.LoseMor);
                if (pType == BigFailPunishmentType.LoseHp)
                {
                    PlayerArmy.Instance.PlayerTalk("真倒霉，一不小心就把手弄伤了");
                }
                else if (pType == BigFailPunishmentType.LoseMor)
                {
                    PlayerArmy.Instance.PlayerTalk("忙活了这么久，啥都没弄到");
                }
                break;
        }
    }

    /// <summary>
    /// 割取医药草2
    /// </summary>
    /// <param name="result"></param>
    void CutMedGrassHard(EventInteractResult result)
    {
        // BigSuccess bounds rise by treasureLv / 2, so treasureLv 4 gives 4 and 8. Success keeps
        // the treasureLv / 4 bounds of CutMedGrass. Here Fail also costs hit points (LoseHp at
        // 0.5f) and BigFail wounds, whereas in CutMedGrass a Fail has no cost.
        switch (result)
        {
            case EventInteractResult.BigSuccess:
                PlayerArmy.Instance.PlayerTalk("哟，大丰收！");
                RePlayer.Instance.GetItem(new GetResource(50, Mathf.RoundToInt(Random.Range(2 + treasureLv / 2, 6 + treasureLv / 2))), GetEventItemPos());
                break;
            case EventInteractResult.Success:
                PlayerArmy.Instance.PlayerTalk("还算有所收获");
                RePlayer.Instance.GetItem(new GetResource(50, Mathf.RoundToInt(Random.Range(1 + treasureLv / 4, 3 + treasureLv / 4))), GetEventItemPos());
                break;
            case EventInteractResult.Fail:
                PlayerArmy.Instance.PlayerTalk("糟糕，被毒草蜇伤了");
                BigFailPunishment(BigFailPunishmentType.LoseHp, 0.5f);
                break;
            case EventInteractResult.BigFail:
                PlayerArmy.Instance.PlayerTalk("糟糕，这种毒草毒性很大！");
                BigFailPunishment(BigFailPunishmentType.GetWound);
                break;
        }
    }

    /// <summary>
    /// BigSuccess gives supply worth 2 times the base value and Success 1 times. BigFail follows
    /// the combined-flag pattern of CutDrug.
    /// </summary>
    void CutFarmland(EventInteractResult result)
    {
        switch (result)
        {
            case EventInteractResult.BigSuccess:
                PlayerArmy.Instance.PlayerTalk("哟，大丰收！");
                RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.supply, GetBaseRewardValue() * 2), GetEventItemPos());
                break;
            case EventInteractResult.Success:
                PlayerArmy.Instance.PlayerTalk("还算有所收获");
                RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.supply, GetBaseRewardValue()), GetEventItemPos());
                break;
            case EventInteractResult.Fail:
                PlayerArmy.Instance.PlayerTalk("这种农活并不是我所擅长的");
                break;
            case EventInteractResult.BigFail:
                var pType = BigFailPunishment(BigFailPunishmentType.LoseHp | BigFailPunishmentType.LoseMor);
                if (pType == BigFailPunishmentType.LoseHp)
                {
                    PlayerArmy.Instance.PlayerTalk("真倒霉，一不小心就把手弄伤了");
                }
                else if (pType == BigFailPunishmentType.LoseMor)
                {
                    PlayerArmy.Instance.PlayerTalk("忙活了这么久，啥都没弄到");
                }
                break;
        }
    }

    /// <summary>
    /// BigSuccess gives supply worth half the base value and calls PlayerPassNogoEvent. Success
    /// also calls PlayerPassNogoEvent but costs time instead. Fail does neither, and BigFail
    /// applies LoseSupply.
    /// </summary>
    void TakeLongRoad(EventInteractResult result)
    {
        switch (result)
        {
            case EventInteractResult.BigSuccess:
                PlayerArmy.Instance.PlayerTalk("意外发现一条捷径为我们节省了不少补给");
                RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.supply, GetBaseRewardValue() * 0.5f), GetEventItemPos());
                PlayerPassNogoEvent();
                break;
            case EventInteractResult.Success:
                PlayerArmy.Instance.PlayerTalk("有时候最笨的办法也是最稳的办法");
                PlayerPassNogoEvent();
                // QuickPassTime is started as a coroutine on this component. The " 6" in the info
                // tab is a separate literal from the 6f passed here, so changing one means
                // changing the other.
                StartCoroutine(ReGameController.Instance.QuickPassTime(6f));
                PopInfoManager.Instance.AddInfoTab("移动", LTLocalization.GetText("耗时") + GlobalData.LabelNegativeColor + " 6" + LTLocalization.GetText("小时") );
                break;
            case EventInteractResult.Fail:
                PlayerArmy.Instance.PlayerTalk("呼~累死了，我得歇会儿");
                break;
            case EventInteractResult.BigFail:
                PlayerArmy.Instance.PlayerTalk("累死了！看来我们需要更多补给");
                BigFailPunishment(BigFailPunishmentType.LoseSupply);
                break;
        }
    }

    #endregion
    #region 任务完成 / 恶人增速物件

    #region 通用
    void FinishNowEventMission()
    {
        // Marks every entry of sourceEvent.missionTarget as finished, and an empty list changes
        // nothing. The list is reached through nowEventObject's EventPointData, so the call needs
        // nowEventObject to still be the dirty bomb point.
        for (var i = 0; i < nowEventObject.GetComponent<EventPointData>().sourceEvent.missionTarget.Count; i++)
        {
            nowEventObject.GetComponent<EventPointData>().sourceEvent.missionTarget[i].finished = true;
        }
    }
    #endregion

    #region 脏弹<碎片>

    void TearDirtyBomb(EventInteractResult result)
    {
        // Both kinds of success call FinishNowEventMission before EventEnd, so the targets are
        // marked before the event is closed. BigSuccess also gives a reward limited to
        // RewardTypeLimit.metal and elec combined.
        switch (result)
        {
            case EventInteractResult.BigSuccess:
                PlayerArmy.Instance.PlayerTalk("轻松解决");
                RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.metal | RewardTypeLimit.elec, GetBaseRewardValue()), GetEventItemPos());
                FinishNowEventMission();
                EventEnd();
                break;
            case EventInteractResult.Success:
                PlayerArmy.Instance.PlayerTalk("在引爆前快速解决了，不错的结果");
                FinishNowEventMission();
                EventEnd();
                break;
            case EventInteractResult.Fail:
                // Neither failure calls EventEnd. Fail applies GetWound with no second argument,
                // BigFail passes 3, and in both the penalty comes before the line.
                BigFailPunishment(BigFailPunishmentType.GetWound);
                PlayerArmy.Instance.PlayerTalk("操作难度太大了，还是小心为妙");
                break;
            case EventInteractResult.BigFail:
                BigFailPunishment(BigFailPunishmentType.GetWound, 3);
                PlayerArmy.Instance.PlayerTalk("糟糕！放射性物质泄漏了！");
                break;
        }
    }
    #endregion

    #region 脏弹<引爆器>
    void CrackDirtyBomb(EventInteractResult result)
    {
        // Matches TearDirtyBomb line for line, so a change to one dirty bomb handler has to be
        // copied to the other three.
        switch (result)
        {
            case EventInteractResult.BigSuccess:
                PlayerArmy.Instance.PlayerTalk("轻松解决");
                RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.metal | RewardTypeLimit.elec, GetBaseRewardValue()), GetEventItemPos());
                FinishNowEventMission();
                EventEnd();
                break;
            case EventInteractResult.Success:
                PlayerArmy.Instance.PlayerTalk("在引爆前快速解决了，不错的结果");
                FinishNowEventMission();
                EventEnd();
                break;
            case EventInteractResult.Fail:
                BigFailPunishment(BigFailPunishmentType.GetWound);
                PlayerArmy.Instance.PlayerTalk("操作难度太大了，还是小心为妙");
                break;
            case EventInteractResult.BigFail:
                BigFailPunishment(BigFailPunishmentType.GetWound, 3);
                PlayerArmy.Instance.PlayerTalk("糟糕！放射性物质泄漏了！");
                break;
        }
    }
    #endregion


    #region 脏弹主体
    void BuryDirtyBomb(EventInteractResult result)
    {
        // Has the same outcomes and call order as TearDirtyBomb: missions are marked before
        // EventEnd on success, and failures only apply GetWound.
        switch (result)
        {
            case EventInteractResult.BigSuccess:
                PlayerArmy.Instance.PlayerTalk("轻松解决");
                RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.metal | RewardTypeLimit.elec, GetBaseRewardValue()), GetEventItemPos());
                FinishNowEventMission();
                EventEnd();
                break;
            case EventInteractResult.Success:
                PlayerArmy.Instance.PlayerTalk("在引爆前快速解决了，不错的结果");
                FinishNowEventMission();
                EventEnd();
                break;
            case EventInteractResult.Fail:
                BigFailPunishment(BigFailPunishmentType.GetWound);
                PlayerArmy.Instance.PlayerTalk("操作难度太大了，还是小心为妙");
                break;
            case EventInteractResult.BigFail:
                BigFailPunishment(BigFailPunishmentType.GetWound, 3);
                PlayerArmy.Instance.PlayerTalk("糟糕！放射性物质泄漏了！");
                break;
        }
    }
    #endregion

    #region 脏弹暴露
    void CutDirtyBomb(EventInteractResult result)
    {
        // The last of the four identical dirty bomb handlers. Only a success clears the point, and
        // a failure keeps it open with a wound.
        switch (result)
        {
            case EventInteractResult.BigSuccess:
                PlayerArmy.Instance.PlayerTalk("轻松解决");
                RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.metal | RewardTypeLimit.elec, GetBaseRewardValue()), GetEventItemPos());
                FinishNowEventMission();
                EventEnd();
                break;
            case EventInteractResult.Success:
                PlayerArmy.Instance.PlayerTalk("在引爆前快速解决了，不错的结果");
                FinishNowEventMission();
                EventEnd();
                break;
            case EventInteractResult.Fail:
                BigFailPunishment(BigFailPunishmentType.GetWound);
                PlayerArmy.Instance.PlayerTalk("操作难度太大了，还是小心为妙");
                break;
            case EventInteractResult.BigFail:
                BigFailPunishment(BigFailPunishmentType.GetWound, 3);
                PlayerArmy.Instance.PlayerTalk("糟糕！放射性物质泄漏了！");
                break;
        }
    }
    #endregion

    #endregion
}
