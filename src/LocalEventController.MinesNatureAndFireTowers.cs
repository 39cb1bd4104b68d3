/*
 * Resolves the outcome of map events once an interaction has been rolled into one of four tiers
 * (BigSuccess, Success, Fail or BigFail). Each handler has the player say a line, then applies
 * rewards, penalties, buffs and visual effects. The mine handlers share a pattern: every tier ends
 * with PlayerPassNogoEvent, and the gas-mine variants add a timed buff after the switch so its
 * duration is picked from the tier in one place. The cactus, food, water, fishing, repair and fire
 * tower handlers only grant or punish and never call PlayerPassNogoEvent. All handlers read the
 * shared nowEventObject for where effects and drops appear, and most resource rewards scale from
 * GetBaseRewardValue.
 */
using UnityEngine;
using System.Linq;
using DG.Tweening;
using UnityEngine.SceneManagement;

public partial class LocalEventController : MonoBehaviour {

    //排雷危机管理
    private void ManagePassMineDanger(EventInteractResult result)
    {
        // Every tier plays the same alarm effect and sound at the event object and lets the player
        // pass. Only the AddDangerLv amount passed to BigFailPunishment changes: none on
        // BigSuccess, then 1, 2 and 3 for Success, Fail and BigFail.
        switch (result)
        {
            case EventInteractResult.BigSuccess:
                PlayerArmy.Instance.PlayerTalk("警报触发！不过被我们及时拦截了");
                CreateExplodeAtPos(nowEventObject.transform.position,"警报灯");
                // The clip is loaded from Resources by path each time it plays; the as cast gives
                // null if the loaded asset is not an AudioClip.
                NGUITools.PlaySound(Resources.Load("Sound/Alarm") as AudioClip);
                PlayerPassNogoEvent();
                break;
            case EventInteractResult.Success:
                PlayerArmy.Instance.PlayerTalk("警报触发！看来一路上会更加艰险了");
                CreateExplodeAtPos(nowEventObject.transform.position,"警报灯");
                NGUITools.PlaySound(Resources.Load("Sound/Alarm") as AudioClip);
                BigFailPunishment(BigFailPunishmentType.AddDangerLv, 1f);
                PlayerPassNogoEvent();
                break;
            case EventInteractResult.Fail:
                PlayerArmy.Instance.PlayerTalk("这下糟了，触发了高等级的警报！");
                CreateExplodeAtPos(nowEventObject.transform.position,"警报灯");
                NGUITools.PlaySound(Resources.Load("Sound/Alarm") as AudioClip);
                BigFailPunishment(BigFailPunishmentType.AddDangerLv, 2f);
                PlayerPassNogoEvent();
                break;
            case EventInteractResult.BigFail:
                PlayerArmy.Instance.PlayerTalk("糟糕，我们的位置已经被敌方锁定了！");
                CreateExplodeAtPos(nowEventObject.transform.position,"警报灯");
                NGUITools.PlaySound(Resources.Load("Sound/Alarm") as AudioClip);
                BigFailPunishment(BigFailPunishmentType.AddDangerLv, 3f);
                PlayerPassNogoEvent();
                break;
        }
    }
    //强行排雷地雷管理
    private void CutWayOutMineSleep(EventInteractResult result)
    {
        // Detonating the mine on purpose plays the smoke effect on every tier. BigSuccess also
        // raises formation morale by 20, and the two failure tiers cost morale at strength 1 and 2
        // before the buff below is added.
        switch (result)
        {
            case EventInteractResult.BigSuccess:
                PlayerArmy.Instance.PlayerTalk("比想象中容易很多");
                // Morale gains go straight to ChangeFormationMor with a fixed 20. Morale losses go
                // through BigFailPunishment with a strength factor instead.
                PlayerArmy.Instance.ChangeFormationMor(20);
                CreateExplodeAtPos(nowEventObject.transform.position, "紫色烟雾");
                PlayerPassNogoEvent();
                break;
            case EventInteractResult.Success:
                
                PlayerArmy.Instance.PlayerTalk("引爆成功，继续前进");
                CreateExplodeAtPos(nowEventObject.transform.position, "紫色烟雾");
                PlayerPassNogoEvent();
                break;
            case EventInteractResult.Fail:
                PlayerArmy.Instance.PlayerTalk("感觉一阵挥散不去的困意...");
                CreateExplodeAtPos(nowEventObject.transform.position, "紫色烟雾");
                BigFailPunishment(BigFailPunishmentType.LoseMor, 1);
                PlayerPassNogoEvent();
                break;
            case EventInteractResult.BigFail:
                PlayerArmy.Instance.PlayerTalk("我...感觉...随时会...睡死过去");
                CreateExplodeAtPos(nowEventObject.transform.position, "紫色烟雾");
                BigFailPunishment(BigFailPunishmentType.LoseMor, 2);
                PlayerPassNogoEvent();
                break;
        }

        // The buff is applied after the switch so all four tiers share one rule. Fail makes the
        // ternary pick 12 and BigFail picks 24; the success tiers get no buff. It runs after
        // PlayerPassNogoEvent has already been called inside the switch.
        if (result == EventInteractResult.Fail || result == EventInteractResult.BigFail)
            EventAddBuffManager("昏昏欲睡", result == EventInteractResult.BigFail ? 24 : 12);
    }
    //谨慎排雷地雷管理
    private void CarefullyPassMineSleep(EventInteractResult result)
    {
        // The careful approach differs from the forced one only on the success tiers, which pass
        // with no smoke effect. Smoke, morale loss and the 昏昏欲睡 buff appear only on Fail and
        // BigFail.
        switch (result)
        {
            case EventInteractResult.BigSuccess:
                PlayerArmy.Instance.PlayerTalk("比想象中容易很多");
                PlayerArmy.Instance.ChangeFormationMor(20);
                PlayerPassNogoEvent();
                break;
            case EventInteractResult.Success:
                PlayerArmy.Instance.PlayerTalk("成功通过，让我们继续前进");
                PlayerPassNogoEvent();
                break;
            case EventInteractResult.Fail:
                PlayerArmy.Instance.PlayerTalk("感觉一阵挥散不去的困意...");
                CreateExplodeAtPos(nowEventObject.transform.position, "紫色烟雾");
                BigFailPunishment(BigFailPunishmentType.LoseMor, 1);
                PlayerPassNogoEvent();
                break;
            case EventInteractResult.BigFail:
                PlayerArmy.Instance.PlayerTalk("我...感觉...随时会...睡死过去");
                CreateExplodeAtPos(nowEventObject.transform.position, "紫色烟雾");
                BigFailPunishment(BigFailPunishmentType.LoseMor, 2);
                PlayerPassNogoEvent();
                break;
        }

        // Same duration rule as the other mine handlers: 12 for Fail, 24 for BigFail, nothing on a
        // success tier.
        if (result == EventInteractResult.Fail || result == EventInteractResult.BigFail)
            EventAddBuffManager("昏昏欲睡", result == EventInteractResult.BigFail ? 24 : 12);
    }
    //排除地雷地雷管理
    private void CutWithInteMineSleep(EventInteractResult result)
    {
        // Disarming pays off only on BigSuccess, which grants a random material resource worth
        // GetBaseRewardValue at GetEventItemPos. Success simply passes, and the failure tiers
        // match the other gas-mine handlers.
        switch (result)
        {
            case EventInteractResult.BigSuccess:
                PlayerArmy.Instance.PlayerTalk("排雷成功，拆下了不少可用的材料");
                // GetRandomResource builds a reward from a category limit and a value, and
                // RePlayer.GetItem receives it with the event's item position. Every resource
                // reward below uses the same two-call pattern.
                RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.material, GetBaseRewardValue()), GetEventItemPos());
                PlayerPassNogoEvent();
                break;
            case EventInteractResult.Success:
                PlayerArmy.Instance.PlayerTalk("排雷成功，继续前进");
                PlayerPassNogoEvent();
                break;
            case EventInteractResult.Fail:
                PlayerArmy.Instance.PlayerTalk("感觉一阵挥散不去的困意...");
                CreateExplodeAtPos(nowEventObject.transform.position, "紫色烟雾");
                BigFailPunishment(BigFailPunishmentType.LoseMor, 1);
                PlayerPassNogoEvent();
                break;
            case EventInteractResult.BigFail:
                PlayerArmy.Instance.PlayerTalk("我...感觉...随时会...睡死过去");
                CreateExplodeAtPos(nowEventObject.transform.position, "紫色烟雾");
                BigFailPunishment(BigFailPunishmentType.LoseMor, 2);
                PlayerPassNogoEvent();
                break;
        }
        // Fail adds the buff for 12 and BigFail for 24.
        if (result == EventInteractResult.Fail || result == EventInteractResult.BigFail)
            EventAddBuffManager("昏昏欲睡", result == EventInteractResult.BigFail ? 24 : 12);
    }
    //直接通过地雷管理
    private void ManagePassMineSleep(EventInteractResult result)
    {
        // Walking straight through sets the mine off on every tier. Even Success costs half a
        // morale step (0.5f), and only BigSuccess gets through without a penalty.
        switch (result)
        {
            case EventInteractResult.BigSuccess:
                PlayerArmy.Instance.PlayerTalk("地雷引爆了！但没有穿透我们的防护");
                CreateExplodeAtPos(nowEventObject.transform.position, "紫色烟雾");
                PlayerPassNogoEvent();
                break;
            case EventInteractResult.Success:
                PlayerArmy.Instance.PlayerTalk("地雷引爆了！所幸没吸入太多烟雾");
                CreateExplodeAtPos(nowEventObject.transform.position, "紫色烟雾");
                BigFailPunishment(BigFailPunishmentType.LoseMor, 0.5f);
                PlayerPassNogoEvent();
                break;
            case EventInteractResult.Fail:
                PlayerArmy.Instance.PlayerTalk("感觉一阵挥散不去的困意...");
                CreateExplodeAtPos(nowEventObject.transform.position, "紫色烟雾");
                BigFailPunishment(BigFailPunishmentType.LoseMor, 1);
                PlayerPassNogoEvent();
                break;
            case EventInteractResult.BigFail:
                PlayerArmy.Instance.PlayerTalk("我...感觉...随时会...睡死过去");
                CreateExplodeAtPos(nowEventObject.transform.position, "紫色烟雾");
                BigFailPunishment(BigFailPunishmentType.LoseMor, 2);
                PlayerPassNogoEvent();
                break;
        }
        // Unlike the other three approaches the test is != BigSuccess, so Success also receives
        // the buff. Success and Fail get 12, BigFail gets 24, and BigSuccess is the only tier that
        // avoids it.
        if (result != EventInteractResult.BigSuccess)
            EventAddBuffManager("昏昏欲睡", result == EventInteractResult.BigFail ? 24 : 12);
    }
    //强行排雷催泪事件管理
    private void CutWayOutMineTear(EventInteractResult result)
    {
        // Tear-gas counterpart of CutWayOutMineSleep, using the 烟雾 effect and the 催泪地雷 buff. The
        // amounts are the same: morale +20 on BigSuccess, and losses of 1 and 2 on the failure
        // tiers.
        switch (result)
        {
            case EventInteractResult.BigSuccess:
                PlayerArmy.Instance.PlayerTalk("比想象中容易很多");
                PlayerArmy.Instance.ChangeFormationMor(20);
                CreateExplodeAtPos(nowEventObject.transform.position, "烟雾");
                PlayerPassNogoEvent();
                break;
            case EventInteractResult.Success:
                PlayerArmy.Instance.PlayerTalk("引爆成功，继续前进");
                CreateExplodeAtPos(nowEventObject.transform.position, "烟雾");
                PlayerPassNogoEvent();
                break;
            case EventInteractResult.Fail:
                PlayerArmy.Instance.PlayerTalk("咳咳咳！我的眼睛！");
                CreateExplodeAtPos(nowEventObject.transform.position, "烟雾");
                BigFailPunishment(BigFailPunishmentType.LoseMor, 1);
                PlayerPassNogoEvent();
                break;
            case EventInteractResult.BigFail:
                PlayerArmy.Instance.PlayerTalk("咳咳咳！我瞎了吗？");
                CreateExplodeAtPos(nowEventObject.transform.position, "烟雾");
                BigFailPunishment(BigFailPunishmentType.LoseMor, 2);
                PlayerPassNogoEvent();
                break;
        }
        // Fail lasts 12 and BigFail 24; the success tiers add nothing.
        if (result == EventInteractResult.Fail || result == EventInteractResult.BigFail)
            EventAddBuffManager("催泪地雷", result == EventInteractResult.BigFail ? 24 : 12);
    }
    //谨慎排雷催泪事件管理
    private void CarefullyPassMineTear(EventInteractResult result)
    {
        // The success tiers pass with no effect. Only the failure tiers spawn smoke, cost morale
        // and add the buff below.
        switch (result)
        {
            case EventInteractResult.BigSuccess:
                PlayerArmy.Instance.PlayerTalk("比想象中容易很多");
                PlayerArmy.Instance.ChangeFormationMor(20);
                PlayerPassNogoEvent();
                break;
            case EventInteractResult.Success:
                PlayerArmy.Instance.PlayerTalk("成功通过，让我们继续前进");
                PlayerPassNogoEvent();
                break;
            case EventInteractResult.Fail:
                PlayerArmy.Instance.PlayerTalk("咳咳咳！我的眼睛！");
                CreateExplodeAtPos(nowEventObject.transform.position, "烟雾");
                BigFailPunishment(BigFailPunishmentType.LoseMor, 1);
                PlayerPassNogoEvent();
                break;
            case EventInteractResult.BigFail:
                PlayerArmy.Instance.PlayerTalk("咳咳咳！我瞎了吗？");
                CreateExplodeAtPos(nowEventObject.transform.position, "烟雾");
                BigFailPunishment(BigFailPunishmentType.LoseMor, 2);
                PlayerPassNogoEvent();
                break;
        }
        // 12 on Fail, 24 on BigFail.
        if (result == EventInteractResult.Fail || result == EventInteractResult.BigFail)
            EventAddBuffManager("催泪地雷", result == EventInteractResult.BigFail ? 24 : 12);
    }
    //排除地雷催泪管理
    private void CutWithInteMineTear(EventInteractResult result)
    {
        // BigSuccess yields a material reward at base value; the failure tiers mirror
        // CarefullyPassMineTear.
        switch (result)
        {
            case EventInteractResult.BigSuccess:
                PlayerArmy.Instance.PlayerTalk("排雷成功，拆下了不少可用的材料");
                RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.material, GetBaseRewardValue()), GetEventItemPos());
                PlayerPassNogoEvent();
                break;
            case EventInteractResult.Success:
                PlayerArmy.Instance.PlayerTalk("排雷成功，继续前进");
                PlayerPassNogoEvent();
                break;
            case EventInteractResult.Fail:
                PlayerArmy.Instance.PlayerTalk("咳咳咳！我的眼睛！");
                CreateExplodeAtPos(nowEventObject.transform.position, "烟雾");
                BigFailPunishment(BigFailPunishmentType.LoseMor, 1);
                PlayerPassNogoEvent();
                break;
            case EventInteractResult.BigFail:
                PlayerArmy.Instance.PlayerTalk("咳咳咳！我瞎了吗？");
                CreateExplodeAtPos(nowEventObject.transform.position, "烟雾");
                BigFailPunishment(BigFailPunishmentType.LoseMor, 2);
                PlayerPassNogoEvent();
                break;
        }

        // Only the failure tiers add the buff, for 12 or 24 depending on the tier.
        if (result == EventInteractResult.Fail || result == EventInteractResult.BigFail)
            EventAddBuffManager("催泪地雷", result == EventInteractResult.BigFail ? 24 : 12);
    }
    //直接通过事件催泪管理
    private void ManagePassMineTear(EventInteractResult result)
    {
        // Direct passage detonates the mine on every tier, and Success still costs 0.5 morale.
        switch (result)
        {
            case EventInteractResult.BigSuccess:
                PlayerArmy.Instance.PlayerTalk("地雷引爆了！但没有穿透我们的防护");
                CreateExplodeAtPos(nowEventObject.transform.position, "烟雾");
                PlayerPassNogoEvent();
                break;
            case EventInteractResult.Success:
                PlayerArmy.Instance.PlayerTalk("地雷引爆了！所幸没吸入太多烟雾");
                CreateExplodeAtPos(nowEventObject.transform.position, "烟雾");
                BigFailPunishment(BigFailPunishmentType.LoseMor, 0.5f);
                PlayerPassNogoEvent();
                break;
            case EventInteractResult.Fail:
                PlayerArmy.Instance.PlayerTalk("咳咳咳！我的眼睛！");
                CreateExplodeAtPos(nowEventObject.transform.position, "烟雾");
                BigFailPunishment(BigFailPunishmentType.LoseMor, 1);
                PlayerPassNogoEvent();
                break;
            case EventInteractResult.BigFail:
                PlayerArmy.Instance.PlayerTalk("咳咳咳！我瞎了吗？");
                CreateExplodeAtPos(nowEventObject.transform.position, "烟雾");
                BigFailPunishment(BigFailPunishmentType.LoseMor, 2);
                PlayerPassNogoEvent();
                break;
        }
        // Applies to every tier except BigSuccess, so Success and Fail both get 12 and BigFail
        // gets 24.
        if (result != EventInteractResult.BigSuccess)
            EventAddBuffManager("催泪地雷", result == EventInteractResult.BigFail ? 24 : 12);
    }
    //大仙人掌处理
    private void ManageBigCactusTreasure(EventInteractResult result)
    {
        // The two success tiers draw from the same four reward categories, two items on BigSuccess
        // and one on Success. The failure tiers only cost HP, at 1 or 2.
        switch (result)
        {
            case EventInteractResult.BigSuccess:
                PlayerArmy.Instance.PlayerTalk("一个沉甸甸的包裹，看来这次赚大了");
                GetRandomItem(new[] {RewardTypeLimit.noLimit, RewardTypeLimit.weapon, RewardTypeLimit.armor, RewardTypeLimit.decoration }, 2, nowEventObject.transform.position);
                break;
            case EventInteractResult.Success:
                PlayerArmy.Instance.PlayerTalk("包裹到手了，看看里面装了啥");
                GetRandomItem(new[] {RewardTypeLimit.noLimit, RewardTypeLimit.weapon, RewardTypeLimit.armor, RewardTypeLimit.decoration }, 1, nowEventObject.transform.position);
                // Success carries an extra half HP loss only when the selected choice has id 2.
                // The same tier can therefore cost HP or not, depending on which option the player
                // picked.
                if (eventChoiceSelectedID == 2)
                {
                    BigFailPunishment(BigFailPunishmentType.LoseHp, 0.5f);
                }
                break;
            case EventInteractResult.Fail:
                PlayerArmy.Instance.PlayerTalk("这活有点难度");
                BigFailPunishment(BigFailPunishmentType.LoseHp, 1);
                break;
            case EventInteractResult.BigFail:
                PlayerArmy.Instance.PlayerTalk("被扎成刺猬了！快撤！");
                BigFailPunishment(BigFailPunishmentType.LoseHp, 2);
                break;
        }
    }
    //采集仙人掌
    private void GetSupplyCactus(EventInteractResult result)
    {
        // The supply amount scales with the tier: full GetBaseRewardValue on BigSuccess and half
        // on Success. Fail gives nothing, and only BigFail costs HP.
        switch (result)
        {
            case EventInteractResult.BigSuccess:
                PlayerArmy.Instance.PlayerTalk("从仙人掌上收集了不少水分和可食用部位，虽然味道可能不太好");
                RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.supply, GetBaseRewardValue()), GetEventItemPos());
                break;
            case EventInteractResult.Success:
                PlayerArmy.Instance.PlayerTalk("从仙人掌里面收集到少量水分");
                // For example, if GetBaseRewardValue returned 10, Success would request a supply
                // resource worth 5 and BigSuccess one worth 10.
                RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.supply, GetBaseRewardValue() * 0.5f), GetEventItemPos());
                break;
            case EventInteractResult.Fail:
                PlayerArmy.Instance.PlayerTalk("这活有点难度");
                break;
            case EventInteractResult.BigFail:
                PlayerArmy.Instance.PlayerTalk("被扎成刺猬了！快撤！");
                BigFailPunishment(BigFailPunishmentType.LoseHp, 1);
                break;
        }
    }
    //切肉处理
    private void CutMeat(EventInteractResult result)
    {
        // Rewards are twice the base value on BigSuccess and the base value on Success, so a base
        // of 10 gives 20 or 10 worth of supply. Fail only prints a line, and BigFail costs 1 HP.
        switch (result)
        {
            case EventInteractResult.BigSuccess:
                PlayerArmy.Instance.PlayerTalk("这些肉够吃很长一段时间了");
                RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.supply, GetBaseRewardValue() * 2), GetEventItemPos());
                break;
            case EventInteractResult.Success:
                PlayerArmy.Instance.PlayerTalk("这些肉够吃一段时间了");
                RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.supply, GetBaseRewardValue()), GetEventItemPos());
                break;
            case EventInteractResult.Fail:
                PlayerArmy.Instance.PlayerTalk("切了半天没有一块完整");
                break;
            case EventInteractResult.BigFail:
                PlayerArmy.Instance.PlayerTalk("一不注意手被割开一个大口子");
                BigFailPunishment(BigFailPunishmentType.LoseHp, 1);
                break;
        }
    }
    //采集绿洲水
    private void CollectWaterGreenland(EventInteractResult result)
    {
        // Same reward scale as CutMeat (2x and 1x base supply); Fail costs nothing.
        switch (result)
        {
            case EventInteractResult.BigSuccess:
                PlayerArmy.Instance.PlayerTalk("这些水够喝很长一段时间了");
                RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.supply, GetBaseRewardValue() * 2), GetEventItemPos());
                break;
            case EventInteractResult.Success:
                PlayerArmy.Instance.PlayerTalk("这些水够喝一段时间了");
                RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.supply, GetBaseRewardValue()), GetEventItemPos());
                break;
            case EventInteractResult.Fail:
                PlayerArmy.Instance.PlayerTalk("怎么又打翻了...");
                break;
            case EventInteractResult.BigFail:
                // Both flags go into one call, and the returned type picks the line. LoseSupply
                // and LoseMor each have their own message, and any other return value prints no
                // line. The line is chosen after the penalty, so what is said follows what
                // BigFailPunishment reports.
                var result2 = BigFailPunishment(BigFailPunishmentType.LoseMor | BigFailPunishmentType.LoseSupply, 1);
                if (result2 == BigFailPunishmentType.LoseSupply)
                    PlayerArmy.Instance.PlayerTalk("哎！手一滑整个水箱掉下去了！");
                else if (result2 == BigFailPunishmentType.LoseMor)
                    PlayerArmy.Instance.PlayerTalk("落水了！快把我拉上来！");
                break;
        }
    }
    //采集热泉水事件管理
    private void CollectWaterHot(EventInteractResult result)
    {
        // The water reward matches CollectWaterGreenland. The failure tiers differ: Fail costs HP
        // and BigFail applies a GetWound penalty, not supply or morale.
        switch (result)
        {
            case EventInteractResult.BigSuccess:
                PlayerArmy.Instance.PlayerTalk("这些水够喝很长一段时间了");
                RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.supply, GetBaseRewardValue() * 2), GetEventItemPos());
                break;
            case EventInteractResult.Success:
                PlayerArmy.Instance.PlayerTalk("这些水够喝一段时间了");
                RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.supply, GetBaseRewardValue()), GetEventItemPos());
                break;
            case EventInteractResult.Fail:
                PlayerArmy.Instance.PlayerTalk("糟糕，队员被蒸汽烫伤了！");
                BigFailPunishment(BigFailPunishmentType.LoseHp, 1);
                break;
            case EventInteractResult.BigFail:
                PlayerArmy.Instance.PlayerTalk("队员落水了！幸好还没被烫熟");
                BigFailPunishment(BigFailPunishmentType.GetWound, 1);
                break;
        }
    }
    //钓鱼事件处理
    private void CatchFish(EventInteractResult result)
    {
        // failStatus marks that the line brought up something other than a fish; which table it
        // draws from is decided after the switch. fishWeight stays 0 when no fish is caught.
        var failStatus = false;
        float fishWeight = 0;

        switch (result)
        {
            case EventInteractResult.BigSuccess:
                // BigSuccess has even odds of catching a fish or going to the good item table
                // below, so it never reaches the bad table.
                if (Random.value < 0.5f)
                    failStatus = true;
                else
                {
                    // The weight is drawn between 5 + 0.5·treasureLv and 10 + 1.5·treasureLv and
                    // rounded to two decimals. With treasureLv 2 the range is 6 to 13: a roll of
                    // 8.374 becomes 8.37, the message shows 8.4 through "f1", and the supply
                    // reward is 8.37 × 5 = 41.85.
                    fishWeight = (float)System.Math.Round(Random.Range(5 + treasureLv * 0.5f, 10 + treasureLv * 1.5f), 2);
                    // The localized template is fetched first and the placeholder is replaced
                    // afterwards, so the number is inserted into the already translated text.
                    PlayerArmy.Instance.PlayerTalk(LTLocalization.GetText("钓到了一条#FishWeight#公斤重的鱼").Replace("#FishWeight#", fishWeight.ToString("f1")),true);
                    RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.supply, fishWeight * 5), GetEventItemPos());
                }
                break;
            case EventInteractResult.Success:
                // On Success a quarter of rolls become non-fish catches; half of those go to the
                // good table and half to the bad one.
                if (Random.value < 0.25f)
                    failStatus = true;
                else
                {
                    // With treasureLv 0 this range is 0 to 5, so a near-zero fish is possible. The
                    // Mathf.Max below keeps the supply value at least 1: a 0.1 kg fish gives
                    // max(1, 0.5) = 1.
                    fishWeight = (float)System.Math.Round(Random.Range(treasureLv * 0.25f, 5 + treasureLv * 0.75f), 2);
                    PlayerArmy.Instance.PlayerTalk(LTLocalization.GetText("钓到了一条#FishWeight#公斤重的鱼").Replace("#FishWeight#", fishWeight.ToString("f1")), true);
                    RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.supply, Mathf.Max(1, fishWeight * 5)), GetEventItemPos());
                }
                break;
            case EventInteractResult.Fail:
                // Fail catches no fish. A quarter of rolls go to the bad table, and the rest only
                // print a complaint.
                if (Random.value < 0.25f)
                    failStatus = true;
                else
                    PlayerArmy.Instance.PlayerTalk("可恶，这些该死的鱼太狡猾了");
                break;
            case EventInteractResult.BigFail:
                // BigFail always ends in the bad table, because the condition below admits only
                // BigSuccess and Success to the good one.
                failStatus = true;
                break;
        }

        if (failStatus)
        {
            // The else below belongs to this if, since each switch is a single statement. Integer
            // Random.Range excludes the maximum, so Range(0, 2) is 0 or 1 and the good table picks
            // cases 0 to 9. Overall odds: BigSuccess 50% fish, 50% good table; Success 75% fish,
            // 12.5% good, 12.5% bad; Fail 25% bad; BigFail 100% bad.
            if (result == EventInteractResult.BigSuccess || (result == EventInteractResult.Success && Random.Range(0, 2) == 0))
                switch (Random.Range(0, 10))
                {
                    case 0: PlayerArmy.Instance.PlayerTalk("钓到了一大块铁皮！");
                        RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.metal, GetBaseRewardValue()), GetEventItemPos());
                        break;
                    case 1: PlayerArmy.Instance.PlayerTalk("钓到了一块腐烂的木头！");
                        RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.wood,0.5f* GetBaseRewardValue()), GetEventItemPos());
                        break;
                    case 2: PlayerArmy.Instance.PlayerTalk("钓到了一卷电线！");
                        RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.elec, GetBaseRewardValue()), GetEventItemPos());
                        break;
                    case 3: PlayerArmy.Instance.PlayerTalk("钓到了一个章鱼形状的小石头雕塑！");
                        RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.stone, GetBaseRewardValue() * 0.5f), GetEventItemPos());
                        // This catch gives both a stone resource at half base value and the 远古低语
                        // buff, called without a duration argument.
                        EventAddBuffManager("远古低语");
                        break;
                    case 4: PlayerArmy.Instance.PlayerTalk("钓到了半瓶陈酿！");
                        PlayerArmy.Instance.PlayerTalk("耶！",4);
                        EventAddBuffManager("陈年佳酿");
                        break;
                    case 5: PlayerArmy.Instance.PlayerTalk("钓到了稀有的彩虹鱼！");
                        PlayerArmy.Instance.PlayerTalk("绝对可以卖个大价钱", 4);
                        RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.money,GetBaseRewardValue() * 3),GetEventItemPos());
                        break;
                    case 6: PlayerArmy.Instance.PlayerTalk("钓到了一把有点生锈的枪！");
                        PlayerArmy.Instance.PlayerTalk("似乎还能用", 4);
                        GetRandomItem(new []{RewardTypeLimit.weapon}, 1, nowEventObject.transform.position);
                        break;
                    // A nested roll of 0 to 2 picks one of three equally likely oil finds, worth
                    // 0.5, 1 or 2 times the base value.
                    case 7: switch (Random.Range(0, 3))
                        {
                            case 0:
                                PlayerArmy.Instance.PlayerTalk("钓到了一个闪亮的黄铜油灯！");
                                PlayerArmy.Instance.PlayerTalk("里面还有点油", 4);
                                RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.oil, GetBaseRewardValue() * 0.5f), GetEventItemPos());
                                break;
                            case 1:
                                PlayerArmy.Instance.PlayerTalk("钓到了一个半满的油罐！");
                                RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.oil, GetBaseRewardValue() * 1), GetEventItemPos());
                                break;
                            case 2:
                                PlayerArmy.Instance.PlayerTalk("钓到了一个几乎全满的油桶！");
                                RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.oil, GetBaseRewardValue() * 2), GetEventItemPos());
                                break;
                        }
                        break;
                    case 8: PlayerArmy.Instance.PlayerTalk("钓到了一个冰球面具！");
                        PlayerArmy.Instance.PlayerTalk("戴上之后感觉全身充满了力量！", 4);
                        EventAddBuffManager("武装到牙齿");
                        break;
                    case 9: PlayerArmy.Instance.PlayerTalk("钓到了一件饰品！");
                        GetRandomItem(new[] { RewardTypeLimit.decoration }, 1, nowEventObject.transform.position);
                        break;
                }
            else
                switch (Random.Range(0, 6))
                {
                    // The bad table covers Success's other half, Fail's quarter and every BigFail,
                    // with six equally likely cases. It mixes penalties (morale, HP with an
                    // explosion, a buff) with fixed supply values of 1 and 2 that do not scale
                    // with GetBaseRewardValue.
                    case 0: PlayerArmy.Instance.PlayerTalk("钓到了一堆塑料垃圾！");
                        PlayerArmy.Instance.PlayerTalk("这群家伙永远不懂什么叫做他妈的保护环境！", 4);
                        BigFailPunishment(BigFailPunishmentType.LoseMor, 0.5f);
                        break;
                    case 1: PlayerArmy.Instance.PlayerTalk("钓到了一颗炸弹！");
                        PlayerArmy.Instance.PlayerTalk("你真他妈是个天才！！！", 4);
                        // CreateExplodeAtPos is called here without an effect name, unlike every
                        // other call in these handlers.
                        CreateExplodeAtPos(nowEventObject.transform.position);
                        BigFailPunishment(BigFailPunishmentType.LoseHp, 1);
                        break;
                    case 2: PlayerArmy.Instance.PlayerTalk("钓到了一根鱼骨头！");
                        PlayerArmy.Instance.PlayerTalk("别浪费，拿回去煮汤吧", 4);
                        RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.supply, 1), GetEventItemPos());
                        break;
                    case 3: PlayerArmy.Instance.PlayerTalk("钓到了一个有些年代的骷髅！");
                        PlayerArmy.Instance.PlayerTalk("上面刻着行字“Morte”？真是晦气！", 4);
                        BigFailPunishment(BigFailPunishmentType.LoseMor, 1.5f);
                        break;
                    case 4: PlayerArmy.Instance.PlayerTalk("钓到了一个椰子！");
                        RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.supply, 2), GetEventItemPos());
                        break;
                    case 5: PlayerArmy.Instance.PlayerTalk("钓到了一个舞蹈小人八音盒！");
                        PlayerArmy.Instance.PlayerTalk("事情开始变得诡异起来了", 4);
                        EventAddBuffManager("惊悚");
                        break;
                }
        }
    }
    //修理事件管理
    private void RepairEvent(EventInteractResult result)
    {
        // Only the outer tiers change anything. BigSuccess grants base-value materials and BigFail
        // costs materials at strength 1, while Success and Fail only print a line.
        switch (result)
        {
            case EventInteractResult.BigSuccess:
                PlayerArmy.Instance.PlayerTalk("轻松修复，还多了不少材料！");
                RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.material, GetBaseRewardValue()), GetEventItemPos());
                break;
            case EventInteractResult.Success:
                PlayerArmy.Instance.PlayerTalk("勉强算是修复完成了");
                break;
            case EventInteractResult.Fail:
                PlayerArmy.Instance.PlayerTalk("敲敲打打半天，似乎更破了...");
                break;
            case EventInteractResult.BigFail:
                PlayerArmy.Instance.PlayerTalk("真倒霉，弄坏了不少材料");
                BigFailPunishment(BigFailPunishmentType.LoseMaterial, 1);
                break;
        }
    }
    //触碰火塔事件管理
    private void TouchFireTower(EventInteractResult result)
    {
        // The switch only sets the HP cost: none on BigSuccess, then 0.5, 1 and 2. The explosion
        // and fire below run on every tier.
        switch (result)
        {
            case EventInteractResult.BigSuccess:
                PlayerArmy.Instance.PlayerTalk("起火了，这是个陷阱！幸好反应及时没有受伤。");
                break;
            case EventInteractResult.Success:
                PlayerArmy.Instance.PlayerTalk("起火了，这是个陷阱！还好我们几乎没被烧到！");
                BigFailPunishment(BigFailPunishmentType.LoseHp, 0.5f);
                break;
            case EventInteractResult.Fail:
                PlayerArmy.Instance.PlayerTalk("起火了，这是个陷阱！我们被烧伤了！");
                BigFailPunishment(BigFailPunishmentType.LoseHp, 1);
                break;
            case EventInteractResult.BigFail:
                PlayerArmy.Instance.PlayerTalk("起火了，这是个陷阱！队员被火焰严重烧伤！");
                BigFailPunishment(BigFailPunishmentType.LoseHp, 2);
                break;
        }
        // Placed after the switch so the effects appear once for all four tiers, with the
        // explosion created before the fire is attached.
        CreateExplodeAtPos(nowEventObject.transform.position, "地雷爆炸");
        CreateTempFireOnEvent();
    }

    private void CreateTempFireOnEvent()
    {
        // The fire prefab is instantiated as a child of the event object through
        // NGUITools.AddChild. Its position is therefore set in the event's local space, and Unity
        // destroys it along with the event object.
        var tempFire = NGUITools.AddChild(nowEventObject, Resources.Load("SpePrefab/EventFire") as GameObject);
        // The local offset places the fire 0.4 units above the event's origin and -0.1 on z.
        tempFire.transform.localPosition = new Vector3(0, 0.4f, -0.1f);
    }
    //滑下事件管理
    private void SlipFireTower(EventInteractResult result)
    {
        // Every tier costs HP, even BigSuccess at 0.5. Success and Fail both cost 1, and BigFail
        // costs 2.
        switch (result)
        {
            case EventInteractResult.BigSuccess:
                PlayerArmy.Instance.PlayerTalk("迅速落地，还好只是皮肉伤");
                BigFailPunishment(BigFailPunishmentType.LoseHp, 0.5f);
                break;
            case EventInteractResult.Success:
                PlayerArmy.Instance.PlayerTalk("咳咳咳！总算滑下来了");
                BigFailPunishment(BigFailPunishmentType.LoseHp, 1);
                break;
            case EventInteractResult.Fail:
                PlayerArmy.Instance.PlayerTalk("烟雾太浓了！根本抱不住柱子");
                BigFailPunishment(BigFailPunishmentType.LoseHp, 1);
                break;
            case EventInteractResult.BigFail:
                PlayerArmy.Instance.PlayerTalk("火势太旺了！严重烧伤！");
                BigFailPunishment(BigFailPunishmentType.LoseHp, 2);
                break;
        }
    }
    //跳跃事件管理
    private void JumpFireTower(EventInteractResult result)
    {
        // Like SlipFireTower, but BigSuccess costs only 0.1 HP; Success and Fail both cost 1, and
        // BigFail costs 2.
        switch (result)
        {
            case EventInteractResult.BigSuccess:
                PlayerArmy.Instance.PlayerTalk("迅速落地，只是有些擦伤");
                BigFailPunishment(BigFailPunishmentType.LoseHp, 0.1f);
                break;
            case EventInteractResult.Success:
                PlayerArmy.Instance.PlayerTalk("勉强落地了，好过被活活烧死");
                BigFailPunishment(BigFailPunishmentType.LoseHp, 1);
                break;
            case EventInteractResult.Fail:
                PlayerArmy.Instance.PlayerTalk("太高了，只能放弃");
                BigFailPunishment(BigFailPunishmentType.LoseHp, 1);
                break;
            case EventInteractResult.BigFail:
                PlayerArmy.Instance.PlayerTalk("我可不想摔死！");
                BigFailPunishment(BigFailPunishmentType.LoseHp, 2);
                break;
        }
    }
}
