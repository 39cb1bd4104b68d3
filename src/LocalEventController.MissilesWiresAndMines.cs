/*
 * Resolves what happens after the player picks an action at an event point whose outcomes involve
 * explosions, blocked passages, electrical hazards and mines. Each private handler takes an
 * EventInteractResult and switches on its four grades. The grades combine dialogue through
 * PlayerArmy.PlayerTalk, resource rewards scaled from GetBaseRewardValue and dropped at
 * GetEventItemPos, penalties applied through BigFailPunishment, and effects spawned at the current
 * nowEventObject. Handlers for blocking events call PlayerPassNogoEvent to clear the way, but
 * whether they also do so on failure differs from handler to handler. Many handlers read
 * nowEventObject, so they expect an event to be current when called.
 */
using UnityEngine;

public partial class LocalEventController : MonoBehaviour
{
    /// <summary>
    /// Resolves taking a missile apart. Every handled outcome costs HP, scaling 1, 2, 3, 3 from
    /// BigSuccess to BigFail. Only the two success grades pay out metal or electronic resources,
    /// and BigSuccess pays twice the base value.
    /// </summary>
    private void TearMissile(EventInteractResult result)
    {
        // Spawned before the switch, so the explosion plays for every result, including a value
        // that matches none of the four cases.
        CreateExplodeAtPos(nowEventObject.transform.position);
        switch (result)
        {
            case EventInteractResult.BigSuccess:
                PlayerArmy.Instance.PlayerTalk("拆下了引爆的关键部位，队员们只受了点轻伤");
                // The reward value is doubled here. If GetBaseRewardValue returns 10, the random
                // metal-or-electronic resource is drawn at value 20, against 10 in the Success
                // branch.
                RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.metal | RewardTypeLimit.elec, 2f * GetBaseRewardValue()), GetEventItemPos());
                // Even the best grade applies a penalty, through the same BigFailPunishment call
                // the failure grades use.
                BigFailPunishment(BigFailPunishmentType.LoseHp, 1);
                break;
            case EventInteractResult.Success:
                PlayerArmy.Instance.PlayerTalk("拆下了一些材料，但队员们还是被炸伤了");
                RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.metal | RewardTypeLimit.elec, GetBaseRewardValue()), GetEventItemPos());
                BigFailPunishment(BigFailPunishmentType.LoseHp, 2);
                break;
            case EventInteractResult.Fail:
                PlayerArmy.Instance.PlayerTalk("直到爆炸我们都一无所获");
                BigFailPunishment(BigFailPunishmentType.LoseHp, 3);
                break;
            case EventInteractResult.BigFail:
                PlayerArmy.Instance.PlayerTalk("这简直就是送死！");
                BigFailPunishment(BigFailPunishmentType.LoseHp, 3);
                // BigFail stacks two penalties in sequence: the same 3 HP as Fail, plus 1 morale.
                BigFailPunishment(BigFailPunishmentType.LoseMor, 1);
                break;
        }
    }

    /// <summary>
    /// Resolves shooting the missile from range. The sound and explosion come first, whatever the
    /// outcome. Success grades cost nothing, and BigSuccess adds a base-value metal or electronic
    /// reward. Fail and BigFail cost 1 and 2 HP.
    /// </summary>
    private void ShootMissile(EventInteractResult result)
    {
        // The clip is loaded by path on each call, and the as-cast yields null if the asset at
        // that path is not an AudioClip.
        NGUITools.PlaySound(Resources.Load("Sound/WeaponSound/狙击步枪/3") as AudioClip);
        CreateExplodeAtPos(nowEventObject.transform.position);
        switch (result)
        {
            case EventInteractResult.BigSuccess:
                PlayerArmy.Instance.PlayerTalk("导弹已引爆，我们顺便收集了少量材料碎片");
                RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.metal | RewardTypeLimit.elec, GetBaseRewardValue()), GetEventItemPos());
                break;
            case EventInteractResult.Success:
                PlayerArmy.Instance.PlayerTalk("导弹已引爆，没有人员伤亡");
                break;
            case EventInteractResult.Fail:
                PlayerArmy.Instance.PlayerTalk("射击距离过近，队员受到了爆炸冲击");
                BigFailPunishment(BigFailPunishmentType.LoseHp, 1);
                break;
            case EventInteractResult.BigFail:
                PlayerArmy.Instance.PlayerTalk("这简直就是送死！");
                BigFailPunishment(BigFailPunishmentType.LoseHp, 2);
                break;
        }
    }
    /// <summary>
    /// Resolves defusing the missile. Unlike TearMissile, there is no explosion on success: only
    /// Fail and BigFail spawn one, after applying 2 or 3 HP loss. BigSuccess is the only grade with
    /// a reward, at double the base value.
    /// </summary>
    private void DefuseMissile(EventInteractResult result)
    {
        switch (result)
        {
            case EventInteractResult.BigSuccess:
                PlayerArmy.Instance.PlayerTalk("这未免太过轻松了，我们顺便收集了少量材料碎片");
                RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.metal | RewardTypeLimit.elec, 2f * GetBaseRewardValue()), GetEventItemPos());
                break;
            case EventInteractResult.Success:
                PlayerArmy.Instance.PlayerTalk("拆弹成功！呼~我需要一杯鸡尾酒压压惊");
                break;
            case EventInteractResult.Fail:
                PlayerArmy.Instance.PlayerTalk("拆弹失败！我们伤亡惨重！");
                BigFailPunishment(BigFailPunishmentType.LoseHp, 2);
                CreateExplodeAtPos(nowEventObject.transform.position);
                break;
            case EventInteractResult.BigFail:
                PlayerArmy.Instance.PlayerTalk("这简直就是送死！");
                BigFailPunishment(BigFailPunishmentType.LoseHp, 3);
                CreateExplodeAtPos(nowEventObject.transform.position);
                break;
        }
    }
    /// <summary>
    /// Resolves sneaking past the missile. All four grades end in PlayerPassNogoEvent, so the way
    /// is cleared even on failure. The grade only decides between a +20 morale bonus, nothing, or
    /// an explosion with 2 or 3 HP lost and the target redrawn with another skin.
    /// </summary>
    private void CarefullyPassMissile(EventInteractResult result)
    {
        switch (result)
        {
            case EventInteractResult.BigSuccess:
                PlayerArmy.Instance.PlayerTalk("比想象中容易很多");
                PlayerArmy.Instance.ChangeFormationMor(20);
                PlayerPassNogoEvent();
                break;
            case EventInteractResult.Success:
                PlayerArmy.Instance.PlayerTalk("呼~成功通过了，让我擦擦汗");
                PlayerPassNogoEvent();
                break;
            case EventInteractResult.Fail:
                PlayerArmy.Instance.PlayerTalk("导弹被触发了！我们受到了不小的冲击");
                CreateExplodeAtPos(nowEventObject.transform.position);
                BigFailPunishment(BigFailPunishmentType.LoseHp, 2);

                // nowEventObject must carry an EventPointData whose nowEventData.targetSkeleton is
                // set. Otherwise GetComponent returns null or the field chain is null, and this
                // line throws before the event is passed.
                nowEventObject.GetComponent<EventPointData>().nowEventData.targetSkeleton.skeleton.SetSkin("毁坏");
                // Resetting to the setup pose after SetSkin makes the new skin's attachments
                // replace the ones still attached from the previous skin.
                nowEventObject.GetComponent<EventPointData>().nowEventData.targetSkeleton.skeleton.SetToSetupPose();

                PlayerPassNogoEvent();
                break;
            case EventInteractResult.BigFail:
                PlayerArmy.Instance.PlayerTalk("导弹被触发了！我们伤亡惨重！");
                CreateExplodeAtPos(nowEventObject.transform.position);
                BigFailPunishment(BigFailPunishmentType.LoseHp, 3);

                nowEventObject.GetComponent<EventPointData>().nowEventData.targetSkeleton.skeleton.SetSkin("毁坏");
                nowEventObject.GetComponent<EventPointData>().nowEventData.targetSkeleton.skeleton.SetToSetupPose();

                PlayerPassNogoEvent();
                break;
        }
    }

    /// <summary>
    /// Resolves watching someone else take the missile apart. Only BigSuccess and Success have
    /// cases. For Fail or BigFail the call ends after the opening explosion, with no dialogue,
    /// reward or penalty. BigSuccess adds a base-value metal or electronic reward, and neither
    /// grade costs anything.
    /// </summary>
    private void WatchTearMissle(EventInteractResult result)
    {
        // Runs for every result, ahead of the switch.
        CreateExplodeAtPos(nowEventObject.transform.position);
        switch (result)
        {
            case EventInteractResult.BigSuccess:
                PlayerArmy.Instance.PlayerTalk("我们在碎肉残肢间找到了一些导弹零件");
                PlayerArmy.Instance.PlayerTalk("我要吐了");
                CreateExplodeAtPos(nowEventObject.transform.position);
                RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.metal | RewardTypeLimit.elec, GetBaseRewardValue()), GetEventItemPos());
                break;
            case EventInteractResult.Success:
                PlayerArmy.Instance.PlayerTalk("一地碎肉...");
                PlayerArmy.Instance.PlayerTalk("幸好我们没有贸然接近");
                CreateExplodeAtPos(nowEventObject.transform.position);
                break;
        }
    }
    /// <summary>
    /// Resolves stopping the scavenger at the missile. There is no explosion on the success grades.
    /// BigSuccess gives a general material reward at half the base value, for example 5 when the
    /// base is 10. Fail and BigFail explode and cost 2 or 3 HP.
    /// </summary>
    private void StopTearMissle(EventInteractResult result)
    {
        switch (result)
        {
            case EventInteractResult.BigSuccess:
                PlayerArmy.Instance.PlayerTalk("拾荒者感谢了我们，并给了我们一些垃圾...");
                RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.material, 0.5f * GetBaseRewardValue()), GetEventItemPos());
                break;
            case EventInteractResult.Success:
                PlayerArmy.Instance.PlayerTalk("一看到我们接近，拾荒者就跑开了");
                PlayerArmy.Instance.PlayerTalk("导弹没被引爆已是万幸了");
                break;
            case EventInteractResult.Fail:
                PlayerArmy.Instance.PlayerTalk("没来得及阻止他！我们受到了不小的冲击");
                CreateExplodeAtPos(nowEventObject.transform.position);
                BigFailPunishment(BigFailPunishmentType.LoseHp, 2);
                break;
            case EventInteractResult.BigFail:
                PlayerArmy.Instance.PlayerTalk("没来得及阻止他！我们伤亡惨重！");
                CreateExplodeAtPos(nowEventObject.transform.position);
                BigFailPunishment(BigFailPunishmentType.LoseHp, 3);
                break;
        }
    }

    /// <summary>
    /// Resolves clearing a blocked path by force. Only the success grades call PlayerPassNogoEvent,
    /// so after Fail or BigFail the event stays in place. Fail has no penalty, BigFail costs 1
    /// morale, and BigSuccess adds 20 formation morale.
    /// </summary>
    private void CutWayOut(EventInteractResult result)
    {
        switch (result)
        {
            case EventInteractResult.BigSuccess:
                PlayerArmy.Instance.PlayerTalk("这未免太过轻松了");
                PlayerArmy.Instance.ChangeFormationMor(20);
                PlayerPassNogoEvent();
                break;
            case EventInteractResult.Success:
                PlayerArmy.Instance.PlayerTalk("清理出有效的通路了，继续前进");
                PlayerPassNogoEvent();
                break;
            case EventInteractResult.Fail:
                // Fail has no effect beyond dialogue and leaves the event unpassed.
                PlayerArmy.Instance.PlayerTalk("呼~累死了，我得歇会儿");
                break;
            case EventInteractResult.BigFail:
                PlayerArmy.Instance.PlayerTalk("太费劲了！还是绕路吧");
                BigFailPunishment(BigFailPunishmentType.LoseMor, 1);
                break;
        }
    }
    /// <summary>
    /// Follows the same pass-on-success-only pattern as CutWayOut, except that BigFail costs 1 HP
    /// rather than morale and Fail costs nothing.
    /// </summary>
    private void CarefullyPass(EventInteractResult result)
    {
        switch (result)
        {
            case EventInteractResult.BigSuccess:
                PlayerArmy.Instance.PlayerTalk("这空档大得我们可以跑步通过！");
                PlayerArmy.Instance.ChangeFormationMor(20);
                PlayerPassNogoEvent();
                break;
            case EventInteractResult.Success:
                PlayerArmy.Instance.PlayerTalk("总算是过来了，满头大汗");
                PlayerPassNogoEvent();
                break;
            case EventInteractResult.Fail:
                PlayerArmy.Instance.PlayerTalk("这太危险了！");
                break;
            case EventInteractResult.BigFail:
                PlayerArmy.Instance.PlayerTalk("队员们都受伤了，先原路撤退！");
                BigFailPunishment(BigFailPunishmentType.LoseHp, 1);
                break;
        }
    }
    /// <summary>
    /// In this variant, BigSuccess gives a base-value material reward instead of the morale bonus.
    /// The failures mirror CutWayOut: BigFail costs 1 morale, and neither failure passes the event.
    /// </summary>
    private void CutWithInte(EventInteractResult result)
    {
        switch (result)
        {
            case EventInteractResult.BigSuccess:
                PlayerArmy.Instance.PlayerTalk("未免太过轻松了,顺便弄了些多余的材料");
                RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.material, GetBaseRewardValue()), GetEventItemPos());
                PlayerPassNogoEvent();
                break;
            case EventInteractResult.Success:
                PlayerArmy.Instance.PlayerTalk("修整出有效的通路了，我们走。");
                PlayerPassNogoEvent();
                break;
            case EventInteractResult.Fail:
                PlayerArmy.Instance.PlayerTalk("抱歉，没能修整出有效的通路");
                break;
            case EventInteractResult.BigFail:
                PlayerArmy.Instance.PlayerTalk("这事情太费劲了！还是绕路吧");
                BigFailPunishment(BigFailPunishmentType.LoseMor, 1);
                break;
        }
    }

    /// <summary>
    /// Danger-tier version of CutWayOut. The success grades behave the same. The failure grades
    /// play the alarm clip and raise the danger level through BigFailPunishment, by 1 on Fail and 2
    /// on BigFail, still without passing the event.
    /// </summary>
    private void CutWayOutDanger(EventInteractResult result)
    {
        switch (result)
        {
            case EventInteractResult.BigSuccess:
                PlayerArmy.Instance.PlayerTalk("这未免太过轻松了");
                PlayerArmy.Instance.ChangeFormationMor(20);
                PlayerPassNogoEvent();
                break;
            case EventInteractResult.Success:
                PlayerArmy.Instance.PlayerTalk("修整出有效的通路了，我们走。");
                PlayerPassNogoEvent();
                break;
            case EventInteractResult.Fail:
                PlayerArmy.Instance.PlayerTalk("糟糕！警报触发了");
                NGUITools.PlaySound(Resources.Load("Sound/Alarm") as AudioClip);
                // Danger is raised through the generic punishment call here, whereas the
                // mine-danger BigSuccess branches lower it through ChangeLocalDangerLvWithText
                // directly.
                BigFailPunishment(BigFailPunishmentType.AddDangerLv, 1);
                break;
            case EventInteractResult.BigFail:
                PlayerArmy.Instance.PlayerTalk("糟糕！触发了高等级警报");
                NGUITools.PlaySound(Resources.Load("Sound/Alarm") as AudioClip);
                BigFailPunishment(BigFailPunishmentType.AddDangerLv, 2);
                break;
        }
    }
    /// <summary>
    /// Behaves like CutWayOutDanger in every branch apart from dialogue. That includes the +20
    /// morale on BigSuccess, passing only on success, and the 1 or 2 danger increase with the alarm
    /// on failure.
    /// </summary>
    private void CarefullyPassDanger(EventInteractResult result)
    {
        switch (result)
        {
            case EventInteractResult.BigSuccess:
                PlayerArmy.Instance.PlayerTalk("这空档大得我们可以跑步通过！");
                PlayerArmy.Instance.ChangeFormationMor(20);
                PlayerPassNogoEvent();
                break;
            case EventInteractResult.Success:
                PlayerArmy.Instance.PlayerTalk("总算是过来了，满头大汗");
                PlayerPassNogoEvent();
                break;
            case EventInteractResult.Fail:
                PlayerArmy.Instance.PlayerTalk("糟糕！警报触发了");
                NGUITools.PlaySound(Resources.Load("Sound/Alarm") as AudioClip);
                BigFailPunishment(BigFailPunishmentType.AddDangerLv, 1);
                break;
            case EventInteractResult.BigFail:
                PlayerArmy.Instance.PlayerTalk("糟糕！触发了高等级警报");
                NGUITools.PlaySound(Resources.Load("Sound/Alarm") as AudioClip);
                BigFailPunishment(BigFailPunishmentType.AddDangerLv, 2);
                break;
        }
    }
    /// <summary>
    /// Danger-tier version of CutWithInte. BigSuccess pays a base-value material reward and passes,
    /// and Success passes. The failures raise danger by 1 or 2 with the alarm and leave the event
    /// unpassed.
    /// </summary>
    private void CutWithInteDanger(EventInteractResult result)
    {
        switch (result)
        {
            case EventInteractResult.BigSuccess:
                PlayerArmy.Instance.PlayerTalk("未免太过轻松了,顺便弄了些多余的材料");
                RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.material, GetBaseRewardValue()), GetEventItemPos());
                PlayerPassNogoEvent();
                break;
            case EventInteractResult.Success:
                PlayerArmy.Instance.PlayerTalk("修整出有效的通路了，我们走。");
                PlayerPassNogoEvent();
                break;
            case EventInteractResult.Fail:
                PlayerArmy.Instance.PlayerTalk("糟糕！警报触发了");
                NGUITools.PlaySound(Resources.Load("Sound/Alarm") as AudioClip);
                BigFailPunishment(BigFailPunishmentType.AddDangerLv, 1);
                break;
            case EventInteractResult.BigFail:
                PlayerArmy.Instance.PlayerTalk("糟糕！触发了高等级警报");
                NGUITools.PlaySound(Resources.Load("Sound/Alarm") as AudioClip);
                BigFailPunishment(BigFailPunishmentType.AddDangerLv, 2);
                break;
        }
    }
    /// <summary>
    /// Resolves cutting the power lines. Both success grades reward electronic resources,
    /// BigSuccess at twice the base value (for example 20 against 10). No grade calls
    /// PlayerPassNogoEvent. The failures trigger PlotController.PlotShock and an effect at the
    /// event position before the 1 or 2 HP loss.
    /// </summary>
    private void CutElec(EventInteractResult result)
    {
        switch (result)
        {
            case EventInteractResult.BigSuccess:
                PlayerArmy.Instance.PlayerTalk("通电线路已被切断,顺便弄了不少电子元件");
                RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.elec, GetBaseRewardValue() * 2), GetEventItemPos());
                break;
            case EventInteractResult.Success:
                PlayerArmy.Instance.PlayerTalk("通电线路已被切断");
                RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.elec, GetBaseRewardValue()), GetEventItemPos());
                break;
            case EventInteractResult.Fail:
                PlayerArmy.Instance.PlayerTalk("意外触电！我们受了轻伤");
                PlotController.Instance.PlotShock();
                // This overload takes a string after the position, while the missile handlers use
                // the position-only form.
                CreateExplodeAtPos(nowEventObject.transform.position, "电流");
                BigFailPunishment(BigFailPunishmentType.LoseHp, 1);
                break;
            case EventInteractResult.BigFail:
                PlayerArmy.Instance.PlayerTalk("意外触电！我们受了重伤");
                PlotController.Instance.PlotShock();
                CreateExplodeAtPos(nowEventObject.transform.position, "电流");
                BigFailPunishment(BigFailPunishmentType.LoseHp, 2);
                break;
        }
    }
    /// <summary>
    /// Resolves shooting at the electrical target. The shot sound always plays first. The success
    /// grades spawn their effect at GetNowEventColliderMiddle rather than at the object's transform
    /// position, and BigSuccess adds a base-value electronic reward. Fail changes nothing, and
    /// BigFail costs 1 HP.
    /// </summary>
    private void ShootElec(EventInteractResult result)
    {
        NGUITools.PlaySound(Resources.Load("Sound/WeaponSound/狙击步枪/3") as AudioClip);
        switch (result)
        {
            case EventInteractResult.BigSuccess:
                PlayerArmy.Instance.PlayerTalk("射击命中，目标已摧毁并掉落了少量元件");
                CreateExplodeAtPos(GetNowEventColliderMiddle(), "小爆炸");
                RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.elec, GetBaseRewardValue()), GetEventItemPos());
                break;
            case EventInteractResult.Success:
                PlayerArmy.Instance.PlayerTalk("射击命中，目标已摧毁");
                CreateExplodeAtPos(GetNowEventColliderMiddle(), "小爆炸");
                break;
            case EventInteractResult.Fail:
                PlayerArmy.Instance.PlayerTalk("未命中");
                break;
            case EventInteractResult.BigFail:
                PlayerArmy.Instance.PlayerTalk("打中队友了！");
                BigFailPunishment(BigFailPunishmentType.LoseHp, 1);
                break;
        }
    }

    /// <summary>
    /// Resolves setting off a mine from a distance. Every grade spawns the mine effect at the event
    /// and calls PlayerPassNogoEvent, so the path always opens. The grade picks between +20 morale,
    /// nothing, or 2 or 3 HP loss.
    /// </summary>
    private void CutWayOutMine(EventInteractResult result)
    {
        switch (result)
        {
            case EventInteractResult.BigSuccess:
                PlayerArmy.Instance.PlayerTalk("比想象中容易很多");
                PlayerArmy.Instance.ChangeFormationMor(20);
                CreateExplodeAtPos(nowEventObject.transform.position, "地雷爆炸");
                PlayerPassNogoEvent();
                break;
            case EventInteractResult.Success:
                PlayerArmy.Instance.PlayerTalk("引爆成功，继续前进");
                CreateExplodeAtPos(nowEventObject.transform.position, "地雷爆炸");
                PlayerPassNogoEvent();
                break;
            case EventInteractResult.Fail:
                PlayerArmy.Instance.PlayerTalk("靠的太近了！我们受到了不小的冲击");
                // The failure grades still pass the event; the only difference from success is the
                // HP penalty.
                CreateExplodeAtPos(nowEventObject.transform.position, "地雷爆炸");
                BigFailPunishment(BigFailPunishmentType.LoseHp, 2);
                PlayerPassNogoEvent();
                break;
            case EventInteractResult.BigFail:
                PlayerArmy.Instance.PlayerTalk("靠的太近了！我们伤亡惨重！");
                CreateExplodeAtPos(nowEventObject.transform.position, "地雷爆炸");
                BigFailPunishment(BigFailPunishmentType.LoseHp, 3);
                PlayerPassNogoEvent();
                break;
        }
    }
    /// <summary>
    /// Resolves walking through the minefield carefully. The success grades pass with no explosion,
    /// and BigSuccess adds 20 morale. The failure grades explode and cost 2 or 3 HP, but still pass
    /// the event.
    /// </summary>
    private void CarefullyPassMine(EventInteractResult result)
    {
        switch (result)
        {
            case EventInteractResult.BigSuccess:
                PlayerArmy.Instance.PlayerTalk("比想象中容易很多");
                PlayerArmy.Instance.ChangeFormationMor(20);
                PlayerPassNogoEvent();
                break;
            case EventInteractResult.Success:
                PlayerArmy.Instance.PlayerTalk("好险，就差那么一点");
                PlayerPassNogoEvent();
                break;
            case EventInteractResult.Fail:
                PlayerArmy.Instance.PlayerTalk("踩到地雷了！我们受到了不小的冲击");
                CreateExplodeAtPos(nowEventObject.transform.position, "地雷爆炸");
                BigFailPunishment(BigFailPunishmentType.LoseHp, 2);
                PlayerPassNogoEvent();
                break;
            case EventInteractResult.BigFail:
                PlayerArmy.Instance.PlayerTalk("踩到地雷了！我们伤亡惨重！");
                CreateExplodeAtPos(nowEventObject.transform.position, "地雷爆炸");
                BigFailPunishment(BigFailPunishmentType.LoseHp, 3);
                PlayerPassNogoEvent();
                break;
        }
    }
    /// <summary>
    /// Matches CarefullyPassMine on the failure grades. On BigSuccess it gives a base-value
    /// material reward instead of morale.
    /// </summary>
    private void CutWithInteMine(EventInteractResult result)
    {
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
                PlayerArmy.Instance.PlayerTalk("排雷失败了！我们受到了不小的冲击");
                CreateExplodeAtPos(nowEventObject.transform.position, "地雷爆炸");
                BigFailPunishment(BigFailPunishmentType.LoseHp, 2);
                PlayerPassNogoEvent();
                break;
            case EventInteractResult.BigFail:
                PlayerArmy.Instance.PlayerTalk("排雷失败了！我们伤亡惨重！");
                CreateExplodeAtPos(nowEventObject.transform.position, "地雷爆炸");
                BigFailPunishment(BigFailPunishmentType.LoseHp, 3);
                PlayerPassNogoEvent();
                break;
        }
    }
    /// <summary>
    /// Resolves pushing through and absorbing the blast. The mine always explodes and the event
    /// always passes. HP loss steps 0, 1, 2, 3 from BigSuccess to BigFail, so even Success has a
    /// cost.
    /// </summary>
    private void ManagePassMine(EventInteractResult result)
    {
        switch (result)
        {
            case EventInteractResult.BigSuccess:
                PlayerArmy.Instance.PlayerTalk("地雷引爆了！但没有穿透我们的防护");
                CreateExplodeAtPos(nowEventObject.transform.position, "地雷爆炸");
                PlayerPassNogoEvent();
                break;
            case EventInteractResult.Success:
                PlayerArmy.Instance.PlayerTalk("地雷引爆了！所幸只是轻伤");
                CreateExplodeAtPos(nowEventObject.transform.position, "地雷爆炸");
                BigFailPunishment(BigFailPunishmentType.LoseHp, 1);
                PlayerPassNogoEvent();
                break;
            case EventInteractResult.Fail:
                PlayerArmy.Instance.PlayerTalk("地雷引爆了！我们受到了不小的冲击");
                CreateExplodeAtPos(nowEventObject.transform.position, "地雷爆炸");
                BigFailPunishment(BigFailPunishmentType.LoseHp, 2);
                PlayerPassNogoEvent();
                break;
            case EventInteractResult.BigFail:
                PlayerArmy.Instance.PlayerTalk("地雷引爆了！我们伤亡惨重！");
                CreateExplodeAtPos(nowEventObject.transform.position, "地雷爆炸");
                BigFailPunishment(BigFailPunishmentType.LoseHp, 3);
                PlayerPassNogoEvent();
                break;
        }
    }

    /// <summary>
    /// Wound-type counterpart of CutWayOutMine. It follows the same flow and always passes, but the
    /// failure grades apply BigFailPunishmentType.GetWound with 1 or 2 instead of HP loss, and the
    /// effect call uses a different string.
    /// </summary>
    private void CutWayOutMineWound(EventInteractResult result)
    {
        switch (result)
        {
            case EventInteractResult.BigSuccess:
                PlayerArmy.Instance.PlayerTalk("比想象中容易很多");
                PlayerArmy.Instance.ChangeFormationMor(20);
                CreateExplodeAtPos(nowEventObject.transform.position, "猛毒");
                PlayerPassNogoEvent();
                break;
            case EventInteractResult.Success:
                PlayerArmy.Instance.PlayerTalk("引爆成功，继续前进");
                CreateExplodeAtPos(nowEventObject.transform.position, "猛毒");
                PlayerPassNogoEvent();
                break;
            case EventInteractResult.Fail:
                PlayerArmy.Instance.PlayerTalk("靠的太近了！我们受到了不小的冲击");
                CreateExplodeAtPos(nowEventObject.transform.position, "猛毒");
                BigFailPunishment(BigFailPunishmentType.GetWound, 1);
                PlayerPassNogoEvent();
                break;
            case EventInteractResult.BigFail:
                PlayerArmy.Instance.PlayerTalk("靠的太近了！我们伤亡惨重！");
                CreateExplodeAtPos(nowEventObject.transform.position, "猛毒");
                BigFailPunishment(BigFailPunishmentType.GetWound, 2);
                PlayerPassNogoEvent();
                break;
        }
    }
    /// <summary>
    /// CarefullyPassMine with GetWound 1 or 2 on failure in place of HP loss. The success grades
    /// spawn no effect.
    /// </summary>
    private void CarefullyPassMineWound(EventInteractResult result)
    {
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
                PlayerArmy.Instance.PlayerTalk("踩到地雷了！我们受到了不小的冲击");
                CreateExplodeAtPos(nowEventObject.transform.position, "猛毒");
                BigFailPunishment(BigFailPunishmentType.GetWound, 1);
                PlayerPassNogoEvent();
                break;
            case EventInteractResult.BigFail:
                PlayerArmy.Instance.PlayerTalk("踩到地雷了！我们伤亡惨重！");
                CreateExplodeAtPos(nowEventObject.transform.position, "猛毒");
                BigFailPunishment(BigFailPunishmentType.GetWound, 2);
                PlayerPassNogoEvent();
                break;
        }
    }
    /// <summary>
    /// CutWithInteMine with GetWound penalties on failure. BigSuccess still yields a base-value
    /// material reward, and every grade passes the event.
    /// </summary>
    private void CutWithInteMineWound(EventInteractResult result)
    {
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
                PlayerArmy.Instance.PlayerTalk("排雷失败了！我们受到了不小的冲击");
                CreateExplodeAtPos(nowEventObject.transform.position, "猛毒");
                BigFailPunishment(BigFailPunishmentType.GetWound, 1);
                PlayerPassNogoEvent();
                break;
            case EventInteractResult.BigFail:
                PlayerArmy.Instance.PlayerTalk("排雷失败了！我们伤亡惨重！");
                CreateExplodeAtPos(nowEventObject.transform.position, "猛毒");
                BigFailPunishment(BigFailPunishmentType.GetWound, 2);
                PlayerPassNogoEvent();
                break;
        }
    }
    /// <summary>
    /// Counterpart of ManagePassMine, with the effect and the pass on every grade. GetWound amounts
    /// step 0, 1, 2, 3 from BigSuccess to BigFail.
    /// </summary>
    private void ManagePassMineWound(EventInteractResult result)
    {
        switch (result)
        {
            case EventInteractResult.BigSuccess:
                PlayerArmy.Instance.PlayerTalk("地雷引爆了！但没有穿透我们的防护");
                CreateExplodeAtPos(nowEventObject.transform.position, "猛毒");
                PlayerPassNogoEvent();
                break;
            case EventInteractResult.Success:
                PlayerArmy.Instance.PlayerTalk("地雷引爆了！所幸只是轻伤");
                CreateExplodeAtPos(nowEventObject.transform.position, "猛毒");
                BigFailPunishment(BigFailPunishmentType.GetWound, 1);
                PlayerPassNogoEvent();
                break;
            case EventInteractResult.Fail:
                PlayerArmy.Instance.PlayerTalk("地雷引爆了！我们受到了不小的冲击");
                CreateExplodeAtPos(nowEventObject.transform.position, "猛毒");
                BigFailPunishment(BigFailPunishmentType.GetWound, 2);
                PlayerPassNogoEvent();
                break;
            case EventInteractResult.BigFail:
                PlayerArmy.Instance.PlayerTalk("地雷引爆了！我们伤亡惨重！");
                CreateExplodeAtPos(nowEventObject.transform.position, "猛毒");
                BigFailPunishment(BigFailPunishmentType.GetWound, 3);
                PlayerPassNogoEvent();
                break;
        }
    }

    /// <summary>
    /// Alarm-mine handler in which every grade passes the event. The grades move the local danger
    /// level in both directions: BigSuccess lowers it by 1 through ChangeLocalDangerLvWithText,
    /// while Fail or BigFail raise it by 1 or 2 through BigFailPunishment. One interaction
    /// therefore spans a requested swing of up to 3 levels.
    /// </summary>
    private void CutWayOutMineDanger(EventInteractResult result)
    {
        switch (result)
        {
            case EventInteractResult.BigSuccess:
                PlayerArmy.Instance.PlayerTalk("修改警报器参数，本地危险度下降了");
                ChangeLocalDangerLvWithText(-1);
                PlayerPassNogoEvent();
                // The success grades each play their own clip after passing, while the failure
                // branches play the alarm before applying the danger increase.
                NGUITools.PlaySound(Resources.Load("Sound/Radar") as AudioClip);
                break;
            case EventInteractResult.Success:
                PlayerArmy.Instance.PlayerTalk("警报触发前砸烂了地雷，继续前进");
                PlayerPassNogoEvent();
                NGUITools.PlaySound(Resources.Load("Sound/TearDown") as AudioClip);
                break;
            case EventInteractResult.Fail:
                PlayerArmy.Instance.PlayerTalk("警报触发！看来一路上会更加艰险了");
                CreateExplodeAtPos(nowEventObject.transform.position, "警报灯");
                NGUITools.PlaySound(Resources.Load("Sound/Alarm") as AudioClip);
                // Fail still passes the event here, unlike CutWayOutDanger, where a failure leaves
                // it in place.
                BigFailPunishment(BigFailPunishmentType.AddDangerLv, 1);
                PlayerPassNogoEvent();
                break;
            case EventInteractResult.BigFail:
                PlayerArmy.Instance.PlayerTalk("这下糟了，触发了高等级的警报！");
                CreateExplodeAtPos(nowEventObject.transform.position, "警报灯");
                NGUITools.PlaySound(Resources.Load("Sound/Alarm") as AudioClip);
                BigFailPunishment(BigFailPunishmentType.AddDangerLv, 2);
                PlayerPassNogoEvent();
                break;
        }
    }
    /// <summary>
    /// Careful-pass version of the alarm mine. The success grades never touch the danger level, and
    /// BigSuccess only adds 20 morale. The failure grades match CutWayOutMineDanger, raising danger
    /// by 1 or 2 and still passing.
    /// </summary>
    private void CarefullyPassMineDanger(EventInteractResult result)
    {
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
                PlayerArmy.Instance.PlayerTalk("触发警报！看来一路上会更加艰险了");
                CreateExplodeAtPos(nowEventObject.transform.position, "警报灯");
                NGUITools.PlaySound(Resources.Load("Sound/Alarm") as AudioClip);
                BigFailPunishment(BigFailPunishmentType.AddDangerLv, 1);
                PlayerPassNogoEvent();
                break;
            case EventInteractResult.BigFail:
                PlayerArmy.Instance.PlayerTalk("这下糟了，触发了高等级的警报！");
                CreateExplodeAtPos(nowEventObject.transform.position, "警报灯");
                NGUITools.PlaySound(Resources.Load("Sound/Alarm") as AudioClip);
                BigFailPunishment(BigFailPunishmentType.AddDangerLv, 2);
                PlayerPassNogoEvent();
                break;
        }
    }
    /// <summary>
    /// Matches CutWayOutMineDanger, except that BigSuccess plays no clip when lowering danger and
    /// Success plays no clip at all.
    /// </summary>
    private void CutWithInteMineDanger(EventInteractResult result)
    {
        switch (result)
        {
            case EventInteractResult.BigSuccess:
                PlayerArmy.Instance.PlayerTalk("成功修改地雷参数，现在它为我们服务了");
                // The -1 here mirrors the +1 of the Fail branch. From a level of 3, the requested
                // change is to 2 on BigSuccess versus 4 on Fail.
                ChangeLocalDangerLvWithText(-1);
                PlayerPassNogoEvent();
                break;
            case EventInteractResult.Success:
                PlayerArmy.Instance.PlayerTalk("排雷成功，继续前进");
                PlayerPassNogoEvent();
                break;
            case EventInteractResult.Fail:
                PlayerArmy.Instance.PlayerTalk("排雷失败！看来一路上会更加艰险了");
                CreateExplodeAtPos(nowEventObject.transform.position, "警报灯");
                NGUITools.PlaySound(Resources.Load("Sound/Alarm") as AudioClip);
                BigFailPunishment(BigFailPunishmentType.AddDangerLv, 1);
                PlayerPassNogoEvent();
                break;
            case EventInteractResult.BigFail:
                PlayerArmy.Instance.PlayerTalk("这下糟了，触发了高等级的警报！");
                CreateExplodeAtPos(nowEventObject.transform.position, "警报灯");
                NGUITools.PlaySound(Resources.Load("Sound/Alarm") as AudioClip);
                BigFailPunishment(BigFailPunishmentType.AddDangerLv, 2);
                PlayerPassNogoEvent();
                break;
        }
    }
}
