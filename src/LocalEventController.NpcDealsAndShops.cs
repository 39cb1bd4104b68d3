/*
 * Runs the outcomes of map events (NPC deals, escorts, robbers, safes, shops, bars) once the
 * player has picked an event choice. Each method is either a plain action or takes an
 * EventInteractResult and branches on BigSuccess, Success, Fail or BigFail. Most methods read the
 * shared nowEventObject, its EventPointData, eventChoiceSelectedID and the treasureLv and dangerLv
 * levels. They scale rewards from GetBaseRewardValue() and pass effects to singletons such as
 * RePlayer, PlayerArmy, ReGameController and MissionController. Some finish the event with
 * EventEnd(); others leave it open so the player can choose again.
 */
using System;
using UnityEngine;
using DG.Tweening;
/// <summary>
/// 随机事件控制器
/// </summary>
public partial class LocalEventController : MonoBehaviour {

    #region NPC逻辑
    private void GuardNPC(EventInteractResult result){
        // The money reward is three times the base value only for Success; any other result,
        // BigSuccess included, takes the ×2 branch. The same test picks the spoken line.
        RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.money,GetBaseRewardValue()*((result==EventInteractResult.Success)?3:2)),GetEventItemPos());
        BigFailPunishment(BigFailPunishmentType.AddDangerLv,1);
        PlayerArmy.Instance.PlayerTalk(((result==EventInteractResult.Success)?"这片区域有点危险啊...得加钱！":"成交，等会跟紧点！"));
    }
    private void GuardOfficer(EventInteractResult result){
        // Only Success gives the full 5; every other result gives 2.5.
        ReGameController.Instance.ChangeResistStrength(result==EventInteractResult.Success?5:2.5f);
        BigFailPunishment(BigFailPunishmentType.AddDangerLv,1);
        PlayerArmy.Instance.PlayerTalk(result==EventInteractResult.Success?"这名军官身上有重要情报，务必护送到位":"没问题，这是我们应该做的");
    }
    private void RefuseGuardOfficer(){
        ReGameController.Instance.ChangeResistStrength(1);
        PlayerArmy.Instance.PlayerTalk("抱歉，我们自身难保");
    }
    private void TurnOfficerOver(){
        PlayerArmy.Instance.PlayerTalk("去革命军法庭接受审判吧，你这个败类！");
        ReGameController.Instance.ChangeResistStrength(2);
        // The smoke, the removal of the object and EventEnd only happen when the event object
        // carries NPCNormal. Without it, only the line and the resistance gain apply, and the
        // event stays open.
        if(nowEventObject.GetComponent<NPCNormal>()!=null){
            ReGameController.Instance.CreateSmoke(nowEventObject.transform.parent,nowEventObject.transform.position);
            Destroy(nowEventObject);
            EventEnd();
        }
    }
    private void TurnSoliderOver(){
        PlayerArmy.Instance.PlayerTalk("俘虏移交革命军，这是我们的职责");
        ReGameController.Instance.ChangeResistStrength(1);
        // Same guard as TurnOfficerOver, with a smaller resistance gain of 1.
        if(nowEventObject.GetComponent<NPCNormal>()!=null){
            ReGameController.Instance.CreateSmoke(nowEventObject.transform.parent,nowEventObject.transform.position);
            Destroy(nowEventObject);
            EventEnd();
        }
    }
    private void TurnOfficerOverGovCamp(){
        PlayerArmy.Instance.PlayerTalk("去革命军法庭接受审判吧，你们这群败类！");
        ReGameController.Instance.ChangeResistStrength(3);
    }
    private void TalkGovOfficers(EventInteractResult result){
        // The BigSuccess and Success branches make the same calls. Any difference in outcome comes
        // from passing result on to RobOfficer and SearchForEquipGood.
        if(result==EventInteractResult.BigSuccess){
            RobOfficer(result);
            SearchForEquipGood(result);
        }else if(result==EventInteractResult.Success){
            RobOfficer(result);
            SearchForEquipGood(result);
        }else if(result==EventInteractResult.Fail){
            PlayerArmy.Instance.PlayerTalk("提案被拒绝了...");
        }else{
            PlayerArmy.Instance.PlayerTalk("居然对我们的威吓视而不见");
            BigFailPunishment(BigFailPunishmentType.LoseMor,1);
        }
    }
    private void TastePot(EventInteractResult result){
        string speak = string.Empty;
        // Builds a random dish name by joining one localized material and one localized food type.
        // Each index comes from Random.Range(0, Length), whose upper bound is exclusive, so it
        // stays inside each array.
        string foodName = LTLocalization.GetText(GlobalData.RandomFoodMaterial[UnityEngine.Random.Range(0,GlobalData.RandomFoodMaterial.Length)])
            +LTLocalization.GetText(GlobalData.RandomFoodType[UnityEngine.Random.Range(0,GlobalData.RandomFoodType.Length)]);
        // Only BigSuccess forces the good side. For every other result, each case flips a fair
        // coin with Random.Range(0,2)==0.
        bool getPositive = result==EventInteractResult.BigSuccess;
        HeroBuffData newHeroBuffData = new HeroBuffData();
        newHeroBuffData.name = foodName;
        // Every buff built here lasts 12. Cases 0–2 never hand this buff data to TeamAddBuff; only
        // cases 3–7 apply it.
        newHeroBuffData.time = 12;
        bool isBuff = true;
        // Random.Range(0,8) on ints returns 0..7, so exactly one of the eight cases always runs
        // and speak is always set.
        switch(UnityEngine.Random.Range(0,8)){
            case 0:
                if(getPositive || UnityEngine.Random.Range(0,2)==0){//饱腹
                    // Good outcomes grow with treasureLv and bad ones with dangerLv. For example,
                    // treasureLv 3 passes −26 here, while dangerLv 4 passes +28 in the else
                    // branch.
                    speak = "饱腹的";PlayerArmy.Instance.FormationTakeDamage(-20-2*treasureLv);
                }else{//腹泻
                    speak = "腹泻的";PlayerArmy.Instance.FormationTakeDamage(20+2*dangerLv);
                }
                break;
            case 1:
                if(getPositive || UnityEngine.Random.Range(0,2)==0){//疗愈
                    speak = "疗愈的";PlayerArmy.Instance.FormationChangeWound(-20-2*treasureLv);
                }else{//剧毒
                    speak = "剧毒的";PlayerArmy.Instance.FormationChangeWound(20+2*dangerLv);
                }
                break;
            case 2:
                if(getPositive || UnityEngine.Random.Range(0,2)==0){//美味
                    speak = "美味的";PlayerArmy.Instance.ChangeFormationMor(20+2*treasureLv,true);
                }else{//难吃
                    speak = "难吃的";PlayerArmy.Instance.ChangeFormationMor(-20-2*dangerLv,true);
                }
                break;
            case 3:
                if(getPositive || UnityEngine.Random.Range(0,2)==0){//提升身体
                    speak = "有力的";
                    // Mathf.Max keeps the bonus at least 1 before truncation. treasureLv 1 gives
                    // max(1,0.5)=1, and treasureLv 5 gives max(1,2.5)=2.5, which truncates to 2.
                    newHeroBuffData.speAddData.heroSpeAddData[(int)HeroSpeAddDataType.str] = (int)(Mathf.Max(1,treasureLv/2f));
                    isBuff = true;
                }else{//减少身体
                    speak = "无力的";
                    newHeroBuffData.speAddData.heroSpeAddData[(int)HeroSpeAddDataType.str] = -(int)(Mathf.Max(1,dangerLv/2f));
                    isBuff = false;
                }
                // isBuff tells TeamAddBuff whether the item is a positive or negative effect,
                // matching the sign written into heroSpeAddData.
                RePlayer.Instance.PlayerData.TeamAddBuff(newHeroBuffData,isBuff);
                break;
            case 4:
                if(getPositive || UnityEngine.Random.Range(0,2)==0){//提升速度
                    speak = "快捷的";
                    newHeroBuffData.speAddData.heroSpeAddData[(int)HeroSpeAddDataType.agl] = (int)(Mathf.Max(1,treasureLv/2f));
                    isBuff = true;
                }else{//减少速度
                    speak = "繁重的";
                    newHeroBuffData.speAddData.heroSpeAddData[(int)HeroSpeAddDataType.agl] =  -(int)(Mathf.Max(1,dangerLv/2f));
                    isBuff = false;
                }
                RePlayer.Instance.PlayerData.TeamAddBuff(newHeroBuffData,isBuff);
                break;
            case 5:
                if(getPositive || UnityEngine.Random.Range(0,2)==0){//提升思考
                    speak = "清醒的";
                    newHeroBuffData.speAddData.heroSpeAddData[(int)HeroSpeAddDataType.inte] = (int)(Mathf.Max(1,treasureLv/2f));
                    isBuff = true;
                }else{//减少思考
                    speak = "混乱的";
                    newHeroBuffData.speAddData.heroSpeAddData[(int)HeroSpeAddDataType.inte] =  -(int)(Mathf.Max(1,dangerLv/2f));
                    isBuff = false;
                }
                RePlayer.Instance.PlayerData.TeamAddBuff(newHeroBuffData,isBuff);
                break;
            case 6:
                if(getPositive || UnityEngine.Random.Range(0,2)==0){//健康
                    speak = "健康的";
                    newHeroBuffData.speAddData.heroSpeAddData[(int)HeroSpeAddDataType.con] = (int)(Mathf.Max(1,treasureLv/2f));
                    isBuff = true;
                }else{//虚弱
                    speak = "虚弱的";
                    newHeroBuffData.speAddData.heroSpeAddData[(int)HeroSpeAddDataType.con] =  -(int)(Mathf.Max(1,dangerLv/2f));
                    isBuff = false;
                }
                RePlayer.Instance.PlayerData.TeamAddBuff(newHeroBuffData,isBuff);
                break;
            case 7:
                if(getPositive || UnityEngine.Random.Range(0,2)==0){//提神
                    speak = "提神的";
                    newHeroBuffData.speAddData.heroSpeAddData[(int)HeroSpeAddDataType.wil] = (int)(Mathf.Max(1,treasureLv/2f));
                    isBuff = true;
                }else{//昏睡
                    speak = "催眠的";
                    newHeroBuffData.speAddData.heroSpeAddData[(int)HeroSpeAddDataType.wil] =  -(int)(Mathf.Max(1,dangerLv/2f));
                    isBuff = false;
                }
                RePlayer.Instance.PlayerData.TeamAddBuff(newHeroBuffData,isBuff);
                break;
        }
        // The adjective in speak and the dish name are localized separately and then joined inside
        // brackets.
        PlayerArmy.Instance.PlayerTalk(LTLocalization.GetText("尝出来了！锅里是")+"["+LTLocalization.GetText(speak)+foodName+"]",true);
    }
    private void BuyReporter(EventInteractResult result){
        if(result==EventInteractResult.BigSuccess){
            PlayerArmy.Instance.PlayerTalk("说服很成功，还收获了一些支援物资");
            NpcTalk("该死的独裁者，我们支持斯卡利亚革命！");
            // Resistance gain scales with treasureLv; treasureLv 5 gives 1.5+0.5=2.0.
            ReGameController.Instance.ChangeResistStrength(1.5f+treasureLv*0.1f);
            // The reward type limits are combined with |, so one random resource is picked from
            // any of the five kinds.
            RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.money|RewardTypeLimit.supply|RewardTypeLimit.oil|RewardTypeLimit.material|RewardTypeLimit.med,GetBaseRewardValue()),GetEventItemPos());
        }else if(result==EventInteractResult.Success){
            PlayerArmy.Instance.PlayerTalk("说服成功了");
            NpcTalk("很好很好，我马上写一篇描述政府军暴行的特别报道");
            ReGameController.Instance.ChangeResistStrength(1.5f+treasureLv*0.1f);
        }else if(result==EventInteractResult.Fail){
            PlayerArmy.Instance.PlayerTalk("不为所动啊");
            NpcTalk("就这么点钱，你们把我当什么人了");
        }else{
            PlayerArmy.Instance.PlayerTalk("说错话了吗？好像把对方惹怒了");
            NpcTalk("我会如实报道你们这种无耻行为的！");
            // The penalty grows with dangerLv; dangerLv 3 gives −1.3.
            ReGameController.Instance.ChangeResistStrength(-1-dangerLv*0.1f);
        }
    }
    private void GiveRefugeeSupply(){
        PlayerArmy.Instance.PlayerTalk("收好这些补给吧");
        NpcTalk("非常感谢！我只有些废旧材料作为报答了");
        RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.material,0.5f*GetBaseRewardValue()),GetEventItemPos());
        ReGameController.Instance.ChangeResistStrength(0.1f);
        EventEnd();
    }
    private void HelpFightEnemy(){
        PlayerArmy.Instance.PlayerTalk("没问题，让我们来解决");
        NpcTalk("非常感谢！这些酬劳几乎是我所有的财产了");
        RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.money,0.5f*GetBaseRewardValue()),GetEventItemPos());
        // Holds the current event object before AttackEnemy runs. The smoke and Destroy then act
        // on that object even if nowEventObject changes during the call.
        GameObject tempNowObj = nowEventObject;
        AttackEnemy(true);
        ReGameController.Instance.CreateSmoke(tempNowObj.transform.parent,tempNowObj.transform.position);
        Destroy(tempNowObj);
    }
    private void HelpFightCaravanEnemy(){
        PlayerArmy.Instance.PlayerTalk("没问题，让我们来解决");
        NpcTalk("非常感谢！这些酬劳几乎是我所有的财产了");
        // Pays the full base value, unlike HelpFightEnemy, which pays half.
        RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.money,GetBaseRewardValue()),GetEventItemPos());
        GameObject tempNowObj = nowEventObject;
        AttackEnemy(true);
        ReGameController.Instance.CreateSmoke(tempNowObj.transform.parent,tempNowObj.transform.position);
        Destroy(tempNowObj);
    }
    private void RefuseHelp(){
        PlayerArmy.Instance.PlayerTalk("我们没空管这种事情");
        NpcTalk("我早就知道！你们只是另一群自私的混蛋而已！");
        EventEnd();
    }

    private void HelpFightAndGetHero(){
        PlayerArmy.Instance.PlayerTalk("没问题，让我们来解决");
        NpcTalk("非常感谢！我马上去你们营地报道！");
        // Needs an NpcArmy component with at least one formation entry, and reads it before the
        // object is destroyed below. The first entry joins the player.
        RePlayer.Instance.GetHero(nowEventObject.GetComponent<NpcArmy>().npcFormation[0],true);
        GameObject tempNowObj = nowEventObject;
        AttackEnemy(true,1);
        ReGameController.Instance.CreateSmoke(tempNowObj.transform.parent,tempNowObj.transform.position);
        Destroy(tempNowObj);
    }
    #endregion
    #region NPC队伍逻辑
    private void GiveNPCSupply(EventInteractResult result){
        // Fail and BigFail match no case and have no effect.
        switch(result){
            case EventInteractResult.BigSuccess://大成功
                NpcTalk("非常感谢！革命万岁！");
                // Mathf.Max gives a minimum gain. treasureLv 1 yields max(0.2,0.1)=0.2, and
                // treasureLv 4 yields 0.4.
                ReGameController.Instance.ChangeResistStrength(Mathf.Max(0.2f,treasureLv*0.1f));
                break;
            case EventInteractResult.Success://成功
                NpcTalk("感谢！这些援助不会白费。");
                ReGameController.Instance.ChangeResistStrength(Mathf.Max(0.1f,treasureLv*0.05f));
                break;
        }
    }
    #endregion
    #region 密室逻辑
    private void StartPlot(string id){
        // int.Parse throws on a non-numeric id, and then EventEnd is never reached.
        PlotController.Instance.PlotHappen(int.Parse(id));
        EventEnd();
    }
    private void StartEnterPassword(string param){
        // param must hold "answer;callback". With no ';', indexing resultArray[1] throws.
        string[] resultArray = param.Split(';');
        EnterPasswordController.Instance.CorrectAnswer = resultArray[0];
		EnterPasswordController.Instance.CorrectCallBack = resultArray[1];
        EnterPasswordController.Instance.GetComponent<TweenAlpha>().PlayForward();
        EnterPasswordController.Instance.GetComponent<TweenScale>().PlayForward();
        // The panel grows from the event object. When there is none, it grows from the mouse,
        // whose screen point is turned into world space with the UI camera.
        Vector3 enterPostionOffset = (nowEventObject!=null?nowEventObject.transform.position:UICamera.mainCamera.ScreenToWorldPoint(Input.mousePosition));
        // Converts that world point into the panel parent's local space to use as the tween's
        // start position.
        EnterPasswordController.Instance.GetComponent<TweenPosition>().from = EnterPasswordController.Instance.transform.parent.InverseTransformPoint(enterPostionOffset);
        EnterPasswordController.Instance.GetComponent<TweenPosition>().PlayForward();
    }
    private void OpenSpeSafe(){
        PlayerArmy.Instance.PlayerTalk("这下发大财了！");
        RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.money,GetBaseRewardValue()*5),GetEventItemPos());
        EventEnd();
    }
    private void OpenSupplySafe(){
        PlayerArmy.Instance.PlayerTalk("看来我们暂时不用为吃的发愁了",2);
        PlayerArmy.Instance.PlayerTalk("里面藏着一把精制的霰弹枪，以及大量的补给");
        RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.supply,GetBaseRewardValue()*5),GetEventItemPos());
        GetSpeWeapon("1");
        EventEnd();
    }
    private void GetSpeWeapon(string param){
        MissionController.Instance.GetSpeWeapon(param);
    }
    private void GetSpeArmor(string param){
        MissionController.Instance.GetSpeArmor(param);
    }
    private void GetSpeDecoration(string param){
        MissionController.Instance.GetSpeDecoration(param);
    }
    private void GetSpeDecoration(EventInteractResult result){
            // Takes the decoration parameter from the choice the player selected, so
            // eventChoiceSelectedID must index a valid entry in eventChoices.
            GetSpeDecoration(nowEventObject.GetComponent<EventPointData>().nowEventData.eventChoices[eventChoiceSelectedID].callSpeFucParam);
    }
    #endregion
    #region 黑市逻辑
    private void TalkBlackCaravan0(EventInteractResult result){
        NpcTalk("那个被称为斯卡利亚之血的红宝石，你们一定听说过！要知道这可是无价之宝！");
    }
    private void TalkBlackCaravan1(EventInteractResult result){
        NpcTalk("过程说起来有些曲折...有时候好奇心太重并不是件好事，伙计们");
    }
    private void BuyDarkCaravan(){
        MissionController.Instance.GetSpeDecoration("3");
        NpcTalk("这价格，我只能说，你们赚大了！");
        EventEnd();
    }
    /// <summary>
    /// Each haggle lowers the base chance of choice index 3, so repeated haggling gets harder.
    /// BigSuccess halves the price and costs 10, and Success gives 70% for 15.
    /// </summary>
    private void CheaperDarkCaravan(EventInteractResult result){
        switch(result){
            case EventInteractResult.BigSuccess:
                PlayerArmy.Instance.PlayerTalk("诚心买，给个底价吧！");
                NpcTalk("看你们这么诚心，打个五折好了！");
                SetResourceRate(0.5f);
                nowEventObject.GetComponent<EventPointData>().nowEventData.eventChoices[3].baseChance -= 10;
                break;
            case EventInteractResult.Success:
                PlayerArmy.Instance.PlayerTalk("老板啊，不能再便宜点了吗？");
                NpcTalk("好吧好吧，再给你们打个七折！");
                SetResourceRate(0.7f);
                nowEventObject.GetComponent<EventPointData>().nowEventData.eventChoices[3].baseChance -= 15;
                break;
            case EventInteractResult.Fail:
                // The rate of choice 3 is checked before this result's reduction. A fight
                // therefore starts only once the chance has already dropped to zero or below;
                // otherwise the chance drops by a further 15.
                if(CountSuccessRate(3)>0){
                    PlayerArmy.Instance.PlayerTalk("说服失败，对面好像有点生气");
                    NpcTalk("不买滚蛋！");
                    nowEventObject.GetComponent<EventPointData>().nowEventData.eventChoices[3].baseChance -= 15;
                }else{
                    PlayerArmy.Instance.PlayerTalk("完了完了，对面彻底发飙了！");
                    NpcTalk("你们他妈在耍我吗？");
                    StartFightEnemy();
                }
                break;
            case EventInteractResult.BigFail:
                if(CountSuccessRate(3)>0){
                    PlayerArmy.Instance.PlayerTalk("杀价太狠，对面好像生气了");
                    NpcTalk("不买滚蛋！");
                    // BigFail costs twice as much chance as Fail.
                    nowEventObject.GetComponent<EventPointData>().nowEventData.eventChoices[3].baseChance -= 30;
                }else{
                    PlayerArmy.Instance.PlayerTalk("完了完了，对面彻底发飙了！");
                    NpcTalk("你们他妈在耍我吗？");
                    StartFightEnemy();
                }
                break;

        }
    }
    #endregion
    #region 军火商逻辑
    private void AddWrongMaterial(){
        // Resets the event point to its event 0 instead of ending the event.
        nowEventObject.GetComponent<EventPointData>().SetNowEvent(0);
    }
    private void SuccessCreateArmor(){
        MissionController.Instance.GetSpeArmor("2");
    }
    #endregion
    #region 储物柜逻辑
    private void OpenGunLocker(){
        MissionController.Instance.GetSpeWeapon("5");
        EventEnd();
    }
    #endregion
    #region 铁匠铺
    private void SearchSmithyRobber(){
        AreaGameController.Instance.ShowPaperInfo("强盗的便条","听说村里有名的老铁匠在打造一件什么超强盔甲，而且他的铁匠铺就在这附近不远。\\n\\n要是能把那宝贝抢过来献给老大，升官发财还不是稳稳的。\\n\\n最好能把他也绑架过来，替兄弟们每人打造一件无敌铠甲，那更加是大功一件了！");
    }
    private void SearchSmithyBody(){
        AreaGameController.Instance.ShowPaperInfo("铁匠的信件","臭小子：\\n\\n不想承认，真是不想承认。\\n\\n那个什么“新型防弹衣”尽管比传统铠甲轻便很多倍，但却能挡得住各种中小型枪械的近距离射击，而且对近战刺击和钝击也有很好的防御力。\\n\\n听说你是用凯夫拉材料做基底，并在关键部位加装了我们家族的特种钢材，难怪这件小夹克拥有这么平衡的性能…\\n\\n虽然不想承认…但臭小子，好样的！你打败了我这老顽固，也足以让你的祖先骄傲了。\\n\\n新的时代是属于你们年轻人的。等老爹我做完这最后一件盔甲，就正式退休去城里，替你带孩子吧…");
    }
    #endregion
    #region 研究室
    private void OpenLocker1(){
        AreaGameController.Instance.ShowPaperInfo("紧急通知","雏菊的秘密情报破译完成，他们早就发现了我们，并一直在暗中监视，企图摸清我们的底细。\\n\\n时间紧迫，所有人立刻销毁手头上的重要文件和身份证明，进入全面静默状态。\\n\\n从今天开始，除了日常侦察巡逻之外停止一切任务行动。\\n\\nY.T");
    }
    private void OpenLocker2(){
        AreaGameController.Instance.ShowPaperInfo("潦草的笔记","我真是个天才！经过排列组合，终于试出了老大的密码是两个人的生日相加！今天晚上可以偷偷试试他的秘密武器了，不知道是不是真的有传说中的那么牛逼？");
    }
    private void OpenLocker3(){
        AreaGameController.Instance.ShowPaperInfo("认真的笔记","这些信息要牢记，只要巴结好队长，升职加薪指日可待！\\n队长最爱的饮料是落日沙士。\\n幸运色黑色\\n队长生日10月21日，队长女儿的生日比他晚1天。\\n队长最看中的武器是把手枪，藏在他那个上锁的储物柜深处，听说是之前的队友战死前送给他的，是绝版已久的稀有型号？至少依此看来队长应该是一个重情义之人。");
    }
    #endregion
    #region 医疗诊所
    private void CurePatient1(){
        // Changes what the NPC says on its own afterwards. Each patient pays med resources at its
        // own multiple of the base value (2, 3, 4), and the wrong medicine pays ×1.
        nowEventObject.GetComponent<EventPointData>().nowEventData.autoSelfSpeak = "我想我能活下去了";
        RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.med,GetBaseRewardValue()*2),GetEventItemPos());
    }
    private void CurePatient2(){
        nowEventObject.GetComponent<EventPointData>().nowEventData.autoSelfSpeak = "你们是天使吗...";
        RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.med,GetBaseRewardValue()*3),GetEventItemPos());
    }
    private void CurePatient3(){
        nowEventObject.GetComponent<EventPointData>().nowEventData.autoSelfSpeak = "看来遗书可以晚点再写了";
        RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.med,GetBaseRewardValue()*4),GetEventItemPos());
    }
    private void UseWrongMed(){
        NpcTalk("虽然很感激，但这药有点奇怪啊");
        RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.med,GetBaseRewardValue()*1),GetEventItemPos());
    }
    #endregion
    #region 伪装宝箱
    private void SearchBadCase(EventInteractResult result){
        // Only BigSuccess avoids the explosion and yields material. The other results all explode
        // at the object, with HP loss rising 3, 3.5, 4.
        if(result==EventInteractResult.BigSuccess){
            PlayerArmy.Instance.PlayerTalk("这是个陷阱！不过我们及时拆除了引爆装置并获得了一些材料");
            RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.material,GetBaseRewardValue()),GetEventItemPos());
        }else if(result==EventInteractResult.Success){
            PlayerArmy.Instance.PlayerTalk("这是个陷阱！谁这么恶趣味");
            CreateExplodeAtPos(nowEventObject.transform.position);
            BigFailPunishment(BigFailPunishmentType.LoseHp,3);
        }else if(result==EventInteractResult.Fail){
            PlayerArmy.Instance.PlayerTalk("这是个陷阱！谁这么恶趣味");
            CreateExplodeAtPos(nowEventObject.transform.position);
            BigFailPunishment(BigFailPunishmentType.LoseHp,3.5f);
        }else{
            PlayerArmy.Instance.PlayerTalk("这是个陷阱！谁这么恶趣味！");
            CreateExplodeAtPos(nowEventObject.transform.position);
            BigFailPunishment(BigFailPunishmentType.LoseHp,4);
        }
    }
    #endregion
    #region 战地记者
    private void StartAnswerReporter(){
        NpcTalk("太好了！请认真回答接下来的几个问题");
        nowEventObject.GetComponent<EventPointData>().ResetReporterQuestions();
        nowEventObject.GetComponent<EventPointData>().RefreshReporterQuestions();
    }
    private void AnswerReporterQuestion(){
        // Random.Range(0,12) gives 0..11, so the player speaks with chance reportAskTimeCount/12.
        // A count of 6 gives 50%, and 12 or more always speaks.
        if(UnityEngine.Random.Range(0,12)<nowEventObject.GetComponent<EventPointData>().reportAskTimeCount){
            PlayerArmy.Instance.PlayerTalk(GlobalData.ReporterAnswerPlayerSpeakText[UnityEngine.Random.Range(0,GlobalData.ReporterAnswerPlayerSpeakText.Length)]);
        }
        // Every answer costs 0.1 morale, whether or not a line is spoken, and then the next
        // question set is drawn.
        BigFailPunishment(BigFailPunishmentType.LoseMor,0.1f);
        nowEventObject.GetComponent<EventPointData>().RefreshReporterQuestions();
    }
    private void FinishAnswerReporterQuestion(){
        PlayerArmy.Instance.PlayerTalk("我的天，总算结束了");
        NpcTalk("感谢接受采访，这是约定的报酬");
        RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.money,GetBaseRewardValue()*1),GetEventItemPos());
    }
    #endregion
    #region 遭遇强盗
    private void FightRobberAttack(){
        AttackEnemy();
    }

    private void SneakFightRobberAttack(EventInteractResult result){
        switch(result){
            case EventInteractResult.BigSuccess:
                PlayerArmy.Instance.PlayerTalk("敌人惊慌失措了，一鼓作气拿下吧！");
                // The first argument is true for the two successes and false for the two failures.
                // The last argument is 2 for BigSuccess and BigFail and 1 otherwise.
                AttackEnemy(true,FightAdvantage.sneakAttack,2);
                NpcTalk("糟糕！有一整个师的敌人攻过来了！");
                break;
            case EventInteractResult.Success:
                PlayerArmy.Instance.PlayerTalk("一次成功的突袭");
                AttackEnemy(true,FightAdvantage.sneakAttack,1);
                NpcTalk("糟了！敌人是从哪儿冒出来的");
                break;
            case EventInteractResult.Fail:
                PlayerArmy.Instance.PlayerTalk("唔，被发现了吗");
                AttackEnemy(false,FightAdvantage.sneakAttack,1);
                NpcTalk("你们还太嫩了点");
                break;
            case EventInteractResult.BigFail:
                PlayerArmy.Instance.PlayerTalk("行动暴露了！这是个圈套");
                AttackEnemy(false,FightAdvantage.sneakAttack,2);
                NpcTalk("敌人中计了，我们上吧");
                break;
        }
    }
    private void ThreatenRobberAttack(EventInteractResult result){
        // Event type 2 raises the threatened share: ×3 instead of ×2 on BigSuccess, and ×1.5
        // instead of ×1 on Success.
        int eventType = nowEventObject.GetComponent<EventPointData>().robberAttackEventType;
        switch(result){
            case EventInteractResult.BigSuccess:
                PlayerArmy.Instance.PlayerTalk("一番威逼利诱后，我们分到了大部分的战利品");
                RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.money,GetBaseRewardValue()*(eventType==2?3:2)),GetEventItemPos());
                CreateTempFireOnEvent();
                break;
            case EventInteractResult.Success:
                PlayerArmy.Instance.PlayerTalk("一番威逼利诱后，我们分到了一部分的战利品");
                RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.money,GetBaseRewardValue()*(eventType==2?1.5f:1)),GetEventItemPos());
                CreateTempFireOnEvent();
                break;
            case EventInteractResult.Fail:
                PlayerArmy.Instance.PlayerTalk("被果断拒绝了");
                break;
            case EventInteractResult.BigFail:
                PlayerArmy.Instance.PlayerTalk("该死，被臭骂了一顿");
                BigFailPunishment(BigFailPunishmentType.LoseMor,1);
                break;
        }
    }
    private void LeaveRobberAttack(){
        CreateTempFireOnEvent();
        // Leaving pays out only for event type 2; other types just say a line. The fire is created
        // in both cases.
        int eventType = nowEventObject.GetComponent<EventPointData>().robberAttackEventType;
        if(eventType == 2){
            PlayerArmy.Instance.PlayerTalk("嘿嘿，这钱来的太轻松了");
            RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.money,GetBaseRewardValue()),GetEventItemPos());
        }else{
            PlayerArmy.Instance.PlayerTalk("何必自找麻烦呢？继续前进吧");
        }
    }
    private void BadRobberAttack(EventInteractResult result){
        switch(result){
            case EventInteractResult.BigSuccess:
                PlayerArmy.Instance.PlayerTalk("我们被骗了！还好准备充分");
                // The scale rises as the result worsens: 0.5, 1, 2, 3.
                AttackEnemy(false,FightAdvantage.sneakAttack,0.5f);
                NpcTalk("那就来场公平决斗吧");
                break;
            case EventInteractResult.Success:
                PlayerArmy.Instance.PlayerTalk("我们被骗了！还好有所准备");
                AttackEnemy(false,FightAdvantage.sneakAttack,1);
                NpcTalk("哈哈，中计了吧");
                break;
            case EventInteractResult.Fail:
                PlayerArmy.Instance.PlayerTalk("该死！我们被骗了！");
                AttackEnemy(false,FightAdvantage.sneakAttack,2);
                NpcTalk("哈哈，中计了吧");
                break;
            case EventInteractResult.BigFail:
                PlayerArmy.Instance.PlayerTalk("该死！我们被骗了！");
                AttackEnemy(false,FightAdvantage.sneakAttack,3);
                NpcTalk("哈哈，中计了吧");
                break;
        }
        // Runs after the switch, so the shock effect plays for every result.
        PlotController.Instance.PlotShock();
    }
    private void GiveBadRobber(){
        PlayerArmy.Instance.PlayerTalk("该死！我们被骗了！");
        AttackEnemy(false,FightAdvantage.sneakAttack,2);
        NpcTalk("哈哈！我们不仅要钱，还要你们的命！");
        PlotController.Instance.PlotShock();
    }
    private void LeaveBadShopRobber(){
        // Springs the ambush only outside combat, so leaving during a fight does not start a
        // second attack.
        if(FightController.Instance.fightState == FightState.notFighting){
            PlayerArmy.Instance.PlayerTalk("该死！我们被骗了！");
            AttackEnemy(false,FightAdvantage.sneakAttack,2);
            NpcTalk("不买就想走？给我把钱全留下！");
            PlotController.Instance.PlotShock();
        }
    }
    private void AcceptRobberMoney(){
        PlayerArmy.Instance.PlayerTalk("要是所有强盗都有你们这样的觉悟就好了");
        NpcTalk("一路顺风");
        RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.money,GetBaseRewardValue()),GetEventItemPos());
        // Taking the robbers' money lowers resistance by 1, while refusing it in RefuseRobberMoney
        // raises it by 0.2.
        ReGameController.Instance.ChangeResistStrength(-1);
    }
    private void RefuseRobberMoney(){
        PlayerArmy.Instance.PlayerTalk("你们少打家劫舍几次就是最好的帮助了");
        NpcTalk("...明白了，有机会我们也会加入革命军的");
        ReGameController.Instance.ChangeResistStrength(0.2f);
    }
    private void AcceptRobberBomb(){
        PlayerArmy.Instance.PlayerTalk("该死！我们被骗了，袋子里是炸弹！");
        AttackEnemy(false,FightAdvantage.explode,1);
        NpcTalk("哈哈，这么想要钱？去地狱里要吧！");
    }
    private void RefuseRobberBomb(){
        PlayerArmy.Instance.PlayerTalk("果然有陷阱，袋子里面装的是炸弹！");
        // Same explode advantage as AcceptRobberBomb, but with the first argument true when the
        // bag is refused.
        AttackEnemy(true,FightAdvantage.explode,1);
        NpcTalk("干！炸弹要在自己手上爆炸了");
    }
    #endregion
    #region 临时商店
    private void ClearShopItem(){
        TempShopUIController.Instance.ClearShopItem();
    }
    #endregion
    #region 狩猎
    private void StartHunterAnimal(){
        nowEventObject.GetComponent<EventPointData>().RefreshHunterEvent();
    }
    #endregion

    #region 乱砸酒馆
    private void StartDrinkWineEvent(){
        nowEventObject.GetComponent<EventPointData>().RefreshDrinkWineEvent();
        // The world's half-price flag only changes the greeting here.
        if(ReGameController.Instance.worldData.haveBarHalfDiscount){
            NpcTalk("尊贵的会员客户，请享用精美的五折酒水~");
        }else{
            NpcTalk("想来点什么？别喝太醉哦~");
        }
    }
    private void DrinkWine(EventInteractResult result){
        // Penalty length grows with the choice index. Choice 2 gives backResult 3, so Fail lasts
        // 27 and BigFail 54.
        int backResult = 1 + eventChoiceSelectedID;
        switch(result){
            case EventInteractResult.BigSuccess:
                PlayerArmy.Instance.PlayerTalk("我还能喝！");
                // The wine buff is looked up by the selected choice index, so the choice order
                // must match GlobalData.WineName. BigSuccess lasts 24 and Success 12.
                EventAddBuffManager(GlobalData.WineName[eventChoiceSelectedID],24);
                break;
            case EventInteractResult.Success:
                PlayerArmy.Instance.PlayerTalk("干杯！");
                EventAddBuffManager(GlobalData.WineName[eventChoiceSelectedID],12);
                break;
            case EventInteractResult.Fail:
                PlayerArmy.Instance.PlayerTalk("额...我有点想吐");
                EventAddBuffManager("恶心",9*backResult);
                break;
            case EventInteractResult.BigFail:
                PlayerArmy.Instance.PlayerTalk("头痛欲裂！");
                EventAddBuffManager("恶心",18*backResult);
                break;
        }
    }
    #endregion

    #region 买神秘糖果
    private void BuyStrangeSugerBean(EventInteractResult result){
        // Fail and BigFail match no case, so nothing is refreshed or said.
        switch(result){
            case EventInteractResult.BigSuccess:
                PlayerArmy.Instance.PlayerTalk("耶！发现了隐藏版特殊糖豆！");
                // The flag passed to RefreshSugarBeanEvent is true only on BigSuccess.
                nowEventObject.GetComponent<EventPointData>().RefreshSugarBeanEvent(true);
                break;
            case EventInteractResult.Success:
                PlayerArmy.Instance.PlayerTalk("看看这次有些什么口味的");
                nowEventObject.GetComponent<EventPointData>().RefreshSugarBeanEvent(false);
                break;
        }
    }
    #endregion
}
