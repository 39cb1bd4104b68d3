/*
 * Runs one step of a local event: it shows the choice buttons, applies a clicked choice's cost,
 * sound, speech and use count, then resolves the choice at once, after a plain timed wait or
 * through a rolled progress bar. Timed choices hand their data to the DoingStuff UI, and
 * LocalEventResultManager later plays animations, grants experience, calls the choice's callback
 * by SendMessage and either moves to the next event id or calls EventEnd. EventEnd resets the NPC,
 * fails unfinished missions, fires one-shot Finish plot triggers and clears nowEventObject, which
 * turns later clicks and EventEnd calls into no-ops. The reward helpers draw items, tactics,
 * diplomacy unlocks, tickets and recipes from pools scaled by treasure level.
 */
using UnityEngine;
using System.Collections.Generic;

public partial class LocalEventController : MonoBehaviour
{

    /// <summary>
    /// Deactivates exactly the first four entries of eventButton, so that array must hold at least
    /// four buttons; ShowEventButton only ever switches buttons on, so this is the reset step
    /// before it.
    /// </summary>
    private void HideEventButton()
    {
        for (int i = 0; i < 4; i++)
        {
            eventButton[i].SetActive(false);
        }
    }

    /// <summary>
    /// Button i stands for choice i, so eventButton needs an entry for every choice; a choice whose
    /// nowLeftTimes is 0 or -1 leaves its button untouched.
    /// </summary>
    private void ShowEventButton()
    {
        for (int i = 0; i < nowEventObject.GetComponent<EventPointData>().nowEventData.eventChoices.Length; i++)
        {
            if (nowEventObject.GetComponent<EventPointData>().nowEventData.eventChoices[i].nowLeftTimes > 0)
            {
                eventButton[i].SetActive(true);
            }
        }
    }

    /// <summary>
    /// The clicked button's GameObject name must be the choice index as digits; that index is
    /// stored in eventChoiceSelectedID and read again by StuffExp and LocalEventResultManager when
    /// the task finishes.
    /// </summary>
    public void EventButtonClicked(GameObject buttonClicked)
    {
        if (nowEventObject != null)
        {
            eventChoiceSelectedID = int.Parse(buttonClicked.name);
            EventChoice[] tempEventChoice = nowEventObject.GetComponent<EventPointData>().nowEventData.eventChoices;
            //消耗资源
            if(tempEventChoice[eventChoiceSelectedID].realCostResource != null && tempEventChoice[eventChoiceSelectedID].realCostResource.num > 0)
            {
                // A sourceID of -1 means the cost is paid as damage to the player's formation
                // instead of an item, and it skips the item check, so it cannot be refused.
                if(tempEventChoice[eventChoiceSelectedID].realCostResource.sourceID == -1)
                {
                    PlayerArmy.Instance.FormationTakeDamage(tempEventChoice[eventChoiceSelectedID].realCostResource.num);
                }
                else if (RePlayer.Instance.HaveItem(tempEventChoice[eventChoiceSelectedID].realCostResource))
                {
                    RePlayer.Instance.CostItem(tempEventChoice[eventChoiceSelectedID].realCostResource);
                }
                else
                {
                    //如果没有资源
                    ReGameController.Instance.ShowTextOnMouse("资源不足");
                    // Returning here leaves everything untouched: no sound, no speech, the use
                    // count is not lowered and no task starts.
                    return;
                }
            }

            //声音
            if(tempEventChoice[eventChoiceSelectedID].soundClip != null)
            {
                // This clip name is a marker rather than a clip to play: it is swapped for a
                // random greeting picked by the speaker's sex.
                if(tempEventChoice[eventChoiceSelectedID].soundClip.name == "0Meet0")
                {
                    // The sex comes from the first formation member of an NpcArmy, else from an
                    // NPCNormal, else from the player's first formation member.
                    int tempSex = 0;
                    if(nowEventObject.GetComponent<NpcArmy>() != null)
                    {
                        tempSex = nowEventObject.GetComponent<NpcArmy>().npcFormation[0].sex;
                    }
                    else if(nowEventObject.GetComponent<NPCNormal>() != null)
                    {
                        tempSex = nowEventObject.GetComponent<NPCNormal>().sex;
                    }
                    else
                    {
                        tempSex = RePlayer.Instance.PlayerData.formation[0].sex;
                    }
                    if (tempSex == 0)
                    {
                        // The integer Random.Range(0, 2) gives 0 or 1, so one of two clips under
                        // Sound/NPC is loaded, with a prefix of 0 or 1 for the sex.
                        AudioSource.PlayClipAtPoint(Resources.Load("Sound/NPC/0Meet" + Random.Range(0, 2).ToString()) as AudioClip, transform.position);
                    }
                    else
                    {
                        AudioSource.PlayClipAtPoint(Resources.Load("Sound/NPC/1Meet" + Random.Range(0, 2).ToString()) as AudioClip, transform.position);
                    }
                }
                else
                {
                    AudioSource.PlayClipAtPoint(tempEventChoice[eventChoiceSelectedID].soundClip, transform.position);
                }
            }

            if(tempEventChoice[eventChoiceSelectedID].choosePlayerSpeak != null && tempEventChoice[eventChoiceSelectedID].choosePlayerSpeak.Length > 0)
            {
                // The integer overload of Random.Range excludes its upper bound, so any line of
                // choosePlayerSpeak can be picked, including the last.
                PlayerArmy.Instance.PlayerTalk(tempEventChoice[eventChoiceSelectedID].choosePlayerSpeak[Random.Range(0,tempEventChoice[eventChoiceSelectedID].choosePlayerSpeak.Length)]);
            }


            // Limited choices count down. With nowLeftTimes 1 the value drops to 0, the button is
            // disabled and its label reads "x0".
            if (tempEventChoice[eventChoiceSelectedID].nowLeftTimes > 0 || tempEventChoice[eventChoiceSelectedID].leftTimes > 0)
            {
                tempEventChoice[eventChoiceSelectedID].nowLeftTimes--;
                if (tempEventChoice[eventChoiceSelectedID].nowLeftTimes <= 0)
                {
                    buttonClicked.GetComponent<UIButton>().isEnabled = false;
                }
                buttonClicked.transform.Find("Time").GetComponent<UILabel>().text = "x" + tempEventChoice[eventChoiceSelectedID].nowLeftTimes.ToString();
            }
            else
            {
                // Unlimited choices are marked with -1 and lose their count label. StuffExp reads
                // this -1 and gives no experience for such a choice.
                tempEventChoice[eventChoiceSelectedID].nowLeftTimes = -1;
                buttonClicked.transform.Find("Time").gameObject.SetActive(false);
            }

            // Quick choices skip the DoingStuff UI and resolve at once as a Success, passing the
            // parameter only when one is set.
            if (tempEventChoice[eventChoiceSelectedID].quickReact)
            {
                //快速反应
                if (tempEventChoice[eventChoiceSelectedID].callSpeFucParam == null || tempEventChoice[eventChoiceSelectedID].callSpeFucParam == string.Empty)
                {
                    LocalEventResultManager(tempEventChoice[eventChoiceSelectedID].callSpeFuc, EventInteractResult.Success);
                }
                else
                {
                    LocalEventResultManager(tempEventChoice[eventChoiceSelectedID].callSpeFuc, tempEventChoice[eventChoiceSelectedID].callSpeFucParam, EventInteractResult.Success);
                }
            }
            else if (tempEventChoice[eventChoiceSelectedID].simpleTimeBar)
            {
                //只需等待一段时间
                StartDoingStuff(tempEventChoice[eventChoiceSelectedID].choiceText, GlobalData.DoingStuffTotalTime - 0.5f, tempEventChoice[eventChoiceSelectedID].callSpeFuc);
            }
            else
            {
                //需要进度条
                float tempRandomNum = Random.Range(0, 100.0f);
                // The roll is bent toward the middle while its ends stay fixed. r=0 stays 0, r=100
                // stays 100, r=50 becomes 45 and r=20 becomes 18, so mid rolls drop by up to 5.
                tempRandomNum = Mathf.Clamp(tempRandomNum - 5 + Mathf.Abs(tempRandomNum - 50) / 10.0f, 0, 100);
                // The rate is an unclamped percentage from CountSuccessRate. It is passed to
                // DoingStuff together with the roll, and DoingStuff turns the two into the result.
                float tempSuccessRate = CountSuccessRate(eventChoiceSelectedID);
                StartDoingStuff(tempEventChoice[eventChoiceSelectedID].choiceText, GlobalData.DoingStuffTotalTime, tempEventChoice[eventChoiceSelectedID].callSpeFuc, tempRandomNum, tempSuccessRate);
            }
        }
    }

    public void EventEnd()
    {
        if (nowEventObject != null)
        {
            // EventEnd only acts while an event is open. It also runs from LocalEventResultManager
            // when a choice's end rule matches.
            DeactiveEventButton();
            if(nowEventObject.GetComponent<NpcArmy>() != null)
            {
                // A dead or fighting NPC army keeps its state; any other state is set back to idle
                // once the talk ends.
                if (nowEventObject.GetComponent<NpcArmy>().armyState != ArmyNormalState.dead && nowEventObject.GetComponent<NpcArmy>().armyState != ArmyNormalState.fighting)
                {
                    nowEventObject.GetComponent<NpcArmy>().armyState = ArmyNormalState.idle;
                }
                if (nowEventObject.GetComponent<BoxCollider>() != null)
                {
                    nowEventObject.GetComponent<BoxCollider>().enabled = false;
                }
            }
            //如果是任务类型，没有完成，结束会失败
            if (nowEventObject.GetComponent<EventPointData>() != null)
            {
                if (nowEventObject.GetComponent<EventPointData>().sourceEvent != null)
                {
                    // The loop walks missionTarget from the end, which keeps the remaining indices
                    // valid if GiveUpMission removes the target it is given.
                    for (int i = nowEventObject.GetComponent<EventPointData>().sourceEvent.missionTarget.Count - 1; i >= 0; i--)
                    {
                        // Unfinished targets are given up only when no enemy army is set, so
                        // ending an event by going into a fight does not fail the mission.
                        if ((FightController.Instance.EnemyArmy == null) && (!nowEventObject.GetComponent<EventPointData>().sourceEvent.missionTarget[i].finished))
                        {
                            ReGameController.Instance.GiveUpMission(nowEventObject.GetComponent<EventPointData>().sourceEvent.missionTarget[i], LTLocalization.GetText(ReGameController.Instance.reMissionTypeData[(int)nowEventObject.GetComponent<EventPointData>().sourceEvent.missionTarget[i].missionType].missionTypeName) + LTLocalization.GetText("任务失败！"));
                        }
                    }
                }
            }
            AreaGameController.Instance.noGoIcon.SetActive(false);

            // endFuc is called by name on the LocalEventController singleton. This line reads
            // EventPointData without the null check used above, so the event object is expected to
            // carry one.
            if(nowEventObject.GetComponent<EventPointData>().nowEventData.endFuc != null && nowEventObject.GetComponent<EventPointData>().nowEventData.endFuc != string.Empty)
            {
                LocalEventController.Instance.SendMessage(nowEventObject.GetComponent<EventPointData>().nowEventData.endFuc);
            }

            // After RemoveAt, the index is stepped back, so the entry that slid into index i
            // is checked next. Because of that, two neighbouring Finish triggers both fire in
            // one call.
            for (int i = 0; i < nowEventObject.GetComponent<EventPointData>().plotTriggers.Count; i++)
            {
                // Finish triggers are one-shot: each one is removed after its message is sent,
                // while triggers of other types stay on the event point.
                if (nowEventObject.GetComponent<EventPointData>().plotTriggers[i].plotTriggerType == PlotTriggerType.Finish)
                {
                    // Only an exact empty string selects the call without an argument; any other
                    // value, null included, is passed as the argument.
                    if (nowEventObject.GetComponent<EventPointData>().plotTriggers[i].callFucParam == string.Empty)
                    {
                        ReGameController.Instance.SendMessage(nowEventObject.GetComponent<EventPointData>().plotTriggers[i].callFuc);
                    }
                    else
                    {
                        ReGameController.Instance.SendMessage(nowEventObject.GetComponent<EventPointData>().plotTriggers[i].callFuc, nowEventObject.GetComponent<EventPointData>().plotTriggers[i].callFucParam);
                    }
                    nowEventObject.GetComponent<EventPointData>().plotTriggers.RemoveAt(i);
                    i--;
                    continue;
                }
            }
            // The temporary shop is hidden and emptied before nowEventObject is cleared, so shop
            // items from one event do not carry into the next.
            TempShopUIController.Instance.UnShowShopItem();
            TempShopUIController.Instance.ClearShopItem();
            nowEventObject = null;
        }
    }

    /// <summary>
    /// effectAttri is 1-based. A value of 3 reads armyAttri[2], while 0 means "no attribute" and is
    /// filtered out by the callers before this runs.
    /// </summary>
    int GetEffectAttriNum(int effectAttri)
    {
        return RePlayer.Instance.PlayerData.armyAttri[effectAttri - 1];
    }

    #region 交互动画正式开始

    /// <summary>
    /// The common progress-bar entry: it plays the work animation and sends the finish message to
    /// this controller's own GameObject.
    /// </summary>
    public void StartDoingStuff(string stuffName, float totalTime, string finishFuc ,float randomNum, float successRate)
    {
        StartDoingStuff(stuffName, totalTime, finishFuc, true, randomNum,successRate,gameObject);
    }

    /// <summary>
    /// Passes -1 for both roll and rate through the five-argument overload, so the work animation
    /// still plays.
    /// </summary>
    public void StartDoingStuff(string stuffName, float totalTime, string finishFuc)
    {
        StartDoingStuff(stuffName, totalTime, finishFuc, -1, -1);
    }

    /// <summary>
    /// The only overload that lets the caller turn the work animation off; like the three-argument
    /// form, it passes -1 for roll and rate.
    /// </summary>
    public void StartDoingStuff(string stuffName, float totalTime, string finishFuc,bool workAnim)
    {
        StartDoingStuff(stuffName, totalTime, finishFuc,workAnim, -1, -1, gameObject);
    }

    /// <summary>
    /// Same as the progress-bar overload, but the finish message goes to a chosen GameObject
    /// instead of this controller.
    /// </summary>
    public void StartDoingStuff(string stuffName, float totalTime, string finishFuc, float randomNum, float successRate , GameObject sendMessageTarget)
    {
        StartDoingStuff(stuffName, totalTime, finishFuc, true, randomNum, successRate, sendMessageTarget);
    }

    public void StartDoingStuff(string stuffName, float totalTime, string finishFuc, bool workAnim, float randomNum, float successRate, GameObject sendMessageTarget)
    {
        // Every field is written before the panel is activated and RestartSuccessBar runs, so the
        // restarted bar reads this call's values and not those of the last task.
        stuffUI.GetComponent<DoingStuff>().stuffName = stuffName;
        stuffUI.GetComponent<DoingStuff>().totalTime = totalTime;
        stuffUI.GetComponent<DoingStuff>().finishFuc = finishFuc;
        stuffUI.GetComponent<DoingStuff>().randomNum = randomNum;
        stuffUI.GetComponent<DoingStuff>().successRate = successRate;
        stuffUI.GetComponent<DoingStuff>().sendMessageTarget = sendMessageTarget;
        stuffUI.SetActive(true);
        stuffUI.GetComponent<DoingStuff>().RestartSuccessBar();
        stuffUI.GetComponent<TweenAlpha>().PlayForward();
        if (AreaGameController.Instance != null)
        {
            // The player is stopped and put into the work state for the length of the task;
            // StuffDone is the counterpart that puts the player back to idle.
            AreaGameController.Instance.PlayerStop();
        }
        if (workAnim && PlayerArmy.Instance != null)
        {
            PlayerArmy.Instance.armyState = ArmyNormalState.work;
        }
    }

    public void StuffDone()
    {
        // Idle is restored only when the player has not since started fighting, walking or
        // running, so finishing a task does not cut off movement or combat that began during it.
        if (PlayerArmy.Instance != null && PlayerArmy.Instance.armyState != ArmyNormalState.fighting && PlayerArmy.Instance.armyState != ArmyNormalState.walk && PlayerArmy.Instance.armyState != ArmyNormalState.run)
        {
            PlayerArmy.Instance.armyState = ArmyNormalState.idle;
        }
    }

    #endregion

    #region 事件经验部分

    int StuffExp()
    {
        EventChoice[] tempSelectedEventChoice = nowEventObject.GetComponent<EventPointData>().nowEventData.eventChoices;
        // A nowLeftTimes of -1 marks an unlimited choice already used, and it earns 0.
        if (tempSelectedEventChoice[eventChoiceSelectedID].nowLeftTimes != -1)
        {
            // Lower base chance and lower effect rate give more experience. baseChance 40 with
            // effectRate 2 gives 2+4=6, while 90 with 8 gives -5, which is raised to the minimum
            // of 1.
            return Mathf.Max(1, Mathf.RoundToInt(((60 - tempSelectedEventChoice[eventChoiceSelectedID].baseChance) * 0.1f + (6 - tempSelectedEventChoice[eventChoiceSelectedID].effectRate))));
        }
        return 0;
    }

    public void ShowSuccessText(EventInteractResult result)
    {
        // The label is placed at the world origin and its text is looked up by the result's enum
        // value as an index into GlobalData.SuccessText, so that table must follow the enum order.
        successText.transform.position = Vector3.zero;
        successText.SetActive(true);
        successText.GetComponent<UILabel>().text =LTLocalization.GetText(GlobalData.SuccessText[(int)(result)]);
        if (result == EventInteractResult.Success || result == EventInteractResult.BigSuccess)
        {
            // Success and BigSuccess get a warm two-colour gradient; both failure results get a
            // grey one.
            successText.GetComponent<UILabel>().gradientTop = new Color(1, 0.9764706f, 0.2784314f);
            successText.GetComponent<UILabel>().gradientBottom = new Color(1, 0.6509804f, 0.04705882f);
        }
        else
        {
            successText.GetComponent<UILabel>().gradientTop = new Color(0.8980392f, 0.8980392f, 0.8980392f);
            successText.GetComponent<UILabel>().gradientBottom = new Color(0.4705882f, 0.4705882f, 0.4705882f);
        }
        // Success and Fail use size 50. BigSuccess and BigFail use 60 and also get an extra
        // effect prefab.
        successText.GetComponent<UILabel>().fontSize = (result == EventInteractResult.Success || result == EventInteractResult.Fail) ? 50 : 60;
        // Both tweens are reset before playing, so a second result shown while the first is still
        // fading starts over from the beginning.
        successText.GetComponent<TweenAlpha>().ResetToBeginning();
        successText.GetComponent<TweenAlpha>().PlayForward();
        successText.GetComponent<TweenScale>().ResetToBeginning();
        successText.GetComponent<TweenScale>().PlayForward();
        // The extra effect prefab is created as a child of the label, so it follows the label's
        // position.
        if (result == EventInteractResult.BigSuccess)
        {
            NGUITools.AddChild(successText, RePrefabController.Instance.impactLegendSpePrefab);
        }
        else if(result == EventInteractResult.BigFail)
        {
            NGUITools.AddChild(successText, RePrefabController.Instance.blackSmokePuffPrefab);
        }
    }

    //返回成功概率
    float CountSuccessRate(int countEventNum)
    {
        EventChoice[] tempSelectedEventChoice = nowEventObject.GetComponent<EventPointData>().nowEventData.eventChoices;
        // A choice with effectAttri 0 does not depend on an attribute and always reports 100.
        if (tempSelectedEventChoice[countEventNum].effectAttri != 0)
        {
            //正常依靠一个总数创建结果
            return Mathf.Max( Mathf.RoundToInt(tempSelectedEventChoice[countEventNum].baseChance + GetEffectAttriNum(tempSelectedEventChoice[countEventNum].effectAttri) * tempSelectedEventChoice[countEventNum].effectRate),0);
        }
        else
        {
            return +100;
        }
    }

    #endregion

    #region 事件选项输出

    //显示商店物品
    public void ShowShopItem(string param)
    {
        // param holds three underscore-separated fields: a ShopType enum name, an integer and a
        // float, in that order. Enum.Parse and the number parses throw if a field is missing or
        // malformed.
        string[] tempStr = param.Split('_');
        TempShopUIController.Instance.ShowShopItem((ShopType)System.Enum.Parse(typeof(ShopType), tempStr[0]), int.Parse(tempStr[1]), float.Parse(tempStr[2]));
    }

    //获取一个随机支线任务
    public void GetRandomBranchMission(string id)
    {
        // The id arrives as 1-based text and is turned into a 0-based index before it is passed
        // on.
        MissionController.Instance.GetBranchMission(int.Parse(id) - 1);
    }

    //获取随机物品
    public void GetRandomItem(RewardTypeLimit[] randomTypeLimit, float valueRate, Vector3 pos)
    {
        // randomTypeLimit must not be empty; each entry is equally likely, and listing a type
        // twice doubles its odds.
        RewardTypeLimit tempType = randomTypeLimit[Random.Range(0, randomTypeLimit.Length)];
        //如果装备的话
        if (tempType == RewardTypeLimit.equipment)
        {
            // Generic equipment is split evenly into weapon, armor or decoration before the item
            // is generated.
            switch (Random.Range(0, 3))
            {
                case 0:
                    tempType = RewardTypeLimit.weapon;
                    break;
                case 1:
                    tempType = RewardTypeLimit.armor;
                    break;
                case 2:
                    tempType = RewardTypeLimit.decoration;
                    break;
            }
        }
        if (tempType == RewardTypeLimit.weapon)
        {
            RePlayer.Instance.GetWeapon(ReGameController.Instance.WeaponGenerator(treasureLv, valueRate), true);
        }
        else if (tempType == RewardTypeLimit.armor)
        {
            // Both armor arguments scale with valueRate and treasureLv. With treasureLv 4 and
            // valueRate 2 the first is drawn from 2 to 5 and the second from 1.2 to 2.7, which
            // rounds to 1 to 3.
            RePlayer.Instance.GetArmor(ReGameController.Instance.ArmorGenerator(Mathf.RoundToInt(Random.Range(valueRate * 1f, 2 + valueRate * 1.5f)), Mathf.RoundToInt(Random.Range((treasureLv + valueRate) * 0.2f, (treasureLv + valueRate) * 0.45f))), true);
        }
        else if (tempType == RewardTypeLimit.decoration)
        {
            // With treasureLv 4 and valueRate 2 the base is 8, the draw is between 2.4 and 4.4 and
            // rounds to 2 to 4, and adding 1 gives a level of 3 to 5.
            RePlayer.Instance.GetDecoration(ReGameController.Instance.DecorationGenerator(1 + Mathf.RoundToInt(Random.Range((treasureLv + valueRate * 2) * 0.3f, (treasureLv + valueRate * 2) * 0.55f))), true);
        }
        else
        {
            // Any other type is a resource, and its amount is valueRate times a fresh roll of
            // GetBaseRewardValue.
            RePlayer.Instance.GetItem(ReGameController.Instance.GetRandomResource(tempType, valueRate * GetBaseRewardValue()), pos);
        }
    }

    //获取随机战术
    public bool GetRandomTactic()
    {
        List<string> allTacticRecipe = new List<string>();
        //战术等级
        float rewardTreasureLv = ((ReGameController.Instance.worldData.playerPoint == null) ? ReGameController.Instance.worldData.lastPassedTreasureLv : ReGameController.Instance.worldData.playerPoint.treasureLv) * 0.5f;
        for (int i = 0; i < ReGameDataController.Instance.tacticDataBase.Count; i++)
        {
            // A tactic qualifies only if its upgrade text contains this drop tag and the player's
            // current level in it is at or below the cap, so with cap 3 a tactic at level 3 can
            // still rise to 4.
            if (ReGameDataController.Instance.tacticDataBase[i].upgrade.Contains("随机掉落") && RePlayer.Instance.PlayerData.GetTacticLv(ReGameDataController.Instance.tacticDataBase[i].name) <= rewardTreasureLv)
            {
                allTacticRecipe.Add(ReGameDataController.Instance.tacticDataBase[i].name);
            }
        }
        // When nothing qualifies the method returns false and changes nothing: no level is added,
        // the player is not stopped and no plot runs.
        if(allTacticRecipe.Count > 0)
        {
            RePlayer.Instance.PlayerData.AddTacticLv(allTacticRecipe[Random.Range(0, allTacticRecipe.Count)]);
            AreaGameController.Instance.PlayerStop();
            // Plot 19 runs only the first time, while a level is added every time a tactic is
            // found.
            if (!ReGameController.Instance.worldData.plotHappened.Contains(19))
            {
                PlotController.Instance.PlotHappen(19);
            }
            return true;
        }
        else
        {
            return false;
        }
    }

    //获取随机外交
    public bool GetRandomDiplomacy()
    {
        List<int> alldisconditonIndex = new List<int>();
        for (int i = 0; i < ReGameController.Instance.worldData.diplomacyForceData.Count; i++)
        {
            // Indices 0 and 1 are never candidates; only locked forces from index 2 upward can be
            // unlocked.
            if (!ReGameController.Instance.worldData.diplomacyForceData[i].unlocked && i > 1)
            {
                alldisconditonIndex.Add(i);
            }
        }
        if (alldisconditonIndex.Count > 0)
        {
            ReGameController.Instance.worldData.diplomacyForceData[alldisconditonIndex[Random.Range(0, alldisconditonIndex.Count)]].unlocked = true;
            AreaGameController.Instance.PlayerStop();
            if (!ReGameController.Instance.worldData.plotHappened.Contains(20))
            {
                PlotController.Instance.PlotHappen(20);
            }
            return true;
        }
        else
        {
            return false;
        }
    }

    //获取赌博劵
    public void GetGambleTicket()
    {
        ReGameController.Instance.worldData.GambleTicket += 1;
        // The ticket is already counted on the line above; this sprite only shows it, flying from
        // the mouse position toward the hero list, with its count label hidden.
        GameObject tempFlyItem = NGUITools.AddChild(ReGameController.Instance.MostTopPanel, RePrefabController.Instance.getitemUIPrefab);
        tempFlyItem.GetComponent<UISprite>().depth = -9;
        tempFlyItem.GetComponent<UISprite>().spriteName = "赌博劵";
        tempFlyItem.GetComponent<UISprite>().MakePixelPerfect();
        tempFlyItem.transform.position = UICamera.mainCamera.ScreenToWorldPoint(Input.mousePosition);
        tempFlyItem.transform.Find("num").GetComponent<UILabel>().alpha = 0;
        tempFlyItem.GetComponent<GetItemUI>().target = QuickDetail.Instance.heroList;
        if (!ReGameController.Instance.worldData.plotHappened.Contains(25))
        {
            PlotController.Instance.PlotHappen(25);
        }
    }

    //获取随机美食配方
    public ReFoodData GetRandomFoodRecipe()
    {
        // One recipe at targetValue 1 is asked for, so the list holds at most one entry and the
        // random pick always returns it; null means no recipe is left to learn.
        List<ReFoodData> tempFood = GetRandomFoodRecipe(1,1);
        if (tempFood.Count > 0)
        {
            return tempFood[Random.Range(0, tempFood.Count)];
        }
        else
        {
            return null;
        }
    }

    public List<ReFoodData> GetRandomFoodRecipe(int num,float targetValue)
    {
        List<ReFoodData> tempResults = new List<ReFoodData>();
        List<int> tempCarRecipe = new List<int>();
        //根据宝藏等级计算配方的理论等级
        int localTreasureLv = Mathf.Clamp((Mathf.RoundToInt(((ReGameController.Instance.worldData.lastPoint.treasureLv * 0.5f) * targetValue))),0,5);
        for (int i = 0; i < ReGameDataController.Instance.reFoodData.Count; i++)
        {
            // Only recipe-gated foods the player does not know, at most one level above the
            // target, enter the pool.
            if(ReGameDataController.Instance.reFoodData[i].needRecipe && !RePlayer.Instance.PlayerData.HaveFoodRecipe(ReGameDataController.Instance.reFoodData[i].name) && ReGameDataController.Instance.reFoodData[i].lv <= localTreasureLv + 1)
            {
                // Weights with target level 3: a level 4 recipe enters once on a coin flip, level
                // 3 recipes enter twice and levels 0 to 2 enter once.
                if(ReGameDataController.Instance.reFoodData[i].lv == localTreasureLv + 1)
                {
                    if (Random.value < 0.5f)
                    {
                        tempCarRecipe.Add(i);
                    }
                }
                else if(ReGameDataController.Instance.reFoodData[i].lv == localTreasureLv)
                {
                    //双倍概率
                    tempCarRecipe.Add(i);
                    tempCarRecipe.Add(i);
                }
                else if(ReGameDataController.Instance.reFoodData[i].lv < localTreasureLv)
                {
                    tempCarRecipe.Add(i);
                }
            }
        }
        while (num > 0 && tempCarRecipe.Count > 0)
        {
            int tempID = tempCarRecipe[Random.Range(0, tempCarRecipe.Count)];
            tempResults.Add(ReGameDataController.Instance.reFoodData[tempID]);
            // Every copy of the drawn index is removed, so a recipe drawn once cannot be drawn
            // again. Fewer than num results come back when the pool runs out.
            tempCarRecipe.RemoveAll(it => it == tempID);
            num--;
        }
        return tempResults;
    }

    //获取随机零件配方
    public string GetRandomCarPartRecipe()
    {
        // One part recipe at targetValue 1; the result is the "index:level" key, or null when none
        // is left.
        List<string> tempCarPart = GetRandomCarPartRecipe(1, 1);
        if(tempCarPart.Count > 0)
        {
            return tempCarPart[0];
        }
        else
        {
            return null;
        }
    }

    public List<string> GetRandomCarPartRecipe(int num, float targetValue)
    {
        List<string> tempResults = new List<string>();
        List<string> tempCarRecipe = new List<string>();
        //根据宝藏等级计算配方的理论等级
        int localTreasureLv = Mathf.Clamp((Mathf.RoundToInt(((ReGameController.Instance.worldData.lastPoint.treasureLv * 0.5f) * targetValue))), 0, 5);
        for (int i = 0; i < ReGameDataController.Instance.reCarPartDataBase.Count; i++)
        {
            // Keys have the form "partIndex:level". For each part, levels target-1 (when the
            // target is above 0) and target go in if not yet owned, and target+1 goes in with a
            // 25% chance when the target is below 5.
            if (localTreasureLv > 0 && RePlayer.Instance.PlayerData.FindCarPartRecipe(i + ":" + (localTreasureLv - 1)) == null)
            {
                tempCarRecipe.Add(i + ":" + (localTreasureLv - 1));
            }

            if (RePlayer.Instance.PlayerData.FindCarPartRecipe(i + ":" + localTreasureLv) == null)
            {
                tempCarRecipe.Add(i + ":" + localTreasureLv);
            }

            if (Random.value <= 0.25f && localTreasureLv < 5 && RePlayer.Instance.PlayerData.FindCarPartRecipe(i + ":" + (localTreasureLv + 1)) == null)
            {
                tempCarRecipe.Add(i + ":" + (localTreasureLv + 1));
            }            
        }
        // With enough candidates, num keys are drawn without replacement, so each key comes back
        // at most once.
        if (tempCarRecipe.Count >= num)
        {
            for (int i = 0; i < num; i++)
            {
                int tempId = Random.Range(0, tempCarRecipe.Count);
                tempResults.Add(tempCarRecipe[tempId]);
                tempCarRecipe.RemoveAt(tempId);
            }
        }
        else
        {
            // When the pool is short, all of it is taken and a second pool is built from lower
            // levels and the level above.
            for (int i = 0; i < tempCarRecipe.Count; i++)
            {
                tempResults.Add(tempCarRecipe[i]);
            }
            tempCarRecipe.Clear();
            //如果数量依然不够，去找其他等级的配方
            for (int i = 0; i < ReGameDataController.Instance.reCarPartDataBase.Count; i++)
            {
                // The fallback adds levels 0 up to target-2, which are all below the first pool's
                // range. With target 3 these are levels 0 and 1 for every part.
                for (int j = 0; j < localTreasureLv - 1; j++)
                {
                    if (RePlayer.Instance.PlayerData.FindCarPartRecipe(i + ":" + j) == null)
                    {
                        tempCarRecipe.Add(i + ":" + j);
                    }
                }
                // Here target+1 is added without the 25% roll, but only if the first pass did not
                // already return it, so no key is returned twice.
                if (localTreasureLv < 5 && RePlayer.Instance.PlayerData.FindCarPartRecipe(i + ":" + (localTreasureLv + 1)) == null && !tempResults.Contains(i + ":" + (localTreasureLv + 1)))
                {
                    tempCarRecipe.Add(i + ":" + (localTreasureLv + 1));
                }
            }
            int tempNeedCount = num - tempResults.Count;
            if (tempCarRecipe.Count >= tempNeedCount)
            {
                for (int i = 0; i < tempNeedCount; i++)
                {
                    int tempId = Random.Range(0, tempCarRecipe.Count);
                    tempResults.Add(tempCarRecipe[tempId]);
                    tempCarRecipe.RemoveAt(tempId);
                }
            }
            else
            {
                // If even the fallback pool is too small, all of it is returned, so the list can
                // hold fewer than num keys.
                for (int i = 0; i < tempCarRecipe.Count; i++)
                {
                    tempResults.Add(tempCarRecipe[i]);
                }
            }
        }        
        return tempResults;
    }

    //获取随机武器配方
    public string GetRandomCarWeaponRecipe()
    {
        // One weapon recipe at targetValue 1 as an "index:level" key, or null when the list comes
        // back empty.
        List<string> tempCarWeapon = GetRandomCarWeaponRecipe(1, 1);
        if (tempCarWeapon.Count > 0)
        {
            return tempCarWeapon[0];
        }
        else
        {
            return null;
        }
    }

    public string GetRandomCarWeaponRecipe(float targetValue)
    {
        // Same as the parameterless form, with the caller's targetValue.
        List<string> tempCarWeapon = GetRandomCarWeaponRecipe(1, targetValue);
        if (tempCarWeapon.Count > 0)
        {
            return tempCarWeapon[0];
        }
        else
        {
            return null;
        }
    }

    public List<string> GetRandomCarWeaponRecipe(int num,float targetValue)
    {
        List<string> tempResults = new List<string>();
        List<string> tempCarRecipe = new List<string>();

        //根据宝藏等级计算配方的理论等级
        int localTreasureLv = Mathf.Clamp((Mathf.FloorToInt((ReGameController.Instance.worldData.lastPoint.treasureLv * 0.5f) * targetValue + 0.5f)), 0, 5);
        for (int i = 0; i < ReGameDataController.Instance.reCarWeaponDataBase.Count; i++)
        {
            // Ownership is not checked for weapon recipes. At target level 0, Max(0, -1) makes the
            // "index:0" key go in twice, which doubles its weight.
            tempCarRecipe.Add(i + ":" + Mathf.Max(0,localTreasureLv - 1));

            tempCarRecipe.Add(i + ":" + localTreasureLv);

            if (Random.value <= 0.25f && localTreasureLv < 5)
            {
                tempCarRecipe.Add(i + ":" + (localTreasureLv + 1));
            }
        }
        // num keys are drawn without replacement, so the pool must hold at least num entries.
        for (int i = 0; i < num; i++)
        {
            int tempId = Random.Range(0, tempCarRecipe.Count);
            tempResults.Add(tempCarRecipe[tempId]);
            tempCarRecipe.RemoveAt(tempId);
        }
        return tempResults;
    }

    //获取基础资源倍率
    public float GetBaseRewardValue()
    {
        // Uses the controller's own treasureLv and applies the player's trophy rate.
        return GetBaseRewardValue(treasureLv,true);
    }

    //获取基础资源倍率,可以指定宝藏等级
    public float GetBaseRewardValue(int targetTreasureLv,bool useTrophieRate)
    {
        // The integer Random.Range excludes its upper bound, so the roll runs from 10+4·lv to
        // 20+6·lv. At level 2 that is 18 to 32 before the trophy rate, and the result is never
        // below 1.
        return Mathf.Max(1, Mathf.RoundToInt(Random.Range(10 + (targetTreasureLv * 4), 20 + (targetTreasureLv * 6) + 1) * ((useTrophieRate)? RePlayer.Instance.PlayerData.armyTrophieRate : 1)));
    }

    //获取经验值调整
    public float GetLocalExpRateChange()
    {
        float tempRate = 1;
        if(ReGameController.Instance.worldData.playerPoint != null)
        {
            // Two special event ids change the rate at the current point: 19 doubles it and 24
            // cuts it to a tenth. Any other id, or no current point, keeps 1.
            if(ReGameController.Instance.worldData.playerPoint.speLocalEventID == 19)
            {
                tempRate = 2;
            }
            else if(ReGameController.Instance.worldData.playerPoint.speLocalEventID == 24)
            {
                tempRate = 10 / 100f;
            }
        }
        return tempRate;
    }

    //获取基础经验值
    public int GetBaseExpReward()
    {
        // With dangerLv 3 the base is 10, or 20 at rate 2. At rate 0.1 it is round(1.0) = 1, and
        // the floor of 1 keeps tiny rates from giving 0.
        return Mathf.Max(1, Mathf.RoundToInt((4 + 2 * dangerLv) * GetLocalExpRateChange()));
    }

    #endregion

    #region 交互结果反馈

    public void LocalEventResultManager(string finishFuc)
    {
        // Reports a Success with no parameter; the callback then gets the result value as its
        // argument.
        LocalEventResultManager(finishFuc, string.Empty, EventInteractResult.Success);
    }

    public void LocalEventResultManager(string finishFuc, EventInteractResult result)
    {
        // Keeps the caller's result and passes no parameter, so the callback gets the result
        // value.
        LocalEventResultManager(finishFuc, string.Empty, result);
    }

    public void LocalEventResultManager(string finishFuc, string fucParam, EventInteractResult result)
    {
        //做完事情了
        //判断事件分支
        EventChoice tempEventChoice = null;
        // eventChoiceSelectedID of -1 means no choice is set; animations and experience are
        // skipped, while the callback still runs. Any other value needs nowEventObject to be open.
        if (eventChoiceSelectedID != -1)
        {
            tempEventChoice = nowEventObject.GetComponent<EventPointData>().nowEventData.eventChoices[eventChoiceSelectedID];
            //基础结果 动画演示结果
            //成功
            if(tempEventChoice.successAnimName != null && tempEventChoice.successAnimName != string.Empty)
            {
                if (result == EventInteractResult.Success || result == EventInteractResult.BigSuccess)
                {
                    // The Spine skeleton is taken from the event object itself, or else from its
                    // child named EventObj. The animation is queued on track 0 without looping
                    // after what is playing.
                    Spine.Unity.SkeletonAnimation successSke = nowEventObject.transform.GetComponent<Spine.Unity.SkeletonAnimation>() == null ? nowEventObject.transform.Find("EventObj").GetComponent<Spine.Unity.SkeletonAnimation>() : nowEventObject.transform.GetComponent<Spine.Unity.SkeletonAnimation>();
                    successSke.AnimationState.AddAnimation(0, tempEventChoice.successAnimName, false, 0);
                }
            }
            //失败
            if (tempEventChoice.failAnimName != null && tempEventChoice.failAnimName != string.Empty)
            {
                if (result == EventInteractResult.Fail || result == EventInteractResult.BigFail)
                {
                    Spine.Unity.SkeletonAnimation failSke = nowEventObject.transform.GetComponent<Spine.Unity.SkeletonAnimation>() == null ? nowEventObject.transform.Find("EventObj").GetComponent<Spine.Unity.SkeletonAnimation>() : nowEventObject.transform.GetComponent<Spine.Unity.SkeletonAnimation>();
                    failSke.AnimationState.AddAnimation(0, tempEventChoice.failAnimName, false, 0);
                }
            }

            if(tempEventChoice.effectAttri != 0)
            {
                if(result == EventInteractResult.Success || result == EventInteractResult.BigSuccess)
                {
                    //加经验值
                    float tempRate = 0.6f + 0.2f * (int)tempEventChoice.hardLevel;
                    float tempExp = GetBaseExpReward() * tempRate * ((result == EventInteractResult.BigSuccess) ? 2 : 1);
                    RePlayer.Instance.GetExp(Mathf.RoundToInt(tempExp));
                }
            }
        }
        //回调方法进行选择动画
        if(finishFuc != null && finishFuc != string.Empty)
        {
            if (fucParam != string.Empty)
            {
                // A non-empty parameter is sent in place of the result, so a callback gets either
                // its parameter or the result, never both.
                SendMessage(finishFuc, fucParam);
            }
            else
            {
                SendMessage(finishFuc, result);
            }
        }
        //输出剩下的交互结果，如果是结束事件进入结束状态，如果继续事件进入下一共事件
        if(nowEventObject != null && tempEventChoice != null)
        {
            // EndEvent always ends the event; SuccessEndEvent ends it only on either success
            // result and FailEndEvent only on either failure result. Otherwise the event stays
            // open for a jump.
            if(tempEventChoice.endEventType == EndEventType.EndEvent || (tempEventChoice.endEventType == EndEventType.SuccessEndEvent && (result == EventInteractResult.Success || result == EventInteractResult.BigSuccess)) || (tempEventChoice.endEventType == EndEventType.FailEndEvent && (result == EventInteractResult.Fail || result == EventInteractResult.BigFail)))
            {
                EventEnd();
            }
            else
            {
                // A next-event id of 0 means stay on the current event, -1 means jump to event 0,
                // a positive id jumps to that event, and ids below -1 are ignored.
                if(tempEventChoice.successEventID != 0 && tempEventChoice.successEventID >= -1)
                {
                    if (result == EventInteractResult.Success || result == EventInteractResult.BigSuccess)
                    {
                        // -1 is the only way to jump back to event 0, because 0 itself already
                        // means "no jump".
                        int tempEventID = (tempEventChoice.successEventID == -1) ? 0 : tempEventChoice.successEventID;
                        nowEventObject.GetComponent<EventPointData>().SetNowEvent(tempEventID);
                    }
                }
                if(tempEventChoice.failEventID != 0 && tempEventChoice.failEventID >= -1)
                {
                    if (result == EventInteractResult.Fail || result == EventInteractResult.BigFail)
                    {
                        // The failure branch uses the same mapping as success: -1 jumps to event 0
                        // and any other accepted id is used as is.
                        int tempEventID = (tempEventChoice.failEventID == -1) ? 0 :tempEventChoice.failEventID;
                        nowEventObject.GetComponent<EventPointData>().SetNowEvent(tempEventID);
                    }
                }
            }
        }
    }
    #endregion
}
