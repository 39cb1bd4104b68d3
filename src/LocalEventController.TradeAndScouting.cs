/*
 * Resolves the outcome of the player's choice at a local map event. Nearly every method takes an
 * EventInteractResult grade and uses a switch to turn it into player dialogue, an optional NPC
 * reply and effects. Rewards come from ReGameController.GetRandomResource, called with a
 * RewardTypeLimit mask and a value that is usually GetBaseRewardValue times a per-grade
 * multiplier, and are handed to RePlayer.GetItem at GetEventItemPos. Penalties go through
 * BigFailPunishment, alarms through CreateExplodeAtPos plus a loaded sound, and combat through
 * AttackEnemy. The shared controller state read here is treasureLv and nowEventObject, and grades
 * a method does not list fall to default and do nothing.
 */
using UnityEngine;

public partial class LocalEventController : MonoBehaviour
{
    #region 事件交互

    /// <summary>
    /// Buys a decoration whose tier grows with treasureLv and with how well the trade went; Fail
    /// and BigFail give neither dialogue nor item. The tier is 1 plus a rounded random value
    /// between 35% and 65% of (treasureLv + buyRatio * 2). Example with treasureLv 3: BigSuccess
    /// gives 3 + 3 = 6, a range of 2.1 to 3.9 that rounds to 2..4, so tier 3..5. Success gives 3 +
    /// 1 = 4, a range of 1.4 to 2.6 that rounds to 1..3, so tier 2..4.
    /// </summary>
    void BuyDecorationFromRefugee(EventInteractResult result)
    {
        float buyRatio = 0;

        switch (result)
        {
            case EventInteractResult.BigSuccess:
                PlayerArmy.Instance.PlayerTalk("这是件很不错的饰品，赚到了！");
                NpcTalk("谢谢...请帮我好好照顾它");
                // buyRatio must be assigned before the next statement, which reads it in both
                // range bounds.
                buyRatio = 1.5f;
                RePlayer.Instance.GetDecoration(ReGameController.Instance.DecorationGenerator(1 + Mathf.RoundToInt(UnityEngine.Random.Range(
                (treasureLv + buyRatio * 2) * 0.35f, (treasureLv + buyRatio * 2) * 0.65f))), true);
                break;
            case EventInteractResult.Success:
                PlayerArmy.Instance.PlayerTalk("这件饰品还算能用");
                NpcTalk("谢谢...请帮我好好照顾它");
                buyRatio = 0.5f;
                RePlayer.Instance.GetDecoration(ReGameController.Instance.DecorationGenerator(1 + Mathf.RoundToInt(UnityEngine.Random.Range(
                (treasureLv + buyRatio * 2) * 0.35f, (treasureLv + buyRatio * 2) * 0.65f))), true);
                break;
            default:
                break;
        }

    }

    /// <summary>
    /// Scavenging for medicine. BigSuccess yields med resources worth twice the base reward value
    /// and Success once; Fail is dialogue only, and BigFail costs morale through BigFailPunishment.
    /// SearchForSupply, GetOilOutOfCar and DigOil follow the same four-grade shape with a different
    /// resource flag and penalty.
    /// </summary>
    void SearchForMed(EventInteractResult result)
    {
        switch (result)
        {
            case EventInteractResult.BigSuccess:
                PlayerArmy.Instance.PlayerTalk("获得了大量药品，这下能多撑一段时间了");
                RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.med, GetBaseRewardValue() * 2), GetEventItemPos());
                break;
            case EventInteractResult.Success:
                PlayerArmy.Instance.PlayerTalk("获得了足量药品");
                RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.med, GetBaseRewardValue() * 1), GetEventItemPos());
                break;
            case EventInteractResult.Fail:
                PlayerArmy.Instance.PlayerTalk("只找到一堆垃圾");
                break;
            case EventInteractResult.BigFail:
                PlayerArmy.Instance.PlayerTalk("忙了这么久竟然一无所获");
                BigFailPunishment(BigFailPunishmentType.LoseMor);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Same grading and multipliers as SearchForMed but with the supply flag; BigFail costs morale,
    /// not supplies.
    /// </summary>
    void SearchForSupply(EventInteractResult result)
    {
        switch (result)
        {
            case EventInteractResult.BigSuccess:
                PlayerArmy.Instance.PlayerTalk("获得了大量补给，这下能多撑一段时间了");
                RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.supply, GetBaseRewardValue() * 2), GetEventItemPos());
                break;
            case EventInteractResult.Success:
                PlayerArmy.Instance.PlayerTalk("获得了足量补给");
                RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.supply, GetBaseRewardValue() * 1), GetEventItemPos());
                break;
            case EventInteractResult.Fail:
                PlayerArmy.Instance.PlayerTalk("只找到一堆垃圾");
                break;
            case EventInteractResult.BigFail:
                PlayerArmy.Instance.PlayerTalk("忙了这么久竟然一无所获");
                BigFailPunishment(BigFailPunishmentType.LoseMor);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Oil version of the scavenging pattern with multipliers 2 and 1; BigFail uses LoseOil, so the
    /// penalty hits the resource being sought.
    /// </summary>
    void GetOilOutOfCar(EventInteractResult result)
    {
        switch (result)
        {
            case EventInteractResult.BigSuccess:
                PlayerArmy.Instance.PlayerTalk("从油箱中获取了大量石油！够用一段时间了");
                RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.oil, GetBaseRewardValue() * 2), GetEventItemPos());
                break;
            case EventInteractResult.Success:
                PlayerArmy.Instance.PlayerTalk("从油箱中获取了少量石油");
                RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.oil, GetBaseRewardValue() * 1), GetEventItemPos());
                break;
            case EventInteractResult.Fail:
                PlayerArmy.Instance.PlayerTalk("忙活半天只弄到几滴石油");
                break;
            case EventInteractResult.BigFail:
                PlayerArmy.Instance.PlayerTalk("额，手一滑把油桶打翻了");
                BigFailPunishment(BigFailPunishmentType.LoseOil);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Rewards helping a refugee with a mixed payout: money, supply, material and med are ORed into
    /// one mask for a single GetRandomResource call. BigSuccess gives 1.5 times the base value and
    /// raises resist strength by 0.2; Success gives 0.75 times and 0.1. Fail and BigFail change
    /// nothing here.
    /// </summary>
    void GiveRefugeeOil(EventInteractResult result)
    {
        switch (result)
        {
            case EventInteractResult.BigSuccess:
                PlayerArmy.Instance.PlayerTalk("他郑重感谢了我们，并给了我们大量物资作为交换");
                RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.money|
                    RewardTypeLimit.supply|RewardTypeLimit.material|RewardTypeLimit.med, GetBaseRewardValue() * 1.5f), GetEventItemPos());
                ReGameController.Instance.ChangeResistStrength(0.2f);
                break;
            case EventInteractResult.Success:
                PlayerArmy.Instance.PlayerTalk("他感谢了我们，并给出一些物资作为交换");
                RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.money |
                    RewardTypeLimit.supply | RewardTypeLimit.material | RewardTypeLimit.med, GetBaseRewardValue() * .75f), GetEventItemPos());
                ReGameController.Instance.ChangeResistStrength(0.1f);
                break;
            default:
                break;
        }
        
    }

    #region 商人

    /// <summary>
    /// Weapon purchase from a trader. WeaponGenerator gets treasureLv plus a random int, and
    /// UnityEngine.Random.Range with int arguments excludes its maximum. So BigSuccess passes 1 or
    /// 2 and Success passes 0 or 1. The result goes to RePlayer.GetWeapon with true, and Fail and
    /// BigFail give nothing.
    /// </summary>
    void BuyWeapon(EventInteractResult result)
    {
        switch (result)
        {
            case EventInteractResult.BigSuccess:
                PlayerArmy.Instance.PlayerTalk("淘到了看上去很不错的武器");
                RePlayer.Instance.GetWeapon(ReGameController.Instance.WeaponGenerator(treasureLv, UnityEngine.Random.Range(1, 3)), true);
                break;
            case EventInteractResult.Success:
                PlayerArmy.Instance.PlayerTalk("成交！");
                RePlayer.Instance.GetWeapon(ReGameController.Instance.WeaponGenerator(treasureLv, UnityEngine.Random.Range(0, 2)), true);
                break;
            default:
                break;
        }
        
    }

    /// <summary>
    /// Supply purchase at 1.5 times the base value for BigSuccess and 0.75 times for Success. The
    /// same 1.5/0.75 split recurs in BuyOil, BuyMed and the material, stone, wood, metal and elec
    /// purchases below.
    /// </summary>
    void BuySupply(EventInteractResult result)
    {
        switch (result)
        {
            case EventInteractResult.BigSuccess:
                PlayerArmy.Instance.PlayerTalk("达成了一笔很划算的交易");
                RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.supply, GetBaseRewardValue() * 1.5f), GetEventItemPos());
                break;
            case EventInteractResult.Success:
                PlayerArmy.Instance.PlayerTalk("成交！");
                RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.supply, GetBaseRewardValue() * .75f), GetEventItemPos());
                break;
            default:
                break;
        }
        
    }

    #endregion

    #region 农民

    /// <summary>
    /// Helping a farmer carry grain pays less than CarrySupplyRun (1 and 0.5 times the base value)
    /// but leaves resist strength alone. BigFail wounds with 0.5 as the BigFailPunishment amount,
    /// half of what the running option risks.
    /// </summary>
    void CarrySupplyHelp(EventInteractResult result)
    {
        switch (result)
        {
            case EventInteractResult.BigSuccess:
                PlayerArmy.Instance.PlayerTalk("不算太费力吧，分到了不少粮食");
                NpcTalk("我的天，你们比我家之前那头牛力气还大");
                RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.supply, GetBaseRewardValue() * 1), GetEventItemPos());
                break;
            case EventInteractResult.Success:
                PlayerArmy.Instance.PlayerTalk("真是够重的！还好路不远");
                NpcTalk("非常感谢！你们这身板不来种田真是可惜了");
                RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.supply, GetBaseRewardValue() * .5f), GetEventItemPos());
                break;
            case EventInteractResult.Fail:
                PlayerArmy.Instance.PlayerTalk("算了算了，肩膀都快被压断了");
                NpcTalk("哎，我还是自己来吧");
                break;
            case EventInteractResult.BigFail:
                PlayerArmy.Instance.PlayerTalk("哎呀！我的腰！感觉骨折了");
                NpcTalk("你们可真是缺乏锻炼啊");
                BigFailPunishment(BigFailPunishmentType.GetWound, .5f);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Running off with the farmer's grain doubles the helping reward (2 and 1 times the base
    /// value), but both success grades lower resist strength by 0.1. Fail only trades dialogue, and
    /// BigFail wounds with amount 1.
    /// </summary>
    void CarrySupplyRun(EventInteractResult result)
    {
        switch (result)
        {
            case EventInteractResult.BigSuccess:
                PlayerArmy.Instance.PlayerTalk("一口气背了两包，轻轻松松跑掉了");
                NpcTalk("我的天，你们比我家之前那头牛力气还大");
                RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.supply, GetBaseRewardValue() * 2), GetEventItemPos());
                // The resist drop is the same for BigSuccess and Success; only the supply amount
                // separates the two grades.
                ReGameController.Instance.ChangeResistStrength(-0.1f);
                break;
            case EventInteractResult.Success:
                PlayerArmy.Instance.PlayerTalk("背了一包就跑，真刺激");
                NpcTalk("诶诶！你们这群混蛋！");
                RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.supply, GetBaseRewardValue() * 1), GetEventItemPos());
                ReGameController.Instance.ChangeResistStrength(-0.1f);
                break;
            case EventInteractResult.Fail:
                PlayerArmy.Instance.PlayerTalk("当那袋粮食一扛上肩膀，我就知道我们太天真了");
                NpcTalk("呵呵，你们快滚吧");
                break;
            case EventInteractResult.BigFail:
                PlayerArmy.Instance.PlayerTalk("哎呀！我的腰！感觉骨折了");
                NpcTalk("你们这身板就别逞能了吧");
                BigFailPunishment(BigFailPunishmentType.GetWound, 1);
                break;
            default:
                break;
        }
    }

    #endregion

    #region 营地

    /// <summary>
    /// Sorting expired camp supplies gives 1.2 and 0.6 times the base value on success. BigFail
    /// uses LoseSupply, so the worst case takes carried supplies away rather than morale.
    /// </summary>
    void BuyExpireSupply(EventInteractResult result)
    {
        switch (result)
        {
            case EventInteractResult.BigSuccess:
                PlayerArmy.Instance.PlayerTalk("太浪费了！找到不少能吃的东西");
                RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.supply, GetBaseRewardValue() * 1.2f), GetEventItemPos());
                break;
            case EventInteractResult.Success:
                PlayerArmy.Instance.PlayerTalk("这些东西勉强还能吃，虽然味道可能不太好");
                RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.supply, GetBaseRewardValue() * .6f), GetEventItemPos());
                break;
            case EventInteractResult.Fail:
                PlayerArmy.Instance.PlayerTalk("没一样能吃的！");
                break;
            case EventInteractResult.BigFail:
                PlayerArmy.Instance.PlayerTalk("糟糕！我们携带的补给被污染了");
                BigFailPunishment(BigFailPunishmentType.LoseSupply);
                break;
            default:
                break;
        }
    }
    #endregion


    #region 食品小贩

    /// <summary>
    /// Snack purchase that grants a small supply reward (0.2 or 0.1 times the base value) and
    /// raises formation morale by 10 or 5. The spoken line joins a random snack name and a
    /// reaction, each localized separately through LTLocalization.GetText, with a full-width
    /// question mark. It is then passed to PlayerTalk with true as the second argument.
    /// </summary>
    void BuySnack(EventInteractResult result)
    {
        switch (result)
        {
            case EventInteractResult.BigSuccess:
                // With int arguments Random.Range returns 0..Length-1, a valid index, as long as
                // GlobalData.SnackName is non-empty. On an empty array Range(0, 0) returns 0 and
                // the indexing throws.
                PlayerArmy.Instance.PlayerTalk(LTLocalization.GetText(GlobalData.SnackName[Random.Range(0, GlobalData.SnackName.Length)]) +"？"+
                    LTLocalization.GetText("我的最爱！"), true);
                RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.supply, GetBaseRewardValue() * .2f), GetEventItemPos());
                PlayerArmy.Instance.ChangeFormationMor(10);
                break;
            case EventInteractResult.Success:
                PlayerArmy.Instance.PlayerTalk(LTLocalization.GetText(GlobalData.SnackName[Random.Range(0, GlobalData.SnackName.Length)]) + "？" +
                    LTLocalization.GetText("味道不错！"), true);
                RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.supply, GetBaseRewardValue() * .1f), GetEventItemPos());
                PlayerArmy.Instance.ChangeFormationMor(5);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Both success grades call BuySnack with the same result, so smashing the machine yields
    /// exactly the purchase's loot, morale gain and dialogue. Fail is dialogue only, and BigFail
    /// sets off the alarm.
    /// </summary>
    void HitSnackVending(EventInteractResult result)
    {
        switch (result)
        {
            case EventInteractResult.BigSuccess:
            case EventInteractResult.Success:
                BuySnack(result);
                break;
            case EventInteractResult.Fail:
                PlayerArmy.Instance.PlayerTalk("好坚固！手差点骨折");
                break;
            case EventInteractResult.BigFail:
                PlayerArmy.Instance.PlayerTalk("糟糕，意外触发了防盗警报！");
                // The alarm is three calls, repeated in HackVending and TouchBadSolider: a "警报灯"
                // effect at the event object's position, the alarm clip, then a danger level
                // increase. nowEventObject must be set, since its transform is read here.
                CreateExplodeAtPos(nowEventObject.transform.position, "警报灯");
                // Resources.Load looks the clip up by path on every alarm; the as cast yields null
                // if the asset is missing or not an AudioClip.
                NGUITools.PlaySound(Resources.Load("Sound/Alarm") as AudioClip);
                BigFailPunishment(BigFailPunishmentType.AddDangerLv);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Hacking changes prices instead of granting items: SetResourceRate gets 0.1 on BigSuccess and
    /// 0.5 on Success. Fail only reports the lock in dialogue, and BigFail triggers the same alarm
    /// calls as HitSnackVending.
    /// </summary>
    void HackVending(EventInteractResult result)
    {
        switch (result)
        {
            case EventInteractResult.BigSuccess:
                PlayerArmy.Instance.PlayerTalk("破解了管理员权限，所有商品1折优惠！");
                SetResourceRate(0.1f);
                break;
            case EventInteractResult.Success:
                PlayerArmy.Instance.PlayerTalk("破解了钻石会员权限，所有商品5折优惠！");
                SetResourceRate(0.5f);
                break;
            case EventInteractResult.Fail:
                PlayerArmy.Instance.PlayerTalk("破解防火墙失败，机器被锁定了。");
                break;
            case EventInteractResult.BigFail:
                PlayerArmy.Instance.PlayerTalk("糟糕，意外触发了防盗警报！");
                CreateExplodeAtPos(nowEventObject.transform.position, "警报灯");
                NGUITools.PlaySound(Resources.Load("Sound/Alarm") as AudioClip);
                BigFailPunishment(BigFailPunishmentType.AddDangerLv);
                break;
            default:
                break;
        }
    }
    #endregion

    #region 油井

    /// <summary>
    /// Drilling at an oil well resolves exactly like GetOilOutOfCar: oil at 2 and 1 times the base
    /// value, and LoseOil on BigFail.
    /// </summary>
    void DigOil(EventInteractResult result)
    {
        switch (result)
        {
            case EventInteractResult.BigSuccess:
                PlayerArmy.Instance.PlayerTalk("采集了大量石油！够用一段时间了");
                RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.oil, GetBaseRewardValue() * 2), GetEventItemPos());
                break;
            case EventInteractResult.Success:
                PlayerArmy.Instance.PlayerTalk("采集了少量石油");
                RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.oil, GetBaseRewardValue() * 1), GetEventItemPos());
                break;
            case EventInteractResult.Fail:
                PlayerArmy.Instance.PlayerTalk("忙活半天只弄到几滴石油");
                break;
            case EventInteractResult.BigFail:
                PlayerArmy.Instance.PlayerTalk("额，手一滑把油桶打翻了");
                BigFailPunishment(BigFailPunishmentType.LoseOil);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Oil purchase using the trader split of 1.5 and 0.75 times the base value; failing grades
    /// give nothing.
    /// </summary>
    void BuyOil(EventInteractResult result)
    {
        switch (result)
        {
            case EventInteractResult.BigSuccess:
                PlayerArmy.Instance.PlayerTalk("达成了一笔很不错的交易");
                RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.oil, GetBaseRewardValue() * 1.5f), GetEventItemPos());
                break;
            case EventInteractResult.Success:
                PlayerArmy.Instance.PlayerTalk("成交！");
                RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.oil, GetBaseRewardValue() * .75f), GetEventItemPos());
                break;
            default:
                break;
        }
        
    }

    #endregion

    #region 仓库小农场

    /// <summary>
    /// Giving farmers supplies for free grants no item; only resist strength rises by 0.1. It takes
    /// no result, so every call has the same effect.
    /// </summary>
    void GiveFarmerSupply()
    {
        PlayerArmy.Instance.PlayerTalk("不用付钱，你比我们更需要这些");
        NpcTalk("你们一定是真神派来的使者！我会去村里好好宣传一番的！");
        ReGameController.Instance.ChangeResistStrength(0.1f);
    }

    /// <summary>
    /// Selling supplies cheaply grants money worth 0.25 times the base value, with no grade check.
    /// </summary>
    void SellSupplyLittle()
    {
        PlayerArmy.Instance.PlayerTalk("我们不经常做这种亏本买卖");
        NpcTalk("谢谢老爷们！谢谢！");
        RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.money, GetBaseRewardValue() * .25f), GetEventItemPos());
    }

    /// <summary>
    /// Selling resources pays money at 2 and 1 times the base value, above the 1.5/0.75 used for
    /// buying here.
    /// </summary>
    void SellResource(EventInteractResult result)
    {
        switch (result)
        {
            case EventInteractResult.BigSuccess:
                PlayerArmy.Instance.PlayerTalk("达成了一笔很不错的交易");
                RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.money, GetBaseRewardValue() * 2), GetEventItemPos());
                break;
            case EventInteractResult.Success:
                PlayerArmy.Instance.PlayerTalk("成交！");
                RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.money, GetBaseRewardValue() * 1), GetEventItemPos());
                break;
            default:
                break;
        }
        
    }

    /// <summary>
    /// Selling blood pays money at 1 and 0.5 times the base value; Fail and BigFail cost nothing.
    /// </summary>
    void SellBlood(EventInteractResult result)
    {
        switch (result)
        {
            case EventInteractResult.BigSuccess:
                PlayerArmy.Instance.PlayerTalk("我们这血很稠，得加钱！");
                NpcTalk("好吧好吧");
                RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.money, GetBaseRewardValue() * 1), GetEventItemPos());
                break;
            case EventInteractResult.Success:
                PlayerArmy.Instance.PlayerTalk("感觉有点虚，能给我打回去吗？");
                NpcTalk("别担心，正常现象");
                RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.money, GetBaseRewardValue() * .5f), GetEventItemPos());
                break;
            default:
                break;
        }
        
    }

    /// <summary>
    /// Medicine purchase using the trader split of 1.5 and 0.75 times the base value.
    /// </summary>
    void BuyMed(EventInteractResult result)
    {
        switch (result)
        {
            case EventInteractResult.BigSuccess:
                PlayerArmy.Instance.PlayerTalk("达成了一笔很不错的交易");
                RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.med, GetBaseRewardValue() * 1.5f), GetEventItemPos());
                break;
            case EventInteractResult.Success:
                PlayerArmy.Instance.PlayerTalk("成交！");
                RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.med, GetBaseRewardValue() * .75f), GetEventItemPos());
                break;
            default:
                break;
        }
        
    }

    /// <summary>
    /// Herb purchase that ignores GetBaseRewardValue: each GetRandomResource call gets a fixed
    /// value of 5. BigSuccess makes two separate calls, so it grants two separate med rewards
    /// rather than one of value 10.
    /// </summary>
    void BuyMedGrass(EventInteractResult result)
    {
        switch (result)
        {
            case EventInteractResult.BigSuccess:
                PlayerArmy.Instance.PlayerTalk("达成了一笔很不错的交易");
                RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.med, 5), GetEventItemPos());
                RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.med, 5), GetEventItemPos());
                break;
            case EventInteractResult.Success:
                PlayerArmy.Instance.PlayerTalk("成交！");
                RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.med, 5), GetEventItemPos());
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Material purchase with the 1.5/0.75 trader split. BuyStone, BuyWood, BuyMetal and BuyElec
    /// differ only in the RewardTypeLimit flag they pass.
    /// </summary>
    void BuyMaterial(EventInteractResult result)
    {
        switch (result)
        {
            case EventInteractResult.BigSuccess:
                PlayerArmy.Instance.PlayerTalk("达成了一笔很不错的交易");
                RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.material,
                    1.5f * GetBaseRewardValue()), GetEventItemPos());
                break;
            case EventInteractResult.Success:
                PlayerArmy.Instance.PlayerTalk("成交！");
                RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.material,
                    0.75f * GetBaseRewardValue()), GetEventItemPos());
                break;
            default:
                break;
        }
        
    }

    /// <summary>
    /// Stone variant of BuyMaterial.
    /// </summary>
    void BuyStone(EventInteractResult result)
    {
        switch (result)
        {
            case EventInteractResult.BigSuccess:
                PlayerArmy.Instance.PlayerTalk("达成了一笔很不错的交易");
                RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.stone,
                    1.5f * GetBaseRewardValue()), GetEventItemPos());
                break;
            case EventInteractResult.Success:
                PlayerArmy.Instance.PlayerTalk("成交！");
                RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.stone,
                    0.75f * GetBaseRewardValue()), GetEventItemPos());
                break;
            default:
                break;
        }
        
    }

    /// <summary>
    /// Wood variant of BuyMaterial.
    /// </summary>
    void BuyWood(EventInteractResult result)
    {
        switch (result)
        {
            case EventInteractResult.BigSuccess:
                PlayerArmy.Instance.PlayerTalk("达成了一笔很不错的交易");
                RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.wood,
                    1.5f * GetBaseRewardValue()), GetEventItemPos());
                break;
            case EventInteractResult.Success:
                PlayerArmy.Instance.PlayerTalk("成交！");
                RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.wood,
                    0.75f * GetBaseRewardValue()), GetEventItemPos());
                break;
            default:
                break;
        }
        
    }

    /// <summary>
    /// Metal variant of BuyMaterial.
    /// </summary>
    void BuyMetal(EventInteractResult result)
    {
        switch (result)
        {
            case EventInteractResult.BigSuccess:
                PlayerArmy.Instance.PlayerTalk("达成了一笔很不错的交易");
                RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.metal,
                    1.5f * GetBaseRewardValue()), GetEventItemPos());
                break;
            case EventInteractResult.Success:
                PlayerArmy.Instance.PlayerTalk("成交！");
                RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.metal,
                    0.75f * GetBaseRewardValue()), GetEventItemPos());
                break;
            default:
                break;
        }
        
    }

    /// <summary>
    /// Elec variant of BuyMaterial.
    /// </summary>
    void BuyElec(EventInteractResult result)
    {
        switch (result)
        {
            case EventInteractResult.BigSuccess:
                PlayerArmy.Instance.PlayerTalk("达成了一笔很不错的交易");
                RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.elec,
                    1.5f * GetBaseRewardValue()), GetEventItemPos());
                break;
            case EventInteractResult.Success:
                PlayerArmy.Instance.PlayerTalk("成交！");
                RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.elec,
                    0.75f * GetBaseRewardValue()), GetEventItemPos());
                break;
            default:
                break;
        }
        
    }

    /// <summary>
    /// Confronting a hostile soldier: only BigSuccess ends cleanly. Every other grade flips a coin
    /// with UnityEngine.Random.Range(0, 2), which returns 0 or 1. On 0 a grenade costs HP and
    /// spawns an explosion at the soldier; on 1 the alarm raises the danger level. Worse grades
    /// raise the LoseHp amount (default, then 1.5, then 2), while the alarm branch passes default,
    /// 1 and 1.
    /// </summary>
    void TouchBadSolider(EventInteractResult result)
    {
        switch (result)
        {
            case EventInteractResult.BigSuccess:
                PlayerArmy.Instance.PlayerTalk("这家伙想反抗？！幸好我们及时把他打成了筛子");
                break;
            case EventInteractResult.Success:
                if (UnityEngine.Random.Range(0, 2) == 0)
                {
                    PlayerArmy.Instance.PlayerTalk("这家伙拉开了身上的手雷！幸好我们没靠太近");
                    // The punishment is applied before the explosion effect is spawned at the
                    // event position.
                    BigFailPunishment(BigFailPunishmentType.LoseHp);
                    CreateExplodeAtPos(nowEventObject.transform.position);
                }
                else
                {
                    PlayerArmy.Instance.PlayerTalk("糟糕，这家伙临死前拉响了警报！");
                    // Unlike the Fail and BigFail alarm branches, no amount is passed here, so
                    // BigFailPunishment's default second argument applies.
                    BigFailPunishment(BigFailPunishmentType.AddDangerLv);
                    CreateExplodeAtPos(nowEventObject.transform.position, "警报灯");
                    NGUITools.PlaySound(Resources.Load("Sound/Alarm") as AudioClip);
                }
                break;
            case EventInteractResult.Fail:
                if (UnityEngine.Random.Range(0, 2) == 0)
                {
                    PlayerArmy.Instance.PlayerTalk("这家伙拉开了身上的手雷！有队员负伤！");
                    BigFailPunishment(BigFailPunishmentType.LoseHp, 1.5f);
                    CreateExplodeAtPos(nowEventObject.transform.position);
                }
                else
                {
                    PlayerArmy.Instance.PlayerTalk("糟糕，这家伙临死前拉响了警报！");
                    BigFailPunishment(BigFailPunishmentType.AddDangerLv, 1);
                    CreateExplodeAtPos(nowEventObject.transform.position, "警报灯");
                    NGUITools.PlaySound(Resources.Load("Sound/Alarm") as AudioClip);
                }
                break;
            case EventInteractResult.BigFail:
                if (UnityEngine.Random.Range(0, 2) == 0)
                {
                    PlayerArmy.Instance.PlayerTalk("这家伙拉开了身上的手雷！我们靠太近了！");
                    BigFailPunishment(BigFailPunishmentType.LoseHp, 2);
                    CreateExplodeAtPos(nowEventObject.transform.position);
                }
                else
                {
                    PlayerArmy.Instance.PlayerTalk("糟糕，这家伙临死前拉响了警报！");
                    BigFailPunishment(BigFailPunishmentType.AddDangerLv, 1);
                    CreateExplodeAtPos(nowEventObject.transform.position, "警报灯");
                    NGUITools.PlaySound(Resources.Load("Sound/Alarm") as AudioClip);
                }
                break;
            default:
                break;

        }
        // This runs after the switch for every grade, default included, so the event point is
        // always refreshed with "尸体" as the argument. nowEventObject must carry an EventPointData
        // component, because GetComponent returns null otherwise and the call throws.
        nowEventObject.GetComponent<EventPointData>().RefreshSearchForPeopleEvent("尸体");
    }

    #endregion

    #region 石油箱

    /// <summary>
    /// Emptying an oil container pays more than DigOil: 3 and 1.5 times the base value. Fail is
    /// only dialogue, and BigFail uses LoseOil.
    /// </summary>
    void SearchGoodOil(EventInteractResult result)
    {
        switch (result)
        {
            case EventInteractResult.BigSuccess:
                PlayerArmy.Instance.PlayerTalk("倒空了油罐，收获颇丰");
                RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.oil, GetBaseRewardValue() * 3), GetEventItemPos());
                break;
            case EventInteractResult.Success:
                PlayerArmy.Instance.PlayerTalk("收集了少量石油");
                RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.oil, GetBaseRewardValue() * 1.5f), GetEventItemPos());
                break;
            case EventInteractResult.Fail:
                PlayerArmy.Instance.PlayerTalk("可恶！手一抖撒了一地");
                break;
            case EventInteractResult.BigFail:
                PlayerArmy.Instance.PlayerTalk("手忙脚乱，把整个油桶都打翻了");
                BigFailPunishment(BigFailPunishmentType.LoseOil);
                break;
            default:
                break;

        }
    }

    #endregion

    #region 可靠无辄

    /// <summary>
    /// Inspecting an event for safety: every outcome is dialogue only, except BigFail, which costs
    /// morale. Nothing else is set here, so the spoken hint is the whole result.
    /// </summary>
    void ResearchGoodEvent(EventInteractResult result)
    {
        switch (result)
        {
            case EventInteractResult.BigSuccess:
                PlayerArmy.Instance.PlayerTalk("仔细检查过了，很安全");
                break;
            case EventInteractResult.Success:
                PlayerArmy.Instance.PlayerTalk("应该没什么问题，没有人为设置的痕迹");
                break;
            case EventInteractResult.Fail:
                PlayerArmy.Instance.PlayerTalk("看不出有什么特别的");
                break;
            case EventInteractResult.BigFail:
                PlayerArmy.Instance.PlayerTalk("纯属浪费时间！");
                BigFailPunishment(BigFailPunishmentType.LoseMor);
                break;
            default:
                break;

        }
    }

    #endregion

    #region 友善士兵

    /// <summary>
    /// Inspecting a friendly soldier gives dialogue hints by grade and a morale loss on BigFail.
    /// ResearchBadSolider, ResearchFakeCaravan and ResearchAmbushEvent share this shape, with
    /// clearer hints on higher grades.
    /// </summary>
    void ResearchGoodSolider(EventInteractResult result)
    {
        switch (result)
        {
            case EventInteractResult.BigSuccess:
                PlayerArmy.Instance.PlayerTalk("这家伙看来是真的不想再打仗了");
                break;
            case EventInteractResult.Success:
                PlayerArmy.Instance.PlayerTalk("这家伙应该没有反抗之心");
                break;
            case EventInteractResult.Fail:
                PlayerArmy.Instance.PlayerTalk("看不出有什么特别的");
                break;
            case EventInteractResult.BigFail:
                PlayerArmy.Instance.PlayerTalk("纯属浪费时间！");
                BigFailPunishment(BigFailPunishmentType.LoseMor);
                break;
            default:
                break;

        }
    }

    /// <summary>
    /// On a bad soldier, BigSuccess's line points toward capture, Success gives a vaguer hint and
    /// Fail none; BigFail costs morale.
    /// </summary>
    void ResearchBadSolider(EventInteractResult result)
    {
        switch (result)
        {
            case EventInteractResult.BigSuccess:
                PlayerArmy.Instance.PlayerTalk("这家伙眼神凶狠，直接俘虏他是最安全的选择");
                break;
            case EventInteractResult.Success:
                PlayerArmy.Instance.PlayerTalk("这家伙眼神躲闪，好像在盘算什么");
                break;
            case EventInteractResult.Fail:
                PlayerArmy.Instance.PlayerTalk("看不出有什么特别的");
                break;
            case EventInteractResult.BigFail:
                PlayerArmy.Instance.PlayerTalk("纯属浪费时间！");
                BigFailPunishment(BigFailPunishmentType.LoseMor);
                break;
            default:
                break;

        }
    }

    #endregion

    #region 伏击事件

    /// <summary>
    /// Springing an ambush always ends in AttackEnemy; the grade decides only who holds the edge
    /// and how much morale is lost. Fail and BigFail apply the morale penalty, with the default
    /// amount and with 2, before the fight starts.
    /// </summary>
    void SearchAmbushEvent(EventInteractResult result)
    {
        switch (result)
        {
            case EventInteractResult.BigSuccess:
                PlayerArmy.Instance.PlayerTalk("这是个陷阱！不过我们反制了敌人的伏击行动");
                // Only BigSuccess calls AttackEnemy with the positional true argument. Every other
                // grade gives the enemy the sneakAttack edge.
                AttackEnemy(true);
                break;
            case EventInteractResult.Success:
                PlayerArmy.Instance.PlayerTalk("这是个陷阱！还好我们有所准备！");
                AttackEnemy(false, FightAdvantage.sneakAttack, 1);
                break;
            case EventInteractResult.Fail:
                PlayerArmy.Instance.PlayerTalk("这是个陷阱！我们被敌人伏击了！");
                // Morale is lost before AttackEnemy is called, so the fight begins with the
                // reduced value.
                BigFailPunishment(BigFailPunishmentType.LoseMor);
                AttackEnemy(false, FightAdvantage.sneakAttack, 1);
                break;
            case EventInteractResult.BigFail:
                PlayerArmy.Instance.PlayerTalk("这是个陷阱！我们被敌人打了个措手不及！");
                BigFailPunishment(BigFailPunishmentType.LoseMor, 2);
                // The enemy's edge is strength 2 only on BigFail; other grades use 1.
                AttackEnemy(false, FightAdvantage.sneakAttack, 2);
                break;
            default:
                break;

        }
        // This runs after every grade, default included, so the plot shock fires even when no
        // fight was started.
        PlotController.Instance.PlotShock();
    }

    /// <summary>
    /// Caravan inspection gives dialogue hints only, with a morale loss on BigFail.
    /// </summary>
    void ResearchFakeCaravan(EventInteractResult result)
    {
        switch (result)
        {
            case EventInteractResult.BigSuccess:
                PlayerArmy.Instance.PlayerTalk("这支商队漏洞百出，显然是强盗伪装的！");
                break;
            case EventInteractResult.Success:
                PlayerArmy.Instance.PlayerTalk("这支商队的衣着似乎有些凌乱，而且车上也有斑斑点点的新鲜血迹。");
                break;
            case EventInteractResult.Fail:
                PlayerArmy.Instance.PlayerTalk("看不出有什么特别的");
                break;
            case EventInteractResult.BigFail:
                PlayerArmy.Instance.PlayerTalk("纯属浪费时间！");
                BigFailPunishment(BigFailPunishmentType.LoseMor);
                break;
            default:
                break;

        }
    }

    /// <summary>
    /// Inspecting an ambush site: BigSuccess names the ambush outright, Success hints at it, Fail
    /// sees nothing, and BigFail costs morale. Unlike SearchAmbushEvent, no fight starts here.
    /// </summary>
    void ResearchAmbushEvent(EventInteractResult result)
    {
        switch (result)
        {
            case EventInteractResult.BigSuccess:
                PlayerArmy.Instance.PlayerTalk("这附近有大量脚印和隐藏的痕迹，一定有埋伏！");
                break;
            case EventInteractResult.Success:
                PlayerArmy.Instance.PlayerTalk("附近似乎有脚印和隐藏的痕迹。");
                break;
            case EventInteractResult.Fail:
                PlayerArmy.Instance.PlayerTalk("看不出有什么特别的");
                break;
            case EventInteractResult.BigFail:
                PlayerArmy.Instance.PlayerTalk("纯属浪费时间！");
                BigFailPunishment(BigFailPunishmentType.LoseMor);
                break;
            default:
                break;

        }
    }

    #endregion

    #region 事件点

    /// <summary>
    /// Forcing a radiation container wounds on every listed grade, even BigSuccess, so the grade
    /// only sets the GetWound amount: 0.5, 1, 1 and 2. Success and Fail wound equally and differ
    /// here only in dialogue.
    /// </summary>
    void TryOpenRadioContainer(EventInteractResult result)
    {
        switch (result)
        {
            case EventInteractResult.BigSuccess:
                PlayerArmy.Instance.PlayerTalk("比想象中简单很多，几乎没有受伤就逃出来了！");
                BigFailPunishment(BigFailPunishmentType.GetWound, .5f);
                break;
            case EventInteractResult.Success:
                PlayerArmy.Instance.PlayerTalk("门打开了！好在我们损伤不大。");
                BigFailPunishment(BigFailPunishmentType.GetWound, 1f);
                break;
            case EventInteractResult.Fail:
                PlayerArmy.Instance.PlayerTalk("糟糕，这铁门纹丝不动啊！");
                BigFailPunishment(BigFailPunishmentType.GetWound, 1f);
                break;
            case EventInteractResult.BigFail:
                PlayerArmy.Instance.PlayerTalk("花费过多时间尝试，我们受到了巨量辐射！");
                BigFailPunishment(BigFailPunishmentType.GetWound, 2f);
                break;
            default:
                break;
        }
    }

    #endregion
    #endregion
}
