/*
 * Runs the battle flow for one player army against one enemy army, from preparation through the
 * live fight to the win or loss outcome. FightingPrepare records the enemy, readies both sides and
 * picks a battlefield advantage. FightStartButtonClicked starts the fight and applies that
 * advantage after a short delay. Every frame, Update advances the stage clock, ends the fight when
 * one side has no living hero, tracks skill targeting and drives slow motion through
 * Time.timeScale. EndFightManager then routes to PlayerWin or PlayerLose, and both share EndFight
 * for the reset. The skill, targeting and highlight fields are shared between Update,
 * ManageHightLightHeroAndIcon and ResetNowChooseHero.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Spine.Unity;
using System.Linq;
using DG.Tweening;

/// <summary>
/// A single scene component that other scripts reach through the static Instance. Most of its state
/// is public, so inspector values and outside scripts can read or set it between frames.
/// </summary>
public class FightController : MonoBehaviour
{
    // Singleton体质
    static FightController _instance;
    /// <summary>
    /// Returns whichever FightController ran Awake most recently. Members of this class also go
    /// through Instance to reach themselves, so the two must stay the same object.
    /// </summary>
    public static FightController Instance { get { return _instance; } }
    void Awake()
    {
        // Set in Awake rather than Start, so any other script's Start can already use Instance.
        _instance = this;
    }
    /// <summary>
    /// Moves from notFighting to fightPrepare in FightingPrepare, to fightStarted in
    /// FightStartButtonClicked, and back to notFighting in EndFight. The stage display in Update
    /// runs in both prepare and started, but the clock only advances once the fight has started.
    /// </summary>
    public FightState fightState = FightState.notFighting;//战斗状态

    // 战斗控制
    public bool fightEnding;
    /// <summary>
    /// Assigned only in FightingPrepare and not cleared in EndFight, so it still points at the last
    /// opponent after a fight. Apart from the null check around the highlight loop in Update, every
    /// method here uses it directly and expects it to be set.
    /// </summary>
    public NpcArmy EnemyArmy;//敌方pub

    // 战斗UI
    public GameObject fightUI;
    /// <summary>
    /// Its child "Button" is enabled in FightingPrepare and disabled again in
    /// FightStartButtonClicked, so the start can be clicked once per preparation.
    /// </summary>
    public GameObject fightStartButton;//战斗开始按钮
    /// <summary>
    /// Shows the enemy army's localised name. It fades in through TweenAlpha during preparation and
    /// fades out when the fight starts.
    /// </summary>
    public GameObject fightEnemyInfo;//敌方信息
    /// <summary>
    /// Shown during preparation only when an advantage type other than none was resolved, and
    /// hidden again when the fight starts.
    /// </summary>
    public GameObject fightAdvantageUI;//战斗优势UI
    /// <summary>
    /// PauseButtonClicked swaps this button's normal sprite and its child "Sprite" between the
    /// paused and running looks.
    /// </summary>
    public GameObject pauseButton;
    /// <summary>
    /// A Spine animation: "start" is queued on track 0 in FightingPrepare and replaced by "over"
    /// when the fight starts.
    /// </summary>
    public SkeletonAnimation fightStartAnim;

    /// <summary>
    /// Update keeps this hidden during a fight until tutorial 46 is either stored as finished or is
    /// the running tutorial.
    /// </summary>
    public GameObject autoTab;
    /// <summary>
    /// Deactivated in FightingPrepare and reactivated in EndFight, so each object listed here must
    /// not also be toggled by other code mid-fight.
    /// </summary>
    public List<GameObject> fightHideObjects;//隐藏的物体

    //战斗开始设置
    public bool paused;//左上角的暂停

    /// <summary>
    /// Set in AutoFightButtonClicked to whether the clicked tab is named "AutoTab".
    /// </summary>
    public bool autoFight;//右上角的托管模式
    /// <summary>
    /// Assigned from the inspector and not used elsewhere in this class.
    /// </summary>
    public UILabel autoFightLabel;

    // 技能时间控制
    public float heroDieSlowTime;//降速时间
    /// <summary>
    /// A countdown in real seconds. While it is positive and the game is not paused, Update holds
    /// Time.timeScale at 0.01 and shows the skill panel.
    /// </summary>
    public float heroUseSkillTime;//永久减速片刻时间

    /// <summary>
    /// The arrow's TweenRotation plays forward when auto mode is chosen and in reverse otherwise.
    /// </summary>
    public GameObject autofightArrow;
    /// <summary>
    /// Active only between the fight start and EndFight. The left-click raycast in Update runs only
    /// in the started state.
    /// </summary>
    public GameObject fightGroundCollider;


    /// <summary>
    /// Read by CountCaptureRate, where each unit adds 0.004 to the capture chance. EndFightManager
    /// zeroes it after the result has been handled, so PlayerWin still sees the value collected
    /// during the fight.
    /// </summary>
    public float totalCaptureTime;//进攻中的捕获时间流逝

    /// <summary>
    /// Set at the end of FightingPrepare together with fightAdvType and fightAdvNum, and passed to
    /// ManageFightAdvantage when the start button is clicked.
    /// </summary>
    public bool fightIsPlayerAdvantage;
    public FightAdvantage fightAdvType;
    /// <summary>
    /// A scale factor for the advantage. ManageFightAdvantage multiplies damage, morale or the
    /// second effect argument by it.
    /// </summary>
    public float fightAdvNum;

    //战斗的时间流逝控制等级
    public GameObject fightStageUI;//战斗阶段 + 捕获概率
    /// <summary>
    /// Recomputed every frame from fightTotalTime rather than counted up, so resetting
    /// fightTotalTime alone would also reset the stage.
    /// </summary>
    public int fightStage;//奖励等级
    /// <summary>
    /// Seconds of scaled game time, added only in the fightStarted state. Slow motion and pause
    /// therefore stretch the stages too.
    /// </summary>
    public float fightTotalTime;//战斗持续时间

    //技能里面的临时确认结果
    public Hero nowChooseHero = null;//已经点选的主角英雄
    /// <summary>
    /// Passed to GetFinalAcc as bulletGenerateType. The -1 set by ResetNowChooseHero skips the
    /// skill accuracy bonus.
    /// </summary>
    public int nowChooseSkillID;//点选的技能ID
    /// <summary>
    /// Rebuilt by HeroGetSkillAvailableTarget each frame while a hero is chosen, and null
    /// otherwise. ManageHightLightHeroAndIcon outlines exactly the heroes in this list.
    /// </summary>
    public List<Hero> availableTargetList = null;//可选择的对象
    /// <summary>
    /// Not assigned in this class. ManageHightLightHeroAndIcon checks it for the "全体" keyword to
    /// decide whether hovering one target highlights them all.
    /// </summary>
    public string skillTargetType;//临时储存技能的目标类型

    // game control
    void Start()
    {

    }
    /// <summary>
    /// The work is split into independent blocks: stage display, end-of-fight detection, skill
    /// targeting, icon highlighting, click-to-use-skill and time-scale control. They run in that
    /// order every frame.
    /// </summary>
    void Update()
    {
        // Includes the preparation phase, so the stage widget already shows stage 0 and the
        // capture rate before the player presses start.
        if (fightState != FightState.notFighting)
        {
            // 战斗发生中
            if (fightState == FightState.fightStarted)
            {
                // Scaled delta time, so the stage clock freezes while Time.timeScale is 0 and
                // crawls during skill slow motion.
                fightTotalTime += Time.deltaTime;
            }

            // The fill level of the stage bar, from 0 to 1, through the current stage.
            float tempStageRate = 0;

            // Keeps the previous stage so a change can replay the label's scale tween once.
            var tempStage = fightStage;
            // Stage 0 lasts 40 seconds. For example, at 20 s the bar is at 20/40 = 0.5.
            if (fightTotalTime < 40)
            {
                fightStage = 0;
                tempStageRate = fightTotalTime / 40;
            }
            else if (fightTotalTime < 60)
            {
                // Stage 1 covers 40 to 60 seconds. For example, at 50 s the fill is (50-40)/20 =
                // 0.5.
                fightStage = 1;
                tempStageRate = (fightTotalTime - 40) / 20;
            }
            else
            {
                // From 60 s on, each stage lasts 10 seconds. For example, at 75 s the stage is 2 +
                // (int)(15/10) = 3.
                fightStage = 2 + (int)((fightTotalTime - 60) / 10);
                // The remainder of the time within its current ten-second block. For example, 75 -
                // 10*7 = 5 gives 0.5, matching the stage length used just above.
                tempStageRate = (fightTotalTime - 10 * (int)(fightTotalTime / 10)) / 10;
            }

            // The damage bonus shown is fightStage times GlobalData.FightStageAddDamage as a whole
            // percent, with the fraction cut off by the int cast.
            fightStageUI.transform.Find("FightStageWatchBack").GetComponent<SimpleDetailText>().text =
                LTLocalization.GetText("战斗阶段") + " " + fightStage + "\n"
                + LTLocalization.GetText("伤害加成") + " " + (int)(fightStage * GlobalData.FightStageAddDamage * 100) + "%";

            // The transform lookups are repeated every frame; "FightStageWatchBack" and its
            // children must keep these names or Find returns null here.
            fightStageUI.transform.Find("FightStageWatchBack").Find("FightStageBar").GetComponent<UISprite>().fillAmount = tempStageRate;
            fightStageUI.transform.Find("FightStageWatchBack").Find("FightStageLabel").GetComponent<UILabel>().text = fightStage.ToString();
            // Fires on the frame the stage changes, including the drop back to 0 when EndFight
            // clears the clock while the state is not notFighting.
            if (fightStage != tempStage)
            {
                fightStageUI.transform.Find("FightStageWatchBack").Find("FightStageLabel").GetComponent<TweenScale>().ResetToBeginning();
                fightStageUI.transform.Find("FightStageWatchBack").Find("FightStageLabel").GetComponent<TweenScale>().Play();
            }

            // Shows CountCaptureRate as a whole percentage, for example 0.075 becomes "8" after
            // rounding with "f0".
            fightStageUI.transform.Find("FightStageWatchBack").Find("CaptureRate").GetComponent<UILabel>().text = (CountCaptureRate() * 100).ToString("f0") + "%";
            // Compares the two float results exactly. For an enemy with a negative armyTypeID both
            // return 0, so the label also takes the positive colour then.
            if (CountCaptureRate() == CountMaxCaptureRate())
            {
                fightStageUI.transform.Find("FightStageWatchBack").Find("CaptureRate").GetComponent<UILabel>().color = GlobalData.PositiveColor;
            }
            else fightStageUI.transform.Find("FightStageWatchBack").Find("CaptureRate").GetComponent<UILabel>().color = Color.white;

            //指引完成之前 隐藏自动行军按钮
            if (!ReGameDataController.playerPrefData.playerPrefData.ContainsKey(46 + "TutorialFinished") && TutorialController.Instance.tutorialStarted != 46)
            {
                // activeInHierarchy is checked first so SetActive is only called when the state
                // actually changes.
                if (autoTab.activeInHierarchy) autoTab.SetActive(false);
            }
            else
            {
                if (!autoTab.activeInHierarchy) autoTab.SetActive(true);
            }
        }




        //战斗外部检查
        if (fightState == FightState.fightStarted && !fightEnding)//注意！没有再等0.1秒了，所以击败的时候一瞬间不会变黑了
        {
            //触发战斗结束 - 玩家死光
            bool playerAllDead = true;
            // An empty heroSkeleton list leaves playerAllDead true, so a player army with no
            // heroes loses at once.
            for (int i = 0; i < PlayerArmy.Instance.heroSkeleton.Count; i++)
            {
                if (PlayerArmy.Instance.heroSkeleton[i].GetComponent<Hero>().heroState != ArmyNormalState.dead)
                {
                    playerAllDead = false;
                    break;
                }
            }
            // The player side is checked first, so if both armies are wiped out in the same frame
            // the result is a loss.
            if (playerAllDead)
            {
                fightEnding = true;
                StartCoroutine(EndFightManager(false));
            }
            else
            {
                //触发战斗结束 - 敌人死光
                bool enemyAllDead = true;
                // As with the player side, an enemy army with no heroes counts as defeated.
                for (int i = 0; i < EnemyArmy.heroSkeleton.Count; i++)
                {
                    if (EnemyArmy.heroSkeleton[i].GetComponent<Hero>().heroState != ArmyNormalState.dead)
                    {
                        enemyAllDead = false;
                        break;
                    }
                }
                if (enemyAllDead)
                {
                    fightEnding = true;
                    // The victory sound plays at once, while the rest of the win handling waits
                    // for EndFightManager's delay.
                    NGUITools.PlaySound(Resources.Load("Sound/FightWin") as AudioClip, 0.8f);
                    StartCoroutine(EndFightManager(true));
                }
            }

            //战斗技能鼠标点击确认
            if (nowChooseHero != null && nowChooseHero.heroData != null && nowChooseHero.heroData.name != string.Empty)
            {
                if (Input.GetMouseButtonDown(1))
                {
                    // A right click cancels the pending skill choice, clears the target list and
                    // restores the default cursor.
                    ResetNowChooseHero();
                    CursorManager.Instance.ChangeCursorType(0);
                    NGUITools.PlaySound(Resources.Load("Sound/WeaponBluntAtk_01") as AudioClip, 1f);
                }
                else
                {
                    // Recomputed every frame so that deaths and buff changes during targeting
                    // update the list of valid targets.
                    availableTargetList = HeroGetSkillAvailableTarget(nowChooseHero, nowChooseSkillID);
                }
            }
            else
            {
                // Clearing here is what makes ManageHightLightHeroAndIcon take its non-targeting
                // branch for every hero.
                availableTargetList = null;
            }
        }

        //不考虑战斗状态 每一帧的运算
        for (int i = 0; i < RePlayer.Instance.PlayerData.heros.Count; i++)
        {
            // GetHeroScript may return null, which ManageHightLightHeroAndIcon ignores.
            ManageHightLightHeroAndIcon(RePlayer.Instance.GetHeroScript(RePlayer.Instance.PlayerData.heros[i]));
        }
        // EnemyArmy is null until the first FightingPrepare, so the enemy loop is skipped before
        // any fight has happened.
        if (EnemyArmy != null)
        {
            for (int i = 0; i < EnemyArmy.heroSkeleton.Count; i++)
            {
                ManageHightLightHeroAndIcon(EnemyArmy.heroSkeleton[i].GetComponent<Hero>());
            }
        }

        //战斗过程中鼠标点击图标
        if (Input.GetMouseButtonDown(0))
        {
            if (fightState == FightState.fightStarted)
            {
                // Left-clicking a hero's body works like clicking its icon: the raycast finds the
                // Hero component and the matching icon's SureUseSkill runs. Whether the target is
                // valid is left to SureUseSkill.
                if (Instance.nowChooseHero != null && Instance.availableTargetList != null)
                {
                    Ray ray0 = Camera.main.ScreenPointToRay(Input.mousePosition);
                    RaycastHit hitData0;
                    if (Physics.Raycast(ray0, out hitData0))//碰撞到东西了
                    {
                        if (hitData0.collider.gameObject.GetComponent<Hero>() != null)
                        {
                            var tempIcon = GetHeroIcon(hitData0.collider.gameObject.GetComponent<Hero>().heroData);
                            if (tempIcon != null)
                                tempIcon.SureUseSkill();
                        }
                    }
                }
            }
        }


        //加速减速刷新
        if (Time.timeScale > 0)//正在游戏中
        {
            if (heroUseSkillTime > 0)
            {
                // RealTime.deltaTime is unscaled, so the countdown runs at wall-clock speed even
                // though the game itself runs at 1% speed.
                heroUseSkillTime -= RealTime.deltaTime;
                Time.timeScale = 0.01f;
                RePrefabController.Instance.UseSkillPanel.SetActive(true);
            }
            else
            {
                // The panel's active state marks that a skill slow-down just ended, so timeScale
                // is restored to 1 exactly once, before the death slow-down is applied.
                if (RePrefabController.Instance.UseSkillPanel.activeInHierarchy)
                {
                    Time.timeScale = 1;
                    RePrefabController.Instance.UseSkillPanel.SetActive(false);
                }
                if (heroDieSlowTime > 0)
                {
                    heroDieSlowTime = Mathf.Max(0, heroDieSlowTime - RealTime.deltaTime);
                    // The time scale rises as the remaining time shrinks. For example, at 0.5 s
                    // left 1 - 1.5 is negative and clamps to 0.04; at 0.2 s left it is 0.4; at 0
                    // it is back to 1. Anything above about 0.32 s stays at the 0.04 floor.
                    Time.timeScale = Mathf.Max(0.04f, 1 - heroDieSlowTime * 3);
                }
            }
        }
    }

    /// <summary>
    /// NPC heroes have their icons in EnemyList and player heroes in HeroList. Either list may
    /// return null when no icon exists.
    /// </summary>
    public HeroIcon GetHeroIcon(HeroData heroData)
    {
        if (heroData.isNPC)
        {
            return EnemyList.Instance.GetHeroIcon(heroData);
        }
        else
        {
            return HeroList.Instance.GetHeroIcon(heroData);
        }
    }

    /// <summary>
    /// Updates one hero's icon outline, hit-chance text and selection tweens for the current frame.
    /// The hero's highLighted and selected flags make sure each tween starts only on a change, not
    /// every frame.
    /// </summary>
    public void ManageHightLightHeroAndIcon(Hero heroScript)
    {
        // Returns early without touching anything for a null hero or a hero without an icon.
        if (heroScript == null)
        {
            return;
        }

        var heroData = heroScript.heroData;
        var heroIcon = GetHeroIcon(heroData);

        if (heroIcon == null)
        {
            return;
        }

        //根据availableTargetList判断加白名 + ACC
        if (fightState == FightState.fightStarted &&
        nowChooseHero != null && availableTargetList != null && availableTargetList.Contains(heroScript))
        {
            //NGUI - 信息板
            if (heroData.isNPC)
            {
                heroIcon.transform.Find("SkillTargetOutline").GetComponent<UISprite>().color = GlobalData.redSelectedColor;
                heroIcon.transform.Find("SkillTargetOutline").Find("AccText").GetComponent<UILabel>().color = GlobalData.redSelectedColor;

                //阵位
                int attackerID = nowChooseHero.heroData.isNPC ? EnemyArmy.npcFormation.IndexOf(nowChooseHero.heroData) : RePlayer.Instance.PlayerData.formation.IndexOf(nowChooseHero.heroData);
                int targetID = heroData.isNPC ?  EnemyArmy.npcFormation.IndexOf(heroData) : RePlayer.Instance.PlayerData.formation.IndexOf(heroData);

                heroIcon.transform.Find("SkillTargetOutline").Find("AccText").GetComponent<UILabel>().alpha = 1;
                // Shows GetFinalAcc as a whole percentage, for example 0.61 becomes "61".
                heroIcon.transform.Find("SkillTargetOutline").Find("AccText").GetComponent<UILabel>().text = (GetFinalAcc(nowChooseHero.heroData, attackerID, heroData, targetID, nowChooseSkillID) * 100).ToString("f0") + "%";
            }
            else
            {
                heroIcon.transform.Find("SkillTargetOutline").GetComponent<UISprite>().color = GlobalData.greenSelectedColor;
                heroIcon.transform.Find("SkillTargetOutline").Find("AccText").GetComponent<UILabel>().color = GlobalData.greenSelectedColor;
                heroIcon.transform.Find("SkillTargetOutline").Find("AccText").GetComponent<UILabel>().alpha = 0;
            }


            #region 选中的高亮
            // highLighted marks a hero that entered the target set, so the TweenScale plays
            // forward once and reverses in the else branch when it leaves.
            if (!heroScript.highLighted)
            {
                heroScript.highLighted = true;
                heroScript.selectedObj.GetComponent<TweenScale>().PlayForward();
            }

            //全体技能 悬停在任一可选目标上时全部高亮
            bool hoverAnyTarget = false;
            // For skills whose type contains "全体", hovering any one valid body in either army
            // counts as hovering them all.
            if (skillTargetType.Contains("全体"))
            {
                for (int i = 0; i < PlayerArmy.Instance.heroSkeleton.Count; i++)
                {
                    if (availableTargetList.Contains(PlayerArmy.Instance.heroSkeleton[i].GetComponent<Hero>()) && PlayerArmy.Instance.heroSkeleton[i].GetComponent<Hero>().mouseIsOver)
                    {
                        hoverAnyTarget = true;
                        break;
                    }
                }
                for (int i = 0; i < EnemyArmy.heroSkeleton.Count; i++)
                {
                    if (availableTargetList.Contains(EnemyArmy.heroSkeleton[i].GetComponent<Hero>()) && EnemyArmy.heroSkeleton[i].GetComponent<Hero>().mouseIsOver)
                    {
                        hoverAnyTarget = true;
                        break;
                    }
                }
            }

            // The bright outline shows when the pointer is over this icon or body, over any valid
            // target's icon for an all-target skill, or over any valid body found above.
            if (UICamera.hoveredObject == heroIcon.gameObject || heroScript.mouseIsOver
                || (skillTargetType.Contains("全体") && UICamera.hoveredObject != null && UICamera.hoveredObject.GetComponent<HeroIcon>() != null && availableTargetList.Contains(RePlayer.Instance.GetHeroScript(UICamera.hoveredObject.GetComponent<HeroIcon>().heroData)))
                || hoverAnyTarget)
            {
                heroIcon.transform.Find("SkillTargetOutline").GetComponent<UISprite>().spriteName = "选中高亮";
                heroIcon.transform.Find("SkillTargetOutline").GetComponent<UISprite>().MakePixelPerfect();

                // SelectedUILight is shown or hidden by setting its scale to one or zero instead
                // of deactivating it.
                heroScript.selectedObj.transform.Find("SelectedUILight").localScale = Vector3.one;

                if (!heroScript.selected)
                {
                    heroScript.selected = true;

                    // The tween is reset before it plays, so a hero that becomes hovered again
                    // replays the full scale-up.
                    heroScript.selectedObj.GetComponent<TweenScale>().ResetToBeginning();
                    heroScript.selectedObj.GetComponent<TweenScale>().PlayForward();
                }
            }
            else
            {
                heroIcon.transform.Find("SkillTargetOutline").GetComponent<UISprite>().spriteName = "可选高亮";
                heroIcon.transform.Find("SkillTargetOutline").GetComponent<UISprite>().MakePixelPerfect();

                heroScript.selectedObj.transform.Find("SelectedUILight").localScale = Vector3.zero;

                // Only the flag is cleared here. The scale tween is left as it is in this branch,
                // unlike in the non-targeting branch.
                heroScript.selected = false;
            }
            #endregion
        }
        else
        {
            // Outside targeting the outline is hidden by alpha, while its sprite name is left
            // unchanged.
            heroIcon.transform.Find("SkillTargetOutline").GetComponent<UISprite>().alpha = 0;

            // Unlike the other uses, selectedObj is null-checked here, so a hero without a
            // selection object still gets through this line.
            if (heroScript.selectedObj != null)
            {
                heroScript.selectedObj.transform.Find("SelectedUILight").localScale = Vector3.zero;
            }


            //TweenScale
            if (heroScript.highLighted)
            {
                heroScript.highLighted = false;
                heroScript.selectedObj.GetComponent<TweenScale>().PlayReverse();
            }



            //点击信息板 显示详细信息 因为这个选中逻辑单拿了出来所以必须在这里面
            if (ReGameController.Instance.localMap.activeInHierarchy && heroScript.mouseIsOver && Instance.fightState != FightState.fightStarted)
            {
                if (Input.GetMouseButtonDown(0) || Input.GetMouseButtonDown(1))
                {
                    // The greeting sound plays only when switching to a different hero, so
                    // clicking the one already shown just refreshes its details.
                    if (RePlayer.Instance.nowShowHero != heroIcon.heroData)
                    {
                        if (!heroIcon.heroData.isNPC)
                        {
                            // Random.Range with integers excludes the upper bound, so it picks
                            // clip 0 or 1, and the clip path is built from the hero's sex.
                            RePrefabController.PlayNPCSound(Resources.Load("Sound/NPC/" + heroIcon.heroData.sex + "Meet" + Random.Range(0, 2)) as AudioClip, 1f, heroIcon.heroData.pitch);
                        }
                        else
                        {
                            NGUITools.PlaySound(Resources.Load("Sound/WeaponBluntAtk_01") as AudioClip, 1f);
                        }
                    }
                    // SendMessage calls ShowHeroDetail by name on the RePlayer object, so renaming
                    // that method would break this without a compile error.
                    RePlayer.Instance.gameObject.SendMessage("ShowHeroDetail", heroIcon.heroData);
                    // Opening the details clears the hero's level-up icon flag.
                    heroData.showLvupIcon = false;
                }
            }
            //激活高亮
            if (UICamera.hoveredObject == heroIcon.gameObject || heroScript.mouseIsOver)
            {
                if (!heroScript.selected)
                {
                    heroScript.selected = true;

                    heroScript.selectedObj.GetComponent<TweenScale>().PlayForward();
                }
            }
            else
            {
                if (heroScript.selected)
                {
                    heroScript.selected = false;

                    heroScript.selectedObj.GetComponent<TweenScale>().PlayReverse();
                }
            }
        }
    }

    /// <summary>
    /// Clears the skill choice. nowChooseSkillID becomes -1, which GetFinalAcc treats as no skill.
    /// </summary>
    public void ResetNowChooseHero()//清除技能选择的时候
    {
        nowChooseHero = null;
        nowChooseSkillID = -1;
        if (availableTargetList != null)
        {
            // Clearing before dropping the reference also empties the list for any other holder of
            // the same list object.
            availableTargetList.Clear();
            availableTargetList = null;
        }
    }

    /// <summary>
    /// Looks up the target type string of skill number skillID for the hero's job and hands it to
    /// the string overload below.
    /// </summary>
    public List<Hero> HeroGetSkillAvailableTarget(Hero hero, int skillID)
    {
        return HeroGetSkillAvailableTarget(hero, ReGameDataController.Instance.GetJobData(hero.heroData.jobName).skill[skillID].skillTargetType);
    }

    /// <summary>
    /// Builds the list of valid targets for a hero from keywords in the target type string. The
    /// first matching keyword wins, so the order of the branches decides how a string with several
    /// keywords is read. The result is always a new list: empty when nothing matches or everything
    /// is dead, never null.
    /// </summary>
    public List<Hero> HeroGetSkillAvailableTarget(Hero hero, string skillTargetType)
    {
        //判断是否是玩家 区分出敌我阵容
        List<SkeletonAnimation> friendList;
        List<SkeletonAnimation> opponentList;
        // Sides are relative to the caster: for an NPC caster the player army is the opponent and
        // its own army is the friend side.
        if (!hero.heroData.isNPC)
        {
            friendList = PlayerArmy.Instance.heroSkeleton;
            opponentList = EnemyArmy.heroSkeleton;
        }
        else
        {
            friendList = EnemyArmy.heroSkeleton;
            opponentList = PlayerArmy.Instance.heroSkeleton;
        }

        //开始筛选
        List<Hero> returnList = new List<Hero>();

        // "敌方" selects from the opponent side. A string that contains it is never checked for
        // "我方", even if it has both.
        if (skillTargetType.Contains("敌方"))
        {
            // "标记全体" must be tested before plain "标记", which it contains. Both keep only living
            // opponents whose combined buffs carry a mark.
            if (skillTargetType.Contains("标记全体"))
            {
                for (int i = 0; i < opponentList.Count; i++)
                {
                    if (opponentList[i].GetComponent<Hero>().heroState != ArmyNormalState.dead && opponentList[i].GetComponent<Hero>().heroData.GetTotalBuff().mark)
                    {
                        returnList.Add(opponentList[i].GetComponent<Hero>());
                    }
                }
            }
            else if (skillTargetType.Contains("标记"))
            {
                for (int i = 0; i < opponentList.Count; i++)
                {
                    if (opponentList[i].GetComponent<Hero>().heroState != ArmyNormalState.dead && opponentList[i].GetComponent<Hero>().heroData.GetTotalBuff().mark)
                    {
                        returnList.Add(opponentList[i].GetComponent<Hero>());
                    }
                }
            }
            else if (skillTargetType.Contains("全体"))
            {
                for (int i = 0; i < opponentList.Count; i++)
                {
                    if (opponentList[i].GetComponent<Hero>().heroState != ArmyNormalState.dead)
                    {
                        returnList.Add(opponentList[i].GetComponent<Hero>());
                    }
                }
            }
            else if (skillTargetType.Contains("单体"))
            {
                for (int i = 0; i < opponentList.Count; i++)
                {
                    if (opponentList[i].GetComponent<Hero>().heroState != ArmyNormalState.dead)
                    {
                        returnList.Add(opponentList[i].GetComponent<Hero>());
                    }
                }
            }
            else if (skillTargetType.Contains("随机"))
            {
                for (int i = 0; i < opponentList.Count; i++)
                {
                    if (opponentList[i].GetComponent<Hero>().heroState != ArmyNormalState.dead)
                    {
                        returnList.Add(opponentList[i].GetComponent<Hero>());
                    }
                }
            }
            else if (skillTargetType.Contains("生命"))
            {
                // A running extreme: the first living hero seeds the list, a strictly better value
                // replaces it, and an equal value joins it, so ties are kept. For example, hp
                // values 30, 50, 50 under "最高" give the two heroes with 50.
                if (skillTargetType.Contains("最高"))
                {
                    for (int i = 0; i < opponentList.Count; i++)
                    {
                        if (opponentList[i].GetComponent<Hero>().heroState != ArmyNormalState.dead)
                        {
                            if (returnList.Count == 0)
                            {
                                returnList.Add(opponentList[i].GetComponent<Hero>());
                            }
                            else if (opponentList[i].GetComponent<Hero>().heroData.hp > returnList[0].heroData.hp)
                            {
                                returnList.Clear();
                                returnList.Add(opponentList[i].GetComponent<Hero>());
                            }
                            else if (opponentList[i].GetComponent<Hero>().heroData.hp == returnList[0].heroData.hp)
                            {
                                returnList.Add(opponentList[i].GetComponent<Hero>());
                            }
                        }
                    }
                }
                else if (skillTargetType.Contains("最低"))
                {
                    for (int i = 0; i < opponentList.Count; i++)
                    {
                        if (opponentList[i].GetComponent<Hero>().heroState != ArmyNormalState.dead)
                        {
                            if (returnList.Count == 0)
                            {
                                returnList.Add(opponentList[i].GetComponent<Hero>());
                            }
                            else if (opponentList[i].GetComponent<Hero>().heroData.hp < returnList[0].heroData.hp)
                            {
                                returnList.Clear();
                                returnList.Add(opponentList[i].GetComponent<Hero>());
                            }
                            else if (opponentList[i].GetComponent<Hero>().heroData.hp == returnList[0].heroData.hp)
                            {
                                returnList.Add(opponentList[i].GetComponent<Hero>());
                            }
                        }
                    }
                }
            }
            else if (skillTargetType.Contains("士气"))
            {
                // Same running-extreme selection as the hp branch, but comparing morale.
                if (skillTargetType.Contains("最高"))
                {
                    for (int i = 0; i < opponentList.Count; i++)
                    {
                        if (opponentList[i].GetComponent<Hero>().heroState != ArmyNormalState.dead)
                        {
                            if (returnList.Count == 0)
                            {
                                returnList.Add(opponentList[i].GetComponent<Hero>());
                            }
                            else if (opponentList[i].GetComponent<Hero>().heroData.morale > returnList[0].heroData.morale)
                            {
                                returnList.Clear();
                                returnList.Add(opponentList[i].GetComponent<Hero>());
                            }
                            else if (opponentList[i].GetComponent<Hero>().heroData.morale == returnList[0].heroData.morale)
                            {
                                returnList.Add(opponentList[i].GetComponent<Hero>());
                            }
                        }
                    }
                }
                else if (skillTargetType.Contains("最低"))
                {
                    for (int i = 0; i < opponentList.Count; i++)
                    {
                        if (opponentList[i].GetComponent<Hero>().heroState != ArmyNormalState.dead)
                        {
                            if (returnList.Count == 0)
                            {
                                returnList.Add(opponentList[i].GetComponent<Hero>());
                            }
                            else if (opponentList[i].GetComponent<Hero>().heroData.morale < returnList[0].heroData.morale)
                            {
                                returnList.Clear();
                                returnList.Add(opponentList[i].GetComponent<Hero>());
                            }
                            else if (opponentList[i].GetComponent<Hero>().heroData.morale == returnList[0].heroData.morale)
                            {
                                returnList.Add(opponentList[i].GetComponent<Hero>());
                            }
                        }
                    }
                }
            }
            else if (skillTargetType.Contains("护甲"))
            {
                // Same running-extreme selection, comparing the def field.
                if (skillTargetType.Contains("最高"))
                {
                    for (int i = 0; i < opponentList.Count; i++)
                    {
                        if (opponentList[i].GetComponent<Hero>().heroState != ArmyNormalState.dead)
                        {
                            if (returnList.Count == 0)
                            {
                                returnList.Add(opponentList[i].GetComponent<Hero>());
                            }
                            else if (opponentList[i].GetComponent<Hero>().heroData.def > returnList[0].heroData.def)
                            {
                                returnList.Clear();
                                returnList.Add(opponentList[i].GetComponent<Hero>());
                            }
                            else if (opponentList[i].GetComponent<Hero>().heroData.def == returnList[0].heroData.def)
                            {
                                returnList.Add(opponentList[i].GetComponent<Hero>());
                            }
                        }
                    }
                }
                else if (skillTargetType.Contains("最低"))
                {
                    for (int i = 0; i < opponentList.Count; i++)
                    {
                        if (opponentList[i].GetComponent<Hero>().heroState != ArmyNormalState.dead)
                        {
                            if (returnList.Count == 0)
                            {
                                returnList.Add(opponentList[i].GetComponent<Hero>());
                            }
                            else if (opponentList[i].GetComponent<Hero>().heroData.def < returnList[0].heroData.def)
                            {
                                returnList.Clear();
                                returnList.Add(opponentList[i].GetComponent<Hero>());
                            }
                            else if (opponentList[i].GetComponent<Hero>().heroData.def == returnList[0].heroData.def)
                            {
                                returnList.Add(opponentList[i].GetComponent<Hero>());
                            }
                        }
                    }
                }
            }
        }
        else if (skillTargetType.Contains("我方"))
        {
            if (skillTargetType.Contains("全体"))
            {
                for (int i = 0; i < friendList.Count; i++)
                {
                    if (friendList[i].GetComponent<Hero>().heroState != ArmyNormalState.dead)
                    {
                        // Compares GameObjects, so only the caster's own body is excluded, never
                        // another hero with the same data.
                        if (!skillTargetType.Contains("队友") || friendList[i].gameObject != hero.gameObject)
                        {
                            returnList.Add(friendList[i].GetComponent<Hero>());
                        }
                    }
                }
            }
            else if (skillTargetType.Contains("单体"))
            {
                for (int i = 0; i < friendList.Count; i++)
                {
                    if (friendList[i].GetComponent<Hero>().heroState != ArmyNormalState.dead)
                    {
                        if (!skillTargetType.Contains("队友") || friendList[i].gameObject != hero.gameObject)
                        {
                            returnList.Add(friendList[i].GetComponent<Hero>());
                        }
                    }
                }
            }
            else if (skillTargetType.Contains("自身"))
            {
                if (hero.heroState != ArmyNormalState.dead)
                {
                    returnList.Add(hero);
                }
            }
            else if (skillTargetType.Contains("生命"))
            {
                if (skillTargetType.Contains("最高"))
                {
                    for (int i = 0; i < friendList.Count; i++)
                    {
                        if (friendList[i].GetComponent<Hero>().heroState != ArmyNormalState.dead)
                        {
                            if (!skillTargetType.Contains("队友") || friendList[i].gameObject != hero.gameObject)
                            {
                                if (returnList.Count == 0)
                                {
                                    returnList.Add(friendList[i].GetComponent<Hero>());
                                }
                                else if (friendList[i].GetComponent<Hero>().heroData.hp > returnList[0].GetComponent<Hero>().heroData.hp)
                                {
                                    returnList.Clear();
                                    returnList.Add(friendList[i].GetComponent<Hero>());
                                }
                                else if (friendList[i].GetComponent<Hero>().heroData.hp == returnList[0].GetComponent<Hero>().heroData.hp)
                                {
                                    returnList.Add(friendList[i].GetComponent<Hero>());
                                }
                            }
                        }
                    }
                }
                else if (skillTargetType.Contains("最低"))
                {
                    for (int i = 0; i < friendList.Count; i++)
                    {
                        if (friendList[i].GetComponent<Hero>().heroState != ArmyNormalState.dead)
                        {
                            if (!skillTargetType.Contains("队友") || friendList[i].gameObject != hero.gameObject)
                            {
                                if (returnList.Count == 0)
                                {
                                    returnList.Add(friendList[i].GetComponent<Hero>());
                                }
                                else if (friendList[i].GetComponent<Hero>().heroData.hp < returnList[0].GetComponent<Hero>().heroData.hp)
                                {
                                    returnList.Clear();
                                    returnList.Add(friendList[i].GetComponent<Hero>());
                                }
                                else if (friendList[i].GetComponent<Hero>().heroData.hp == returnList[0].GetComponent<Hero>().heroData.hp)
                                {
                                    returnList.Add(friendList[i].GetComponent<Hero>());
                                }
                            }
                        }
                    }
                }
            }
            else if (skillTargetType.Contains("士气"))
            {
                if (skillTargetType.Contains("最高"))
                {
                    for (int i = 0; i < friendList.Count; i++)
                    {
                        if (friendList[i].GetComponent<Hero>().heroState != ArmyNormalState.dead)
                        {
                            if (!skillTargetType.Contains("队友") || friendList[i].gameObject != hero.gameObject)
                            {
                                if (returnList.Count == 0)
                                {
                                    returnList.Add(friendList[i].GetComponent<Hero>());
                                }
                                else if (friendList[i].GetComponent<Hero>().heroData.morale > returnList[0].GetComponent<Hero>().heroData.morale)
                                {
                                    returnList.Clear();
                                    returnList.Add(friendList[i].GetComponent<Hero>());
                                }
                                else if (friendList[i].GetComponent<Hero>().heroData.morale == returnList[0].GetComponent<Hero>().heroData.morale)
                                {
                                    returnList.Add(friendList[i].GetComponent<Hero>());
                                }
                            }
                        }
                    }
                }
                else if (skillTargetType.Contains("最低"))
                {
                    for (int i = 0; i < friendList.Count; i++)
                    {
                        if (friendList[i].GetComponent<Hero>().heroState != ArmyNormalState.dead)
                        {
                            if (!skillTargetType.Contains("队友") || friendList[i].gameObject != hero.gameObject)
                            {
                                if (returnList.Count == 0)
                                {
                                    returnList.Add(friendList[i].GetComponent<Hero>());
                                }
                                else if (friendList[i].GetComponent<Hero>().heroData.morale < returnList[0].GetComponent<Hero>().heroData.morale)
                                {
                                    returnList.Clear();
                                    returnList.Add(friendList[i].GetComponent<Hero>());
                                }
                                else if (friendList[i].GetComponent<Hero>().heroData.morale == returnList[0].GetComponent<Hero>().heroData.morale)
                                {
                                    returnList.Add(friendList[i].GetComponent<Hero>());
                                }
                            }
                        }
                    }
                }
            }
            else if (skillTargetType.Contains("护甲"))
            {
                if (skillTargetType.Contains("最高"))
                {
                    for (int i = 0; i < friendList.Count; i++)
                    {
                        if (friendList[i].GetComponent<Hero>().heroState != ArmyNormalState.dead)
                        {
                            if (!skillTargetType.Contains("队友") || friendList[i].gameObject != hero.gameObject)
                            {
                                if (returnList.Count == 0)
                                {
                                    returnList.Add(friendList[i].GetComponent<Hero>());
                                }
                                else if (friendList[i].GetComponent<Hero>().heroData.def > returnList[0].GetComponent<Hero>().heroData.def)
                                {
                                    returnList.Clear();
                                    returnList.Add(friendList[i].GetComponent<Hero>());
                                }
                                else if (friendList[i].GetComponent<Hero>().heroData.def == returnList[0].GetComponent<Hero>().heroData.def)
                                {
                                    returnList.Add(friendList[i].GetComponent<Hero>());
                                }
                            }
                        }
                    }
                }
                else if (skillTargetType.Contains("最低"))
                {
                    for (int i = 0; i < friendList.Count; i++)
                    {
                        if (friendList[i].GetComponent<Hero>().heroState != ArmyNormalState.dead)
                        {
                            if (!skillTargetType.Contains("队友") || friendList[i].gameObject != hero.gameObject)
                            {
                                if (returnList.Count == 0)
                                {
                                    returnList.Add(friendList[i].GetComponent<Hero>());
                                }
                                else if (friendList[i].GetComponent<Hero>().heroData.def < returnList[0].GetComponent<Hero>().heroData.def)
                                {
                                    returnList.Clear();
                                    returnList.Add(friendList[i].GetComponent<Hero>());
                                }
                                else if (friendList[i].GetComponent<Hero>().heroData.def == returnList[0].GetComponent<Hero>().heroData.def)
                                {
                                    returnList.Add(friendList[i].GetComponent<Hero>());
                                }
                            }
                        }
                    }
                }
            }
        }
        else
        {
            // An unrecognised type is only logged, and the caller gets an empty list.
            Debug.Log("Skill Error: Target Unknown " + skillTargetType);
        }

        return returnList;
    }





    //停战等待的1秒后执行的结束战斗管理
    IEnumerator EndFightManager(bool playerWin)
    {
        yield return new WaitForSeconds(1);
        // Cleared before the result is handled. EndFight then leaves the notFighting state, so
        // Update's end check does not trigger again.
        fightEnding = false;
        if (playerWin)
        {
            PlayerWin();
        }
        else
        {
            PlayerLose();
        }

        CursorManager.Instance.ChangeCursorType(0);

        // Reset only after PlayerWin has run, because its capture roll reads CountCaptureRate,
        // which depends on this value.
        totalCaptureTime = 0;//战斗过程中缓存的捕获概率
    }

    //结束战斗 匹配场景 胜负都需要执行的结束
    public void EndFight()
    {
        // Clears any pending skill target first, so no outline or cursor state carries over from
        // the last frame of the fight.
        ResetNowChooseHero();

        fightState = FightState.notFighting;

        fightStage = 0;
        fightTotalTime = 0;

        fightUI.SetActive(false);
        for (int i = 0; i < fightHideObjects.Count; i++)
        {
            fightHideObjects[i].SetActive(true);
        }

        fightGroundCollider.SetActive(false);

        // Slides the tactic menu back. FightingPrepare slides it out only when a tactic is
        // equipped.
        HudController.Instance.tacticMenu.GetComponent<TweenPosition>().Play(false);

        //玩家的状态清零
        PlayerArmy.Instance.armyState = ArmyNormalState.idle;
        // Loops over formation entries but indexes heroSkeleton, so the player army needs at least
        // as many skeletons as formation members.
        for (int i = 0; i < RePlayer.Instance.PlayerData.formation.Count; i++)
        {
            PlayerArmy.Instance.heroSkeleton[i].GetComponent<HeroFightController>().EndFight();
        }

        //敌人的状态清零
        EnemyArmy.isEnemy = false;
        for (int i = 0; i < EnemyArmy.heroSkeleton.Count; i++)
        {
            EnemyArmy.heroSkeleton[i].GetComponent<HeroFightController>().EndFight();
            // Puts each enemy back on y = 0 with a small depth offset per slot. For example, slot
            // 2 with a roll of 0.5 gets z = -0.002 - 0.0005 = -0.0025. Each slot stays in its own
            // band of one thousandth, so neighbouring slots never overlap.
            EnemyArmy.heroSkeleton[i].transform.localPosition = new Vector3(EnemyArmy.heroSkeleton[i].transform.localPosition.x, 0, -i / 1000f - Random.Range(0.1f, 0.9f) / 1000f);//RANDOM修改!
        }
    }

    //玩家胜利逻辑
    public void PlayerWin()
    {
        PlayerArmy.Instance.PlayerTalk(ReGameDataController.Instance.Version == Version.CheckVersion ? GlobalData.CheckWinTalk[Random.Range(0, GlobalData.CheckWinTalk.Length)] : GlobalData.WinTalk[Random.Range(0, GlobalData.WinTalk.Length)]);
        // Counts the enemy army's heroNum as killed, whether or not all of its heroes actually
        // died.
        RePlayer.Instance.PlayerData.enemyKilled += EnemyArmy.heroNum;


        //战役胜利
        for (int i = 0; i < EnemyArmy.sourceEvent.missionTarget.Count; i++)
        {
            // Only fight, fightBoss and rescueHostage mission targets of the source event are
            // completed by a win.
            if (EnemyArmy.sourceEvent.missionTarget[i].missionType == MissionType.fight || EnemyArmy.sourceEvent.missionTarget[i].missionType == MissionType.fightBoss || EnemyArmy.sourceEvent.missionTarget[i].missionType == MissionType.rescueHostage)
            {
                EnemyArmy.sourceEvent.missionTarget[i].finished = true;
            }
        }

        //NPC图鉴解锁
        for (int i = 0; i < EnemyArmy.npcFormation.Count; i++)
        {
            // A hidden job is unlocked in the stored player prefs under its job name, and only
            // when the world difficulty is 1 or higher.
            if (ReGameDataController.Instance.GetJobData(EnemyArmy.npcFormation[i].jobName).hide && ReGameController.Instance.worldData.gameDifficulty >= 1)
            {
                ReGameDataController.playerPrefData.playerPrefData.SetKey(EnemyArmy.npcFormation[i].jobName, "1");
            }
        }

        //成就战役
        if (EnemyArmy.armyTypeID == -7)//室外战役
        {
            ReGameDataController.playerPrefData.playerPrefData.SetKey("AchData15", 1);
            ReGameDataController.playerPrefData.playerPrefData.SetKey("AchData18", 1);
        }
        else if (EnemyArmy.armyTypeID == -6)//火炮陷阱
        {
            ReGameDataController.playerPrefData.playerPrefData.SetKey("AchData17", 1);
        }
        else if (EnemyArmy.armyTypeID == -5)//伏击战
        {
            ReGameDataController.playerPrefData.playerPrefData.SetKey("AchData16", 1);
        }
        else if (EnemyArmy.armyTypeID == -3)
        {
            ReGameDataController.playerPrefData.playerPrefData.SetKey("AchData19", 1);
        }
        else if (EnemyArmy.armyTypeID == -2)//巢穴火炮2
        {
            ReGameDataController.playerPrefData.playerPrefData.SetKey("AchData20", 1);
        }

        EndFight();

        // Set after EndFight, so the defeated army ends up dead, while a winning enemy in
        // PlayerLose is set to idle.
        EnemyArmy.armyState = ArmyNormalState.dead;

        for (int i = 0; i < PlayerArmy.Instance.heroSkeleton.Count; i++)
        {
            if (PlayerArmy.Instance.heroSkeleton[i].GetComponent<Hero>().heroState == ArmyNormalState.dead)
            {
                // A fallen player hero is revived with exactly 1 hp, its Spine track 3 is cleared
                // and it says a random stand-up line. Living heroes just refresh their animation.
                PlayerArmy.Instance.heroSkeleton[i].GetComponent<Hero>().heroSkeleton.state.ClearTrack(3);
                PlayerArmy.Instance.heroSkeleton[i].GetComponent<Hero>().heroState = ArmyNormalState.idle;
                PlayerArmy.Instance.heroSkeleton[i].GetComponent<Hero>().heroData.hp = 1;
                PlayerArmy.Instance.PlayerTalk(i, LTLocalization.GetText(GlobalData.PlayerStandupText[UnityEngine.Random.Range(0, GlobalData.PlayerStandupText.Length)]), true);
            }
            else
            {
                PlayerArmy.Instance.heroSkeleton[i].GetComponent<HeroFightController>().HeroCheckAnim();
            }
        }

        //战斗奖励处理
        if (!EnemyArmy.GetComponent<NpcArmy>().speReward)
        {
            WinTrophies();
        }
        // Three exclusive outcomes follow. A forced follow-up event on the army's own
        // EventPointData comes first, then one on its sourceEventPoint, then the capture roll, and
        // otherwise the event simply ends.
        if (EnemyArmy.GetComponent<EventPointData>() != null && EnemyArmy.GetComponent<EventPointData>().enemyLoseForceJumpEventID != -1)
        {
            if (EnemyArmy.GetComponent<EventPointData>().haveRobberAttack)
            {
                EnemyArmy.GetComponent<EventPointData>().haveRobberAttack = false;
                // A rescue reward from the army's own event point is worth 1.5 times the base
                // reward value, and the one from sourceEventPoint below is worth 1 times.
                GetResource tempResource = ReGameController.Instance.GetRandomResource(EnemyArmy.GetComponent<EventPointData>().defeatRobberRewardType, LocalEventController.Instance.GetBaseRewardValue() * 1.5f);
                RePlayer.Instance.GetItem(tempResource, PlayerArmy.Instance.transform.position);
                PlayerArmy.Instance.PlayerTalk(0, LTLocalization.GetText("获救人员赠送了[b]#RewardText#[/b]作为谢礼").Replace("#RewardText#", tempResource.GetResourceText()), false);
            }
            // Switches the event point to its forced jump event and starts it right away on the
            // army's object.
            EnemyArmy.GetComponent<EventPointData>().SetNowEvent(EnemyArmy.GetComponent<EventPointData>().enemyLoseForceJumpEventID);
            LocalEventController.Instance.EventStart(EnemyArmy.gameObject);
        }
        else if (EnemyArmy.sourceEventPoint != null && EnemyArmy.sourceEventPoint.enemyLoseForceJumpEventID != -1)
        {
            if (EnemyArmy.sourceEventPoint.haveRobberAttack)
            {
                EnemyArmy.sourceEventPoint.haveRobberAttack = false;
                GetResource tempResource = ReGameController.Instance.GetRandomResource(EnemyArmy.sourceEventPoint.defeatRobberRewardType, LocalEventController.Instance.GetBaseRewardValue() * 1f);
                RePlayer.Instance.GetItem(tempResource, PlayerArmy.Instance.transform.position);
                PlayerArmy.Instance.PlayerTalk(0, LTLocalization.GetText("获救人员赠送了[b]#RewardText#[/b]作为谢礼").Replace("#RewardText#", tempResource.GetResourceText()), false);
            }
            EnemyArmy.sourceEventPoint.SetNowEvent(EnemyArmy.sourceEventPoint.enemyLoseForceJumpEventID);
            LocalEventController.Instance.EventStart(EnemyArmy.sourceEventPoint.gameObject);
        }
        else if (Random.value <= CountCaptureRate() || ((ReGameDataController.Instance.Version == Version.SpeShowVersion && EnemyArmy.bossLv == 0) || EnemyArmy.mustCapture))
        {
            //敌人变成友军
            EnemyArmy.isEnemy = false;
            // Random members are removed until one remains, so only one enemy hero joins the
            // player.
            while (EnemyArmy.npcFormation.Count > 1)
            {
                EnemyArmy.npcFormation.Remove(EnemyArmy.npcFormation[Random.Range(0, EnemyArmy.npcFormation.Count)]);
            }
            // The captured hero keeps none of its gear: weapon, armor and both decoration slots
            // are emptied, and the hero is marked dirty so its details are rebuilt.
            EnemyArmy.npcFormation[0].weapon = null;
            EnemyArmy.npcFormation[0].armor = null;
            EnemyArmy.npcFormation[0].decoration[0] = null;
            EnemyArmy.npcFormation[0].decoration[1] = null;
            EnemyArmy.npcFormation[0].heroDetailDirty = true;
            EnemyList.Instance.BuildMenu();

            if (EnemyArmy.GetComponent<EventPointData>() != null)
            {
                EnemyArmy.GetComponent<EventPointData>().MangeSaveCaptureEvent();
            }
        }
        else
        {
            LocalEventController.Instance.EventEnd();
        }

        //战斗结束执行外部剧情脚本
        if (EnemyArmy.GetComponent<EventPointData>() != null)
        {
            // Walks backwards so RemoveAt does not skip the next trigger. Each Defeat trigger
            // therefore fires once and is removed.
            for (int i = EnemyArmy.GetComponent<EventPointData>().plotTriggers.Count - 1; i >= 0; i--)
            {
                if (EnemyArmy.GetComponent<EventPointData>().plotTriggers[i].plotTriggerType == PlotTriggerType.Defeat)
                {
                    if (EnemyArmy.GetComponent<EventPointData>().plotTriggers[i].callFucParam == string.Empty)
                    {
                        // callFuc names a method called through SendMessage on the
                        // ReGameController object; an empty callFucParam means it is called
                        // without an argument.
                        ReGameController.Instance.gameObject.SendMessage(EnemyArmy.GetComponent<EventPointData>().plotTriggers[i].callFuc);
                    }
                    else
                    {
                        ReGameController.Instance.gameObject.SendMessage(EnemyArmy.GetComponent<EventPointData>().plotTriggers[i].callFuc, EnemyArmy.GetComponent<EventPointData>().plotTriggers[i].callFucParam);
                    }
                    EnemyArmy.GetComponent<EventPointData>().plotTriggers.RemoveAt(i);
                }
            }
        }
    }

    /// <summary>
    /// The capture chance: 5% base, plus 2.5% per boss level, plus 0.4% per unit of
    /// totalCaptureTime, capped by CountMaxCaptureRate. For example, at bossLv 1 the base is 0.075,
    /// and the 0.40 cap is reached at a totalCaptureTime of 81.25.
    /// </summary>
    public float CountCaptureRate()
    {
        // A negative armyTypeID gives 0 before any other term is used, which matches
        // CountMaxCaptureRate.
        if (EnemyArmy.armyTypeID < 0)//军事机构敌人不能被招降
        {
            return 0;
        }

        return Mathf.Min(CountMaxCaptureRate(), 0.05f + EnemyArmy.bossLv * 0.025f + totalCaptureTime * 0.004f);
    }

    /// <summary>
    /// The cap is 35% plus 5% per boss level. For example, bossLv 2 gives 0.45.
    /// </summary>
    public float CountMaxCaptureRate()
    {
        if (EnemyArmy.armyTypeID < 0)//军事机构敌人不能被招降
        {
            return 0;
        }

        return 0.35f + EnemyArmy.bossLv * 0.05f;
    }

    //战斗奖励
    public void WinTrophies()
    {
        int enemyLv = EnemyArmy.bossLv;
        int nowDanger = ReGameController.Instance.worldData.playerPoint.dangerLv;
        int nowTreasureLv = ReGameController.Instance.worldData.playerPoint.treasureLv;


        // Experience is twice the base reward per level step. For example, bossLv 2 gives 2 × 3 =
        // 6 times GetBaseExpReward.
        RePlayer.Instance.GetExp(LocalEventController.Instance.GetBaseExpReward() * 2 * (1 + enemyLv));

        int rewardID;
        if (enemyLv == 0)//普通敌人更多几率生成材料资源
        {
            // Random.Range(-1, 3) yields -1, 0, 1 or 2, and -1 clamps to 0. So a level-0 enemy
            // gives loot with chance 1/2 and a weapon or an accessory with 1/4 each.
            rewardID = Mathf.Max(0, Random.Range(-1, 3));
        }
        else if (enemyLv == 1)
        {
            // At bossLv 1 the loot chance is 1/4, and the rest is split evenly, 3/8 each, between
            // a weapon and an accessory.
            if (Random.Range(0, 4) == 3)
            {
                rewardID = 0;
            }
            else
            {
                rewardID = Random.Range(1, 3);
            }
        }
        else
        {
            // From bossLv 2 up, only a weapon or an accessory drops, each with chance 1/2.
            rewardID = Random.Range(1, 3);
        }
        switch (rewardID)
        {
            case 0://战利品
                // Random.Range(0, 5) gives five equal cases: money, supply or oil on 2 of 5,
                // material on 1 of 5, and medicine on 2 of 5. Each is worth the base reward value
                // times 1 + bossLv.
                switch (Random.Range(0, 5))
                {
                    case 0: case 1:
                        RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.money | RewardTypeLimit.supply | RewardTypeLimit.oil, LocalEventController.Instance.GetBaseRewardValue() * (1 + enemyLv)), EnemyArmy.transform.position);
                        break;
                    case 2:
                        RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.material, LocalEventController.Instance.GetBaseRewardValue() * (1 + enemyLv)), EnemyArmy.transform.position);
                        break;
                    case 3: case 4:
                        RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(RewardTypeLimit.med, LocalEventController.Instance.GetBaseRewardValue() * (1 + enemyLv)), EnemyArmy.transform.position);
                        break;
                }
                break;
            case 1://武器
                RePlayer.Instance.GetWeapon((ReGameController.Instance.WeaponGenerator(nowTreasureLv, enemyLv)), true);
                break;
            case 2://饰品
                // A coin flip picks between a random armor item and a generated decoration.
                if (Random.Range(0, 2) == 0)
                {
                    LocalEventController.Instance.GetRandomItem(new RewardTypeLimit[] { RewardTypeLimit.armor }, enemyLv, Vector3.zero);
                }
                else
                {
                    // The decoration level is 1 plus a rounded roll between 0.3k and 0.6k, where k
                    // = treasure level + 3 × bossLv. For example, treasure level 4 and bossLv 2
                    // give k = 10, a roll of 3 to 6, and a level of 4 to 7.
                    RePlayer.Instance.GetDecoration(ReGameController.Instance.DecorationGenerator(1 + Mathf.RoundToInt(Random.Range((nowTreasureLv + enemyLv * 3) * 0.3f, (nowTreasureLv + enemyLv * 3) * 0.6f))), true);
                }
                break;
        }
    }

    /// <summary>
    /// The loss path. The enemy speaks a victory line, the shared EndFight reset runs, the enemy
    /// army returns to idle, the failure dialog opens and the current event ends.
    /// </summary>
    public void PlayerLose()
    {
        EnemyArmy.HeroTalk(ReGameDataController.Instance.Version == Version.CheckVersion ? GlobalData.CheckWinTalk[Random.Range(0, GlobalData.CheckWinTalk.Length)] : GlobalData.WinTalk[Random.Range(0, GlobalData.WinTalk.Length)]);

        EndFight();
        EnemyArmy.armyState = ArmyNormalState.idle;
        // The enemy name is localised first and then put in place of the #EnemyName# placeholder
        // in the localised message.
        ShowAreaFailUI(LTLocalization.GetText("你的队伍被#EnemyName#击溃！").Replace("#EnemyName#", LTLocalization.GetText(EnemyArmy.armyName)));
        LocalEventController.Instance.EventEnd();
    }

    /// <summary>
    /// Plays the defeat music, writes the text into the confirm menu's "Text" label, and opens that
    /// menu with its fixed arguments.
    /// </summary>
    public void ShowAreaFailUI(string showText)
    {
        NGUITools.PlaySound(Resources.Load("Sound/PlayerDieMusic") as AudioClip, 0.85f);
        ReGameController.Instance.sureMenu.transform.Find("Text").GetComponent<UILabel>().text = showText;
        ReGameController.Instance.CallSureMenu("WorldEnd", "false", "ReAreaGameController", false);
    }

    //战斗准备
    public void FightingPrepare(NpcArmy targetArmy)
    {
        // The overload without an advantage. The armyTypeID and FinalBoss rules below can still
        // replace it with one.
        FightingPrepare(targetArmy, false, FightAdvantage.none, 0);
    }

    /// <summary>
    /// Enters the preparation state. It binds the enemy army, readies every hero, shows the start
    /// UI, resolves which advantage applies, and starts the tutorials and opening lines. Nothing is
    /// applied to the heroes until FightStartButtonClicked passes the stored advantage on.
    /// </summary>
    public void FightingPrepare(NpcArmy targetArmy, bool isPlayerAdvantage, FightAdvantage advType, float advNum)
    {
        //只有临时租借队伍的时候是不会说话的
        bool allowTalk = true;

        // Setting fightPrepare makes Update show the stage widget, but the clock and the
        // end-of-fight checks wait for fightStarted.
        fightState = FightState.fightPrepare;

        PlayerArmy.Instance.armyState = ArmyNormalState.fighting;

        // Every later method uses this army, so it must be set before the preparation loops below.
        EnemyArmy = targetArmy;
        EnemyArmy.armyState = ArmyNormalState.fighting;
        EnemyArmy.PrepareForFight();

        //把所有人的状态初始化为战斗状态
        for (int i = 0; i < RePlayer.Instance.PlayerData.formation.Count; i++)
        {
            PlayerArmy.Instance.heroSkeleton[i].GetComponent<HeroFightController>().PrepareForFight();
        }
        // Indexes heroSkeleton by npcFormation count, so each formation entry needs a matching
        // skeleton.
        for (int i = 0; i < EnemyArmy.npcFormation.Count; i++)
        {
            EnemyArmy.heroSkeleton[i].GetComponent<HeroFightController>().PrepareForFight();
        }

        //按钮激活  战斗开始按钮
        fightUI.SetActive(true);
        fightStartButton.transform.Find("Button").GetComponent<UIButton>().isEnabled = true;
        // The hand hint on the start button shows only when the player stands on point 0.
        fightStartButton.transform.Find("Button").Find("LittleHand").gameObject.SetActive(ReGameController.Instance.worldData.playerPointID == 0);
        fightStartButton.GetComponent<UIPlayTween>().Play(true);
        fightStartAnim.state.AddAnimation(0, "start", false, 0);//把开始的动画登进去

        //敌方信息
        fightEnemyInfo.GetComponent<UILabel>().text = LTLocalization.GetText(EnemyArmy.armyName);
        fightEnemyInfo.GetComponent<TweenAlpha>().PlayForward();

        //隐藏遮挡物体
        for (int i = 0; i < fightHideObjects.Count; i++)
        {
            fightHideObjects[i].SetActive(false);
        }
        // Marks all heroes' details for a refresh with the fight modifiers.
        RePlayer.Instance.AllHeroDetailDirty = true;//直接刷新

        #region//特殊处理各种战斗优势
        // The order sets priority. An army type of -6 or -5, or a FinalBoss fight with bombing,
        // overrides the passed parameters; otherwise the army's own advantage fields do, when
        // their type is not none.
        if (EnemyArmy.armyTypeID == -6)//火炮陷阱
        {
            allowTalk = false;

            switch (LocalEventController.Instance.cannonAngleChoiceID)
            {
                // In the self-destruct and vault outcomes, -1 and 2, only an explosion and
                // dialogue happen, and the advantage passed in is kept as it is.
                case -1:
                    LocalEventController.Instance.CreateExplodeAtPos(GameObject.Find("CannonTrap").transform.position);
                    PlayerArmy.Instance.PlayerTalk("火炮角度过低，自爆了");
                    EnemyArmy.HeroTalk("陷阱自爆了？看来只能靠我们自己了");
                    break;
                case 0:
                    // Case 0 gives the enemy the cannon blast and case 1 gives it to the player,
                    // both at strength 1.
                    isPlayerAdvantage = false;
                    advType = FightAdvantage.stunExplode;
                    advNum = 1f;
                    break;
                case 1:
                    isPlayerAdvantage = true;
                    advType = FightAdvantage.stunExplode;
                    advNum = 1f;
                    break;
                case 2:
                    LocalEventController.Instance.CreateExplodeAtPos(GameObject.Find("CannonVault").transform.position);
                    PlayerArmy.Instance.PlayerTalk("火炮角度过高，炮弹飞进了营地深处");
                    EnemyArmy.HeroTalk("什么情况？保险库被炸开了？");
                    break;
                default:
                    break;
            }
        }
        else if (EnemyArmy.armyTypeID == -5)//伏击战
        {
            allowTalk = false;

            isPlayerAdvantage = true;
            // An ambush is always a player advantage. A trap id outside 0 to 3 leaves advType as
            // passed in.
            switch (LocalEventController.Instance.ambushTrapID)
            {
                case 0:
                    advType = FightAdvantage.explode;
                    break;
                case 1:
                    advType = FightAdvantage.Stun;
                    break;
                case 2:
                    advType = FightAdvantage.Acid;
                    break;
                case 3:
                    advType = FightAdvantage.Poison;
                    break;
                default:
                    break;
            }
            // Strength grows with the ambush point, with a minimum of 0.25. For example, id 0
            // gives 0.25, id 1 gives 0.5 and id 3 gives 1.5.
            advNum = Mathf.Max(0.25f, LocalEventController.Instance.ambushPointID * 0.5f);
        }
        else if (EnemyArmy.gameObject.name.Contains("FinalBoss") && LocalEventController.Instance.bombBossRateID != 0)//特殊战斗 根据难度提升优势
        {
            NGUITools.PlaySound(Resources.Load("Sound/LittlePlaneAttack") as AudioClip);
            isPlayerAdvantage = true;
            advType = FightAdvantage.explode;
            // Stronger bosses get less bombing. For example, bossLv 2 with rate 2 gives (4 - 2) ×
            // 0.25 × 2 = 1.0, and a bossLv of 4 or more gives 0 or less.
            advNum = (4 - EnemyArmy.bossLv) * 0.25f * LocalEventController.Instance.bombBossRateID;
        }
        else if (EnemyArmy.fightAdvType != FightAdvantage.none)
        {
            isPlayerAdvantage = EnemyArmy.fightIsPlayerAdvantage;
            advType = EnemyArmy.fightAdvType;
            advNum = EnemyArmy.fightAdvNum;
        }
        #endregion
        // Stored here for FightStartButtonClicked. Resolving during preparation lets the player
        // see the advantage before committing.
        fightIsPlayerAdvantage = isPlayerAdvantage;
        fightAdvType = advType;
        fightAdvNum = advNum;
        if (fightAdvType == FightAdvantage.none)//战场优势UI显示
        {
            fightAdvantageUI.SetActive(false);
        }
        else
        {
            fightAdvantageUI.SetActive(true);

            string fightAdvText = string.Empty;
            // The left sprite marks a player advantage and the right sprite an enemy advantage;
            // the unused one is hidden through alpha.
            if (fightIsPlayerAdvantage)
            {
                fightAdvText = LTLocalization.GetText("我方优势") + ": ";
                fightAdvantageUI.transform.Find("LeftSprite").GetComponent<UISprite>().alpha = 1;
                fightAdvantageUI.transform.Find("RightSprite").GetComponent<UISprite>().alpha = 0;
            }
            else
            {
                fightAdvText = LTLocalization.GetText("敌方优势") + ": ";
                fightAdvantageUI.transform.Find("RightSprite").GetComponent<UISprite>().alpha = 1;
                fightAdvantageUI.transform.Find("LeftSprite").GetComponent<UISprite>().alpha = 0;
            }
            // The enum value is mapped to a localised trap or ambush label and appended after the
            // side prefix. Unlisted types add nothing.
            switch (fightAdvType)
            {
                case FightAdvantage.sneakAttack:
                    fightAdvText += LTLocalization.GetText("背后偷袭");
                    break;
                case FightAdvantage.explode:
                    fightAdvText += LTLocalization.GetText("炸药陷阱");
                    break;
                case FightAdvantage.stunExplode:
                    fightAdvText += LTLocalization.GetText("火炮陷阱");
                    break;
                case FightAdvantage.Stun:
                    fightAdvText += LTLocalization.GetText("震荡陷阱");
                    break;
                case FightAdvantage.Acid:
                    fightAdvText += LTLocalization.GetText("强酸陷阱");
                    break;
                case FightAdvantage.Poison:
                    fightAdvText += LTLocalization.GetText("剧毒陷阱");
                    break;
                default:
                    break;
            }
            fightAdvantageUI.transform.GetComponent<UILabel>().text = fightAdvText;
        }


        //指引
        TutorialController.Instance.MainTutorialStart(3);

        // Which tutorials start depends on formation size and skill levels. Tutorial 3 is
        // requested for every fight, 26 needs three or more heroes, and 27 needs a hero at or
        // above the second skill unlock level.
        if (RePlayer.Instance.PlayerData.formation.Count >= 3)
        {
            TutorialController.Instance.MainTutorialStart(26);
        }
        bool haveSkillHero = false;//队伍中存在等级达到技能解锁等级的英雄的话=> 技能指引
        for (int i = 0; i < RePlayer.Instance.PlayerData.formation.Count; i++)
        {
            if (RePlayer.Instance.PlayerData.formation[i].lv >= GlobalData.UnlockSkillLv[1])
            {
                haveSkillHero = true;
            }
        }
        if (haveSkillHero)
        {
            TutorialController.Instance.MainTutorialStart(27);
        }


        if (RePlayer.Instance.PlayerData.tacticsEquiped.Count > 0)
        {
            // The tactic menu slides out, and tutorial 14 starts, only when one of the first three
            // tactic slots holds a named tactic.
            if ((RePlayer.Instance.PlayerData.tacticsEquiped[0] != null && RePlayer.Instance.PlayerData.tacticsEquiped[0].name != string.Empty) ||
            (RePlayer.Instance.PlayerData.tacticsEquiped[1] != null && RePlayer.Instance.PlayerData.tacticsEquiped[1].name != string.Empty) ||
            (RePlayer.Instance.PlayerData.tacticsEquiped[2] != null && RePlayer.Instance.PlayerData.tacticsEquiped[2].name != string.Empty))
            {
                HudController.Instance.tacticMenu.GetComponent<TweenPosition>().Play(true);
                TutorialController.Instance.MainTutorialStart(14);
            }
        }

        // Tutorial 46 is the one that Update checks before showing the auto-fight tab.
        if (RePlayer.Instance.PlayerData.formation.Count >= 4 && haveSkillHero)//队伍中存在可用技能的英雄 并且拥有4个人
        {
            TutorialController.Instance.MainTutorialStart(46);
        }

        if (allowTalk)
        {
            PlayerArmy.Instance.PlayerTalk(GlobalData.StartFightTalk[Random.Range(0, GlobalData.StartFightTalk.Length)]);
            // The enemy skips its opening line only when it is still hostile and has a meeting
            // line set.
            if (!EnemyArmy.isEnemy || EnemyArmy.playerMeetSpeak == string.Empty)//带有正常解锁语言的NPC第一次战斗的时候不会说战斗前对话
            {
                EnemyArmy.HeroTalk(GlobalData.StartFightTalk[Random.Range(0, GlobalData.StartFightTalk.Length)]);
            }
        }

        // The stage widget's slide and rotation tweens are reset before playing, so they replay in
        // every fight.
        fightStageUI.GetComponent<TweenPosition>().ResetToBeginning();
        fightStageUI.GetComponent<TweenPosition>().PlayForward();
        fightStageUI.transform.Find("FightStageWatchBack").GetComponent<TweenRotation>().ResetToBeginning();
        fightStageUI.transform.Find("FightStageWatchBack").GetComponent<TweenRotation>().PlayForward();

        StretchScreen.Instance.PlayStretch(2);//战场开始特效
    }

    /// <summary>
    /// Applies the stored advantage 0.1 seconds of scaled time after the fight starts. Damage and
    /// morale grow with the danger level of the player's current point. The side that holds the
    /// advantage gains the morale, or the other side takes the damage, and each effect is followed
    /// by a pair of lines.
    /// </summary>
    IEnumerator ManageFightAdvantage(bool isPlayerAdvantage, FightAdvantage advType, float advNum)
    {
        yield return new WaitForSeconds(0.1f);

        // The danger level is read after the delay, from the player's current world point.
        int nowDanger = ReGameController.Instance.worldData.playerPoint.dangerLv;

        if (advType != FightAdvantage.none)
        {
            if (isPlayerAdvantage)
            {
                if (advType == FightAdvantage.sneakAttack)
                {
                    // A sneak attack adds (40 + danger) × advNum morale to the advantaged side.
                    // For example, danger 10 and advNum 1 give 50.
                    PlayerArmy.Instance.ChangeFormationMor((40 + nowDanger) * advNum, true);
                    PlayerArmy.Instance.PlayerTalk("对方惊慌失措了，一鼓作气拿下吧！");
                    LocalEventController.Instance.NpcTalk("糟了！敌人是从哪儿冒出来的");
                }
                else if (advType == FightAdvantage.explode)
                {
                    // An explosion deals (20 + danger) × advNum with a fixed second argument of 2.
                    // For example, danger 10 and advNum 0.5 give 15.
                    EnemyArmy.FormationTakeExplodeDamage((20 + nowDanger) * advNum, 2);
                    PlayerArmy.Instance.PlayerTalk("敌人只剩最后一口气了");
                    LocalEventController.Instance.NpcTalk("遭到爆炸攻击！伤亡惨重！");
                }
                else if (advType == FightAdvantage.stunExplode)
                {
                    // The cannon blast uses a fixed first argument of 20 and scales only the
                    // second one, 6 × advNum.
                    EnemyArmy.FormationTakeExplodeDamage(20, 6 * advNum);
                    PlayerArmy.Instance.PlayerTalk("自作自受");
                    LocalEventController.Instance.NpcTalk("混蛋！谁乱动了炮管！");
                }
                else if (advType == FightAdvantage.Stun)
                {
                    // The stun trap passes 0 as the first argument, so only the second one, 6 ×
                    // advNum, has an effect.
                    EnemyArmy.FormationTakeExplodeDamage(0, 6 * advNum);
                    LocalEventController.Instance.NpcTalk("天旋地转了");
                }
                else if (advType == FightAdvantage.Acid)
                {
                    // The acid and poison traps use fixed first arguments of 5 and 1, and second
                    // arguments of 15 × advNum and 10 × advNum.
                    EnemyArmy.FormationTakeAcidDamage(5, 15 * advNum);
                    LocalEventController.Instance.NpcTalk("糟糕，护甲被强酸腐蚀了");
                }
                else if (advType == FightAdvantage.Poison)
                {
                    EnemyArmy.FormationTakePoisonDamage(1, 10 * advNum);
                    LocalEventController.Instance.NpcTalk("糟糕，队员们吸入了大量毒气");
                }
            }
            else
            {
                // The enemy-advantage branch mirrors the player one with the armies swapped, and
                // the dialogue lines are given to the other side.
                if (advType == FightAdvantage.sneakAttack)
                {
                    EnemyArmy.ChangeFormationMor((40 + nowDanger) * advNum, true);
                    LocalEventController.Instance.NpcTalk("对方惊慌失措了，一鼓作气拿下吧！");
                    PlayerArmy.Instance.PlayerTalk("糟了！敌人是从哪儿冒出来的");
                }
                else if (advType == FightAdvantage.explode)
                {
                    PlayerArmy.Instance.FormationTakeExplodeDamage((20 + nowDanger) * advNum, 2);
                    PlayerArmy.Instance.PlayerTalk("遭到爆炸攻击！伤亡惨重！");
                    LocalEventController.Instance.NpcTalk("敌人只剩最后一口气了");

                }
                else if (advType == FightAdvantage.stunExplode)
                {
                    PlayerArmy.Instance.FormationTakeExplodeDamage(20, 6 * advNum);
                    PlayerArmy.Instance.PlayerTalk("糟糕！背后的火炮陷阱触发了！");
                    LocalEventController.Instance.NpcTalk("还好我们早有准备");
                }
                else if (advType == FightAdvantage.Stun)
                {
                    PlayerArmy.Instance.FormationTakeExplodeDamage(0, 6 * advNum);
                    PlayerArmy.Instance.PlayerTalk("天旋地转了");
                }
                else if (advType == FightAdvantage.Acid)
                {
                    PlayerArmy.Instance.FormationTakeAcidDamage(5, 15 * advNum);
                    PlayerArmy.Instance.PlayerTalk("糟糕，护甲被强酸腐蚀了");
                }
                else if (advType == FightAdvantage.Poison)
                {
                    PlayerArmy.Instance.FormationTakePoisonDamage(1, 10 * advNum);
                    PlayerArmy.Instance.PlayerTalk("糟糕，队员们吸入了大量毒气");
                }
            }
        }
    }

    /// <summary>
    /// Starts the fight: state and UI switch first, then team leader skills fire for both armies,
    /// and the delayed advantage coroutine begins with the values stored during preparation.
    /// </summary>
    public void FightStartButtonClicked()
    {
        // From this frame on Update advances the clock, checks for a wiped-out army and accepts
        // skill targeting.
        fightState = FightState.fightStarted;
        fightAdvantageUI.SetActive(false);

        fightStartButton.transform.Find("Button").GetComponent<UIButton>().isEnabled = false;
        fightStartButton.GetComponent<UIPlayTween>().Play(false);
        fightStartAnim.state.SetAnimation(0, "over", false);
        fightEnemyInfo.GetComponent<TweenAlpha>().PlayReverse();

        //处理领导技
        for (int i = 0; i < PlayerArmy.Instance.heroSkeleton.Count; i++)
        {
            // Only heroes flagged as teamLeader run their leader skill, on the player side first
            // and then on the enemy side.
            if (PlayerArmy.Instance.heroSkeleton[i].GetComponent<Hero>().heroData.teamLeader)
            {
                PlayerArmy.Instance.heroSkeleton[i].GetComponent<HeroFightController>().ManageLeaderSkill();
            }
        }
        for (int i = 0; i < EnemyArmy.heroSkeleton.Count; i++)
        {
            if (EnemyArmy.heroSkeleton[i].GetComponent<Hero>().heroData.teamLeader)
            {
                EnemyArmy.heroSkeleton[i].GetComponent<HeroFightController>().ManageLeaderSkill();
            }
        }

        NGUITools.PlaySound(Resources.Load("Sound/GunReady") as AudioClip);
        // Enables the ground collider for the duration of the fight; EndFight disables it again.
        fightGroundCollider.SetActive(true);

        // Any open hero detail panel is closed when the fight begins.
        RePlayer.Instance.UnShowHeroDetail(null);

        StartCoroutine(ManageFightAdvantage(fightIsPlayerAdvantage, fightAdvType, fightAdvNum));

        TutorialController.Instance.ShowTutorialPic(1);//战斗指引
    }

    /// <summary>
    /// Toggles the pause. When unpausing it restores 0.01 if a skill slow-down is still counting,
    /// otherwise 1, because Update's time block skips every frame while the scale is 0.
    /// </summary>
    public void PauseButtonClicked()
    {
        // Pausing works only when no tutorial is running, that is when tutorialStarted is -1.
        if (TutorialController.Instance.tutorialStarted == -1)//指引战斗中无法开启暂停
        {
            paused = !paused;
            Time.timeScale = (paused ? 0 : (heroUseSkillTime > 0 ? 0.01f : 1));//注意时间缩放结束才能开启2选1小技能！
            RePrefabController.Instance.pauseBlack.GetComponent<TweenAlpha>().Play(!paused);
            // The sprite names are looked up in the NGUI atlas, so they must match its entries.
            pauseButton.GetComponent<UIButton>().normalSprite = paused ? "startgame" : "消化中";
            pauseButton.transform.Find("Sprite").GetComponent<UISprite>().spriteName = paused ? "继续战斗" : "暂停战斗";
            NGUITools.PlaySound(Resources.Load("Sound/Button/DifficultyButton") as AudioClip);
        }
    }

    //自动战斗
    public void AutoFightButtonClicked(GameObject tabClicked)
    {
        if (UIToggle.current.value)//9.23 bug点击瞬间有先后逻辑 要过滤掉inactive的点击
        {
            // Leaving auto mode mid-fight gives every Defence or Capture hero a fresh full timer
            // from GlobalData before manual control takes over.
            if (autoFight && tabClicked.name != "AutoTab" && fightState == FightState.fightStarted)//当从自动切换到关闭自动
            {
                for (int i = 0; i < RePlayer.Instance.PlayerData.formation.Count; i++)
                {
                    if (RePlayer.Instance.PlayerData.formation[i].autoStyle == AutoStyle.Defence)
                    {
                        RePlayer.Instance.PlayerData.formation[i].defenceTimeLeft = GlobalData.DefenceLastTime;
                    }
                    else if (RePlayer.Instance.PlayerData.formation[i].autoStyle == AutoStyle.Capture)
                    {
                        RePlayer.Instance.PlayerData.formation[i].captureTimeLeft = GlobalData.CaptureLastTime;
                    }
                }
            }

            // Auto mode is chosen only by a tab named exactly "AutoTab".
            autoFight = tabClicked.name == "AutoTab";

            autofightArrow.GetComponent<TweenRotation>().Play(tabClicked.name == "AutoTab");
        }
    }

    /// <summary>
    /// Computes the hit chance. It starts from the attacker's accuracy, applies the night penalty
    /// and the two range penalties, adds the skill bonus, scales by the weather, and subtracts the
    /// target's evade last, so evade is never scaled. For example, acc 0.8 with valid positions, a
    /// skill bonus of 0.1 and an outdoor accChange of -0.1 gives 0.9 × 0.9 = 0.81, and an evade of
    /// 0.2 brings it to 0.61.
    /// </summary>
    public float GetFinalAcc(HeroData source, int sourceID, HeroData target, int targetID, int bulletGenerateType)
    {
        float returnValue = 0;

        //先取攻击方acc 最后减去target的evade
        returnValue = source.acc;
        // Only NPC attackers lose 0.15 between hour 19 and hour 5, both ends included.
        if (source.isNPC)
        {
            //NPC夜间惩罚
            if (ReGameController.Instance.worldData.hour >= 19f || ReGameController.Instance.worldData.hour <= 5f)
            {
                returnValue -= 0.15f;
            }
        }

        // Without a weapon, the range tables of weapon type 1 are used.
        int weaponCategory = source.weapon == null ? 1 : source.weapon.weaponType;

        //SourceID：子弹打出去从阵起始装备不符合射程的打击惩罚
        if (!ReGameController.Instance.reWeaponTypeData[weaponCategory].suitPos[sourceID])
        {
            // Both range penalties multiply, so an attacker in an unsuitable slot against an
            // unreachable slot loses the factor twice.
            returnValue *= GlobalData.WrongAtkRangeAccMulti;
        }

        //TargetID：被击中的时候不符合的阵起始射程惩罚
        if (!target.GetTotalBuff().mark && !ReGameController.Instance.reWeaponTypeData[weaponCategory].atkPos[targetID])
        {
            returnValue *= GlobalData.WrongAtkRangeAccMulti;
        }

        //技能ACC增益 攻守都会有效
        if (bulletGenerateType >= 0)
        {
            returnValue += source.GetSkillSpeAccAdd(bulletGenerateType);
        }

        // Weather counts only outdoors. Indoors the factor is 1.
        returnValue *= (LocalEventController.Instance.isIndoor ? 1 : (1 + EnvironmentController.Instance.nowWeather.accChange));
        returnValue -= target.evade;

        // The result is not clamped, so it can be below 0 or above 1. The UI shows it as a
        // percentage as it is.
        return returnValue;
    }
}
