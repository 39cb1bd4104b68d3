/*
 * Resolves the outcomes of map events such as traps, crates, mushrooms, salvage and rescued
 * people, each according to a four-tier EventInteractResult (BigSuccess, Success, Fail, BigFail).
 * Most handlers follow one pattern: switch on the tier, have the squad speak a line through
 * PlayerArmy.Instance.PlayerTalk, then grant resources via RePlayer.Instance.GetItem with an
 * amount of GetBaseRewardValue() times a tier multiplier, or apply BigFailPunishment with a
 * tier-scaled strength. All of them read shared state of the partial class, chiefly nowEventObject
 * and its EventPointData component, plus dangerLv, treasureLv and eventChoiceSelectedID. The
 * diplomacy handlers depend on call order, because DipForceID must be written by
 * SearchDiplomacyCrate before ReturnDiplomacyCrate reads it. The "Collapse" salvage variants end
 * in ManageCollapseRate, which raises a stored collapse chance, rolls it and may reroute the
 * selected choice to another event.
 */
using UnityEngine;
using System.Linq;

public partial class LocalEventController : MonoBehaviour {
    /// <summary>
    /// Every tier is described as a trap, and even BigSuccess only avoids harm without giving any
    /// reward. The wound penalty scales 0.1, 0.5 and 1.0 from Success down to BigFail.
    /// </summary>
    void TouchRadioContainer(EventInteractResult result) {
        switch (result) {
            case EventInteractResult.BigSuccess:
                PlayerArmy.Instance.PlayerTalk("这是陷阱！幸好我们没有受到辐射！");
                break;
            case EventInteractResult.Success:
                PlayerArmy.Instance.PlayerTalk("这是陷阱！我们受到了轻量辐射！");
                BigFailPunishment(BigFailPunishmentType.GetWound, 0.1f);
                break;
            case EventInteractResult.Fail:
                PlayerArmy.Instance.PlayerTalk("这是陷阱！我们受到了中量辐射！");
                BigFailPunishment(BigFailPunishmentType.GetWound, 0.5f);
                break;
            case EventInteractResult.BigFail:
                PlayerArmy.Instance.PlayerTalk("这是陷阱！我们受到了巨量辐射！");
                BigFailPunishment(BigFailPunishmentType.GetWound, 1.0f);
                break;
        }
        // Placed after the switch so the shock plays for every result, including BigSuccess where
        // no wound is applied.
        PlotController.Instance.PlotShock();
    }

    /// <summary>
    /// The trap yields oil only on BigSuccess, at 1.5 times the base reward. Every lower tier
    /// triggers an explosion at the event object and an HP loss scaled 1, 2 and 3.
    /// </summary>
    void SearchBadOil(EventInteractResult result) {
        switch (result) {
            case EventInteractResult.BigSuccess:
                PlayerArmy.Instance.PlayerTalk("这是个陷阱！不过我们及时拆除了引爆装置并获得了一些原油");
                RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.oil, GetBaseRewardValue() * 1.5f), GetEventItemPos());
                break;
            case EventInteractResult.Success:
                PlayerArmy.Instance.PlayerTalk("这是个陷阱！幸好我们及时远离了");
                // The explosion is spawned at the event object's own position, so nowEventObject
                // must still be set when this handler runs.
                CreateExplodeAtPos(nowEventObject.transform.position);
                BigFailPunishment(BigFailPunishmentType.LoseHp, 1.0f);
                break;
            case EventInteractResult.Fail:
                PlayerArmy.Instance.PlayerTalk("这是个陷阱！我们受到了爆炸伤害");
                CreateExplodeAtPos(nowEventObject.transform.position);
                BigFailPunishment(BigFailPunishmentType.LoseHp, 2.0f);
                break;
            case EventInteractResult.BigFail:
                PlayerArmy.Instance.PlayerTalk("这是个陷阱！我们距离太近,伤亡惨重！");
                CreateExplodeAtPos(nowEventObject.transform.position);
                BigFailPunishment(BigFailPunishmentType.LoseHp, 3.0f);
                break;
        }
    }

    /// <summary>
    /// Inspection-only handler that reveals the trap through dialogue, with the detail shrinking as
    /// the tier drops. Only BigFail has a mechanical effect, a morale penalty for the wasted time.
    /// </summary>
    void ResearchBadEvent(EventInteractResult result) {
        switch (result) {
            case EventInteractResult.BigSuccess:
                PlayerArmy.Instance.PlayerTalk("这是个陷阱！下面被安装了引爆装置");
                break;
            case EventInteractResult.Success:
                PlayerArmy.Instance.PlayerTalk("似乎比普通情况重一些，底部有人为设置的痕迹");
                break;
            case EventInteractResult.Fail:
                PlayerArmy.Instance.PlayerTalk("看不出有什么特别的");
                break;
            case EventInteractResult.BigFail:
                PlayerArmy.Instance.PlayerTalk("纯属浪费时间！");
                BigFailPunishment(BigFailPunishmentType.LoseMor, 1.0f);
                break;
        }
    }

    /// <summary>
    /// Same scheme as ResearchBadEvent: better tiers give a clearer read of the group, and only
    /// BigFail costs morale.
    /// </summary>
    void ResearchGoodNPC(EventInteractResult result) {
        switch (result) {
            case EventInteractResult.BigSuccess:
                PlayerArmy.Instance.PlayerTalk("这群家伙两手空空，没啥问题");
                break;
            case EventInteractResult.Success:
                PlayerArmy.Instance.PlayerTalk("这群家伙看上去挺老实的");
                break;
            case EventInteractResult.Fail:
                PlayerArmy.Instance.PlayerTalk("看不出有什么特别的");
                break;
            case EventInteractResult.BigFail:
                PlayerArmy.Instance.PlayerTalk("纯属浪费时间！");
                BigFailPunishment(BigFailPunishmentType.LoseMor, 1.0f);
                break;
        }
    }

    /// <summary>
    /// Mirrors ResearchGoodNPC, but the better tiers expose hidden weapons. Nothing here changes
    /// how the encounter itself plays out.
    /// </summary>
    void ResearchBadNPC(EventInteractResult result) {
        switch (result) {
            case EventInteractResult.BigSuccess:
                PlayerArmy.Instance.PlayerTalk("这群家伙藏着武器！肯定是准备偷袭我们");
                break;
            case EventInteractResult.Success:
                PlayerArmy.Instance.PlayerTalk("这群家伙遮遮掩掩的，神色有些紧张");
                break;
            case EventInteractResult.Fail:
                PlayerArmy.Instance.PlayerTalk("看不出有什么特别的");
                break;
            case EventInteractResult.BigFail:
                PlayerArmy.Instance.PlayerTalk("纯属浪费时间！");
                BigFailPunishment(BigFailPunishmentType.LoseMor, 1.0f);
                break;
        }
    }

    /// <summary>
    /// Even BigSuccess carries a small wound penalty of 0.1, offset by +20 formation morale. The
    /// penalty rises through 0.3 and 0.5 to 1.0 as the tier drops.
    /// </summary>
    void ClearRadio(EventInteractResult result) {
        switch (result) {
            case EventInteractResult.BigSuccess:
                PlayerArmy.Instance.PlayerTalk("集中精神的话，不算太难");
                PlayerArmy.Instance.ChangeFormationMor(20f);
                BigFailPunishment(BigFailPunishmentType.GetWound, 0.1f);
                break;
            case EventInteractResult.Success:
                PlayerArmy.Instance.PlayerTalk("呼~真是个危险的差事");
                BigFailPunishment(BigFailPunishmentType.GetWound, 0.3f);
                break;
            case EventInteractResult.Fail:
                PlayerArmy.Instance.PlayerTalk("辐射太强，队员们感觉不太舒服");
                BigFailPunishment(BigFailPunishmentType.GetWound, 0.5f);
                break;
            case EventInteractResult.BigFail:
                PlayerArmy.Instance.PlayerTalk("辐射量爆表了！队员们感觉很糟糕");
                BigFailPunishment(BigFailPunishmentType.GetWound, 1.0f);
                break;
        }
    }

    /// <summary>
    /// The reward pool is built by OR-ing five RewardTypeLimit flags, so GetRandomResource may pick
    /// any of those types. The amount is 1x base and is granted only on BigSuccess.
    /// </summary>
    void OpenGoodCar(EventInteractResult result) {
        switch (result) {
            case EventInteractResult.BigSuccess:
                PlayerArmy.Instance.PlayerTalk("用力过猛了！不过车里滚落出一些好东西");
                // The item appears at GetEventItemPos(), the point used for every reward in these
                // handlers.
                RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.money | RewardTypeLimit.supply | RewardTypeLimit.oil | RewardTypeLimit.material | RewardTypeLimit.med, GetBaseRewardValue() * 1f), GetEventItemPos());
                break;
            case EventInteractResult.Success:
                PlayerArmy.Instance.PlayerTalk("不算太牢固");
                break;
            case EventInteractResult.Fail:
                PlayerArmy.Instance.PlayerTalk("这车门也太过结实了！");
                break;
            case EventInteractResult.BigFail:
                PlayerArmy.Instance.PlayerTalk("连辆报废车都搞不定");
                BigFailPunishment(BigFailPunishmentType.LoseMor, 1.0f);
                break;
        }
    }

    /// <summary>
    /// Booby-trapped car: the bomb goes off on every tier. BigSuccess still loses 1.0 HP but also
    /// recovers metal at 1x base, while the lower tiers lose 1, 2 and 3 HP with no reward.
    /// </summary>
    void OpenBadCar(EventInteractResult result) {
        switch (result) {
            case EventInteractResult.BigSuccess:
                PlayerArmy.Instance.PlayerTalk("车上装了炸弹！不过我们好歹把车门拆下来了...");
                CreateExplodeAtPos(nowEventObject.transform.position);
                BigFailPunishment(BigFailPunishmentType.LoseHp, 1.0f);
                RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.metal, GetBaseRewardValue()), GetEventItemPos());

                break;
            case EventInteractResult.Success:
                PlayerArmy.Instance.PlayerTalk("车上装了炸弹！幸好我们及时远离了");
                CreateExplodeAtPos(nowEventObject.transform.position);
                BigFailPunishment(BigFailPunishmentType.LoseHp, 1.0f);
                break;
            case EventInteractResult.Fail:
                PlayerArmy.Instance.PlayerTalk("车上装了炸弹！我们受到了不少伤害");
                CreateExplodeAtPos(nowEventObject.transform.position);
                BigFailPunishment(BigFailPunishmentType.LoseHp, 2.0f);
                break;
            case EventInteractResult.BigFail:
                PlayerArmy.Instance.PlayerTalk("车上装了炸弹！我们伤亡惨重！");
                CreateExplodeAtPos(nowEventObject.transform.position);
                BigFailPunishment(BigFailPunishmentType.LoseHp, 3.0f);
                break;
        }
    }

    /// <summary>
    /// Supply reward of 2x base on BigSuccess and 1x on Success. Fail gives nothing and BigFail
    /// costs morale.
    /// </summary>
    void SearchGoodMushroom(EventInteractResult result) {
        switch (result) {
            case EventInteractResult.BigSuccess:
                PlayerArmy.Instance.PlayerTalk("收获颇丰");
                RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.supply, GetBaseRewardValue() * 2f), GetEventItemPos());
                break;
            case EventInteractResult.Success:
                PlayerArmy.Instance.PlayerTalk("采摘了不少蘑菇");
                RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.supply, GetBaseRewardValue() * 1f), GetEventItemPos());
                break;
            case EventInteractResult.Fail:
                PlayerArmy.Instance.PlayerTalk("可恶！没采到几片完整的");
                break;
            case EventInteractResult.BigFail:
                PlayerArmy.Instance.PlayerTalk("手忙脚乱，连这都搞不定吗...");
                BigFailPunishment(BigFailPunishmentType.LoseMor, 1.0f);
                break;
        }
    }

    /// <summary>
    /// Only confirms in dialogue that the mushroom is edible. BigFail alone has an effect, a morale
    /// loss.
    /// </summary>
    void ResearchGoodMushroom(EventInteractResult result) {
        switch (result) {
            case EventInteractResult.BigSuccess:
                PlayerArmy.Instance.PlayerTalk("仔细检查过了，很安全，可食用");
                break;
            case EventInteractResult.Success:
                PlayerArmy.Instance.PlayerTalk("似乎是可食用的品种");
                break;
            case EventInteractResult.Fail:
                PlayerArmy.Instance.PlayerTalk("只是普通的蘑菇而已");
                break;
            case EventInteractResult.BigFail:
                PlayerArmy.Instance.PlayerTalk("纯属浪费时间！");
                BigFailPunishment(BigFailPunishmentType.LoseMor, 1.0f);
                break;
        }
    }

    /// <summary>
    /// Poison mushroom: BigSuccess salvages 1x base supply and dodges the poison, while each lower
    /// tier loses HP scaled 1, 2 and 3.
    /// </summary>
    void SearchBadMushroom(EventInteractResult result) {
        switch (result) {
            case EventInteractResult.BigSuccess:
                PlayerArmy.Instance.PlayerTalk("这是毒蘑菇！不过我们还是采摘了一些无毒的部分");
                RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.supply, GetBaseRewardValue() * 1f), GetEventItemPos());
                break;
            case EventInteractResult.Success:
                PlayerArmy.Instance.PlayerTalk("这是毒蘑菇！幸好没吃多少");
                BigFailPunishment(BigFailPunishmentType.LoseHp, 1.0f);
                break;
            case EventInteractResult.Fail:
                PlayerArmy.Instance.PlayerTalk("这是毒蘑菇！我真该少吃点。");
                BigFailPunishment(BigFailPunishmentType.LoseHp, 2.0f);
                break;
            case EventInteractResult.BigFail:
                PlayerArmy.Instance.PlayerTalk("这是毒蘑菇！副作用是精神恍惚和大量幻觉");
                BigFailPunishment(BigFailPunishmentType.LoseHp, 3.0f);
                break;
        }
        // The poison buff is added after the switch for every tier except BigSuccess. It lasts 36
        // on BigFail and 12 on Success or Fail, in the time unit EventAddBuffManager uses.
        if (result != EventInteractResult.BigSuccess) {
            EventAddBuffManager("毒蘑菇", result == EventInteractResult.BigFail ? 36f : 12f);
        }
    }

    /// <summary>
    /// Inspection only: the better tiers name the poison's effects, and BigFail costs morale.
    /// </summary>
    void ResearchBadMushroom(EventInteractResult result) {
        switch (result) {
            case EventInteractResult.BigSuccess:
                PlayerArmy.Instance.PlayerTalk("这种毒蘑菇会导致严重的腹泻和虚脱");
                break;
            case EventInteractResult.Success:
                PlayerArmy.Instance.PlayerTalk("这蘑菇似乎不太对劲");
                break;
            case EventInteractResult.Fail:
                PlayerArmy.Instance.PlayerTalk("只是普通的蘑菇而已");
                break;
            case EventInteractResult.BigFail:
                PlayerArmy.Instance.PlayerTalk("纯属浪费时间！");
                BigFailPunishment(BigFailPunishmentType.LoseMor, 1.0f);
                break;
        }
    }

    /// <summary>
    /// Hallucinogenic mushroom: Fail and BigFail lose 1 and 2 HP, while the upper tiers are only
    /// dialogue.
    /// </summary>
    void SearchStrangeMushroom(EventInteractResult result) {
        switch (result) {
            case EventInteractResult.BigSuccess:
                PlayerArmy.Instance.PlayerTalk("嘿！我感觉飘飘欲仙了！");
                break;
            case EventInteractResult.Success:
                PlayerArmy.Instance.PlayerTalk("适当处理可以避免这种致幻蘑菇的副作用");
                break;
            case EventInteractResult.Fail:
                PlayerArmy.Instance.PlayerTalk("额，这蘑菇有很强的致幻副作用");
                BigFailPunishment(BigFailPunishmentType.LoseHp, 1.0f);
                break;
            case EventInteractResult.BigFail:
                PlayerArmy.Instance.PlayerTalk("浑身难受，副作用好大！");
                BigFailPunishment(BigFailPunishmentType.LoseHp, 2.0f);
                break;
        }
        // Every tier except BigFail grants one random buff, so a plain Fail gets both the HP loss
        // and a buff.
        if (result != EventInteractResult.BigFail) {
            string _buffName = string.Empty;
            // The int overload of Random.Range excludes its upper bound and returns 0 to 3. All
            // four values are handled, so _buffName is always set before use.
            switch (UnityEngine.Random.Range(0, 4)) {
                case 0:
                    _buffName = "狂暴蘑菇";
                    break;
                case 1:
                    _buffName = "麻醉蘑菇";
                    break;
                case 2:
                    _buffName = "兴奋蘑菇";
                    break;
                case 3:
                    _buffName = "镇静蘑菇";
                    break;
            }
            // BigSuccess doubles the buff time: 96 against 48 for Success or Fail.
            EventAddBuffManager(_buffName, result == EventInteractResult.BigSuccess ? 96f : 48f);
        }
    }

    /// <summary>
    /// Inspection only: BigSuccess gives the fullest description, and only BigFail carries a cost,
    /// lost morale.
    /// </summary>
    void ResearchStrangeMushroom(EventInteractResult result) {
        switch (result) {
            case EventInteractResult.BigSuccess:
                PlayerArmy.Instance.PlayerTalk("这种独特的蘑菇具有强烈致幻性，部落巫医们貌似很喜欢它");
                break;
            case EventInteractResult.Success:
                PlayerArmy.Instance.PlayerTalk("这蘑菇似乎不太对劲");
                break;
            case EventInteractResult.Fail:
                PlayerArmy.Instance.PlayerTalk("只是普通的蘑菇而已");
                break;
            case EventInteractResult.BigFail:
                PlayerArmy.Instance.PlayerTalk("纯属浪费时间！");
                BigFailPunishment(BigFailPunishmentType.LoseMor, 1.0f);
                break;
        }
    }

    /// <summary>
    /// Handles only BigSuccess (4x base from the five-type pool) and Success (2x). Fail and BigFail
    /// fall through the switch with no dialogue and no effect.
    /// </summary>
    void GetDiplomacyCrate(EventInteractResult result) {
        switch (result) {
            case EventInteractResult.BigSuccess:
                PlayerArmy.Instance.PlayerTalk("箱子里藏了巨量物资，这下赚翻了！");
                RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.money | RewardTypeLimit.supply | RewardTypeLimit.oil | RewardTypeLimit.material | RewardTypeLimit.med, GetBaseRewardValue() * 4f), GetEventItemPos());
                break;
            case EventInteractResult.Success:
                PlayerArmy.Instance.PlayerTalk("箱子里藏了大量物资，现在归我们了");
                RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.money | RewardTypeLimit.supply | RewardTypeLimit.oil | RewardTypeLimit.material | RewardTypeLimit.med, GetBaseRewardValue() * 2f), GetEventItemPos());
                break;
        }
    }

    /// <summary>
    /// Declining to help still raises favor with the force by 5. The force is looked up through the
    /// event's DipForceID in worldData.diplomacyForceData.
    /// </summary>
    void SaveForcePeopleNotProtect() {
        PlayerArmy.Instance.PlayerTalk("抱歉，我们爱莫能助");
        ReGameController.Instance.ForceChangeFavorExp(ReGameController.Instance.worldData.diplomacyForceData[nowEventObject.GetComponent<EventPointData>().DipForceID], 5);
        NGUITools.PlaySound(Resources.Load("Sound/Radar") as AudioClip);
    }

    /// <summary>
    /// Helping earns favor of 10 + dangerLv, so at dangerLv 3 the gain is 13 against the flat 5 for
    /// refusing. The cost is a one-step rise of the local danger level.
    /// </summary>
    void SaveForcePeopleProtect() {
        PlayerArmy.Instance.PlayerTalk("没问题，替我向你们的指挥官问好");
        ReGameController.Instance.ForceChangeFavorExp(ReGameController.Instance.worldData.diplomacyForceData[nowEventObject.GetComponent<EventPointData>().DipForceID], 10 + dangerLv);
        NGUITools.PlaySound(Resources.Load("Sound/Radar") as AudioClip);
        ChangeLocalDangerLvWithText(1);
    }

    /// <summary>
    /// Handing the criminal over raises resist strength by 1 and has no other cost.
    /// </summary>
    void SavePeopleCriminalTurnOver() {
        PlayerArmy.Instance.PlayerTalk("革命军监狱有更好的安保措施，那里很适合你");
        ReGameController.Instance.ChangeResistStrength(1);
    }

    /// <summary>
    /// Recruiting the criminal cuts resist strength by 3 in exchange for a generated hero.
    /// </summary>
    void SavePeopleCriminalJoinUs() {
        PlayerArmy.Instance.PlayerTalk("一名强大的战士，但没人喜欢与这种人为伍");
        ReGameController.Instance.ChangeResistStrength(-3);
        // The first argument to HeroGenerator is a random float in [treasureLv*0.4,
        // treasureLv*0.6+2], truncated to int and floored at 2. For treasureLv 10 the range is 4
        // to 8, giving 4 to 7 almost always. For treasureLv 0 the range is 0 to 2 and the floor
        // lifts it to 2.
        RePlayer.Instance.GetHero(ReGameController.Instance.HeroGenerator(Mathf.Max(2, (int)Random.Range(treasureLv * 0.4f, treasureLv * 0.6f + 2)), false), true);
    }

    /// <summary>
    /// Executing the criminal gives +30 formation morale and a 24-long buff. Resist strength is not
    /// changed.
    /// </summary>
    void SavePeopleCriminalKillHim() {
        PlayerArmy.Instance.PlayerTalk("没必要浪费时间了，我代表革命军宣判你死刑");
        NGUITools.PlaySound(Resources.Load("Sound/WeaponSound/狙击步枪/3") as AudioClip);
        PlayerArmy.Instance.ChangeFormationMor(30f);
        EventAddBuffManager("正义", 24f);
    }

    /// <summary>
    /// Material reward of 3x base on BigSuccess and 1.5x on Success. Fail gives nothing and BigFail
    /// costs morale.
    /// </summary>
    void SearchGoodCrate(EventInteractResult result) {
        switch (result) {
            case EventInteractResult.BigSuccess:
                PlayerArmy.Instance.PlayerTalk("箱子被倒空了，收获大量材料");
                RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.material, GetBaseRewardValue() * 3f), GetEventItemPos());
                break;
            case EventInteractResult.Success:
                PlayerArmy.Instance.PlayerTalk("收获了少量材料");
                RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.material, GetBaseRewardValue() * 1.5f), GetEventItemPos());
                break;
            case EventInteractResult.Fail:
                PlayerArmy.Instance.PlayerTalk("可恶！这箱子太结实了");
                break;
            case EventInteractResult.BigFail:
                PlayerArmy.Instance.PlayerTalk("看样子里面啥没有，白忙一场");
                BigFailPunishment(BigFailPunishmentType.LoseMor, 1.0f);
                break;
        }
    }

    /// <summary>
    /// On BigSuccess or Success a random diplomatic force is assigned to the crate by writing
    /// DipForceID on the event's EventPointData. ReturnDiplomacyCrate later reads that same ID.
    /// </summary>
    void SearchDiplomacyCrate(EventInteractResult result) {
        switch (result) {
            case EventInteractResult.BigSuccess:
                // The int overload of Random.Range excludes Count, so the index stays within
                // diplomacyForceDataBase as long as the list is not empty.
                nowEventObject.GetComponent<EventPointData>().DipForceID = Random.Range(0, ReGameController.Instance.diplomacyForceDataBase.Count);
                // The text is passed through LTLocalization first and the placeholder is replaced
                // afterward, so the lookup key keeps the placeholder token and the inserted force
                // name is never translated.
                PlayerArmy.Instance.PlayerTalk(LTLocalization.GetText("轻松打开了，似乎是属于#DIPFORCENAME#的物资。").Replace("#DIPFORCENAME#", 
                    ReGameController.Instance.diplomacyForceDataBase[nowEventObject.GetComponent<EventPointData>().DipForceID].name), true);
                // Only BigSuccess adds morale (+10). Success shows the same reveal without it.
                PlayerArmy.Instance.ChangeFormationMor(10f);
                break;
            case EventInteractResult.Success:
                nowEventObject.GetComponent<EventPointData>().DipForceID = Random.Range(0, ReGameController.Instance.diplomacyForceDataBase.Count);
                PlayerArmy.Instance.PlayerTalk(LTLocalization.GetText("打开了，似乎是属于#DIPFORCENAME#的物资。").Replace("#DIPFORCENAME#",
                    ReGameController.Instance.diplomacyForceDataBase[nowEventObject.GetComponent<EventPointData>().DipForceID].name), true);
                break;
            case EventInteractResult.Fail:
                PlayerArmy.Instance.PlayerTalk("可恶！这箱子太结实了");
                break;
            case EventInteractResult.BigFail:
                PlayerArmy.Instance.PlayerTalk("看样子里面啥没有，白忙一场");
                BigFailPunishment(BigFailPunishmentType.LoseMor, 1.0f);
                break;
        }
    }

    /// <summary>
    /// Relies on DipForceID already set by SearchDiplomacyCrate. The ID reads the name from
    /// diplomacyForceDataBase and the favor entry from worldData.diplomacyForceData, so both lists
    /// must keep forces at the same index.
    /// </summary>
    void ReturnDiplomacyCrate(EventInteractResult result) {
        PlayerArmy.Instance.PlayerTalk(LTLocalization.GetText("物资已归还，#DIPFORCENAME#联络员向我们表示感谢").Replace("#DIPFORCENAME#",
                            ReGameController.Instance.diplomacyForceDataBase[nowEventObject.GetComponent<EventPointData>().DipForceID].name), true);
        // The favor gain grows with treasure level as 10 + 2 * treasureLv. For treasureLv 4 that
        // is 18.
        ReGameController.Instance.ForceChangeFavorExp(ReGameController.Instance.worldData.
            diplomacyForceData[nowEventObject.GetComponent<EventPointData>().DipForceID], 10 + 2 * treasureLv);
        NGUITools.PlaySound(Resources.Load("Sound/Radar") as AudioClip);
    }

    /// <summary>
    /// Same shape as SearchBadOil. Disarming on BigSuccess yields 1x base material, and each lower
    /// tier explodes and loses 1, 2 or 3 HP.
    /// </summary>
    void SearchBadCrate(EventInteractResult result) {
        switch (result) {
            case EventInteractResult.BigSuccess:
                PlayerArmy.Instance.PlayerTalk("这是个陷阱！不过我们及时拆除了引爆装置");
                RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.material, GetBaseRewardValue()), GetEventItemPos());
                break;
            case EventInteractResult.Success:
                PlayerArmy.Instance.PlayerTalk("这是个陷阱！幸好我们及时远离了");
                CreateExplodeAtPos(nowEventObject.transform.position);
                BigFailPunishment(BigFailPunishmentType.LoseHp, 1.0f);
                break;
            case EventInteractResult.Fail:
                PlayerArmy.Instance.PlayerTalk("这是个陷阱！我们受到了不少伤害");
                CreateExplodeAtPos(nowEventObject.transform.position);
                BigFailPunishment(BigFailPunishmentType.LoseHp, 2.0f);
                break;
            case EventInteractResult.BigFail:
                PlayerArmy.Instance.PlayerTalk("这是个陷阱！我们距离太近,伤亡惨重！");
                CreateExplodeAtPos(nowEventObject.transform.position);
                BigFailPunishment(BigFailPunishmentType.LoseHp, 3.0f);
                break;
        }
    }

    /// <summary>
    /// Salvages stone or wood, 2x base on BigSuccess and 1x on Success. BigFail costs materials,
    /// and nothing affects collapse here.
    /// </summary>
    void TearStoneAndWood(EventInteractResult result) {
        switch (result) {
            case EventInteractResult.BigSuccess:
                PlayerArmy.Instance.PlayerTalk("意外获得了大量材料");
                RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.stone | RewardTypeLimit.wood, 2f * GetBaseRewardValue()), GetEventItemPos());
                break;
            case EventInteractResult.Success:
                PlayerArmy.Instance.PlayerTalk("拆取了部分可用材料");
                RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.stone | RewardTypeLimit.wood, GetBaseRewardValue()), GetEventItemPos());
                break;
            case EventInteractResult.Fail:
                PlayerArmy.Instance.PlayerTalk("太坚固了，我们无从下手");
                break;
            case EventInteractResult.BigFail:
                PlayerArmy.Instance.PlayerTalk("完了！拆的太起劲，把工具都弄坏了！");
                BigFailPunishment(BigFailPunishmentType.LoseMaterial, 1.0f);
                break;
        }
    }

    /// <summary>
    /// Rewards are trimmed to 1.5x on BigSuccess, against 2x in TearStoneAndWood, because every
    /// attempt also raises the collapse chance.
    /// </summary>
    void TearStoneAndWoodCollapse(EventInteractResult result) {
        switch (result) {
            case EventInteractResult.BigSuccess:
                PlayerArmy.Instance.PlayerTalk("意外获得了大量材料，倒塌概率也略微增加了");
                RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.stone | RewardTypeLimit.wood, 1.5f * GetBaseRewardValue()), GetEventItemPos());
                break;
            case EventInteractResult.Success:
                PlayerArmy.Instance.PlayerTalk("拆取了部分可用材料，倒塌概率也增加了少许");
                RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.stone | RewardTypeLimit.wood, GetBaseRewardValue()), GetEventItemPos());
                break;

            // Fail and BigFail are left empty because ManageCollapseRate, called just below,
            // supplies both the dialogue and the damage for those tiers.
            case EventInteractResult.Fail:
                break;
            case EventInteractResult.BigFail:
                break;
        }
        // Runs for every tier after the reward, so even a successful salvage can bring the whole
        // structure down.
        ManageCollapseRate(result);
    }

    /// <summary>
    /// Metal-only version of TearStoneAndWood with the same multipliers and the same material
    /// penalty on BigFail.
    /// </summary>
    void TearMetal(EventInteractResult result) {
        switch (result) {
            case EventInteractResult.BigSuccess:
                PlayerArmy.Instance.PlayerTalk("意外获得了大量金属");
                RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.metal, 2f * GetBaseRewardValue()), GetEventItemPos());
                break;
            case EventInteractResult.Success:
                PlayerArmy.Instance.PlayerTalk("拆取了部分可用金属");
                RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.metal, GetBaseRewardValue()), GetEventItemPos());
                break;
            case EventInteractResult.Fail:
                PlayerArmy.Instance.PlayerTalk("太坚固了，我们无从下手");
                break;
            case EventInteractResult.BigFail:
                PlayerArmy.Instance.PlayerTalk("完了！拆的太起劲，把工具都弄坏了！");
                BigFailPunishment(BigFailPunishmentType.LoseMaterial, 1.0f);
                break;
        }
    }

    /// <summary>
    /// Electronics-only version with the same 2x/1x rewards and material penalty as the other Tear
    /// handlers.
    /// </summary>
    void TearElec(EventInteractResult result) {
        switch (result) {
            case EventInteractResult.BigSuccess:
                PlayerArmy.Instance.PlayerTalk("意外获得了大量材料");
                RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.elec, 2f * GetBaseRewardValue()), GetEventItemPos());
                break;
            case EventInteractResult.Success:
                PlayerArmy.Instance.PlayerTalk("拆取了部分可用材料");
                RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.elec, GetBaseRewardValue()), GetEventItemPos());
                break;
            case EventInteractResult.Fail:
                PlayerArmy.Instance.PlayerTalk("太坚固了，我们无从下手");
                break;
            case EventInteractResult.BigFail:
                PlayerArmy.Instance.PlayerTalk("完了！拆的太起劲，把工具都弄坏了！");
                BigFailPunishment(BigFailPunishmentType.LoseMaterial, 1.0f);
                break;
        }
    }

    /// <summary>
    /// Draws from the combined metal and elec pool, so either type may be granted, at 2x base on
    /// BigSuccess and 1x on Success.
    /// </summary>
    void TearMetalAndElec(EventInteractResult result) {
        switch (result) {
            case EventInteractResult.BigSuccess:
                PlayerArmy.Instance.PlayerTalk("意外获得了大量材料");
                RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.metal | RewardTypeLimit.elec, 2f * GetBaseRewardValue()), GetEventItemPos());
                break;
            case EventInteractResult.Success:
                PlayerArmy.Instance.PlayerTalk("拆取了部分可用材料");
                RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.metal | RewardTypeLimit.elec, GetBaseRewardValue()), GetEventItemPos());
                break;
            case EventInteractResult.Fail:
                PlayerArmy.Instance.PlayerTalk("太坚固了，我们无从下手");
                break;
            case EventInteractResult.BigFail:
                PlayerArmy.Instance.PlayerTalk("完了！拆的太起劲，把工具都弄坏了！");
                BigFailPunishment(BigFailPunishmentType.LoseMaterial, 1.0f);
                break;
        }
    }

    /// <summary>
    /// Collapse variant of TearMetalAndElec: the reward drops to 1.5x on BigSuccess, and
    /// ManageCollapseRate settles the rest.
    /// </summary>
    void TearMetalAndElecCollapse(EventInteractResult result) {
        switch (result) {
            case EventInteractResult.BigSuccess:
                PlayerArmy.Instance.PlayerTalk("意外获得了大量材料，倒塌概率也略微增加了");
                RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.metal | RewardTypeLimit.elec, 1.5f * GetBaseRewardValue()), GetEventItemPos());
                break;
            case EventInteractResult.Success:
                PlayerArmy.Instance.PlayerTalk("拆取了部分可用材料，倒塌概率也增加了少许");
                RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.metal | RewardTypeLimit.elec, GetBaseRewardValue()), GetEventItemPos());
                break;
            case EventInteractResult.Fail:
                break;
            case EventInteractResult.BigFail:
                break;
        }
        ManageCollapseRate(result);
    }

    /// <summary>
    /// Collapse variant using the general material pool, with the same 1.5x/1x rewards and the
    /// collapse roll afterward.
    /// </summary>
    void TearMaterialCollapse(EventInteractResult result) {
        switch (result) {
            case EventInteractResult.BigSuccess:
                PlayerArmy.Instance.PlayerTalk("意外获得了大量材料，倒塌概率也略微增加了");
                RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.material, 1.5f * GetBaseRewardValue()), GetEventItemPos());
                break;
            case EventInteractResult.Success:
                PlayerArmy.Instance.PlayerTalk("拆取了部分可用材料，倒塌概率也增加了少许");
                RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.material, GetBaseRewardValue()), GetEventItemPos());
                break;
            case EventInteractResult.Fail:
                break;
            case EventInteractResult.BigFail:
                break;
        }
        ManageCollapseRate(result);
    }

    /// <summary>
    /// Adds a random increment to the event's stored collapseRate that grows as the tier drops,
    /// then rolls against it. For example, a rate of 0.30 after a Fail that adds 0.12 becomes 0.42,
    /// giving a 42% chance of full collapse. The rate stays on nowEventData, so repeated salvaging
    /// of the same event keeps raising it.
    /// </summary>
    void ManageCollapseRate(EventInteractResult result) {
        switch (result) {
            case EventInteractResult.BigSuccess:
                nowEventObject.GetComponent<EventPointData>().nowEventData.collapseRate += UnityEngine.Random.Range(0.01f, 0.05f);
                break;
            case EventInteractResult.Success:
                nowEventObject.GetComponent<EventPointData>().nowEventData.collapseRate += UnityEngine.Random.Range(0.05f, 0.1f);
                break;
            case EventInteractResult.Fail:
                nowEventObject.GetComponent<EventPointData>().nowEventData.collapseRate += UnityEngine.Random.Range(0.1f, 0.15f);
                break;
            case EventInteractResult.BigFail:
                nowEventObject.GetComponent<EventPointData>().nowEventData.collapseRate += UnityEngine.Random.Range(0.15f, 0.2f);
                break;
        }
        // The clamp keeps the rate within 0 to 1, so once it reaches 1 every later roll collapses.
        nowEventObject.GetComponent<EventPointData>().nowEventData.collapseRate = Mathf.Clamp(nowEventObject.GetComponent<EventPointData>().nowEventData.collapseRate, 0f, 1f);
        // Full collapse is checked first. A Fail or BigFail that triggers it gets only the
        // full-collapse damage, not the smaller partial-collapse penalty as well.
        if (UnityEngine.Random.value <= nowEventObject.GetComponent<EventPointData>().nowEventData.collapseRate) {
            PlotController.Instance.PlotShock(3);
            NGUITools.PlaySound(Resources.Load("Sound/TearDown") as AudioClip);
            // A collapseDamageRate of 0 means unset and falls back to 2.5. Any non-zero value is
            // used as given.
            BigFailPunishment(BigFailPunishmentType.LoseHp, nowEventObject.GetComponent<EventPointData>().nowEventData.collapseDamageRate != 0f ? nowEventObject.GetComponent<EventPointData>().nowEventData.collapseDamageRate : 2.5f);
            PlayerArmy.Instance.PlayerTalk("糟糕！我们引发了全面倒塌！");
            // A collapseJumpID of 0 means no redirect. Otherwise both the success and fail targets
            // of the chosen option (eventChoiceSelectedID) are overwritten, so the event moves to
            // the collapse event whichever way the choice resolves.
            if (nowEventObject.GetComponent<EventPointData>().nowEventData.collapseJumpID != 0) {
                nowEventObject.GetComponent<EventPointData>().nowEventData.eventChoices[eventChoiceSelectedID].successEventID = nowEventObject.GetComponent<EventPointData>().nowEventData.collapseJumpID;
                nowEventObject.GetComponent<EventPointData>().nowEventData.eventChoices[eventChoiceSelectedID].failEventID = nowEventObject.GetComponent<EventPointData>().nowEventData.collapseJumpID;
            }
        } else if (result == EventInteractResult.Fail) {
            PlotController.Instance.PlotShock(1);
            PlayerArmy.Instance.PlayerTalk("发生小面积倒塌，我们被砸中了！");
            NGUITools.PlaySound(Resources.Load("Sound/TearDown") as AudioClip);
            BigFailPunishment(BigFailPunishmentType.LoseHp, 0.5f);
        } else if (result == EventInteractResult.BigFail) {
            PlotController.Instance.PlotShock(2);
            PlayerArmy.Instance.PlayerTalk("发生中等面积倒塌，我们被砸个正着！");
            NGUITools.PlaySound(Resources.Load("Sound/TearDown") as AudioClip);
            BigFailPunishment(BigFailPunishmentType.LoseHp, 1f);
        }
        // Runs on every path, so the event description is rebuilt from the changed collapse rate
        // and choice targets.
        RefreshEventDescribe();
    }
}
