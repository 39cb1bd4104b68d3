/*
 * Applies the outcome of each random-event choice. Each private handler takes an
 * EventInteractResult (BigSuccess, Success, Fail or BigFail) and switches on it. In each case it
 * has the player speak a line, then grants rewards through RePlayer.Instance.GetItem or
 * GetRandomItem, applies costs through BigFailPunishment or ChangeFormationMor, adds buffs, and
 * plays sounds or spawns effects. Every handler reads the shared nowEventObject field and its
 * EventPointData or Door components, so that field must point at the event being resolved before a
 * handler runs. The door handlers chain together: LookRoomDoor can overwrite choice 0 with a
 * DefuseRoomDoorTrap choice, the break, pick and explode handlers open the door and fire
 * ManageRoomDoorTrap, and their failures call CheckRoomDoorTotalFail. Some branches call EventEnd,
 * while others leave the event open for further choices.
 */
using System;
using UnityEngine;
using System.Linq;
using Object = UnityEngine.Object;

public partial class LocalEventController : MonoBehaviour
{
    #region 随机事件封装

    //随机事件
    private void ScareAway(EventInteractResult result)
    {
        // Each of the four outcomes, even BigSuccess, applies a LoseResistStrength punishment, and
        // the factor grows as the result gets worse: 0.1, 0.2, 0.3, then 0.5. Scaring something
        // away therefore always costs some resistance strength.
        switch (result)
        {
            case EventInteractResult.BigSuccess:
                PlayerArmy.Instance.PlayerTalk("哈哈，居然被我们吓得落荒而逃！");
                // BigSuccess adds 10 formation morale on top of the smallest punishment, so it is
                // the only outcome with a net gain.
                PlayerArmy.Instance.ChangeFormationMor(10);
                BigFailPunishment(BigFailPunishmentType.LoseResistStrength, 0.1f);
                break;
            case EventInteractResult.Success:
                PlayerArmy.Instance.PlayerTalk("总算成功吓跑了他");
                BigFailPunishment(BigFailPunishmentType.LoseResistStrength, 0.2f);
                break;
            case EventInteractResult.Fail:
                PlayerArmy.Instance.PlayerTalk("没啥反应，是我们看上去太弱了吗");
                BigFailPunishment(BigFailPunishmentType.LoseResistStrength, 0.3f);
                break;
            case EventInteractResult.BigFail:
                PlayerArmy.Instance.PlayerTalk("糟糕，看样子把他惹火了啊");
                BigFailPunishment(BigFailPunishmentType.LoseResistStrength, 0.5f);
                // Only BigFail closes the event here. After the other three results the choice
                // list stays open for another attempt.
                EventEnd();
                break;
        }
    }

    private void ShoutCrocodile(EventInteractResult result)
    {
        // Only BigSuccess gives a benefit (10 morale). Success and Fail only speak, and BigFail
        // shakes via PlotController and closes the event.
        switch (result)
        {
            case EventInteractResult.BigSuccess:
                PlayerArmy.Instance.PlayerTalk("哈哈，居然被我们吓得落荒而逃！");
                PlayerArmy.Instance.ChangeFormationMor(10);
                break;
            case EventInteractResult.Success:
                PlayerArmy.Instance.PlayerTalk("总算成功赶跑了它");
                break;
            case EventInteractResult.Fail:
                PlayerArmy.Instance.PlayerTalk("毫无反应...");
                break;
            case EventInteractResult.BigFail:
                PlayerArmy.Instance.PlayerTalk("冲我们杀过来啦！快跑！");
                // This PlotShock-then-EventEnd pair is the crocodile BigFail response, repeated in
                // ShootCrocodile and BaitCrocodile.
                PlotController.Instance.PlotShock();
                EventEnd();
                break;
        }
    }


    private void ShootCrocodile(EventInteractResult result)
    {
        // The gunshot sound is played before the switch, so it sounds on every result, misses
        // included.
        NGUITools.PlaySound(Resources.Load("Sound/WeaponSound/狙击步枪/3") as AudioClip);
        switch (result)
        {
            case EventInteractResult.BigSuccess:
                PlayerArmy.Instance.PlayerTalk("正中靶心，皮和肉都能排上用场了");
                // BigSuccess makes two separate rolls, one limited to money and one to supply.
                // Each roll uses the full GetBaseRewardValue() and is dropped at
                // GetEventItemPos().
                RePlayer.Instance.GetItem(
                        ReGameController.Instance.GetRandomResource(RewardTypeLimit.money, GetBaseRewardValue()),
                        GetEventItemPos()
                    );
                RePlayer.Instance.GetItem(
                        ReGameController.Instance.GetRandomResource(RewardTypeLimit.supply, GetBaseRewardValue()),
                        GetEventItemPos()
                    );
                break;
            case EventInteractResult.Success:
                PlayerArmy.Instance.PlayerTalk("有人吃过这种肉吗？");
                // Success keeps only the supply roll from the BigSuccess pair, at the same full
                // base value.
                RePlayer.Instance.GetItem(
                        ReGameController.Instance.GetRandomResource(RewardTypeLimit.supply, GetBaseRewardValue()),
                        GetEventItemPos()
                    );
                break;
            case EventInteractResult.Fail:
                PlayerArmy.Instance.PlayerTalk("打偏了");
                break;
            case EventInteractResult.BigFail:
                PlayerArmy.Instance.PlayerTalk("冲我们杀过来啦！快跑！");
                // The BigFail branch matches ShoutCrocodile's exactly, so the shot itself adds no
                // extra cost.
                PlotController.Instance.PlotShock();
                EventEnd();
                break;
        }
    }

    private void SaveBear(EventInteractResult result)
    {
        // The two successes add the "棕熊伙伴" buff (24 for BigSuccess, 18 for Success). The two
        // failures cost HP through LoseHp (0.5, then 1). No branch here calls EventEnd.
        switch (result)
        {
            case EventInteractResult.BigSuccess:
                PlayerArmy.Instance.PlayerTalk("救援成功，它叼来几只动物作为谢礼");
                EventAddBuffManager("棕熊伙伴", 24f);
                // Only BigSuccess also grants a supply roll at the full base value.
                RePlayer.Instance.GetItem(
                        ReGameController.Instance.GetRandomResource(RewardTypeLimit.supply, GetBaseRewardValue()),
                        GetEventItemPos()
                    );
                // The sound follows the outcome: WolfHurt1 on the two successes and WolfAtk2 on
                // the two failures.
                NGUITools.PlaySound(Resources.Load("Sound/Wolf/WolfHurt1") as AudioClip);
                break;
            case EventInteractResult.Success:
                PlayerArmy.Instance.PlayerTalk("救援成功，它似乎挺感激我们的");
                EventAddBuffManager("棕熊伙伴", 18f);
                NGUITools.PlaySound(Resources.Load("Sound/Wolf/WolfHurt1") as AudioClip);
                break;
            case EventInteractResult.Fail:
                PlayerArmy.Instance.PlayerTalk("糟糕！队员被抓伤了");
                BigFailPunishment(BigFailPunishmentType.LoseHp, 0.5f);
                NGUITools.PlaySound(Resources.Load("Sound/Wolf/WolfAtk2") as AudioClip);
                break;
            case EventInteractResult.BigFail:
                PlayerArmy.Instance.PlayerTalk("靠太近了！差点变成它的午餐");
                // BigFail doubles the Fail HP loss from 0.5 to 1 but, unlike the crocodile
                // handlers, does not end the event.
                BigFailPunishment(BigFailPunishmentType.LoseHp, 1f);
                NGUITools.PlaySound(Resources.Load("Sound/Wolf/WolfAtk2") as AudioClip);
                break;
        }
    }

    private void NearShootBear(EventInteractResult result)
    {
        // As in ShootCrocodile, the shot sound plays for every result before the branch is chosen.
        NGUITools.PlaySound(Resources.Load("Sound/WeaponSound/狙击步枪/3") as AudioClip);
        switch (result)
        {
            case EventInteractResult.BigSuccess:
                PlayerArmy.Instance.PlayerTalk("惨不忍睹，但好歹还能弄到点皮和肉");
                // Bear rewards use half the base value. For example, if GetBaseRewardValue()
                // returns 40, the money roll and the supply roll are each made with 20.
                RePlayer.Instance.GetItem(
                        ReGameController.Instance.GetRandomResource(RewardTypeLimit.money, 0.5f * GetBaseRewardValue()),
                        GetEventItemPos()
                    );
                RePlayer.Instance.GetItem(
                        ReGameController.Instance.GetRandomResource(RewardTypeLimit.supply, 0.5f * GetBaseRewardValue()),
                        GetEventItemPos()
                    );
                NGUITools.PlaySound(Resources.Load("Sound/Wolf/WolfHurt1") as AudioClip);
                break;
            case EventInteractResult.Success:
                PlayerArmy.Instance.PlayerTalk("惨不忍睹，但好歹还能弄到点肉");
                // Success keeps only the half-value supply roll.
                RePlayer.Instance.GetItem(
                        ReGameController.Instance.GetRandomResource(RewardTypeLimit.supply, 0.5f * GetBaseRewardValue()),
                        GetEventItemPos()
                    );
                NGUITools.PlaySound(Resources.Load("Sound/Wolf/WolfHurt1") as AudioClip);
                break;
            case EventInteractResult.Fail:
                PlayerArmy.Instance.PlayerTalk("糟糕！队员被抓伤了");
                // The two failure branches are identical to SaveBear's: LoseHp 0.5 or 1 and the
                // WolfAtk2 sound.
                BigFailPunishment(BigFailPunishmentType.LoseHp, 0.5f);
                NGUITools.PlaySound(Resources.Load("Sound/Wolf/WolfAtk2") as AudioClip);
                break;
            case EventInteractResult.BigFail:
                PlayerArmy.Instance.PlayerTalk("靠太近了！差点变成它的午餐");
                BigFailPunishment(BigFailPunishmentType.LoseHp, 1f);
                NGUITools.PlaySound(Resources.Load("Sound/Wolf/WolfAtk2") as AudioClip);
                break;
        }
    }

    private void BaitCrocodile(EventInteractResult result)
    {
        // Only BigSuccess pays (one money roll at full base value). Success and Fail just speak,
        // and BigFail uses the crocodile shock-and-end response.
        switch (result)
        {
            case EventInteractResult.BigSuccess:
                PlayerArmy.Instance.PlayerTalk("被诱饵毒死了，不过它的皮还能排上用场");
                RePlayer.Instance.GetItem(
                        ReGameController.Instance.GetRandomResource(RewardTypeLimit.money, GetBaseRewardValue()),
                        GetEventItemPos()
                    );
                break;
            case EventInteractResult.Success:
                PlayerArmy.Instance.PlayerTalk("被引开了");
                break;
            case EventInteractResult.Fail:
                PlayerArmy.Instance.PlayerTalk("丝毫不为所动");
                break;
            case EventInteractResult.BigFail:
                PlayerArmy.Instance.PlayerTalk("冲我们杀过来啦！快跑！");
                PlotController.Instance.PlotShock();
                EventEnd();
                break;
        }
    }

    private void BaitHuman(EventInteractResult result)
    {
        // BigSuccess gives one mixed-resource roll. BigFail costs LoseMor 0.5 but leaves the event
        // open. The middle two results change nothing.
        switch (result)
        {
            case EventInteractResult.BigSuccess:
                PlayerArmy.Instance.PlayerTalk("引诱成功，他们还把背包落下了。看看里面有什么？");
                // The four flags are combined with bitwise OR into a single RewardTypeLimit value.
                // One GetRandomResource call then draws against that combined limit rather than
                // making a roll per type.
                RePlayer.Instance.GetItem(
                        ReGameController.Instance.GetRandomResource(
                            RewardTypeLimit.money
                            | RewardTypeLimit.supply
                            | RewardTypeLimit.oil
                            | RewardTypeLimit.med,
                            GetBaseRewardValue()),
                        GetEventItemPos()
                    );
                break;
            case EventInteractResult.Success:
                PlayerArmy.Instance.PlayerTalk("引诱成功");
                break;
            case EventInteractResult.Fail:
                PlayerArmy.Instance.PlayerTalk("丝毫不为所动");
                break;
            case EventInteractResult.BigFail:
                PlayerArmy.Instance.PlayerTalk("好险！差点被发现");
                BigFailPunishment(BigFailPunishmentType.LoseMor, 0.5f);
                break;
        }
    }

    private void SearchBurnedBody(EventInteractResult result)
    {
        // Rewards shrink and morale costs grow down the outcomes. With a base of 40, BigSuccess
        // rolls with 20 and Success with 10. The LoseMor factor is 0.5 for Success, 1 for Fail and
        // 2 for BigFail.
        switch (result)
        {
            case EventInteractResult.BigSuccess:
                PlayerArmy.Instance.PlayerTalk("这好大一坨什么东西？");
                // Five resource flags are combined here (material added to BaitHuman's four) for
                // one roll at half the base value.
                RePlayer.Instance.GetItem(
                        ReGameController.Instance.GetRandomResource(
                            RewardTypeLimit.money
                            | RewardTypeLimit.supply
                            | RewardTypeLimit.oil
                            | RewardTypeLimit.material
                            | RewardTypeLimit.med,
                            GetBaseRewardValue() * 0.5f),
                        GetEventItemPos()
                    );
                break;
            case EventInteractResult.Success:
                PlayerArmy.Instance.PlayerTalk("不洗干净是没法用的了");
				// Success both costs and pays: the 0.5 morale loss is applied first, then the
				// quarter-value roll.
				BigFailPunishment(BigFailPunishmentType.LoseMor, 0.5f);
                RePlayer.Instance.GetItem(
                        ReGameController.Instance.GetRandomResource(
                            RewardTypeLimit.money
                            | RewardTypeLimit.supply
                            | RewardTypeLimit.oil
                            | RewardTypeLimit.material
                            | RewardTypeLimit.med,
                            GetBaseRewardValue() * 0.25f),
                        GetEventItemPos()
                    );
                break;
            case EventInteractResult.Fail:
                PlayerArmy.Instance.PlayerTalk("我必须洗个澡！立刻！");
                BigFailPunishment(BigFailPunishmentType.LoseMor, 1f);
                break;
            case EventInteractResult.BigFail:
                PlayerArmy.Instance.PlayerTalk("呕！！！呕！！！");
                BigFailPunishment(BigFailPunishmentType.LoseMor, 2f);
                break;
        }
    }


    //搜寻垃圾场有一套特殊的逻辑，因为需要生成一个新的搜寻垃圾场按钮，所以特殊处理
    private void FinishSearchDump(EventInteractResult result)
    {
        // The branch is chosen by the callSpeFucParam text of the choice at eventChoiceSelectedID
        // in the current event data, parsed as an integer. int.Parse throws a FormatException on
        // non-numeric text. A number outside 0–8 matches no case, so nothing is granted.
        switch (int.Parse(
                    nowEventObject
                        .GetComponent<EventPointData>()
                        .nowEventData
                        .eventChoices[eventChoiceSelectedID]
                        .callSpeFucParam))
        {
            // Each numeric case grants a single resource type at 0.7 of the base. For example,
            // parameter "0" with a base of 50 rolls money with 35.
            case 0:
                RePlayer.Instance.GetItem(
                        ReGameController.Instance.GetRandomResource(
                            RewardTypeLimit.money,
                            GetBaseRewardValue() * 0.7f),
                        GetEventItemPos()
                    );
                break;
            case 1:
                RePlayer.Instance.GetItem(
                        ReGameController.Instance.GetRandomResource(
                            RewardTypeLimit.supply,
                            GetBaseRewardValue() * 0.7f),
                        GetEventItemPos()
                    );
                break;
            case 2:
                RePlayer.Instance.GetItem(
                        ReGameController.Instance.GetRandomResource(
                            RewardTypeLimit.oil,
                            GetBaseRewardValue() * 0.7f),
                        GetEventItemPos()
                    );
                break;
            case 3:
                RePlayer.Instance.GetItem(
                        ReGameController.Instance.GetRandomResource(
                            RewardTypeLimit.med,
                            GetBaseRewardValue() * 0.7f),
                        GetEventItemPos()
                    );
                break;
            case 4:
                // Case 4 takes a different path: decoration goes through GetRandomItem with 0.7 as
                // its multiplier, and it drops at nowEventObject's position instead of
                // GetEventItemPos().
                GetRandomItem(
                        new[] { RewardTypeLimit.decoration },
                        0.7f,
                        nowEventObject.transform.position
                    );
                break;
            case 5:
                RePlayer.Instance.GetItem(
                        ReGameController.Instance.GetRandomResource(
                            RewardTypeLimit.stone,
                            GetBaseRewardValue() * 0.7f),
                        GetEventItemPos()
                    );
                break;
            case 6:
                RePlayer.Instance.GetItem(
                        ReGameController.Instance.GetRandomResource(
                            RewardTypeLimit.wood,
                            GetBaseRewardValue() * 0.7f),
                        GetEventItemPos()
                    );
                break;
            case 7:
                RePlayer.Instance.GetItem(
                        ReGameController.Instance.GetRandomResource(
                            RewardTypeLimit.metal,
                            GetBaseRewardValue() * 0.7f),
                        GetEventItemPos()
                    );
                break;
            case 8:
                RePlayer.Instance.GetItem(
                        ReGameController.Instance.GetRandomResource(
                            RewardTypeLimit.elec,
                            GetBaseRewardValue() * 0.7f),
                        GetEventItemPos()
                    );
                break;
        }
    }

    private void SearchDump(EventInteractResult result)
    {
        // SearchDump grants no resources itself. The two successes call RefreshDumpEvent on the
        // event's EventPointData. Morale costs rise from 0 (BigSuccess) to 10 and 15 through
        // ChangeFormationMor, then to a LoseMor 1 punishment on BigFail.
        switch (result)
        {
            case EventInteractResult.BigSuccess:
                PlayerArmy.Instance.PlayerTalk("收获颇丰！");
                // RefreshDumpEvent runs only on the two successful outcomes, so Fail and BigFail
                // leave the dump event data unrefreshed.
                nowEventObject.GetComponent<EventPointData>().RefreshDumpEvent();
                break;
            case EventInteractResult.Success:
                PlayerArmy.Instance.PlayerTalk("还算有所收获");
                nowEventObject.GetComponent<EventPointData>().RefreshDumpEvent();
                PlayerArmy.Instance.ChangeFormationMor(-10f);
                break;
            case EventInteractResult.Fail:
                PlayerArmy.Instance.PlayerTalk("一无所获");
                PlayerArmy.Instance.ChangeFormationMor(-15f);
                break;
            case EventInteractResult.BigFail:
                PlayerArmy.Instance.PlayerTalk("纯属浪费时间！");
                BigFailPunishment(BigFailPunishmentType.LoseMor, 1f);
                break;
        }
    }

    #region 垃圾堆特调包

    private void SearchDumpCollapse(EventInteractResult result)
    {
        // This variant pays material directly: 2× the base on BigSuccess and 1× on Success. Fail
        // and BigFail say nothing and only cost morale.
        switch (result)
        {
            case EventInteractResult.BigSuccess:
                PlayerArmy.Instance.PlayerTalk("收获颇丰！增加了微量倒塌概率");
                // The doubled base makes BigSuccess twice Success. For example, a base of 30 gives
                // a roll of 60 against 30.
                RePlayer.Instance.GetItem(
						ReGameController.Instance.GetRandomResource(
							RewardTypeLimit.material,
							GetBaseRewardValue() * 2),
						GetEventItemPos()
						);
                break;
            case EventInteractResult.Success:
                PlayerArmy.Instance.PlayerTalk("还算有所收获，增加了少量倒塌概率");
                RePlayer.Instance.GetItem(
						ReGameController.Instance.GetRandomResource(
							RewardTypeLimit.material,
							GetBaseRewardValue()),
						GetEventItemPos()
						);
                PlayerArmy.Instance.ChangeFormationMor(-10f);
                break;
            case EventInteractResult.Fail:
                PlayerArmy.Instance.ChangeFormationMor(-15f);
                break;
            case EventInteractResult.BigFail:
                BigFailPunishment(BigFailPunishmentType.LoseMor, 1f);
                break;
        }

        // ManageCollapseRate is given the result after the switch, so the collapse rate is updated
        // for every outcome, including Fail and BigFail.
        ManageCollapseRate(result);
    }

    #endregion

    private void BuryEvent(EventInteractResult result)
    {
        // Only BigSuccess and Success have cases, so Fail and BigFail skip the switch with no
        // talk, reward or morale change.
        switch (result)
        {
            case EventInteractResult.BigSuccess:
                PlayerArmy.Instance.PlayerTalk("在掩埋的时候发现了这个，反正他们也用不上了");
                RePlayer.Instance.GetItem(
                        ReGameController.Instance.GetRandomResource(
                            RewardTypeLimit.money
                            | RewardTypeLimit.supply
                            | RewardTypeLimit.oil
                            | RewardTypeLimit.material
                            | RewardTypeLimit.med,
                            GetBaseRewardValue()),
                        GetEventItemPos()
                    );
                // BigSuccess pairs the mixed five-type roll with +60 morale. Success gives +30 and
                // no item.
                PlayerArmy.Instance.ChangeFormationMor(60f);
                break;
            case EventInteractResult.Success:
                PlayerArmy.Instance.PlayerTalk("安息吧");
                PlayerArmy.Instance.ChangeFormationMor(30f);
                break;
        }

        // The "仁慈" buff is added after the switch for every result: 24 for BigSuccess and 12 for
        // anything else. This means Fail and BigFail also receive the 12 value.
        EventAddBuffManager("仁慈", result == EventInteractResult.BigSuccess ? 24 : 12);
    }

    private void LockPickGunSafe(EventInteractResult result)
    {
        // Rewards here are weapons only, through GetRandomItem, with multiplier 2 on BigSuccess
        // and 1 on Success. Fail costs nothing.
        switch (result)
        {
            case EventInteractResult.BigSuccess:
                PlayerArmy.Instance.PlayerTalk("啧啧，发现了一件好货色");
                GetRandomItem(
                        new[] { RewardTypeLimit.weapon },
                        2,
                        nowEventObject.transform.position
                    );
                break;
            case EventInteractResult.Success:
                PlayerArmy.Instance.PlayerTalk("哦！锁竟然开了，我做了什么？");
                GetRandomItem(
                        new[] { RewardTypeLimit.weapon },
                        1f,
                        nowEventObject.transform.position
                    );
                break;
            case EventInteractResult.Fail:
                PlayerArmy.Instance.PlayerTalk("咦，发卡不会断里面了吧？");
                break;
            case EventInteractResult.BigFail:
                PlayerArmy.Instance.PlayerTalk("糟糕！我们好像触发了警报");
                // BigFail lowers treasure level through LoseTreasureLv 1 and signals it with the
                // "警报灯" effect at the safe plus the Alarm sound, the same combination the "防盗陷阱"
                // door trap uses.
                BigFailPunishment(BigFailPunishmentType.LoseTreasureLv, 1f);
                CreateExplodeAtPos(nowEventObject.transform.position, "警报灯");
                NGUITools.PlaySound(Resources.Load("Sound/Alarm") as AudioClip);
                break;
        }
    }

    private void LockPickOpenSafe(EventInteractResult result)
    {
        // The item pool passes four limits, noLimit, weapon, armor and decoration, to
        // GetRandomItem. Multipliers are 2.5 for BigSuccess and 1.5 for Success, and BigSuccess
        // also adds 30 morale.
        switch (result)
        {
            case EventInteractResult.BigSuccess:
                PlayerArmy.Instance.PlayerTalk("没想到这么轻松");
                PlayerArmy.Instance.ChangeFormationMor(30f);
                GetRandomItem(
                        new[]
                        {
                            RewardTypeLimit.noLimit,
                            RewardTypeLimit.weapon,
                            RewardTypeLimit.armor,
                            RewardTypeLimit.decoration
                        },
                        2.5f,
                        nowEventObject.transform.position
                    );
                break;
            case EventInteractResult.Success:
                PlayerArmy.Instance.PlayerTalk("哦！锁竟然开了，我做了什么？");
                GetRandomItem(
                        new[]
                        {
                            RewardTypeLimit.noLimit,
                            RewardTypeLimit.weapon,
                            RewardTypeLimit.armor,
                            RewardTypeLimit.decoration
                        },
                        1.5f,
                        nowEventObject.transform.position
                    );
                break;
            case EventInteractResult.Fail:
                PlayerArmy.Instance.PlayerTalk("咦，发卡不会断里面了吧？");
                break;
            case EventInteractResult.BigFail:
                PlayerArmy.Instance.PlayerTalk("捣鼓了半天，这破锁居然一点反应都没有");
                // Unlike LockPickGunSafe, the worst result here costs morale (LoseMor 1) rather
                // than treasure level.
                BigFailPunishment(BigFailPunishmentType.LoseMor, 1f);
                break;
        }
    }

    private void ExplodeOpenSafe(EventInteractResult result)
    {
        // Blasting pays more than lock picking on Success (2 against 1.5). The explosion effect
        // appears on both successes and on BigFail, but not on Fail, where the detonator does
        // nothing.
        switch (result)
        {
            case EventInteractResult.BigSuccess:
                PlayerArmy.Instance.PlayerTalk("门被彻底炸烂了，正好可以收集一些素材");
                // BigSuccess adds a full-base material roll on top of the 2.5× item roll from the
                // same four-limit pool used by LockPickOpenSafe.
                RePlayer.Instance.GetItem(
                        ReGameController.Instance.GetRandomResource(RewardTypeLimit.material, GetBaseRewardValue()),
                        GetEventItemPos()
                    );
                GetRandomItem(
                        new[]
                        {
                            RewardTypeLimit.noLimit,
                            RewardTypeLimit.weapon,
                            RewardTypeLimit.armor,
                            RewardTypeLimit.decoration
                        },
                        2.5f,
                        nowEventObject.transform.position
                    );
                CreateExplodeAtPos(nowEventObject.transform.position, "小爆炸");
                // Only BigSuccess calls EventEnd here, so after a plain Success the safe event
                // stays open.
                EventEnd();
                break;
            case EventInteractResult.Success:
                PlayerArmy.Instance.PlayerTalk("爆破成功");
                GetRandomItem(
                        new[]
                        {
                            RewardTypeLimit.noLimit,
                            RewardTypeLimit.weapon,
                            RewardTypeLimit.armor,
                            RewardTypeLimit.decoration
                        },
                        2f,
                        nowEventObject.transform.position
                    );
                CreateExplodeAtPos(nowEventObject.transform.position, "小爆炸");
                break;
            case EventInteractResult.Fail:
                PlayerArmy.Instance.PlayerTalk("引爆器一点反应都没有！");
                break;
            case EventInteractResult.BigFail:
                PlayerArmy.Instance.PlayerTalk("炸到自己人了！");
                CreateExplodeAtPos(nowEventObject.transform.position, "小爆炸");
                // BigFail spawns the same "小爆炸" effect as the successes, then applies LoseHp 1.
                BigFailPunishment(BigFailPunishmentType.LoseHp, 1f);
                break;
        }
    }

    //窥视房内
    private void LookRoomDoor(EventInteractResult result)
    {
        switch (result)
        {
            case EventInteractResult.BigSuccess:
                PlayerArmy.Instance.PlayerTalk("里面的情况已经一清二楚");
                // seenThroughed on the Door is set only by the two successful outcomes. BigFail
                // changes the odds but does not mark the door as seen.
                nowEventObject.GetComponent<Door>().seenThroughed = true;
                // The loop starts at index 1 and leaves choice 0 untouched, because slot 0 is the
                // one replaced below when a trap exists. For example, with four choices, indices
                // 1, 2 and 3 each gain 10 baseChance.
                for (int i = 1; i < nowEventObject.GetComponent<EventPointData>().nowEventData.eventChoices.Length; i++)
                {
                    nowEventObject.GetComponent<EventPointData>().nowEventData.eventChoices[i].baseChance += 10;
                }

                // The shown text is the localized "破门成功率" label plus a colour tag plus the literal
                // "+10%". It is not derived from the += 10 above, so the two must be changed
                // together.
                PopInfoManager.Instance.AddInfoTab(
                        "室内门标记",
                        LTLocalization.GetText("破门成功率")
                        + GlobalData.LabelPositiveColor
                        + "+10%"
                    );
                break;
            case EventInteractResult.Success:
                PlayerArmy.Instance.PlayerTalk("大概看清里面的情况了！");
                nowEventObject.GetComponent<Door>().seenThroughed = true;
                for (int i = 1; i < nowEventObject.GetComponent<EventPointData>().nowEventData.eventChoices.Length; i++)
                {
                    // Success gives the same per-choice boost at half strength, +5 to every choice
                    // from index 1.
                    nowEventObject.GetComponent<EventPointData>().nowEventData.eventChoices[i].baseChance += 5;
                }

                PopInfoManager.Instance.AddInfoTab(
                        "室内门标记",
                        LTLocalization.GetText("破门成功率")
                        + GlobalData.LabelPositiveColor
                        + "+5%"
                    );
                break;
            case EventInteractResult.Fail:
                PlayerArmy.Instance.PlayerTalk("太暗了，房间里啥都看不清");
                break;
            case EventInteractResult.BigFail:
                PlayerArmy.Instance.PlayerTalk("这该死的门一点缝隙都没有");
                for (int i = 1; i < nowEventObject.GetComponent<EventPointData>().nowEventData.eventChoices.Length; i++)
                {
                    // BigFail lowers every choice from index 1 by 5, making the door harder to
                    // open. The info tab below shows "-5%" in the negative colour.
                    nowEventObject.GetComponent<EventPointData>().nowEventData.eventChoices[i].baseChance -= 5;
                }

                PopInfoManager.Instance.AddInfoTab(
                        "室内门标记",
                        LTLocalization.GetText("破门成功率")
                        + GlobalData.LabelNegativeColor
                        + "-5%"
                    );
                break;
        }

        // The trap is revealed only on the two successful outcomes, and only when the Door has a
        // non-empty trapName.
        if (result == EventInteractResult.BigSuccess || result == EventInteractResult.Success)
        {
            if (nowEventObject.GetComponent<Door>().trapName != string.Empty)
            {
                // Slot 0 gets a fresh EventChoice rather than an edited one, so anything the old
                // choice 0 held is dropped. Only the fields assigned below carry values.
                nowEventObject.GetComponent<EventPointData>().nowEventData.eventChoices[0] = new EventChoice();
                nowEventObject.GetComponent<EventPointData>().nowEventData.eventChoices[0].choiceText =
                        LTLocalization.GetText("破解陷阱");
                nowEventObject.GetComponent<EventPointData>().nowEventData.eventChoices[0].callSpeFuc =
                        "DefuseRoomDoorTrap";
                // leftTimes and nowLeftTimes are both 1, so the defuse choice can be taken once.
                nowEventObject.GetComponent<EventPointData>().nowEventData.eventChoices[0].leftTimes = 1;
                nowEventObject.GetComponent<EventPointData>().nowEventData.eventChoices[0].nowLeftTimes = 1;
                // The attribute comes from the index of trapName within GlobalData.DoorTrapName,
                // used to index GlobalData.DoorTrapAttri. The two arrays must therefore stay
                // aligned entry by entry; for example, the trap at position 2 of DoorTrapName uses
                // DoorTrapAttri[2].
                nowEventObject.GetComponent<EventPointData>().nowEventData.eventChoices[0].effectAttri =
                        GlobalData.DoorTrapAttri[GlobalData.DoorTrapName.ToList()
                            .IndexOf(nowEventObject.GetComponent<Door>().trapName)];
                nowEventObject.GetComponent<EventPointData>().nowEventData.eventChoices[0].hardLevel =
                        EventChoiceHardLevel.Normal;
                // ManageChoiceSuccessRate is called after every field of the new choice has been
                // set, and RefreshEventDescribe runs last so the displayed event reflects the
                // replaced choice.
                nowEventObject.GetComponent<EventPointData>()
                        .ManageChoiceSuccessRate(
                            nowEventObject.GetComponent<EventPointData>().nowEventData.eventChoices[0]
                        );
                RefreshEventDescribe();
            }
        }
    }

    private void DefuseRoomDoorTrap(EventInteractResult result)
    {
        switch (result)
        {
            // Both successes set trapDefused before calling Door.ManageTrap. Because
            // ManageRoomDoorTrap checks trapDefused, opening the door later fires nothing.
            // BigSuccess also adds a half-base material roll.
            case EventInteractResult.BigSuccess:
                PlayerArmy.Instance.PlayerTalk("成功破解了陷阱，还收获了一些材料");
                nowEventObject.GetComponent<Door>().trapDefused = true;
                nowEventObject.GetComponent<Door>().ManageTrap();
                RePlayer.Instance.GetItem(
                        ReGameController.Instance.GetRandomResource(
                            RewardTypeLimit.material,
                            GetBaseRewardValue() * 0.5f),
                        GetEventItemPos()
                    );
                break;
            case EventInteractResult.Success:
                PlayerArmy.Instance.PlayerTalk("成功破解了陷阱");
                nowEventObject.GetComponent<Door>().trapDefused = true;
                nowEventObject.GetComponent<Door>().ManageTrap();
                break;
            case EventInteractResult.Fail:
                // Fail leaves the trap armed, so it can still fire when the door is later opened.
                PlayerArmy.Instance.PlayerTalk("失败了");
                break;
            case EventInteractResult.BigFail:
                PlayerArmy.Instance.PlayerTalk("糟糕！提前触发了陷阱");
                // BigFail fires the trap now. ManageRoomDoorTrap sets trapTriggered, so the later
                // open-door calls to ManageRoomDoorTrap do nothing.
                ManageRoomDoorTrap(nowEventObject);
                break;
        }

        // The description is refreshed after every result, since the Door's trap state may have
        // changed in any branch.
        RefreshEventDescribe();
    }

    //触发伤害类
    public void ManageRoomDoorTrap(GameObject target)
    {
        // A trap fires at most once per door. It needs a trap name, must not be defused and must
        // not already be triggered. trapTriggered is set before anything else, so a repeat call
        // falls through this guard.
        if (target.GetComponent<Door>().trapName != string.Empty
            && !target.GetComponent<Door>().trapDefused
            && !target.GetComponent<Door>().trapTriggered)
        {
            target.GetComponent<Door>().trapTriggered = true;
            target.GetComponent<Door>().ManageTrap();
            // The trap is matched by exact name string. A name with no case still sets
            // trapTriggered and still produces the announcement below, but applies no punishment.
            switch (target.GetComponent<Door>().trapName)
            {
                case "尖刺陷阱":
                    BigFailPunishment(BigFailPunishmentType.LoseHp, 0.5f);
                    NGUITools.PlaySound(Resources.Load("Sound/WeaponSharpAtk_02") as AudioClip);
                    break;
                case "电击陷阱":
                    BigFailPunishment(BigFailPunishmentType.LoseHp, 0.5f);
                    // The electric trap applies two punishments in sequence: LoseHp 0.5, then
                    // LoseMor 1.
                    BigFailPunishment(BigFailPunishmentType.LoseMor, 1f);
                    CreateExplodeAtPos(nowEventObject.transform.position, "电流");
                    break;
                case "猎枪陷阱":
                    BigFailPunishment(BigFailPunishmentType.LoseHp, 1f);
                    NGUITools.PlaySound(Resources.Load("Sound/WeaponSound/狙击步枪/3") as AudioClip);
                    break;
                case "炸药陷阱":
                    // The explosive trap has the largest HP loss here (1.5) and also adds the
                    // "烟熏火燎" buff with 12.
                    BigFailPunishment(BigFailPunishmentType.LoseHp, 1.5f);
                    EventAddBuffManager("烟熏火燎", 12);
                    CreateExplodeAtPos(nowEventObject.transform.position, "炸药爆炸");
                    break;
                case "硫酸陷阱":
                    // The acid trap uses GetWound instead of LoseHp and adds the "酸性腐蚀" buff.
                    BigFailPunishment(BigFailPunishmentType.GetWound, 1f);
                    EventAddBuffManager("酸性腐蚀", 12);
                    CreateExplodeAtPos(nowEventObject.transform.position, "毒气");
                    break;
                case "防盗陷阱":
                    BigFailPunishment(BigFailPunishmentType.LoseTreasureLv, 1f);
                    CreateExplodeAtPos(nowEventObject.transform.position, "警报灯");
                    NGUITools.PlaySound(Resources.Load("Sound/Alarm") as AudioClip);
                    break;
                case "小丑陷阱":
                    BigFailPunishment(BigFailPunishmentType.LoseMor, 1f);
                    EventAddBuffManager("惊悚", 12);
                    NGUITools.PlaySound(Resources.Load("Sound/ClownLaugh") as AudioClip);
                    break;
            }

            // The announcement is built after the switch from the localized "我们触发了" prefix, the
            // negative colour tag and the localized trap name, and passes true as PlayerTalk's
            // second argument.
            PlayerArmy.Instance.PlayerTalk(
                    LTLocalization.GetText("我们触发了") + GlobalData.LabelNegativeColor
                    + LTLocalization.GetText(target.GetComponent<Door>().trapName),
                    true
                );
        }
    }

    //失败后检查是不是所有选项都失败了
    private void CheckRoomDoorTotalFail()
    {
        // The flag starts true and becomes false at the first choice from index 1 whose
        // nowLeftTimes is at least 1. Slot 0, the look or defuse choice, is not counted. For
        // example, nowLeftTimes of [1,0,0,2] finds index 3 and does not highlight; [1,0,0,0]
        // highlights even though slot 0 has a use left.
        bool totalFail = true;
        for (int i = 1; i < nowEventObject.GetComponent<EventPointData>().nowEventData.eventChoices.Length; i++)
        {
            // With only one choice, or none, the loop body never runs and totalFail stays true.
            if (nowEventObject.GetComponent<EventPointData>().nowEventData.eventChoices[i].nowLeftTimes >= 1)
            {
                totalFail = false;
                break;
            }
        }

        if (totalFail)
        {
            // The leave button is highlighted by activating its "HighLight" child. Nothing in this
            // method turns it off again.
            leaveButton.transform.Find("HighLight").gameObject.SetActive(true);
        }
    }

    private void BreakRoomDoor(EventInteractResult result)
    {
        // The two successes open the door, resolve any trap and end the event. The two failures
        // leave it open and check whether any entry choices remain.
        switch (result)
        {
            case EventInteractResult.BigSuccess:
                PlayerArmy.Instance.PlayerTalk("这门像是纸糊的一样，还掉了点材料下来");
                nowEventObject.GetComponent<Door>().opened = true;
                // BigSuccess drops one roll limited to stone, wood or metal at 0.6 of the base.
                // For example, a base of 50 gives 30.
                RePlayer.Instance.GetItem(
                        ReGameController.Instance.GetRandomResource(
                            RewardTypeLimit.stone | RewardTypeLimit.wood | RewardTypeLimit.metal,
                            GetBaseRewardValue() * 0.6f),
                        GetEventItemPos()
                    );
                // The trap is resolved before EventEnd while nowEventObject still refers to this
                // door. ManageRoomDoorTrap places its effects at nowEventObject's position.
                ManageRoomDoorTrap(nowEventObject);
                EventEnd();
                break;
            case EventInteractResult.Success:
                PlayerArmy.Instance.PlayerTalk("呼~可算是撞开了");
                nowEventObject.GetComponent<Door>().opened = true;
                ManageRoomDoorTrap(nowEventObject);
                EventEnd();
                break;
            case EventInteractResult.Fail:
                PlayerArmy.Instance.PlayerTalk("诶未免坚固过头了啊");
                // A failed attempt does not end the event. CheckRoomDoorTotalFail only highlights
                // the leave button once no choice from index 1 has uses left.
                CheckRoomDoorTotalFail();
                break;
            case EventInteractResult.BigFail:
                PlayerArmy.Instance.PlayerTalk("唔！肩膀好像受伤了");
                // BigFail adds a wound before the total-fail check, so the cost applies even when
                // it was the last remaining choice.
                BigFailPunishment(BigFailPunishmentType.GetWound, 1f);
                CheckRoomDoorTotalFail();
                break;
        }
    }

    private void LockPickRoomDoor(EventInteractResult result)
    {
        // Same open-and-trap flow as BreakRoomDoor, but BigSuccess pays in morale (+20) instead of
        // materials, and BigFail costs LoseMor 1 instead of a wound.
        switch (result)
        {
            case EventInteractResult.BigSuccess:
                PlayerArmy.Instance.PlayerTalk("这门的质量堪忧啊");
                nowEventObject.GetComponent<Door>().opened = true;
                PlayerArmy.Instance.ChangeFormationMor(20f);
                // Picking the lock still springs an undefused trap, just as breaking or blasting
                // the door does.
                ManageRoomDoorTrap(nowEventObject);
                EventEnd();
                break;
            case EventInteractResult.Success:
                PlayerArmy.Instance.PlayerTalk("门竟然开了，我做了什么？");
                nowEventObject.GetComponent<Door>().opened = true;
                ManageRoomDoorTrap(nowEventObject);
                EventEnd();
                break;
            case EventInteractResult.Fail:
                PlayerArmy.Instance.PlayerTalk("咦，好像完全没反应？");
                CheckRoomDoorTotalFail();
                break;
            case EventInteractResult.BigFail:
                PlayerArmy.Instance.PlayerTalk("捣鼓了半天，真是浪费时间！");
                BigFailPunishment(BigFailPunishmentType.LoseMor, 1f);
                CheckRoomDoorTotalFail();
                break;
        }
    }


    private void ExplodeRoomDoor(EventInteractResult result)
    {
        // Blasting pays half of BreakRoomDoor's material roll on BigSuccess (0.3 of the base
        // against 0.6). The explosion effect is spawned before the trap is resolved.
        switch (result)
        {
            case EventInteractResult.BigSuccess:
                PlayerArmy.Instance.PlayerTalk("门被炸成了碎片，或许可以回收一部分材料");
                nowEventObject.GetComponent<Door>().opened = true;
                RePlayer.Instance.GetItem(
                        ReGameController.Instance.GetRandomResource(
                            RewardTypeLimit.stone | RewardTypeLimit.wood | RewardTypeLimit.metal,
                            GetBaseRewardValue() * 0.3f),
                        GetEventItemPos()
                    );
                CreateExplodeAtPos(nowEventObject.transform.position, "小爆炸");
                ManageRoomDoorTrap(nowEventObject);
                EventEnd();
                break;
            case EventInteractResult.Success:
                PlayerArmy.Instance.PlayerTalk("爆破成功");
                nowEventObject.GetComponent<Door>().opened = true;
                CreateExplodeAtPos(nowEventObject.transform.position, "小爆炸");
                ManageRoomDoorTrap(nowEventObject);
                EventEnd();
                break;
            case EventInteractResult.Fail:
                PlayerArmy.Instance.PlayerTalk("引爆器一点反应都没有！");
                CheckRoomDoorTotalFail();
                break;
            case EventInteractResult.BigFail:
                PlayerArmy.Instance.PlayerTalk("炸到自己人了！");
                // BigFail spawns the explosion and applies LoseHp 1, then runs the same total-fail
                // check as the other failures.
                CreateExplodeAtPos(nowEventObject.transform.position, "小爆炸");
                BigFailPunishment(BigFailPunishmentType.LoseHp, 1f);
                CheckRoomDoorTotalFail();
                break;
        }
    }

    #endregion

    #region 通用方法

    private Vector3 GetNowEventColliderMiddle()
    {
        // The offset comes from the BoxCollider's center only: x and y are each scaled by 0.186,
        // and z is set to 0. Collider size is not used.
        Vector3 colliderDistance;
        if (nowEventObject.GetComponent<BoxCollider>() != null)
        {
            // For example, a center of (2, 5, 1) gives an offset of (0.372, 0.93, 0).
            colliderDistance = new Vector3(
                    nowEventObject.GetComponent<BoxCollider>().center.x * 0.186f,
                    nowEventObject.GetComponent<BoxCollider>().center.y * 0.186f,
                    0
                );
        }
        else
        {
            // Without a BoxCollider, a fixed offset of 0.4 on y is used instead.
            colliderDistance = new Vector3(0, 0.4f, 0);
        }

        // The offset is added to the event object's world position, so the result is a world-space
        // point near the object's middle.
        return nowEventObject.transform.position + colliderDistance;
    }

    #endregion
}
