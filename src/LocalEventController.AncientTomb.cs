/*
 * Resolves one choice the player makes in a multi-room dig event and applies its effects.
 * AncientTombInteract reads the room type of the current event point, the selected choice index
 * and the rolled outcome (BigSuccess, Success, Fail or BigFail). It turns these into money, supply
 * or material rewards, punishments, sounds, speech lines or changes to choice success chances.
 * When a room is cleared, it advances the room counter and asks the event point to build the next
 * room; an uncleared room keeps its choices so the player can try again. All three methods read
 * and change the same EventPointData on nowEventObject, together with eventChoiceSelectedID and
 * eventButton held elsewhere in the class. DigAncient only asks for a refresh, and TestDeep
 * reports how far the target depth is, more exactly the better the outcome.
 */
using GameAnalyticsSDK;
using System;
using System.Collections.Generic;
using UnityEngine;

    public partial class LocalEventController : MonoBehaviour
    {
        /// <summary>
        /// Dispatches first on roomTypeID, then usually on eventChoiceSelectedID and then on
        /// result. Most branches set eventFinished only on a successful outcome, so a failed
        /// attempt leaves the room open with the same choices for another try. Room -1 is the one
        /// path that ends the whole event itself through EventEnd. The method expects
        /// nowEventObject to carry an EventPointData, and eventChoiceSelectedID to index both a
        /// valid entry in eventChoices and a valid eventButton.
        /// </summary>
        private void AncientTombInteract(EventInteractResult result)
        {
            // The room counter is advanced and the next room is generated only when this is still
            // true after the switch. Branches that leave it false keep the current room on screen.
            bool eventFinished = false;  //记录事件是否已经完成，某些事件来源于玩家反复选择，所以事件完成要根据需要手动制定
            // Used in two ways: rooms -1 and 8 use it as an absolute money amount already scaled
            // from the base reward, and room 6 uses it as a multiplier applied to
            // GetBaseRewardValue at the end of that branch.
            float goodTreasureValue = 0f;  //财宝价格
            // Severity passed to BigFailPunishment. In room 1 it also picks the result message
            // through its value times ten, so only the severities 0, 0.1, 0.5, 1, 1.5 and 2 that
            // the code assigns have matching text.
            float sufferIntensity = 0f;  //受难程度
            // Signed percentage added to the baseChance of several choices in rooms 2, 3 and 14.
            // Zero means no chance change and no popup. It starts at zero on every call, so each
            // call applies only its own change, though the baseChance edits themselves persist.
            int sanChangeAmount = 0;

            // GetComponent returns the first EventPointData on the object, so every repeated
            // lookup below reads and writes the same instance. Changes such as mainTreasureGetTime
            // or baseChance therefore persist across calls.
            switch (nowEventObject.GetComponent<EventPointData>().roomTypeID)
            {
                // Treasure room that can yield two pickups before the event ends. Each pickup pays
                // int(base × 0.75 × callSpeFucParam of the picked choice). With a base of 100 and
                // a param of "1.3", 97.5 is truncated to 97, which is both paid and shown with
                // "f0".
                case -1:
                   {
                        //结算奖金并删除事件
                        goodTreasureValue = (int)(GetBaseRewardValue() * 0.75f * float.Parse(nowEventObject.GetComponent<EventPointData>().nowEventData.eventChoices[eventChoiceSelectedID].callSpeFucParam));
                        // The money is granted before the talk line and before the pickup count is
                        // checked, so the second pickup is paid before EventEnd runs.
                        RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.money, goodTreasureValue), GetEventItemPos());
                        // Counts pickups across separate calls on the shared EventPointData. This
                        // count, not eventFinished, decides when this room stops.
                        nowEventObject.GetComponent<EventPointData>().mainTreasureGetTime++;
                        // The treasure name comes from the choice's own choiceText, so the choice
                        // label doubles as the item name in the message.
                        PlayerArmy.Instance.PlayerTalk(LTLocalization.GetText("一个#TreasureName#！价值#TreasureValue#").
                            Replace("#TreasureName#", nowEventObject.GetComponent<EventPointData>().nowEventData.eventChoices[eventChoiceSelectedID].choiceText).
                            Replace("#TreasureValue#", goodTreasureValue.ToString("f0")), true);
                        // The check is for exactly two. On this path eventFinished stays false, so
                        // the shared room advance at the bottom never runs for room -1.
                        if (nowEventObject.GetComponent<EventPointData>().mainTreasureGetTime == 2)
                        {
                            // EventEnd is called before the closing talk line. Nothing below the
                            // switch adds to the room counter here, because eventFinished was not
                            // set.
                            EventEnd();
                            PlayerArmy.Instance.PlayerTalk("终于回到地面了，重见天日的感觉真不错", 2);
                        }
                        else {
                            // The taken treasure is removed from both the data (hide) and the
                            // on-screen button, so only the remaining treasure choices are offered
                            // for the second pickup.
                            nowEventObject.GetComponent<EventPointData>().nowEventData.eventChoices[eventChoiceSelectedID].hide = true;
                            eventButton[eventChoiceSelectedID].SetActive(false);
                        }
                    }
                    break;
                // Room with no effect of its own: any choice and any result clears it and moves
                // on.
                case 0:
                    {
                        eventFinished = true;
                    }
                    break;
                // Trap room that is always cleared whatever the outcome. Only the harm scales with
                // the choice and the result, and temp, drawn just below with Unity's integer
                // Random.Range (upper bound exclusive), is 0 to 3 and picks both the trap's effect
                // and its name.
                case 1:
                    {
                        eventFinished = true;
                        //随机出现一个陷阱，受到相关负面影响
                        int temp = UnityEngine.Random.Range(0, 4);
                        // Choice 0 never avoids harm entirely: its best case is 0.1, and even
                        // BigFail is as bad as for the other choices. Choices 1 and 2 take nothing
                        // on either success but 1.5 on a plain Fail and 2 on BigFail. A choice
                        // outside 0 to 2 leaves severity at 0.
                        switch (eventChoiceSelectedID)
                        {
                            case 0:
                                switch (result)
                                {
                                    case EventInteractResult.BigSuccess:
                                        {
                                            sufferIntensity = 0.1f;
                                        }
                                        break;
                                    case EventInteractResult.Success:
                                        {
                                            sufferIntensity = 0.5f;
                                        }
                                        break;
                                    case EventInteractResult.Fail:
                                        {
                                            sufferIntensity = 1f;
                                        }
                                        break;
                                    case EventInteractResult.BigFail:
                                        {
                                            sufferIntensity = 2f;
                                        }
                                        break;
                                }
                                break;
                            case 1:
                                switch (result)
                                {
                                    case EventInteractResult.BigSuccess:
                                        {
                                            sufferIntensity = 0f;
                                        }
                                        break;
                                    case EventInteractResult.Success:
                                        {
                                            sufferIntensity = 0f;
                                        }
                                        break;
                                    case EventInteractResult.Fail:
                                        {
                                            sufferIntensity = 1.5f;
                                        }
                                        break;
                                    case EventInteractResult.BigFail:
                                        {
                                            sufferIntensity = 2f;
                                        }
                                        break;
                                }
                                break;
                            case 2:
                                switch (result)
                                {
                                    case EventInteractResult.BigSuccess:
                                        {
                                            sufferIntensity = 0f;
                                        }
                                        break;
                                    case EventInteractResult.Success:
                                        {
                                            sufferIntensity = 0f;
                                        }
                                        break;
                                    case EventInteractResult.Fail:
                                        {
                                            sufferIntensity = 1.5f;
                                        }
                                        break;
                                    case EventInteractResult.BigFail:
                                        {
                                            sufferIntensity = 2f;
                                        }
                                        break;
                                }
                                break;
                        }
                        //结算
                        string text = string.Empty;
                        // Multiplying by ten turns the fixed float severities into integer keys.
                        // For example, 0.1 becomes 1, 0.5 becomes 5 and 1.5 becomes 15. Any
                        // severity not listed here would leave text empty in the message.
                        switch ((int)(sufferIntensity * 10f))
                        {
                            case 0: text = LTLocalization.GetText("幸好我们没有触发它"); break;
                            case 1: text = LTLocalization.GetText("还好我们只受到了微量影响"); break;
                            case 5: text = LTLocalization.GetText("我们受到了少量影响"); break;
                            case 10: text = LTLocalization.GetText("我们受到了中量影响"); break;
                            case 15: text = LTLocalization.GetText("我们受到了大量影响"); break;
                            case 20: text = LTLocalization.GetText("我们受到了巨量影响"); break;
                        }
                        // At zero severity the sound and punishment are skipped, but the talk line
                        // below still names the rolled trap with the "not triggered" text.
                        if (sufferIntensity > 0f)
                        {
                            switch (temp)
                            {
                                // Each trap kind pairs one sound with one kind of punishment: HP
                                // loss, wounds, a split of both, or morale loss.
                                case 0:
                                    {
                                        NGUITools.PlaySound(Resources.Load("Sound/特效音效/劈砍") as AudioClip);
                                        BigFailPunishment(BigFailPunishmentType.LoseHp, sufferIntensity);
                                    }
                                    break;
                                case 1:
                                    {
                                        NGUITools.PlaySound(Resources.Load("Sound/SnakeSound") as AudioClip);
                                        BigFailPunishment(BigFailPunishmentType.GetWound, sufferIntensity);
                                    }
                                    break;
                                case 2:
                                    {
                                        NGUITools.PlaySound(Resources.Load("Sound/FlameThrower") as AudioClip);
                                        // The third trap kind splits the severity evenly. At
                                        // severity 2 it deals 1 as HP loss and 1 as wounds,
                                        // instead of 2 of a single kind.
                                        BigFailPunishment(BigFailPunishmentType.LoseHp, sufferIntensity * 0.5f);
                                        BigFailPunishment(BigFailPunishmentType.GetWound, sufferIntensity * 0.5f);
                                    }
                                    break;
                                case 3:
                                    {
                                        NGUITools.PlaySound(Resources.Load("Sound/特效音效/毒气") as AudioClip);
                                        BigFailPunishment(BigFailPunishmentType.LoseMor, sufferIntensity);
                                    }
                                    break;
                            }
                        }
                        // GlobalData.AncientTombTrapName must hold at least four entries, because
                        // temp can reach 3. The trap name is localized at substitution time, while
                        // text was already localized when it was chosen.
                        PlayerArmy.Instance.PlayerTalk(LTLocalization.GetText("这是个#TrapName#。#TrapEffect#").
                            Replace("#TrapName#", LTLocalization.GetText(GlobalData.AncientTombTrapName[temp])).Replace("#TrapEffect#", text));
                    }
                    break;
                // Crossing room. Choices 0 and 1 clear it only on a success, and BigSuccess adds
                // morale. Their failures cost morale (choice 0) or wounds (choice 1) and leave the
                // room open. Choice 2 never clears the room and only shifts the success chances of
                // the room's choices.
                case 2:
                    {
                        switch (eventChoiceSelectedID)
                        {
                            case 0:
                                switch (result)
                                {
                                    case EventInteractResult.BigSuccess:
                                        {
                                            PlayerArmy.Instance.PlayerTalk("轻松走过来了，就像散步一样");
                                            // Morale bonus given only on BigSuccess. A plain
                                            // Success clears the room with no bonus.
                                            PlayerArmy.Instance.ChangeFormationMor(20);
                                            eventFinished = true;
                                        }
                                        break;
                                    case EventInteractResult.Success:
                                        {
                                            PlayerArmy.Instance.PlayerTalk("呼~总算过来了，这座桥好像有几万米那么长");
                                            eventFinished = true;
                                        }
                                        break;
                                    case EventInteractResult.Fail:
                                        {
                                            PlayerArmy.Instance.PlayerTalk("走到一半腿软了...只能先放弃了");
                                            // Failure keeps the room open. Morale loss doubles
                                            // from Fail to BigFail, 1 to 2.
                                            BigFailPunishment(BigFailPunishmentType.LoseMor, 1f);
                                        }
                                        break;
                                    case EventInteractResult.BigFail:
                                        {
                                            PlayerArmy.Instance.PlayerTalk("我有恐高症！我们原路返回吧！");
                                            BigFailPunishment(BigFailPunishmentType.LoseMor, 2f);
                                        }
                                        break;
                                }
                                break;
                            case 1:
                                switch (result)
                                {
                                    case EventInteractResult.BigSuccess:
                                        {
                                            PlayerArmy.Instance.PlayerTalk("比想象中轻松很多");
                                            PlayerArmy.Instance.ChangeFormationMor(20);
                                            eventFinished = true;
                                        }
                                        break;
                                    case EventInteractResult.Success:
                                        {
                                            PlayerArmy.Instance.PlayerTalk("呼~真是惊险的一跃！");
                                            eventFinished = true;
                                        }
                                        break;
                                    case EventInteractResult.Fail:
                                        {
                                            PlayerArmy.Instance.PlayerTalk("糟糕！扭伤脚踝了！");
                                            // Choice 1 failures wound instead of costing morale,
                                            // at half the severity of choice 0: 0.5 on Fail and 1
                                            // on BigFail.
                                            BigFailPunishment(BigFailPunishmentType.GetWound, 0.5f);
                                        }
                                        break;
                                    case EventInteractResult.BigFail:
                                        {
                                            PlayerArmy.Instance.PlayerTalk("糟糕！差点摔成骨折！");
                                            BigFailPunishment(BigFailPunishmentType.GetWound, 1f);
                                        }
                                        break;
                                }
                                break;
                            case 2:
                                switch (result)
                                {
                                    case EventInteractResult.BigSuccess:
                                        {
                                            PlayerArmy.Instance.PlayerTalk("加固很成功，现在可以在上面跳舞了");
                                            // This branch only records a chance change; the room
                                            // stays open, so the player must still pick choice 0
                                            // or 1 to cross.
                                            sanChangeAmount = 20;
                                        }
                                        break;
                                    case EventInteractResult.Success:
                                        {
                                            PlayerArmy.Instance.PlayerTalk("加固成功，现在不会一碰就散架了");
                                            sanChangeAmount = 10;
                                        }
                                        break;
                                    case EventInteractResult.Fail:
                                        {
                                            PlayerArmy.Instance.PlayerTalk("糟糕，好像变得更破了");
                                            sanChangeAmount = -5;
                                        }
                                        break;
                                    case EventInteractResult.BigFail:
                                        {
                                            PlayerArmy.Instance.PlayerTalk("糟糕，好像已经摇摇欲坠了");
                                            sanChangeAmount = -10;
                                        }
                                        break;
                                }
                                // Adds the change to the baseChance of choices 0 to 2, and these
                                // edits add up across repeated picks: two BigSuccesses raise each
                                // chance by 40. The popup formats the number with "+#;-#;0",
                                // giving "+20" for 20 and "-5" for -5, and picks the positive or
                                // negative label colour by sign.
                                if (sanChangeAmount != 0)
                                {
                                    // Assumes eventChoices holds at least three entries. This
                                    // includes the current choice 2 itself, so its own later
                                    // chance shifts too.
                                    for (int i = 0; i < 3; i++) 
                                    {
                                        nowEventObject.GetComponent<EventPointData>().nowEventData.eventChoices[i].baseChance += sanChangeAmount;
                                    }
                                    PopInfoManager.Instance.AddInfoTab("普通事件标记", LTLocalization.GetText("事件成功率") + ((sanChangeAmount > 0) ?
                                        GlobalData.LabelPositiveColor : GlobalData.LabelNegativeColor) + sanChangeAmount.ToString("+#;-#;0") + "%");
                                }
                                break;
                        }
                    }
                    break;
                // Room with a pack to get through. Choice 0 clears it on either success but always
                // costs some HP, 0.1 on BigSuccess and 0.5 on Success. Choices 1 and 2 clear it
                // with no harm on a success. Choice 3 only shifts chances, the same way as choice
                // 2 of room 2.
                case 3:
                    {
                        switch (eventChoiceSelectedID)
                        {
                            case 0:
                                switch (result)
                                {
                                    case EventInteractResult.BigSuccess:
                                        {
                                            PlayerArmy.Instance.PlayerTalk("突围中只受了些轻微擦伤，感谢真神！");
                                            BigFailPunishment(BigFailPunishmentType.LoseHp, 0.1f);
                                            // The sound plays after the punishment on every
                                            // outcome of choice 0, including both successes.
                                            NGUITools.PlaySound(Resources.Load("Sound/RatAttack") as AudioClip);
                                            eventFinished = true;
                                        }
                                        break;
                                    case EventInteractResult.Success:
                                        {
                                            PlayerArmy.Instance.PlayerTalk("突围中受了些皮肉伤，但至少我们逃出来了");
                                            BigFailPunishment(BigFailPunishmentType.LoseHp, 0.5f);
                                            NGUITools.PlaySound(Resources.Load("Sound/RatAttack") as AudioClip);
                                            eventFinished = true;
                                        }
                                        break;
                                    case EventInteractResult.Fail:
                                        {
                                            PlayerArmy.Instance.PlayerTalk("鼠群发动了小规模攻击，我们受了些轻伤");
                                            // Fail and BigFail deal HP loss but leave
                                            // eventFinished false, so the player stays in this
                                            // room.
                                            BigFailPunishment(BigFailPunishmentType.LoseHp, 1f);
                                            NGUITools.PlaySound(Resources.Load("Sound/RatAttack") as AudioClip);
                                        }
                                        break;
                                    case EventInteractResult.BigFail:
                                        {
                                            PlayerArmy.Instance.PlayerTalk("鼠群蜂拥而上，挣脱开时队员们已经伤痕累累！");
                                            BigFailPunishment(BigFailPunishmentType.LoseHp, 2f);
                                            NGUITools.PlaySound(Resources.Load("Sound/RatAttack") as AudioClip);
                                        }
                                        break;
                                }
                                break;
                            // Choices 1 and 2 fall through to one shared block, so any change to
                            // one changes both.
                            case 1:
                            case 2:
                                switch (result)
                                {
                                    case EventInteractResult.BigSuccess:
                                        {
                                            PlayerArmy.Instance.PlayerTalk("只是一群老鼠而已，没什么可怕的");
                                            // Only BigSuccess adds morale. A plain Success clears
                                            // the room with no bonus and no harm.
                                            PlayerArmy.Instance.ChangeFormationMor(20);
                                            eventFinished = true;
                                        }
                                        break;
                                    case EventInteractResult.Success:
                                        {
                                            PlayerArmy.Instance.PlayerTalk("鼠群四散逃窜，我们算是躲过一劫");
                                            eventFinished = true;
                                        }
                                        break;
                                    case EventInteractResult.Fail:
                                        {
                                            PlayerArmy.Instance.PlayerTalk("鼠群发动了小规模攻击，我们受了些轻伤");
                                            BigFailPunishment(BigFailPunishmentType.LoseHp, 1f);
                                            NGUITools.PlaySound(Resources.Load("Sound/RatAttack") as AudioClip);
                                        }
                                        break;
                                    case EventInteractResult.BigFail:
                                        {
                                            PlayerArmy.Instance.PlayerTalk("鼠群蜂拥而上，挣脱开时队员们已经伤痕累累！");
                                            BigFailPunishment(BigFailPunishmentType.LoseHp, 2f);
                                            NGUITools.PlaySound(Resources.Load("Sound/RatAttack") as AudioClip);
                                        }
                                        break;
                                }
                                break;
                            case 3:
                                switch (result)
                                {
                                    case EventInteractResult.BigSuccess:
                                        {
                                            PlayerArmy.Instance.PlayerTalk("彻底冷静下来了，一鼓作气吧");
                                            // As in room 2, this never clears the room. It only
                                            // shifts the success chance of choices 0 to 2 for
                                            // later attempts, and these changes add up.
                                            sanChangeAmount = 20;
                                        }
                                        break;
                                    case EventInteractResult.Success:
                                        {
                                            PlayerArmy.Instance.PlayerTalk("手不再颤抖了");
                                            sanChangeAmount = 10;
                                        }
                                        break;
                                    case EventInteractResult.Fail:
                                        {
                                            PlayerArmy.Instance.PlayerTalk("完全冷静不下来");
                                            sanChangeAmount = -5;
                                        }
                                        break;
                                    case EventInteractResult.BigFail:
                                        {
                                            PlayerArmy.Instance.PlayerTalk("糟糕，手抖的更厉害了");
                                            sanChangeAmount = -10;
                                        }
                                        break;
                                }
                                // The same chance update as in room 2, applied to choices 0 to 2,
                                // so choice 3's own chance also shifts and eventChoices needs at
                                // least three entries.
                                if (sanChangeAmount != 0)
                                {
                                    for (int i = 0; i < 3; i++)
                                    {
                                        nowEventObject.GetComponent<EventPointData>().nowEventData.eventChoices[i].baseChance += sanChangeAmount;
                                    }
                                    PopInfoManager.Instance.AddInfoTab("普通事件标记", LTLocalization.GetText("事件成功率") + ((sanChangeAmount > 0) ?
                                        GlobalData.LabelPositiveColor : GlobalData.LabelNegativeColor) + sanChangeAmount.ToString("+#;-#;0") + "%");
                                }
                                break;
                        }
                    }
                    break;
                // Choice 0 leaves the room. Choice 1 hands the outcome to SearchForItem and does
                // not set eventFinished here, so searching can be repeated until choice 0 is
                // picked.
                case 4:
                    {
                        switch (eventChoiceSelectedID)
                        {
                            case 0:
                                eventFinished = true;
                                break;
                            case 1:
                                SearchForItem(result);
                                break;
                        }
                    }
                    break;
                // Room with a container that may hold the event's special trap. Choice 0 opens it
                // and clears the room either way, and haveSpeTrap decides between a wound and HP
                // penalty and a base-value money reward. Choice 1 only scouts, and choice 2 clears
                // the room with no effect.
                case 5:
                    {
                        switch (eventChoiceSelectedID)
                        {
                            case 0:
                                eventFinished = true;
                                // haveSpeTrap lives on the event data, so scouting with choice 1
                                // and then opening with choice 0 read the same flag.
                                if (nowEventObject.GetComponent<EventPointData>().nowEventData.haveSpeTrap)
                                {
                                    PlayerArmy.Instance.PlayerTalk("一大群毒蛇从里面蜂拥而出！我们损伤惨重");
                                    BigFailPunishment(BigFailPunishmentType.LoseHp, 0.5f);
                                    BigFailPunishment(BigFailPunishmentType.GetWound, 0.5f);
                                    NGUITools.PlaySound(Resources.Load("Sound/SnakeSound") as AudioClip);
                                }
                                else
                                {
                                    PlayerArmy.Instance.PlayerTalk("恭喜你，你的陪葬品被革命军征用了");
                                    // The reward when no trap is present is exactly one base
                                    // value, with no multiplier.
                                    RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.money, GetBaseRewardValue()), GetEventItemPos());
                                }
                                break;
                            case 1:
                                // Scouting never clears the room. The outcome only sets how
                                // plainly haveSpeTrap is revealed: clearly on BigSuccess, vaguely
                                // on Success, not at all on Fail, and with a morale cost on
                                // BigFail.
                                switch (result)
                                {
                                    case EventInteractResult.BigSuccess:
                                        {
                                            // The ternary exposes the flag directly, so a
                                            // BigSuccess hint always matches what choice 0 will
                                            // do.
                                            PlayerArmy.Instance.PlayerTalk(nowEventObject.GetComponent<EventPointData>().nowEventData.haveSpeTrap ? "里面有毒蛇的嘶鸣声，这是个陷阱" : "里面很安静，没什么问题");
                                        }
                                        break;
                                    case EventInteractResult.Success:
                                        {
                                            PlayerArmy.Instance.PlayerTalk(nowEventObject.GetComponent<EventPointData>().nowEventData.haveSpeTrap ? "里面似乎有奇怪的沙沙响声" : "里面似乎很安静");
                                        }
                                        break;
                                    case EventInteractResult.Fail:
                                        {
                                            PlayerArmy.Instance.PlayerTalk("看不出有什么特别的");
                                        }
                                        break;
                                    case EventInteractResult.BigFail:
                                        {
                                            PlayerArmy.Instance.PlayerTalk("纯属浪费时间！");
                                            BigFailPunishment(BigFailPunishmentType.LoseMor, 1f);
                                        }
                                        break;
                                }
                                break;
                            case 2:
                                eventFinished = true;
                                break;
                        }
                    }
                    break;
                // Room that is always cleared, where the choice trades wounds for money. Choices 0
                // to 2 ignore the result, and goodTreasureValue is a multiplier on the base reward
                // equal to 1.5 × severity.
                case 6:
                    {
                        eventFinished = true;
                        switch (eventChoiceSelectedID)
                        {
                            case 0:
                                {
                                    sufferIntensity = 2f;
                                    // Severity 2 gives a multiplier of 3. Choice 1 gives 1.5 and
                                    // 2.25, and choice 2 gives 1 and 1.5.
                                    goodTreasureValue = sufferIntensity * 1.5f;
                                }break;
                            case 1:
                                {
                                    sufferIntensity = 1.5f;
                                    goodTreasureValue = sufferIntensity * 1.5f;
                                }
                                break;                            
                            case 2:
                                {
                                    sufferIntensity = 1f;
                                    goodTreasureValue = sufferIntensity * 1.5f;
                                }break;
                            case 3:
                                // Choice 3 is the only one here that depends on the roll.
                                // Successes cause no wounds but pay less: 1 × base on BigSuccess
                                // and 0.5 × base on Success.
                                switch (result)
                                {
                                    case EventInteractResult.BigSuccess:
                                        {
                                            sufferIntensity = 0f;
                                            goodTreasureValue = 1f;
                                        }
                                        break;
                                    case EventInteractResult.Success:
                                        {
                                            sufferIntensity = 0f;
                                            goodTreasureValue = 0.5f;
                                        }
                                        break;
                                    case EventInteractResult.Fail:
                                        {
                                            // Fail and BigFail never set goodTreasureValue, so it
                                            // stays 0 and the money request below is base × 0.
                                            sufferIntensity = 1f;
                                        }
                                        break;
                                    case EventInteractResult.BigFail:
                                        {
                                            sufferIntensity = 2f;
                                        }
                                        break;
                                }
                                break;
                        }
                        // Runs for every choice, even with severity 0 on a choice 3 success. The
                        // money request follows with base × multiplier; choice 1, for example,
                        // gives severity 1.5 wounds and 2.25 × base money.
                        BigFailPunishment(BigFailPunishmentType.GetWound, sufferIntensity);
                        RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.money, GetBaseRewardValue() * goodTreasureValue), GetEventItemPos());
                    }
                    break;
                // Chamber with arrow traps. Choices 0 to 2 clear it on a success, BigSuccess also
                // paying one base value. Choice 3 never clears it and acts as a repeatable gather
                // that pays money on success and costs HP on failure.
                case 7:
                    {
                        switch (eventChoiceSelectedID)
                        {
                            case 0:
                            case 1:
                            case 2:
                                switch (result)
                                {
                                    case EventInteractResult.BigSuccess:
                                        {
                                            eventFinished = true;
                                            RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.money, GetBaseRewardValue()), GetEventItemPos());
                                            PlayerArmy.Instance.PlayerTalk("轻松通过，顺便收集了一些远古遗物");
                                        }
                                        break;
                                    case EventInteractResult.Success:
                                        {
                                            eventFinished = true;
                                            PlayerArmy.Instance.PlayerTalk("总算离开了这座充满死亡气息的房间");
                                            // On a plain Success only choice 0 costs HP (0.5).
                                            // Choices 1 and 2 pass with no harm.
                                            if (eventChoiceSelectedID == 0)
                                            {
                                                BigFailPunishment(BigFailPunishmentType.LoseHp, 0.5f);
                                            }
                                        }
                                        break;
                                    case EventInteractResult.Fail:
                                        {
                                            PlayerArmy.Instance.PlayerTalk("糟糕，我们触发了少量箭矢陷阱");
                                            // Failures share one penalty scale for all choices: 1
                                            // on Fail and 2 on BigFail, as HP loss.
                                            BigFailPunishment(BigFailPunishmentType.LoseHp, 1f);
                                            NGUITools.PlaySound(Resources.Load("Sound/特效音效/劈砍") as AudioClip);
                                        }
                                        break;
                                    case EventInteractResult.BigFail:
                                        {
                                            PlayerArmy.Instance.PlayerTalk("糟糕，我们触发了大量箭矢陷阱");
                                            BigFailPunishment(BigFailPunishmentType.LoseHp, 2f);
                                            NGUITools.PlaySound(Resources.Load("Sound/特效音效/劈砍") as AudioClip);
                                        }
                                        break;
                                }
                                break;
                            // Gathering choice: BigSuccess pays 2 × base and Success 1 × base.
                            // Because eventFinished stays false, the player can gather again or
                            // pick choices 0 to 2 to leave.
                            case 3:
                                switch (result)
                                {
                                    case EventInteractResult.BigSuccess:
                                        {
                                            RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.money, GetBaseRewardValue() * 2), GetEventItemPos());
                                            PlayerArmy.Instance.PlayerTalk("很不错，收集了大量远古遗物");
                                        }
                                        break;
                                    case EventInteractResult.Success:
                                        {
                                            RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.money, GetBaseRewardValue()), GetEventItemPos());
                                            PlayerArmy.Instance.PlayerTalk("不错，收集了一些远古遗物");
                                        }
                                        break;
                                    case EventInteractResult.Fail:
                                        {
                                            PlayerArmy.Instance.PlayerTalk("糟糕，我们触发了少量箭矢陷阱");
                                            BigFailPunishment(BigFailPunishmentType.LoseHp, 1f);
                                            NGUITools.PlaySound(Resources.Load("Sound/特效音效/劈砍") as AudioClip);
                                        }
                                        break;
                                    case EventInteractResult.BigFail:
                                        {
                                            PlayerArmy.Instance.PlayerTalk("糟糕，我们触发了大量箭矢陷阱");
                                            BigFailPunishment(BigFailPunishmentType.LoseHp, 2f);
                                            NGUITools.PlaySound(Resources.Load("Sound/特效音效/劈砍") as AudioClip);
                                        }
                                        break;
                                }
                                break;
                        }
                    }
                    break;
                // Single-pick treasure room. It uses the same reward formula as room -1, int(base
                // × 0.75 × callSpeFucParam), but clears the room after one pick through the normal
                // room advance, with no pickup counter.
                case 8:
                    {
                        //结算奖金并删除事件
                        eventFinished = true;
                        goodTreasureValue = (int)(GetBaseRewardValue() * 0.75f * float.Parse(nowEventObject.GetComponent<EventPointData>().nowEventData.eventChoices[eventChoiceSelectedID].callSpeFucParam));
                        RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.money, goodTreasureValue), GetEventItemPos());
                        PlayerArmy.Instance.PlayerTalk(LTLocalization.GetText("一个#TreasureName#！价值#TreasureValue#").
                            Replace("#TreasureName#", nowEventObject.GetComponent<EventPointData>().nowEventData.eventChoices[eventChoiceSelectedID].choiceText).
                            Replace("#TreasureValue#", goodTreasureValue.ToString("f0")), true);
                    }
                    break;
                // Room with three coffins where goodCoffinID marks the one that leads on. Choices
                // 0 to 2 open a coffin, and choice 3 inspects them for a hint.
                case 9:
                    {
                        switch (eventChoiceSelectedID)
                        {
                            case 0:
                            case 1:
                            case 2:
                                // The right coffin clears the room. A wrong one hides its button
                                // and poisons the party with 0.75 HP loss and 0.75 wounds, but
                                // keeps the room open so another coffin can be tried.
                                if (eventChoiceSelectedID == nowEventObject.GetComponent<EventPointData>().goodCoffinID)
                                {
                                    PlayerArmy.Instance.PlayerTalk("石棺打开后露出了一条幽深的通道，看来我们选对了");
                                    eventFinished = true;
                                }
                                else
                                {
                                    eventButton[eventChoiceSelectedID].SetActive(false);
                                    PlayerArmy.Instance.PlayerTalk("糟糕，一大股暗绿色的毒气从棺材里喷了出来！");
                                    BigFailPunishment(BigFailPunishmentType.LoseHp, 0.75f);
                                    BigFailPunishment(BigFailPunishmentType.GetWound, 0.75f);
                                    NGUITools.PlaySound(Resources.Load("Sound/特效音效/毒气") as AudioClip);
                                }
                                break;
                            case 3:
                                // n collects the wrong coffin indices among 0 to 2. With
                                // goodCoffinID 1, n is {0, 2}; it holds two entries whenever
                                // goodCoffinID is in 0 to 2, and never fewer.
                                List<int> n = new List<int>();
                                for (int i = 0; i < 3; i++)
                                {
                                    if (i != nowEventObject.GetComponent<EventPointData>().goodCoffinID)
                                    {
                                        n.Add(i);
                                    }
                                }

                                switch (result)
                                {
                                    case EventInteractResult.BigSuccess:
                                        {
                                            // Adding 1 turns the zero-based index into the number
                                            // shown to the player, so goodCoffinID 0 is announced
                                            // as the first coffin.
                                            PlayerArmy.Instance.PlayerTalk(LTLocalization.GetText("第#Num#具棺材缝隙中有微风吹出，应该是正确的道路").
                                                Replace("#Num#", (nowEventObject.GetComponent<EventPointData>().goodCoffinID + 1).ToString()),true);
                                        }
                                        break;
                                    case EventInteractResult.Success:
                                        {
                                            // Success names one wrong coffin picked at random.
                                            // With n = {0, 2}, the integer Random.Range gives
                                            // index 0 or 1, so the message says 1 or 3.
                                            PlayerArmy.Instance.PlayerTalk(LTLocalization.GetText("第#Num#具棺材缝隙中有毒气泄漏，应该是错误的道路").
                                                Replace("#Num#", (n[UnityEngine.Random.Range(0, n.Count)] + 1).ToString()),true);
                                        }
                                        break;
                                    case EventInteractResult.Fail:
                                        {
                                            PlayerArmy.Instance.PlayerTalk("看不出有什么特别的");
                                        }
                                        break;
                                    case EventInteractResult.BigFail:
                                        {
                                            // Inspecting never clears the room. Only BigFail has a
                                            // cost, 1 morale.
                                            PlayerArmy.Instance.PlayerTalk("纯属浪费时间！");
                                            BigFailPunishment(BigFailPunishmentType.LoseMor, 1f);
                                        }
                                        break;
                                }
                                break;
                        }
                    }
                    break;
                // Room with a hazard to cross. Choices 0 to 2 clear it on either success with
                // rewards that differ by choice. Choice 3 gathers supply and never clears the
                // room. All choices share the same HP penalty on failure.
                case 10:
                    {
                        switch (eventChoiceSelectedID)
                        {
                            case 0:
                            case 1:
                            case 2:
                                switch (result)
                                {
                                    case EventInteractResult.BigSuccess:
                                        {
                                            eventFinished = true;
                                            // The outcome was already settled as a success, so
                                            // this inner switch only picks which reward goes with
                                            // the chosen approach.
                                            switch (eventChoiceSelectedID)
                                            {
                                                case 0:
                                                    {
                                                        RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.supply, GetBaseRewardValue()), GetEventItemPos());
                                                        PlayerArmy.Instance.PlayerTalk("轻松通过，顺便收集了一些饮用水");
                                                    }
                                                    break;
                                                case 1:
                                                    {
                                                        // Choice 1 on BigSuccess pays 2 × base in supply,
                                                        // twice what choice 0 pays.
                                                        RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.supply, GetBaseRewardValue() * 2), GetEventItemPos());
                                                        PlayerArmy.Instance.PlayerTalk("干掉一只巨型鳄鱼，收获颇丰");
                                                        NGUITools.PlaySound(Resources.Load("Sound/WeaponSound/狙击步枪/3") as AudioClip);
                                                    }
                                                    break;
                                                case 2:
                                                    {
                                                        // Choice 2 gives morale instead of items on
                                                        // BigSuccess, and nothing at all on a plain Success.
                                                        PlayerArmy.Instance.ChangeFormationMor(20);
                                                        PlayerArmy.Instance.PlayerTalk("轻松引开了那群鳄鱼，真是值得庆祝");
                                                    }
                                                    break;
                                            }
                                        }
                                        break;
                                    case EventInteractResult.Success:
                                        {
                                            eventFinished = true;
                                            switch (eventChoiceSelectedID)
                                            {
                                                case 0:
                                                    {
                                                        // On a plain Success, choice 0 costs 0.5 HP, choice
                                                        // 1 still pays 1 × base supply, and choice 2 passes
                                                        // with no effect.
                                                        BigFailPunishment(BigFailPunishmentType.LoseHp, 0.5f);
                                                        PlayerArmy.Instance.PlayerTalk("闯过来了，只受了点轻伤");
                                                        NGUITools.PlaySound(Resources.Load("Sound/Wolf/WolfAtk2") as AudioClip);
                                                    }
                                                    break;
                                                case 1:
                                                    {
                                                        RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.supply, GetBaseRewardValue()), GetEventItemPos());
                                                        PlayerArmy.Instance.PlayerTalk("干掉一只鳄鱼，其余的四散逃开了");
                                                        NGUITools.PlaySound(Resources.Load("Sound/WeaponSound/狙击步枪/3") as AudioClip);
                                                    }
                                                    break;
                                                case 2:
                                                    {
                                                        PlayerArmy.Instance.PlayerTalk("鳄鱼被引开了，赶紧继续前进吧！");
                                                    }
                                                    break;
                                            }
                                        }
                                        break;
                                    case EventInteractResult.Fail:
                                        {
                                            PlayerArmy.Instance.PlayerTalk("该死！我们遭到了鳄鱼的攻击");
                                            NGUITools.PlaySound(Resources.Load("Sound/Wolf/WolfAtk2") as AudioClip);
                                            // Fail and BigFail leave the room open, at 1 and 2 HP
                                            // severity.
                                            BigFailPunishment(BigFailPunishmentType.LoseHp, 1f);
                                        }
                                        break;
                                    case EventInteractResult.BigFail:
                                        {
                                            PlayerArmy.Instance.PlayerTalk("该死！我们遭到了大量鳄鱼的围攻");
                                            NGUITools.PlaySound(Resources.Load("Sound/Wolf/WolfAtk2") as AudioClip);
                                            BigFailPunishment(BigFailPunishmentType.LoseHp, 2f);
                                        }
                                        break;
                                }                                
                                break;
                            // Repeatable supply gather: 2 × base on BigSuccess and 1 × base on
                            // Success. Failures use the same HP penalties as the crossing choices.
                            case 3:
                                switch (result)
                                {
                                    case EventInteractResult.BigSuccess:
                                        {
                                            RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.supply, GetBaseRewardValue() * 2), GetEventItemPos());
                                            PlayerArmy.Instance.PlayerTalk("很不错，收集了大量淡水");
                                        }
                                        break;
                                    case EventInteractResult.Success:
                                        {
                                            RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.supply, GetBaseRewardValue()), GetEventItemPos());
                                            PlayerArmy.Instance.PlayerTalk("不错，收集了一些淡水");
                                        }
                                        break;
                                    case EventInteractResult.Fail:
                                        {
                                            PlayerArmy.Instance.PlayerTalk("该死！我们遭到了鳄鱼的攻击");
                                            NGUITools.PlaySound(Resources.Load("Sound/Wolf/WolfAtk2") as AudioClip);
                                            BigFailPunishment(BigFailPunishmentType.LoseHp, 1f);
                                        }
                                        break;
                                    case EventInteractResult.BigFail:
                                        {
                                            PlayerArmy.Instance.PlayerTalk("该死！我们遭到了大量鳄鱼的围攻");
                                            NGUITools.PlaySound(Resources.Load("Sound/Wolf/WolfAtk2") as AudioClip);
                                            BigFailPunishment(BigFailPunishmentType.LoseHp, 2f);
                                        }
                                        break;
                                }
                                break;
                        }
                    }
                    break;
                // Room with a door to open. The choice is ignored and only the result matters.
                // Either success clears the room, and BigSuccess also gives material of value 1.
                // Fail has no cost but no progress, and BigFail costs 1 HP.
                case 11:
                    {
                        switch (result)
                        {
                            case EventInteractResult.BigSuccess:
                                {
                                    eventFinished = true;
                                    RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.material, 1f), GetEventItemPos());
                                    PlayerArmy.Instance.PlayerTalk("不算很费劲，顺便收集了一些材料");
                                    NGUITools.PlaySound(Resources.Load("Sound/OpenStoneDoor") as AudioClip);
                                }
                                break;
                            case EventInteractResult.Success:
                                {
                                    eventFinished = true;
                                    PlayerArmy.Instance.PlayerTalk("门被打开了，不错的结果");
                                    NGUITools.PlaySound(Resources.Load("Sound/OpenStoneDoor") as AudioClip);
                                }
                                break;
                            case EventInteractResult.Fail:
                                {
                                    PlayerArmy.Instance.PlayerTalk("忙活了半天，大门纹丝不动");                                    
                                }
                                break;
                            case EventInteractResult.BigFail:
                                {
                                    PlayerArmy.Instance.PlayerTalk("糟糕，意外触发了陷阱...");
                                    BigFailPunishment(BigFailPunishmentType.LoseHp, 1f);
                                    NGUITools.PlaySound(Resources.Load("Sound/特效音效/劈砍") as AudioClip);
                                }
                                break;
                        }
                    }
                    break;
                // Four-button code room. Each press hides its button and appends its choice index
                // to hideRoadPasswordEntered. After four presses, the entered order is checked
                // against hideRoadPassword.
                case 12:
                    {
                        eventButton[eventChoiceSelectedID].SetActive(false);
                        nowEventObject.GetComponent<EventPointData>().hideRoadPasswordEntered.Add(eventChoiceSelectedID);
                        // With each pressed button hidden, four entries means four different
                        // buttons. For example, with hideRoadPassword {2, 0, 3, 1}, pressing 2, 0,
                        // 3, 1 clears the room, while 2, 0, 1, 3 fails at the third position.
                        if (nowEventObject.GetComponent<EventPointData>().hideRoadPasswordEntered.Count >= 4)
                        {
                            bool s = true;
                            // Only the first four positions are compared, so hideRoadPassword must
                            // hold at least four entries. The loop stops at the first mismatch.
                            for(int i = 0; i < 4; i++)
                            {
                                if(nowEventObject.GetComponent<EventPointData>().hideRoadPasswordEntered[i] !=
                                    nowEventObject.GetComponent<EventPointData>().hideRoadPassword[i])
                                {
                                    s = false;
                                    break;
                                }
                            }
                            if (s)
                            {
                                eventFinished = true;
                                PlayerArmy.Instance.PlayerTalk("墙面轰隆隆地旋转起来，露出一条秘密通道");
                                NGUITools.PlaySound(Resources.Load("Sound/BigSuccess") as AudioClip);
                                NGUITools.PlaySound(Resources.Load("Sound/OpenStoneDoor") as AudioClip);
                            }
                            else
                            {
                                // A wrong order shows buttons 0 to 3 again, deals 1.5 HP, and
                                // clears the entered list. Without that clear, the next press
                                // would add a fifth entry while the first four still failed the
                                // check.
                                for (int i = 0; i < 4; i++)
                                {
                                    eventButton[i].SetActive(true);
                                }
                                PlayerArmy.Instance.PlayerTalk("似乎弄错顺序了...一大堆飞箭差点把我们射成刺猬");
                                BigFailPunishment(BigFailPunishmentType.LoseHp, 1.5f);
                                NGUITools.PlaySound(Resources.Load("Sound/特效音效/劈砍") as AudioClip);
                                NGUITools.PlaySound(Resources.Load("Sound/BigFail") as AudioClip);
                                nowEventObject.GetComponent<EventPointData>().hideRoadPasswordEntered.Clear();
                            }
                        }
                    }
                    break;
                // Same layout as room 4: choice 0 leaves, and choice 1 hands the outcome to
                // GetOilOutOfCar without clearing the room here, so it can be repeated.
                case 13:
                    {
                        switch (eventChoiceSelectedID)
                        {
                            case 0:
                                eventFinished = true;
                                break;
                            case 1:
                                GetOilOutOfCar(result);
                                break;
                        }
                    }
                    break;

                // Room blocked by rubble. Choices 0 and 1 dig and clear the room on a success.
                // Choice 2 surveys and only raises chances. The shared block after the inner
                // switch applies any chance change made by either kind of choice.
                case 14:
                    {
                        switch (eventChoiceSelectedID)
                        {
                            case 0:
                            case 1:
                                switch (result)
                                {
                                    case EventInteractResult.BigSuccess:
                                        {
                                            eventFinished = true;
                                            RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.material, 1f), GetEventItemPos());
                                            PlayerArmy.Instance.PlayerTalk("不算很费劲，顺便收集了一些材料");
                                        }
                                        break;
                                    case EventInteractResult.Success:
                                        {
                                            eventFinished = true;
                                            PlayerArmy.Instance.PlayerTalk("总算挖出了一条通道");
                                        }
                                        break;
                                    case EventInteractResult.Fail:
                                        {
                                            PlayerArmy.Instance.PlayerTalk("呼~累死了，我得歇会儿");
                                        }
                                        break;
                                    case EventInteractResult.BigFail:
                                        {
                                            // A digging BigFail has no HP or morale cost. Its
                                            // penalty is a 10-point drop in the dig chances
                                            // applied below.
                                            sanChangeAmount = -10;
                                            PlayerArmy.Instance.PlayerTalk("更多的碎石崩塌下来，挖掘难度增加了！");
                                        }
                                        break;
                                }
                                break;
                            case 2:
                                switch (result)
                                {
                                    case EventInteractResult.BigSuccess:
                                        {
                                            // Surveying never clears the room. It raises the dig
                                            // chances by 20 or 10, and only BigFail costs morale.
                                            sanChangeAmount = 20;
                                            PlayerArmy.Instance.PlayerTalk("发现了最为薄弱的位置，就从这里下手吧");
                                        }
                                        break;
                                    case EventInteractResult.Success:
                                        {
                                            sanChangeAmount = 10;
                                            PlayerArmy.Instance.PlayerTalk("发现了较为薄弱的位置，就从这里下手吧");
                                        }
                                        break;
                                    case EventInteractResult.Fail:
                                        {
                                            PlayerArmy.Instance.PlayerTalk("看不出有什么特别的");
                                        }
                                        break;
                                    case EventInteractResult.BigFail:
                                        {
                                            BigFailPunishment(BigFailPunishmentType.LoseMor, 1f);
                                            PlayerArmy.Instance.PlayerTalk("纯属浪费时间！");
                                        }
                                        break;
                                }
                                break;
                        }
                        // The loop covers choices 0 and 1 only, so the survey choice's own chance
                        // never changes. The changes add up across calls, for example two survey
                        // BigSuccesses add 40 to each dig choice.
                        if (sanChangeAmount != 0)
                        {
                            for (int i = 0; i < 2; i++)
                            {
                                nowEventObject.GetComponent<EventPointData>().nowEventData.eventChoices[i].baseChance += sanChangeAmount;
                            }
                            PopInfoManager.Instance.AddInfoTab("普通事件标记", LTLocalization.GetText("事件成功率") + ((sanChangeAmount > 0) ?
                                                GlobalData.LabelPositiveColor : GlobalData.LabelNegativeColor) + sanChangeAmount.ToString("+#;-#;0") + "%");
                        }
                    }
                    break;
            }

            // Every room type that cleared this call ends up here. The count is raised before the
            // refresh is called, so the refresh already sees the new room number.
            if (eventFinished)
            {
                nowEventObject.GetComponent<EventPointData>().nowRoomCount++;
                nowEventObject.GetComponent<EventPointData>().RefreshDigAncientTombEvent();
            }
        }

        /// <summary>
        /// Ignores the result and only asks the event point to rebuild its dig event.
        /// </summary>
        private void DigAncient(EventInteractResult result)
        {
            //刷新
            nowEventObject.GetComponent<EventPointData>().RefreshDigAncientEvent();
        }
        /// <summary>
        /// Reports how far the target depth is from the current depth, more exactly on better
        /// outcomes. dif is treasureDeep minus nowDeep, so it is positive while the target is still
        /// deeper.
        /// </summary>
        private void TestDeep(EventInteractResult result)
        {
            int dif = nowEventObject.GetComponent<EventPointData>().treasureDeep - nowEventObject.GetComponent<EventPointData>().nowDeep;
            switch (result)
            {
                case EventInteractResult.BigSuccess:
                    {
                        // BigSuccess gives the exact difference, localized text around the raw
                        // integer.
                        PlayerArmy.Instance.PlayerTalk(LTLocalization.GetText("准确探明了文物深度！距离当前还有")+dif + LTLocalization.GetText("米"), true);
                    }
                    break;
                case EventInteractResult.Success:
                    {
                        string text = string.Empty;
                        // Success gives only a range: dif 12 shows "10-15", 7 shows "5-10" and 3
                        // shows "2-5". Anything below 2, including 0 or a negative dif, shows "1".
                        if (dif >= 10)
                        {
                            text = "10-15";
                        }
                        else if(dif >= 5)
                        {
                            text = "5-10";
                        }
                        else if (dif >= 2)
                        {
                            text = "2-5";
                        }
                        else
                        {
                            text = "1";
                        }
                        PlayerArmy.Instance.PlayerTalk(LTLocalization.GetText("大致探明了文物深度，距离当前还有") + text + LTLocalization.GetText("米"), true);
                    }
                    break;
                case EventInteractResult.Fail:
                    {
                        // Fail reports nothing and has no cost.
                        PlayerArmy.Instance.PlayerTalk("没有探测出可靠的结果");
                    }
                    break;
                case EventInteractResult.BigFail:
                    {
                        // BigFail hands all its effects to DigAncientBigFail.
                        DigAncientBigFail();
                    }
                    break;
            }
        }
    }
