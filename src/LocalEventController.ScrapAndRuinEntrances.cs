/*
 * Resolves the outcome of scrap, ruin, prison, train and tomb event choices. Each handler takes
 * the rolled EventInteractResult and turns it into some mix of a spoken player line, a resource
 * reward through RePlayer.GetItem or GetRandomItem, a punishment through BigFailPunishment, or a
 * search-for-people follow-up on the EventPointData of nowEventObject. Most handlers read the
 * shared controller field nowEventObject. Several also read eventChoiceSelectedID to find the
 * chosen choice's callSpeFucParam, so both must point at the current event before a handler runs.
 * Reward sizes scale from GetBaseRewardValue or from a multiplier passed to GetRandomItem.
 */
using UnityEngine;
using GameAnalyticsSDK;
public partial class LocalEventController : MonoBehaviour
{
    /// <summary>
    /// Electrical salvage outcome table. Success still pays the base value, but it also plays the
    /// shock effect, spawns an explosion at the event object and applies LoseHp at 0.5. Fail and
    /// BigFail give nothing and apply the same shock with LoseHp at 1 and 2. A result outside the
    /// four cases does nothing.
    /// </summary>
    private void TearElecWithElec(EventInteractResult result)
    {
        switch (result)
        {
            case EventInteractResult.BigSuccess:
                PlayerArmy.Instance.PlayerTalk("居然没触电？真神保佑");
                // BigSuccess is the only outcome here that rewards without any penalty.
                RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.elec, GetBaseRewardValue()), GetEventItemPos());
                break;
            case EventInteractResult.Success:
                PlayerArmy.Instance.PlayerTalk("轻微触电，但至少弄到些可用材料");
                RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.elec, GetBaseRewardValue()), GetEventItemPos());
                // The reward above is granted before the shock and HP loss, so a Success pays out
                // even though it is also punished.
                PlotController.Instance.PlotShock();
                CreateExplodeAtPos(nowEventObject.transform.position, "电流");
                BigFailPunishment(BigFailPunishmentType.LoseHp, 0.5f);
                break;
            case EventInteractResult.Fail:
                PlayerArmy.Instance.PlayerTalk("糟糕，队员触电了！");
                PlotController.Instance.PlotShock();
                CreateExplodeAtPos(nowEventObject.transform.position, "电流");
                BigFailPunishment(BigFailPunishmentType.LoseHp, 1f);
                break;
            case EventInteractResult.BigFail:
                PlayerArmy.Instance.PlayerTalk("糟糕，队员严重触电了！");
                PlotController.Instance.PlotShock();
                CreateExplodeAtPos(nowEventObject.transform.position, "电流");
                BigFailPunishment(BigFailPunishmentType.LoseHp, 2f);
                break;
        }
    }

    /// <summary>
    /// Same outcome table as TearElecWithElec and differs only in the reward category: metal and
    /// elec are combined with a bitwise OR into one RewardTypeLimit value passed to
    /// GetRandomResource.
    /// </summary>
    private void TearMetalAndElecWithElec(EventInteractResult result)
    {
        switch (result)
        {
            case EventInteractResult.BigSuccess:
                PlayerArmy.Instance.PlayerTalk("居然没触电？真神保佑");
                RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.metal | RewardTypeLimit.elec, GetBaseRewardValue()), GetEventItemPos());
                break;
            case EventInteractResult.Success:
                PlayerArmy.Instance.PlayerTalk("轻微触电，但至少弄到些可用材料");
                RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.metal | RewardTypeLimit.elec, GetBaseRewardValue()), GetEventItemPos());
                PlotController.Instance.PlotShock();
                CreateExplodeAtPos(nowEventObject.transform.position, "电流");
                BigFailPunishment(BigFailPunishmentType.LoseHp, 0.5f);
                break;
            case EventInteractResult.Fail:
                PlayerArmy.Instance.PlayerTalk("糟糕，队员触电了！");
                PlotController.Instance.PlotShock();
                CreateExplodeAtPos(nowEventObject.transform.position, "电流");
                BigFailPunishment(BigFailPunishmentType.LoseHp, 1f);
                break;
            case EventInteractResult.BigFail:
                PlayerArmy.Instance.PlayerTalk("糟糕，队员严重触电了！");
                PlotController.Instance.PlotShock();
                CreateExplodeAtPos(nowEventObject.transform.position, "电流");
                BigFailPunishment(BigFailPunishmentType.LoseHp, 2f);
                break;
        }
    }

    /// <summary>
    /// Material salvage with no shock. BigSuccess doubles the base reward, so a base of 10 becomes
    /// 20, and Success gives the base value. Fail only speaks a line, and BigFail costs material
    /// through LoseMaterial at 1.
    /// </summary>
    private void TearMeterial(EventInteractResult result)
    {
        switch (result)
        {
            case EventInteractResult.BigSuccess:
                PlayerArmy.Instance.PlayerTalk("这些材料够用上好一阵了");
                RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.material, GetBaseRewardValue()*2f), GetEventItemPos());
                
                break;
            case EventInteractResult.Success:
                PlayerArmy.Instance.PlayerTalk("拆取了部分可用材料");
                RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.material, GetBaseRewardValue()), GetEventItemPos());
                break;
            case EventInteractResult.Fail:
                PlayerArmy.Instance.PlayerTalk("太坚固了，我们无从下手");
                break;
            case EventInteractResult.BigFail:
                PlayerArmy.Instance.PlayerTalk("完了！拆的太起劲，把工具都弄坏了！");
                BigFailPunishment(BigFailPunishmentType.LoseMaterial, 1f);
                break;
        }
    }

    /// <summary>
    /// Picks a loot table from the chosen choice's callSpeFucParam (0 to 11) and the result. The
    /// table fills st with allowed reward types, v with a GetRandomItem multiplier, h with an
    /// HP-loss amount and c with a person-condition label. The three effects after the switch are
    /// applied independently, so one outcome can both reward and hurt.
    /// </summary>
    private void StartSearchRuinRoom(EventInteractResult result)
    {
        // These defaults mean "no effect" for each check after the switch: an empty st, zero v and
        // h, and an empty c.
        RewardTypeLimit[] st = new RewardTypeLimit[0];
        float v = 0f;
        float h = 0f;
        string c = string.Empty;
        // int.Parse throws if callSpeFucParam is not a whole number. A number outside 0 to 11
        // leaves every default untouched, so only the final BigFail morale penalty can apply.
        switch (int.Parse(nowEventObject.GetComponent<EventPointData>().nowEventData.eventChoices[eventChoiceSelectedID].callSpeFucParam))
        {
            case 0:
                st = new RewardTypeLimit[] { RewardTypeLimit.money, RewardTypeLimit.supply, RewardTypeLimit.oil, RewardTypeLimit.material, RewardTypeLimit.med };
                // Tables 0, 2, 5, 6, 7, 9, 10 and 11 reward only on BigSuccess and Success. Their
                // Fail and BigFail leave h at zero, so BigFail falls through to the morale loss at
                // the end.
                switch (result)
                {
                    case EventInteractResult.BigSuccess:
                        v = 1.5f;
                        break;
                    case EventInteractResult.Success:
                        v = 0.75f;
                        break;
                }
                break;
            case 1:
                // Material-only table where failure costs HP instead of morale: Fail sets h to 0.5
                // and BigFail sets it to 1.
                st = new RewardTypeLimit[] { RewardTypeLimit.material };
                switch (result)
                {
                    case EventInteractResult.BigSuccess:
                        v = 2f;
                        break;
                    case EventInteractResult.Success:
                        v = 1f;
                        break;
                    case EventInteractResult.Fail:
                        h = 0.5f;
                        break;
                    case EventInteractResult.BigFail:
                        h = 1f;
                        break;
                }
                break;
            case 2:
                st = new RewardTypeLimit[] { RewardTypeLimit.money, RewardTypeLimit.supply, RewardTypeLimit.oil, RewardTypeLimit.material, RewardTypeLimit.med };
                switch (result)
                {
                    case EventInteractResult.BigSuccess:
                        v = 1f;
                        break;
                    case EventInteractResult.Success:
                        v = 0.5f;
                        break;
                }
                break;
            case 3:
                // Riskiest general table: Success pays v = 1 but also sets h = 0.5, so it both
                // rewards and triggers the HP loss and sound.
                st = new RewardTypeLimit[] { RewardTypeLimit.money, RewardTypeLimit.supply, RewardTypeLimit.oil, RewardTypeLimit.material, RewardTypeLimit.med };
                switch (result)
                {
                    case EventInteractResult.BigSuccess:
                        v = 2f;
                        break;
                    case EventInteractResult.Success:
                        v = 1f;
                        h = 0.5f;
                        break;
                    case EventInteractResult.Fail:
                        h = 1f;
                        break;
                    case EventInteractResult.BigFail:
                        h = 2f;
                        break;
                }
                break;
            // Rescue table. st and v stay at their defaults, so no items are given. The first
            // three results set c, which feeds the people-search refresh below, and BigFail costs
            // 1 HP instead.
            case 4:
                switch (result)
                {
                    case EventInteractResult.BigSuccess:
                        c = "轻伤";
                        break;
                    case EventInteractResult.Success:
                        c = "重伤";
                        break;
                    case EventInteractResult.Fail:
                        c = "尸体";
                        break;
                    case EventInteractResult.BigFail:
                        h = 1f;
                        break;
                }
                break;
            case 5:
                st = new RewardTypeLimit[] { RewardTypeLimit.supply };
                switch (result)
                {
                    case EventInteractResult.BigSuccess:
                        v = 3f;
                        break;
                    case EventInteractResult.Success:
                        v = 1.5f;
                        break;
                }
                break;
            case 6:
                st = new RewardTypeLimit[] { RewardTypeLimit.med };
                switch (result)
                {
                    case EventInteractResult.BigSuccess:
                        v = 1.5f;
                        break;
                    case EventInteractResult.Success:
                        v = 0.75f;
                        break;
                }
                break;
            case 7:
                st = new RewardTypeLimit[] { RewardTypeLimit.money, RewardTypeLimit.weapon };
                switch (result)
                {
                    case EventInteractResult.BigSuccess:
                        v = 1.5f;
                        break;
                    case EventInteractResult.Success:
                        v = 0.75f;
                        break;
                }
                break;
            // Same rescue outcomes as table 4.
            case 8:
                switch (result)
                {
                    case EventInteractResult.BigSuccess:
                        c = "轻伤";
                        break;
                    case EventInteractResult.Success:
                        c = "重伤";
                        break;
                    case EventInteractResult.Fail:
                        c = "尸体";
                        break;
                    case EventInteractResult.BigFail:
                        h = 1f;
                        break;
                }
                break;
            case 9:
                // Widest table, with eight reward types and the largest multipliers, 4 and 2.
                st = new RewardTypeLimit[] { RewardTypeLimit.money, RewardTypeLimit.supply, RewardTypeLimit.oil, RewardTypeLimit.material, RewardTypeLimit.med, RewardTypeLimit.weapon, RewardTypeLimit.armor, RewardTypeLimit.decoration };
                switch (result)
                {
                    case EventInteractResult.BigSuccess:
                        v = 4f;
                        break;
                    case EventInteractResult.Success:
                        v = 2f;
                        break;
                }
                break;
            case 10:
                st = new RewardTypeLimit[] { RewardTypeLimit.supply };
                switch (result)
                {
                    case EventInteractResult.BigSuccess:
                        v = 1.5f;
                        break;
                    case EventInteractResult.Success:
                        v = 0.75f;
                        break;
                }
                break;
            case 11:
                st = new RewardTypeLimit[] { RewardTypeLimit.armor, RewardTypeLimit.decoration };
                switch (result)
                {
                    case EventInteractResult.BigSuccess:
                        v = 1.5f;
                        break;
                    case EventInteractResult.Success:
                        v = 0.75f;
                        break;
                }
                break;
        }
        // A positive v is the only trigger for loot. Every table that sets v also sets st, so
        // GetRandomItem never receives the empty default array.
        if (v > 0f)
            GetRandomItem(st, v, nowEventObject.transform.position);
        if (c != string.Empty)
        {
            // Resetting with -1 happens before refreshing with c, the same order the rescue branch
            // of StartSearchTrain uses.
            nowEventObject.GetComponent<EventPointData>().ResetSearchForPeopleEvent(-1);
            nowEventObject.GetComponent<EventPointData>().RefreshSearchForPeopleEvent(c);
        }
        // HP loss takes precedence over morale. A BigFail that set h (tables 1, 3, 4 and 8) costs
        // HP and plays the sound, while a BigFail in any other table costs 1 morale instead. For
        // example, table 3 BigFail loses 2 HP and no morale, and table 0 BigFail loses 1 morale.
        if (h > 0f)
        {
            BigFailPunishment(BigFailPunishmentType.LoseHp, h);
            NGUITools.PlaySound(Resources.Load("Sound/TearDown") as AudioClip);
        }
        else if (result == EventInteractResult.BigFail)
            BigFailPunishment(BigFailPunishmentType.LoseMor, 1f);
    }

    /// <summary>
    /// Ignores result and rolls the prisoner's condition. Random.Range(0, 5) returns an integer
    /// from 0 to 4, so case 0's label comes up with chance 1/5 and each of the other two labels
    /// with 2/5.
    /// </summary>
    private void StartSearchPrison(EventInteractResult result)
    {
        string v = string.Empty;
        switch (UnityEngine.Random.Range(0, 5))
        {

            case 0:
                v = "尸体";
                break;
            case 1:
            case 2:
                v = "轻伤";
                break;
            case 3:
            case 4:
                v = "重伤";
                break;
        }
        // Random.value below 0.6 draws the name from GoodSearchPeopleName, so about 60 percent of
        // names come from that list and 40 percent from SearchPeopleName. Whichever array is
        // picked must not be empty, or indexing at 0 fails.
        nowEventObject.GetComponent<EventPointData>().SearchPeopleName =
        UnityEngine.Random.value < 0.6f ?
            GlobalData.GoodSearchPeopleName[UnityEngine.Random.Range(0, GlobalData.GoodSearchPeopleName.Length)]
            : GlobalData.SearchPeopleName[UnityEngine.Random.Range(0, GlobalData.SearchPeopleName.Length)];
        // Unlike the other handlers, this reset receives the position of the current event in
        // allEventData instead of -1. The rolled label is applied afterwards.
        nowEventObject.GetComponent<EventPointData>().ResetSearchForPeopleEvent(
            nowEventObject.GetComponent<EventPointData>().allEventData.IndexOf(
            nowEventObject.GetComponent<EventPointData>().nowEventData
            )
            );
        nowEventObject.GetComponent<EventPointData>().RefreshSearchForPeopleEvent(v);
    }

    /// <summary>
    /// callSpeFucParam selects the search mode. A value of 5 or below is a supply search that pays
    /// resources, and 6 or above is a rescue that sets a condition label on the people-search
    /// event.
    /// </summary>
    private void StartSearchTrain(EventInteractResult result)
    {
        int v = int.Parse(nowEventObject.GetComponent<EventPointData>().nowEventData.eventChoices[eventChoiceSelectedID].callSpeFucParam);
        // Any value up to 5, negatives included, takes this branch. A negative value still speaks
        // its line and applies the BigFail morale loss, but it matches no reward case.
        if (v <= 5)
        {
            float vm = 0f;
            switch (result)
            {
                case EventInteractResult.BigSuccess:
                    PlayerArmy.Instance.PlayerTalk("收获颇丰！");
                    vm = 3f;
                    break;
                case EventInteractResult.Success:
                    PlayerArmy.Instance.PlayerTalk("还算有所收获");
                    vm = 1.5f;
                    break;
                case EventInteractResult.Fail:
                    PlayerArmy.Instance.PlayerTalk("一无所获");
                    break;
                case EventInteractResult.BigFail:
                    PlayerArmy.Instance.PlayerTalk("真是倒霉，一个有用的都没找到");
                    BigFailPunishment(BigFailPunishmentType.LoseMor, 1f);
                    break;
            }
            // vm stays zero for Fail and BigFail, so rewards are skipped. For 0 to 4 the amount is
            // GetBaseRewardValue times vm; for example, a base of 10 on BigSuccess gives 30.
            if (vm != 0f)
            {
                switch (v)
                {
                    case 0:
                        RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.money, GetBaseRewardValue()*vm), GetEventItemPos());
                        break;
                    case 1:
                        RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.supply, GetBaseRewardValue()*vm), GetEventItemPos());
                        break;
                    case 2:
                        RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.oil, GetBaseRewardValue()*vm), GetEventItemPos());
                        break;
                    case 3:
                        RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.material, GetBaseRewardValue()*vm), GetEventItemPos());
                        break;
                    case 4:
                        RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.med, GetBaseRewardValue()*vm), GetEventItemPos());
                        break;
                    case 5:
                        // The equipment case passes vm itself as the GetRandomItem multiplier
                        // instead of scaling the base reward value.
                        GetRandomItem(new RewardTypeLimit[] { RewardTypeLimit.weapon, RewardTypeLimit.armor, RewardTypeLimit.decoration }, vm, nowEventObject.transform.position);
                        break;
                }
            }
        }
        else
        {
            // Every one of the four results yields a person label, and BigSuccess also grants
            // supplies at the base reward value.
            string h = string.Empty;
            switch (result)
            {
                case EventInteractResult.BigSuccess:
                    PlayerArmy.Instance.PlayerTalk("找到一名未知人员和一堆补给，不错的收获");
                    h = "轻伤";
                    RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.supply, GetBaseRewardValue()), GetEventItemPos());
                    break;
                case EventInteractResult.Success:
                    PlayerArmy.Instance.PlayerTalk("幸好动作够快，这家伙只受了点擦伤");
                    h = "轻伤";
                    break;
                case EventInteractResult.Fail:
                    PlayerArmy.Instance.PlayerTalk("让我们看看千辛万苦救出来什么人");
                    h = "重伤";
                    break;
                case EventInteractResult.BigFail:
                    PlayerArmy.Instance.PlayerTalk("我们顶着危险赶到时，这家伙已经咽气了");
                    h = "尸体";
                    break;
            }
            // Only 6 and 7 call AutoResetSearchForPeople, with false and true respectively. Values
            // of 8 and above skip it and go straight to the reset and refresh.
            if(v == 6)
            {
                nowEventObject.GetComponent<EventPointData>().AutoResetSearchForPeople(false);
            }
            else if(v == 7)
            {
                nowEventObject.GetComponent<EventPointData>().AutoResetSearchForPeople(true);
            }
            nowEventObject.GetComponent<EventPointData>().ResetSearchForPeopleEvent(-1);
            nowEventObject.GetComponent<EventPointData>().RefreshSearchForPeopleEvent(h);
        }
    }

    /// <summary>
    /// Ignores result and only refreshes the ancient tomb event on the current event object.
    /// </summary>
    private void DigAncientTomb(EventInteractResult result)
    {
        nowEventObject.GetComponent<EventPointData>().RefreshDigAncientTombEvent();
    }

}
