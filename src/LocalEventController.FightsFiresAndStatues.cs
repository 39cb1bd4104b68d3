/*
 * Resolves the outcome of event choices at the current event point held in nowEventObject. Each
 * handler takes one EventInteractResult (BigSuccess, Success, Fail or BigFail) and combines player
 * and NPC dialogue with rewards, morale, resist-strength changes, buffs, fights, explosion effects
 * and penalties. Penalties go through BigFailPunishment, which picks one flag from a mask and
 * scales its amount by dangerLv and a multiplier. Buffs go through EventAddBuffManager, which
 * scales a copy of a named template. Every AttackEnemy overload ends in the five-argument version,
 * which either fights the NpcArmy already on the event object or spawns a new enemy next to it.
 * nowEventObject must be set before any handler runs.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public partial class LocalEventController : MonoBehaviour {

    /// <summary>
    /// 执行什么样的大失败惩罚，返回实际执行的惩罚类型
    /// </summary>
    /// <param name="punishmentType">大失败惩罚类型（可以同时包含多个）</param>
    /// <param name="multi">惩罚倍率（因事件而异）</param>
    public BigFailPunishmentType BigFailPunishment(BigFailPunishmentType punishmentType, float multi = 1f)
    {
        // Only one punishment is applied per call, even when the mask holds several flags.
        BigFailPunishmentType resultType;
        int valueBox = 0;
        List<BigFailPunishmentType> thisTypeList = new List<BigFailPunishmentType>();
        // Tests bit 2^i for each i below the number of enum names. This assumes each flag is a
        // power of two and that flag i sits at bit i.
        for (int i = 0; i < System.Enum.GetNames(typeof(BigFailPunishmentType)).Length; i++)
        {
            // Mathf.Pow returns a float, so it is cast back to int before the mask test. For
            // example, a mask holding bits 1 and 4 adds exactly those two values to the list.
            if (((int)punishmentType & (int)Mathf.Pow(2, i)) == (int)Mathf.Pow(2, i))
            {
                thisTypeList.Add((BigFailPunishmentType)(int)Mathf.Pow(2, i));
            }
        }
        // Each collected flag has an equal chance. If no tested bit is set, the list is empty and
        // indexing it throws, so callers must pass at least one valid flag.
        resultType = thisTypeList[Random.Range(0, thisTypeList.Count)];
        switch (resultType)
        {
            case BigFailPunishmentType.LoseHp:
                // The base damage is drawn between 10+dangerLv and 20+dangerLv, then multiplied by
                // multi. For example, with dangerLv 0 and multi 0.5 it falls roughly between 5 and
                // 10.
                PlayerArmy.Instance.FormationTakeDamage(Random.Range(10 + dangerLv, 20 + dangerLv) * multi);
                break;
            case BigFailPunishmentType.LoseMor:
                // The range is negative, so a larger multi pushes morale down further. With multi
                // 2, the loss is roughly 40 to 80.
                PlayerArmy.Instance.ChangeFormationMor(Random.Range(-40, -20) * multi);
                break;
            case BigFailPunishmentType.GetWound:
                // The wound range grows by 2 per danger level and is rounded to an int after
                // scaling.
                PlayerArmy.Instance.FormationChangeWound(Mathf.RoundToInt(Random.Range(20 + 2 * dangerLv, 40 + 2 * dangerLv) * multi));
                break;
            case BigFailPunishmentType.LoseMoney:
                // Resource id 0 is used both in GetResource and as the popup tag, so the label
                // from ResourceTypeName[0] matches what was taken. With dangerLv 5 and multi 1.5,
                // a draw of 24 costs 36.
                valueBox = Mathf.RoundToInt(Random.Range(10 + 2 * dangerLv, 30 + 2 * dangerLv) * multi);
                RePlayer.Instance.CostItem(new GetResource(0, valueBox));
                PopInfoManager.Instance.AddInfoTab("0", LTLocalization.GetText(GlobalData.ResourceTypeName[0]) + GlobalData.LabelNegativeColor + "-" + valueBox.ToString());
                break;
            case BigFailPunishmentType.LoseSupply:
                valueBox = Mathf.RoundToInt(Random.Range(10 + 2 * dangerLv, 30 + 2 * dangerLv) * multi);
                RePlayer.Instance.CostItem(new GetResource(1, valueBox));
                PopInfoManager.Instance.AddInfoTab("1", LTLocalization.GetText(GlobalData.ResourceTypeName[1]) + GlobalData.LabelNegativeColor + "-" + valueBox.ToString());
                break;
            case BigFailPunishmentType.LoseOil:
                // This amount grows by 1 for every 5 danger levels instead of per level.
                valueBox = Mathf.RoundToInt(Random.Range(1 + dangerLv / 5, 4 + dangerLv / 5) * multi);
                RePlayer.Instance.CostItem(new GetResource(2, valueBox));
                PopInfoManager.Instance.AddInfoTab("2", LTLocalization.GetText(GlobalData.ResourceTypeName[2]) + GlobalData.LabelNegativeColor + "-" + valueBox.ToString());
                break;
            case BigFailPunishmentType.LoseMaterial:
                valueBox = Mathf.RoundToInt(Random.Range(1 + dangerLv / 5, 4 + dangerLv / 5) * multi);
                int thisMaterialType = 10 + Random.Range(0, 4);
                RePlayer.Instance.CostItem(new GetResource(thisMaterialType, valueBox));
                PopInfoManager.Instance.AddInfoTab(thisMaterialType.ToString(), LTLocalization.GetText(GlobalData.MaterialTypeName[thisMaterialType - 10]) + GlobalData.LabelNegativeColor + "-" + valueBox.ToString());
                break;
            case BigFailPunishmentType.LoseExp:
                // Each hero gets a separately drawn loss, so heroes can lose different amounts.
                // The amount is passed as negative experience.
                for (int i = 0; i < PlayerArmy.Instance.heroSkeleton.Count; i++)
                {
                    valueBox = Mathf.RoundToInt(Random.Range(10 + 2 * dangerLv, 20 + 2 * dangerLv) * multi);
                    RePlayer.Instance.GetExp(PlayerArmy.Instance.heroSkeleton[i].GetComponent<Hero>().heroData, -valueBox, true);
                }
                break;
            case BigFailPunishmentType.LoseTreasureLv:
                // The multiplier is rounded but never drops below 1. Multi 0.4 still gives 1, and
                // multi 2.6 gives 3.
                valueBox = Mathf.Max(1, Mathf.RoundToInt(multi));
                ChangeLocalTreasureLvWithText(-valueBox);
                break;
            case BigFailPunishmentType.AddDangerLv:
                valueBox = Mathf.Max(1, Mathf.RoundToInt(multi));
                ChangeLocalDangerLvWithText(valueBox);
                break;
            case BigFailPunishmentType.LoseResistStrength:
                valueBox = Mathf.Max(1, Mathf.RoundToInt(multi));
                ReGameController.Instance.ChangeResistStrength(-valueBox);
                break;
        }
        // Returns the single flag that was applied, which is not the mask that was passed in.
        return resultType;

    }

    /// <summary>
    /// Adds the named buff from eventBuffData to the team, for the time its data holds.
    /// </summary>
    public HeroBuffData EventAddBuffManager(string buffName)
    {
        // If no buff has this name, the duration falls back to 0. The overload below then repeats
        // the lookup.
        HeroBuffData buff = eventBuffData.Find(b => b.name == buffName);
        return EventAddBuffManager(buffName, buff != null ? buff.time : 0f);
    }

    /// <summary>
    /// Adds the named buff from eventBuffData to the team for the given hours; its effects are
    /// multiplied by level. A name the data lacks still adds a buff of that name, with no effect.
    /// </summary>
    public HeroBuffData EventAddBuffManager(string buffName, float hours, int level = 1)
    {
        HeroBuffData template = eventBuffData.Find(b => b.name == buffName);
        // Scaling is applied to the object returned by Clone, so the entry in eventBuffData is not
        // multiplied. An unknown name gets a default HeroBuffData whose fields stay at their
        // defaults.
        HeroBuffData buff = template != null ? (HeroBuffData)template.Clone() : new HeroBuffData();
        buff.name = buffName;
        buff.time = hours;
        // With level 2, changeHp, changeMor, changeWound and speAddData are all doubled. Level 1
        // leaves them unchanged.
        buff.changeHp *= level;
        buff.changeMor *= level;
        buff.changeWound *= level;
        buff.speAddData = buff.speAddData * level;
        // Returns whatever TeamAddBuff returns for the scaled buff.
        return RePlayer.Instance.PlayerData.TeamAddBuff(buff);
    }

    /// <summary>
    /// Fights with no advantage, using the boss level stored on the current event point.
    /// </summary>
    private void AttackEnemy() {
        AttackEnemy(false);
    }

    private void AttackEnemy(bool createNewEnemy)
    {
        AttackEnemy(createNewEnemy, nowEventObject.GetComponent<EventPointData>().eventBosslv);
    }

    /// <summary>
    /// FightAdvantage.none with strength 0 means neither side gets an opening bonus.
    /// </summary>
    private void AttackEnemy(bool createNewEnemy , int bossLv) {
        AttackEnemy(createNewEnemy, bossLv, false, FightAdvantage.none, 0);
    }

    private void AttackEnemy(bool createNewEnemy, bool isPlayerAdvantage, FightAdvantage advType, float advNum)
    {
        AttackEnemy(createNewEnemy, nowEventObject.GetComponent<EventPointData>().eventBosslv, isPlayerAdvantage, advType, advNum);
    }

    private void AttackEnemy(bool createNewEnemy, int bossLv, bool isPlayerAdvantage, FightAdvantage advType, float advNum)
    {
        // An NpcArmy that already sits on the event object is fought directly. A new enemy is
        // spawned only when createNewEnemy is true or no such component exists.
        if (!createNewEnemy && nowEventObject.GetComponent<NpcArmy>() != null)
        {
            //生成敌对商队对战（叙事类事件）
             FightController.Instance.FightingPrepare(nowEventObject.GetComponent<NpcArmy>(), isPlayerAdvantage, advType, advNum);
        }
        else
        {
            //生成特殊敌兵之后对战（例如营寨部落遭遇，陷阱等）
            GameObject thisEnemy = NGUITools.AddChild(nowEventObject.transform.parent.gameObject, AreaGameController.Instance.enemyPrefabData[0].eventPrefab);
            // The enemy keeps the event point's x position, but y and z are fixed at -2.5 in the
            // parent's local space.
            thisEnemy.transform.localPosition = new Vector3(nowEventObject.transform.localPosition.x, -2.5f, -2.5f);
            // The spawned army stores a reference back to its event point, together with the
            // requested boss level, before it is initialised.
            thisEnemy.GetComponent<NpcArmy>().sourceEventPoint = nowEventObject.GetComponent<EventPointData>();
            thisEnemy.GetComponent<NpcArmy>().bossLv = bossLv;
            // The event is ended before the new army is initialised, meets the player and enters
            // fight preparation. Keep this order when adding steps.
            EventEnd();
            thisEnemy.GetComponent<NpcArmy>().InitNpcArmy();
            thisEnemy.GetComponent<NpcArmy>().MeetPlayer();
            FightController.Instance.FightingPrepare(thisEnemy.GetComponent<NpcArmy>(), isPlayerAdvantage, advType, advNum);
        }
    }

    /// <summary>
    /// createNewEnemy is always false here, so callers such as SneakAttackEnemy fight the event
    /// object's own NpcArmy when it has one. The first bool is the advantage flag.
    /// </summary>
    private void AttackEnemy(bool isPlayerAdvantage, FightAdvantage advType, float advNum)
    {
        AttackEnemy(false, nowEventObject.GetComponent<EventPointData>().eventBosslv, isPlayerAdvantage, advType, advNum);
    }

    private void SneakAttackEnemy(EventInteractResult result) {
        // On success the player gets the sneak-attack advantage, at strength 2 for BigSuccess and
        // 1 for Success. On failure the same advantage goes to the enemy at the matching strength.
        switch (result) {
            case EventInteractResult.BigSuccess:
                PlayerArmy.Instance.PlayerTalk("已经非常接近敌人背部了");
                // This call matches the (bool, FightAdvantage, float) overload, so true means
                // player advantage, not a newly spawned enemy.
                AttackEnemy(true, FightAdvantage.sneakAttack, 2);
                break;
            case EventInteractResult.Success:
                PlayerArmy.Instance.PlayerTalk("偷偷接近了敌人背部");
                AttackEnemy(true, FightAdvantage.sneakAttack, 1);
                break;
            case EventInteractResult.Fail:
                PlayerArmy.Instance.PlayerTalk("唔，被发现了吗");
                AttackEnemy(false, FightAdvantage.sneakAttack, 1);
                NpcTalk("你们还太嫩了点");
                break;
            case EventInteractResult.BigFail:
                PlayerArmy.Instance.PlayerTalk("行动暴露了！这是个圈套");
                AttackEnemy(false, FightAdvantage.sneakAttack, 2);
                NpcTalk("中计了，我们上吧");
                break;
        }
    }

    private void ExplodeEnemy(EventInteractResult result) {
        // Follows the same pattern as the sneak attack, but the advantage type is explode. The
        // side that gets it is flipped on Fail and BigFail.
        switch (result) {
            case EventInteractResult.BigSuccess:
                AttackEnemy(true, FightAdvantage.explode, 2);
                PlayerArmy.Instance.PlayerTalk("炸药陷阱设置到敌方脚底了");
                break;
            case EventInteractResult.Success:
                AttackEnemy(true, FightAdvantage.explode, 1);
                PlayerArmy.Instance.PlayerTalk("炸药陷阱设置成功");
                break;
            case EventInteractResult.Fail:
                AttackEnemy(false, FightAdvantage.explode, 1);
                PlayerArmy.Instance.PlayerTalk("糟糕，炸药设置到我们这边了！");
                NpcTalk("真是作茧自缚");
                break;
            case EventInteractResult.BigFail:
                AttackEnemy(false, FightAdvantage.explode, 2);
                PlayerArmy.Instance.PlayerTalk("糟糕，炸药设置到自己脚底下了！");
                NpcTalk("革命党都像你们这么蠢吗？");
                break;
        }
    }

    private void SlipAway(EventInteractResult result)
    {
        switch (result)
        {
            // BigSuccess passes the blocked point and also grants one random resource from the
            // listed categories, worth the base reward value.
            case EventInteractResult.BigSuccess:
                PlayerArmy.Instance.PlayerTalk("轻松溜了过去！顺便还拿了点东西");
                PlayerPassNogoEvent();
                RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.money | RewardTypeLimit.supply | RewardTypeLimit.oil | RewardTypeLimit.material | RewardTypeLimit.med, GetBaseRewardValue()), GetEventItemPos());
                break;
            case EventInteractResult.Success:
                PlayerPassNogoEvent();
                PlayerArmy.Instance.PlayerTalk("趁着敌人不注意，总算是溜过来了");
                break;
            // A failed slip ends in a fight where the enemy has the sneak-attack advantage.
            case EventInteractResult.Fail:
                PlayerArmy.Instance.PlayerTalk("糟糕，被发现了");
                AttackEnemy(false, FightAdvantage.sneakAttack, 1);
                break;
            case EventInteractResult.BigFail:
                PlayerArmy.Instance.PlayerTalk("敌人早就发现了我们，这是个圈套！");
                AttackEnemy(false, FightAdvantage.sneakAttack, 2);
                break;
        }
    }

    private void BuyFakeCaravan(EventInteractResult result) {
        switch (result) {
            // Only the two success results have a case here. Fail and BigFail skip the switch but
            // still reach the PlotShock and EventEnd calls below.
            case EventInteractResult.BigSuccess:
                PlayerArmy.Instance.PlayerTalk("这个商队是强盗伪装的！还好我们有所准备");
                AttackEnemy(true, FightAdvantage.sneakAttack, 1); 
                NpcTalk("暴露了吗？我早说这是个馊主意");
                break;
            case EventInteractResult.Success:
                PlayerArmy.Instance.PlayerTalk("糟糕，这个商队是强盗伪装的！");
                AttackEnemy(false, FightAdvantage.sneakAttack, 2);
                NpcTalk("比起做生意，我更希望你们直接把钱交出来");
                break;
        }
        // Runs for every result, after any fight has been prepared.
        PlotController.Instance.PlotShock();
        EventEnd();
    }

    public void CreateExplodeAtPos(Vector3 pos)
    {
        // Uses the default effect prefab name, parented to the current event object.
        CreateExplodeAtPos(pos, "炸药爆炸");
    }

    public void CreateExplodeAtPos(Vector3 pos, string explodeName) {
        CreateExplodeAtPos(pos, nowEventObject, explodeName);
    }

    public void CreateExplodeAtPos(Vector3 pos, GameObject parent, string explodeName) {
        // The prefab is loaded by name from Resources under SpePrefab. The name must match an
        // asset there for NGUITools.AddChild to receive a prefab.
        GameObject thisExplode = NGUITools.AddChild(parent, Resources.Load("SpePrefab/" + explodeName) as GameObject);
        // Sets the world position, not the local one, and forces z to -9 whatever z was passed in.
        thisExplode.transform.position = new Vector3(pos.x, pos.y, -9);
        thisExplode.AddComponent<DestructWhenDisable>();
    }

    //玩家通过禁行事件
    private void PlayerPassNogoEvent()
    {
        // Passing a blocked event point is handed entirely to AreaGameController.PlayerGo.
        AreaGameController.Instance.PlayerGo();
    }

    private void PutOnFire(EventInteractResult result){
        switch (result)
        {
            // Only the two success results set the point on fire. BigSuccess gives twice the
            // morale of Success (40 against 20).
            case EventInteractResult.BigSuccess:
                PlayerArmy.Instance.PlayerTalk("哈哈哈！火焰冲上了十几米高！");
                PlayerArmy.Instance.ChangeFormationMor(40);
                nowEventObject.GetComponent<EventPointData>().StartFire();
                break;
            case EventInteractResult.Success:
                PlayerArmy.Instance.PlayerTalk("点火成功！继续前进吧");
                PlayerArmy.Instance.ChangeFormationMor(20);
                nowEventObject.GetComponent<EventPointData>().StartFire();
                break;
            case EventInteractResult.Fail:
                PlayerArmy.Instance.PlayerTalk("怎么都点不起火");
                break;
            case EventInteractResult.BigFail:
                PlayerArmy.Instance.PlayerTalk("火焰失控，队员被烧伤了！");
                BigFailPunishment(BigFailPunishmentType.GetWound, 1);
                break;
        }
    }

    private void PutOutFire(EventInteractResult result)
    {
        switch (result)
        {
            // Both successes clear isOnFire and call SetNowEvent again with the same event data,
            // so the point is refreshed in its extinguished state.
            case EventInteractResult.BigSuccess:
                PlayerArmy.Instance.PlayerTalk("轻松控制住了火势，真是值得庆祝");
                PlayerArmy.Instance.ChangeFormationMor(25);
                ReGameController.Instance.ChangeResistStrength(0.2f);
                nowEventObject.GetComponent<EventPointData>().isOnFire = false;
                nowEventObject.GetComponent<EventPointData>().SetNowEvent(nowEventObject.GetComponent<EventPointData>().nowEventData);
                ReGameDataController.playerPrefData.playerPrefData.SetKey("AchData14", ReGameDataController.playerPrefData.playerPrefData.GetInt("AchData14") + 1);
                break;
            case EventInteractResult.Success:
                PlayerArmy.Instance.PlayerTalk("有些惊险，不过总算成功扑灭了大火");
                ReGameController.Instance.ChangeResistStrength(0.2f);
                nowEventObject.GetComponent<EventPointData>().isOnFire = false;
                nowEventObject.GetComponent<EventPointData>().SetNowEvent(nowEventObject.GetComponent<EventPointData>().nowEventData);
                // A plain Success still costs HP, at half the usual punishment multiplier.
                BigFailPunishment(BigFailPunishmentType.LoseHp, 0.5f);
                ReGameDataController.playerPrefData.playerPrefData.SetKey("AchData14", ReGameDataController.playerPrefData.playerPrefData.GetInt("AchData14") + 1);
                break;
            case EventInteractResult.Fail:
                PlayerArmy.Instance.PlayerTalk("火势越来越大，队员被烧伤了");
                BigFailPunishment(BigFailPunishmentType.LoseHp, 1);
                break;
            case EventInteractResult.BigFail:
                PlayerArmy.Instance.PlayerTalk("火势太过凶猛，我们损伤惨重，撤退！");
                BigFailPunishment(BigFailPunishmentType.LoseHp, 2);
                // Only BigFail ends the event, so after a plain Fail the player stays at the
                // burning point.
                EventEnd();
                break;
        }
        // Both failures add the smoke buff by name. Fail lasts 12 hours and BigFail 24; the int 24
        // is converted to float.
        if (result == EventInteractResult.BigFail || result == EventInteractResult.Fail)
        {
            EventAddBuffManager("烟熏火燎", (result == EventInteractResult.Fail)?12f:24);
        }

    }

    private void AirplaneHelpPutOutFire(EventInteractResult result)
    {
        int addInt = 0;
        switch (result)
        {
            case EventInteractResult.BigSuccess:
                PlayerArmy.Instance.PlayerTalk("无人机喷洒了高效灭火泡沫，火势大大减弱了");
                // The bonus is 10 plus the drone part rate times the part level, truncated to int.
                // For example, with rate 2.5 and level 3 it is 10 + 7 = 17, and BigSuccess doubles
                // it to 34.
                addInt = 2*(10 + (int)(GlobalData.PlaneSkillPartAddRate[0] * (float)ReGameController.Instance.worldData.planeSkillData.partLv[0]));
                break;
            case EventInteractResult.Success:
                PlayerArmy.Instance.PlayerTalk("无人机喷洒了高效灭火泡沫，火势减弱了不少");
                addInt = 10 + (int)(GlobalData.PlaneSkillPartAddRate[0] * (float)ReGameController.Instance.worldData.planeSkillData.partLv[0]);
                break;
        }
        // Adds the bonus to the baseChance of every choice in the current event data in place, so
        // it persists for later choices at this point. Fail and BigFail leave addInt at 0.
        for (int i = 0; i < nowEventObject.GetComponent<EventPointData>().nowEventData.eventChoices.Length; i++)
        {
            nowEventObject.GetComponent<EventPointData>().nowEventData.eventChoices[i].baseChance += addInt;
        }
        // The popup is shown for every result, so a failed drone attempt reports +0%.
        PopInfoManager.Instance.AddInfoTab("普通事件标记", LTLocalization.GetText("事件成功率") + GlobalData.LabelPositiveColor + "+" + addInt + "%");
    }

    private void ManagePassFire(EventInteractResult result)
    {
        switch(result)
        {
            // Only the two success results let the team through the fire. BigFail wounds the team
            // and leaves it in place.
            case EventInteractResult.BigSuccess:
                PlayerArmy.Instance.PlayerTalk("轻松地通过了火场，感谢真神");
                PlayerArmy.Instance.ChangeFormationMor(20);
                PlayerPassNogoEvent();
                break;
            case EventInteractResult.Success:
                PlayerArmy.Instance.PlayerTalk("好惊险，不过总算冲出了火场");
                PlayerPassNogoEvent();
                break;
            case EventInteractResult.Fail:
                PlayerArmy.Instance.PlayerTalk("火势越来越大，暂时无法通过");
                break;
            case EventInteractResult.BigFail:
                PlayerArmy.Instance.PlayerTalk("凶猛的火势烧伤了队员！只能先撤回来了");
                BigFailPunishment(BigFailPunishmentType.GetWound, 1);
                break;
        }
    }

    private void ManagePassTrap(EventInteractResult result)
    {
        switch (result)
        {
            case EventInteractResult.BigSuccess:
                PlayerArmy.Instance.PlayerTalk("这种级别可难不住我们");
                PlayerArmy.Instance.ChangeFormationMor(20);
                PlayerPassNogoEvent();
                break;
            // Even a plain Success through the trap costs HP. BigFail costs it at double the
            // multiplier.
            case EventInteractResult.Success:
                PlayerArmy.Instance.PlayerTalk("还算有惊无险，只是轻微擦伤");
                PlayerPassNogoEvent();
                BigFailPunishment(BigFailPunishmentType.LoseHp, 1);
                break;
            case EventInteractResult.Fail:
                PlayerArmy.Instance.PlayerTalk("好痛！真的要硬闯吗？");
                BigFailPunishment(BigFailPunishmentType.LoseHp, 1);
                break;
            case EventInteractResult.BigFail:
                PlayerArmy.Instance.PlayerTalk("糟糕，被划了道大口子！");
                BigFailPunishment(BigFailPunishmentType.LoseHp, 2);
                break;
        }

    }

    private void SearchOnFire(EventInteractResult result)
    {
        switch (result)
        {
            // BigSuccess rolls one random resource at twice the base reward value, while Success
            // rolls one at the base value.
            case EventInteractResult.BigSuccess:
                PlayerArmy.Instance.PlayerTalk("虽然有些惊险，但收获颇丰");
                RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.money | RewardTypeLimit.supply | RewardTypeLimit.oil | RewardTypeLimit.material | RewardTypeLimit.med, GetBaseRewardValue()*2), GetEventItemPos());
                break;
            case EventInteractResult.Success:
                PlayerArmy.Instance.PlayerTalk("火势很大，我们只抢救下这些东西");
                RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.money | RewardTypeLimit.supply | RewardTypeLimit.oil | RewardTypeLimit.material | RewardTypeLimit.med, GetBaseRewardValue()), GetEventItemPos());
                break;
            case EventInteractResult.Fail:
                PlayerArmy.Instance.PlayerTalk("火势越来越大，安全起见还是撤退吧");
                break;
            case EventInteractResult.BigFail:
                PlayerArmy.Instance.PlayerTalk("火势太凶猛了！我们损伤惨重！");
                BigFailPunishment(BigFailPunishmentType.GetWound, 1.5f);
                break;
        }
    }

    private void TearGoldStatue(EventInteractResult result)
    {
        switch (result)
        {
            // Stone and money are rolled as two separate rewards, each at 3 times the base value
            // on BigSuccess and 1.5 times on Success.
            case EventInteractResult.BigSuccess:
                PlayerArmy.Instance.PlayerTalk("获取了大量黄金和石料");
                RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.stone, 3 * GetBaseRewardValue()), GetEventItemPos());
                RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.money, 3 * GetBaseRewardValue()), GetEventItemPos());
                break;
            case EventInteractResult.Success:
                PlayerArmy.Instance.PlayerTalk("获取了一些黄金和石料");
                RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.stone, 1.5f * GetBaseRewardValue()), GetEventItemPos());
                RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.money, 1.5f * GetBaseRewardValue()), GetEventItemPos());
                break;
            case EventInteractResult.Fail:
                PlayerArmy.Instance.PlayerTalk("实在不擅长这种苦力活");
                break;
            case EventInteractResult.BigFail:
                PlayerArmy.Instance.PlayerTalk("我的腰都快断了！");
                BigFailPunishment(BigFailPunishmentType.GetWound, 1);
                break;
        }
    }

    private void TearGoldStatueDanger(EventInteractResult result)
    {
        switch (result)
        {
            case EventInteractResult.BigSuccess:
                PlayerArmy.Instance.PlayerTalk("获取了大量黄金和石料");
                RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.stone, 3 * GetBaseRewardValue()), GetEventItemPos());
                RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.money, 3 * GetBaseRewardValue()), GetEventItemPos());
                break;
            case EventInteractResult.Success:
                PlayerArmy.Instance.PlayerTalk("获取了一些黄金和石料");
                RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.stone, 1.5f * GetBaseRewardValue()), GetEventItemPos());
                RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.money, 1.5f * GetBaseRewardValue()), GetEventItemPos());
                break;
            case EventInteractResult.Fail:
                PlayerArmy.Instance.PlayerTalk("实在不擅长这种苦力活");
                break;
            case EventInteractResult.BigFail:
                PlayerArmy.Instance.PlayerTalk("我的腰都快断了！");
                BigFailPunishment(BigFailPunishmentType.GetWound, 1);
                break;
        }
        // Both successes trigger the alarm: an effect spawned under the alarm-light prefab name,
        // the alarm sound and a danger level increase.
        if (result == EventInteractResult.BigSuccess || result == EventInteractResult.Success)
        {
            PlayerArmy.Instance.PlayerTalk("警报触发！看来一路上会更加艰险了");
            CreateExplodeAtPos(nowEventObject.transform.position, "警报灯");
            NGUITools.PlaySound((Resources.Load("Sound/Alarm") as AudioClip));
            // Passing a single flag makes the random pick certain. Multi 1 rounds to an increase
            // of exactly 1.
            BigFailPunishment(BigFailPunishmentType.AddDangerLv, 1);
        }
    }

    private void ExplodeStatue(EventInteractResult result)
    {
        switch (result)
        {
            case EventInteractResult.BigSuccess:
                PlayerArmy.Instance.PlayerTalk("爆破很壮观！估计10英里外都能看到这次壮举！");
                // BigSuccess adds 3 resist strength and Success adds 1.5. BigFail spawns the same
                // explosion effect but only costs HP.
                CreateExplodeAtPos(nowEventObject.transform.position);
                ReGameController.Instance.ChangeResistStrength(3f);
                break;
            case EventInteractResult.Success:
                PlayerArmy.Instance.PlayerTalk("爆破成功了！我们要把独裁者的一切清除出去！");
                CreateExplodeAtPos(nowEventObject.transform.position);
                ReGameController.Instance.ChangeResistStrength(1.5f);
                break;
            case EventInteractResult.Fail:
                PlayerArmy.Instance.PlayerTalk("爆破失败了，炸药一点反应都没有");
                break;
            case EventInteractResult.BigFail:
                PlayerArmy.Instance.PlayerTalk("糟糕，炸到自己人了，目标完好无损！");
                BigFailPunishment(BigFailPunishmentType.LoseHp, 1);
                CreateExplodeAtPos(nowEventObject.transform.position);
                break;
        }
        if (result == EventInteractResult.BigSuccess || result == EventInteractResult.Success)
        {
            // The morale buff lasts 48 hours on BigSuccess and 24 on Success.
            EventAddBuffManager("振奋", (result == EventInteractResult.BigSuccess) ? 48 : 24);
            // The skin change only runs when the event has a target skeleton with a loaded
            // skeleton.
            if (nowEventObject.GetComponent<EventPointData>().nowEventData.targetSkeleton != null && nowEventObject.GetComponent<EventPointData>().nowEventData.targetSkeleton.skeleton != null)
            {
                nowEventObject.GetComponent<EventPointData>().nowEventData.targetSkeleton.skeleton.SetSkin("毁坏");
                // Resets bones and slots to the setup pose, so the slots show the attachments of
                // the newly set skin.
                nowEventObject.GetComponent<EventPointData>().nowEventData.targetSkeleton.skeleton.SetToSetupPose();
            }
        }
    }

    private void ExplodeStatueDanger(EventInteractResult result)
    {
        switch (result)
        {
            case EventInteractResult.BigSuccess:
                PlayerArmy.Instance.PlayerTalk("爆破很壮观！估计10英里外都能看到这次壮举！");
                CreateExplodeAtPos(nowEventObject.transform.position);
                ReGameController.Instance.ChangeResistStrength(3f);
                break;
            case EventInteractResult.Success:
                PlayerArmy.Instance.PlayerTalk("爆破成功了！我们要把独裁者的一切清除出去！");
                CreateExplodeAtPos(nowEventObject.transform.position);
                ReGameController.Instance.ChangeResistStrength(1.5f);
                break;
            case EventInteractResult.Fail:
                PlayerArmy.Instance.PlayerTalk("爆破失败了，炸药一点反应都没有");
                break;
            case EventInteractResult.BigFail:
                PlayerArmy.Instance.PlayerTalk("糟糕，炸到自己人了，目标完好无损！");
                BigFailPunishment(BigFailPunishmentType.LoseHp, 1);
                CreateExplodeAtPos(nowEventObject.transform.position);
                break;
        }
        if (result == EventInteractResult.BigSuccess || result == EventInteractResult.Success)
        {
            // Combines the plain statue's success effects with the alarm and the increase in
            // danger level.
            EventAddBuffManager("振奋", (result == EventInteractResult.BigSuccess)?48:24);
            PlayerArmy.Instance.PlayerTalk("警报触发！看来一路上会更加艰险了");
            CreateExplodeAtPos(nowEventObject.transform.position, "警报灯");
            NGUITools.PlaySound((Resources.Load("Sound/Alarm") as AudioClip));
            BigFailPunishment(BigFailPunishmentType.AddDangerLv, 1);
            if (nowEventObject.GetComponent<EventPointData>().nowEventData.targetSkeleton != null && nowEventObject.GetComponent<EventPointData>().nowEventData.targetSkeleton.skeleton != null)
            {
                nowEventObject.GetComponent<EventPointData>().nowEventData.targetSkeleton.skeleton.SetSkin("毁坏");
                nowEventObject.GetComponent<EventPointData>().nowEventData.targetSkeleton.skeleton.SetToSetupPose();
            }
        }
    }

    private void ExplodeGoldStatue(EventInteractResult result)
    {
        switch (result)
        {
            case EventInteractResult.BigSuccess:
                PlayerArmy.Instance.PlayerTalk("爆破很壮观！估计10英里外都能看到这次壮举！");
                CreateExplodeAtPos(nowEventObject.transform.position);
                // The gold statue gives more resist strength than the plain statue: 4 on
                // BigSuccess and 2 on Success.
                ReGameController.Instance.ChangeResistStrength(4f);
                break;
            case EventInteractResult.Success:
                PlayerArmy.Instance.PlayerTalk("爆破成功了！我们要把独裁者的一切清除出去！");
                CreateExplodeAtPos(nowEventObject.transform.position);
                ReGameController.Instance.ChangeResistStrength(2f);
                break;
            case EventInteractResult.Fail:
                PlayerArmy.Instance.PlayerTalk("爆破失败了，炸药一点反应都没有");
                break;
            case EventInteractResult.BigFail:
                PlayerArmy.Instance.PlayerTalk("糟糕，炸到自己人了，目标完好无损！");
                BigFailPunishment(BigFailPunishmentType.LoseHp, 1);
                CreateExplodeAtPos(nowEventObject.transform.position);
                break;
        }
        if (result == EventInteractResult.BigSuccess || result == EventInteractResult.Success)
        {
            EventAddBuffManager("振奋", (result == EventInteractResult.BigSuccess) ? 48 : 24);
            if (nowEventObject.GetComponent<EventPointData>().nowEventData.targetSkeleton != null && nowEventObject.GetComponent<EventPointData>().nowEventData.targetSkeleton.skeleton != null)
            {
                nowEventObject.GetComponent<EventPointData>().nowEventData.targetSkeleton.skeleton.SetSkin("毁坏");
                nowEventObject.GetComponent<EventPointData>().nowEventData.targetSkeleton.skeleton.SetToSetupPose();
            }
        }
    }

    private void ExplodeGoldStatueDanger(EventInteractResult result)
    {
        switch (result)
        {
            case EventInteractResult.BigSuccess:
                PlayerArmy.Instance.PlayerTalk("爆破很壮观！估计10英里外都能看到这次壮举！");
                CreateExplodeAtPos(nowEventObject.transform.position);
                ReGameController.Instance.ChangeResistStrength(4f);
                break;
            case EventInteractResult.Success:
                PlayerArmy.Instance.PlayerTalk("爆破成功了！我们要把独裁者的一切清除出去！");
                CreateExplodeAtPos(nowEventObject.transform.position);
                ReGameController.Instance.ChangeResistStrength(2f);
                break;
            case EventInteractResult.Fail:
                PlayerArmy.Instance.PlayerTalk("爆破失败了，炸药一点反应都没有");
                break;
            case EventInteractResult.BigFail:
                PlayerArmy.Instance.PlayerTalk("糟糕，炸到自己人了，目标完好无损！");
                BigFailPunishment(BigFailPunishmentType.LoseHp, 1);
                CreateExplodeAtPos(nowEventObject.transform.position);
                break;
        }
        if (result == EventInteractResult.BigSuccess || result == EventInteractResult.Success)
        {
            // Applies the gold-statue buff and skin change, plus the same alarm and danger
            // increase as the dangerous plain statue.
            EventAddBuffManager("振奋", (result == EventInteractResult.BigSuccess) ? 48 : 24);
            PlayerArmy.Instance.PlayerTalk("警报触发！看来一路上会更加艰险了");
            CreateExplodeAtPos(nowEventObject.transform.position, "警报灯");
            NGUITools.PlaySound((Resources.Load("Sound/Alarm") as AudioClip));
            BigFailPunishment(BigFailPunishmentType.AddDangerLv, 1);
            if (nowEventObject.GetComponent<EventPointData>().nowEventData.targetSkeleton != null && nowEventObject.GetComponent<EventPointData>().nowEventData.targetSkeleton.skeleton != null)
            {
                nowEventObject.GetComponent<EventPointData>().nowEventData.targetSkeleton.skeleton.SetSkin("毁坏");
                nowEventObject.GetComponent<EventPointData>().nowEventData.targetSkeleton.skeleton.SetToSetupPose();
            }
        }
    }
    
    //开采类事件的直接结果
    private void TearStone(EventInteractResult result)
    {
        // Only stone is rolled here, at twice the base value on BigSuccess. BigFail wounds the
        // team with multiplier 1.
        switch (result)
        {

            case EventInteractResult.BigSuccess:
                PlayerArmy.Instance.PlayerTalk("我还没使劲呢！");
                RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.stone, 2 * GetBaseRewardValue()), GetEventItemPos());
                break;
            case EventInteractResult.Success:
                PlayerArmy.Instance.PlayerTalk("获取了一些可用的石材");
                RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.stone, GetBaseRewardValue()), GetEventItemPos());
                break;
            case EventInteractResult.Fail:
                PlayerArmy.Instance.PlayerTalk("实在不擅长这种苦力活");
                break;
            case EventInteractResult.BigFail:
                PlayerArmy.Instance.PlayerTalk("我的腰都快断了！");
                BigFailPunishment(BigFailPunishmentType.GetWound, 1);
                break;
        }
    }

}
