/*
 * Drives the map-travel confirmation flow and creates random game content: heroes, medicine, truck
 * parts and weapons, trucks, decorations, armor and weapons. Clicking a map point checks the party
 * and storage limits, estimates travel time, fills the shared sureMenu and registers
 * LocalIconClickedSured as its confirm callback by name with the point id as a string. The
 * generators draw from ReGameDataController tables and the rareData rarity table, and most
 * equipment funnels its bonus budget through ManageSpeBuffByValue and then GenerateEquiSpeName.
 * Hero generation reads worldData.playerPoint, which LocalIconClickedSured sets to null while
 * travelling.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using System;


public partial class ReGameController : MonoBehaviour {

    /// <summary>
    /// Linear search of the source point's outgoing roads for the first whose nextPointID equals
    /// targetID; returns null when no road links the two points, which callers treat as a road of
    /// type 0 with speed rate 1.
    /// </summary>
    public PointRoad GetRoad(LocalPoint sourcePoint, int targetID)
    {
        // Duplicate roads to the same target are never reached: the first match wins.
        for (int i = 0; i < sourcePoint.roads.Count; i++)
        {
            if (sourcePoint.roads[i].nextPointID == targetID)
            {
                return sourcePoint.roads[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Refuses the move when the party is over its member cap, checked first, or the combined
    /// weapons, armors and decorations count is over the item cap; otherwise it opens the
    /// confirmation menu.
    /// </summary>
    public void LocalIconClicked(int pointID)
    {

        // Counts every carried item type together against the single maxItemNum limit.
        int itemNum = RePlayer.Instance.PlayerData.weapons.Count + RePlayer.Instance.PlayerData.armors.Count + RePlayer.Instance.PlayerData.decorations.Count;

        if (RePlayer.Instance.PlayerData.heros.Count > RePlayer.Instance.PlayerData.maxMemberNum)
        {
            // Resetting before PlayForward replays the hero list's scale tween from its start on
            // every rejected click.
            HeroList.Instance.GetComponent<TweenScale>().ResetToBeginning();
            HeroList.Instance.GetComponent<TweenScale>().PlayForward();
            ShowTextOnMouse("队员超过人数上限，无法移动", 22);
            NGUITools.PlaySound(Resources.Load("Sound/WrongClick") as AudioClip);
        }

        else if (itemNum > RePlayer.Instance.PlayerData.maxItemNum)
        {
            ShowTextOnMouse("仓库物品数量超过上限，无法移动", 22);
            NGUITools.PlaySound(Resources.Load("Sound/WrongClick") as AudioClip);
        }

        else
        {
            nowRoad = GetRoad(worldData.playerPoint, pointID);
            // The localized size name and area-type name are joined with a space only when the
            // saved language is English; for other languages they are concatenated directly.
            string sizeName = LTLocalization.GetText(localSizeData[localPointsFull[pointID].localPoint.mapSizeID].sizeName) + (ReGameDataController.playerPrefData.playerPrefData.GetString("Language") == LTLocalization.GetLanguageAB(SystemLanguage.English) ? " " : "") + LTLocalization.GetText(areaTypeData[localPointsFull[pointID].localPoint.areaType].typeName);
            // Travel hours = icon distance / (speed * BaseTravelSpeed * road rate * passed rate) *
            // difficulty time scale. Speed is truck speed plus its temporary change, floored at
            // 0.05 so a zero or negative total cannot divide by zero. Example: distance 300, speed
            // 2, BaseTravelSpeed 5, road rate 1, not passed, scale 1 gives 30 hours.
            float costTime = Vector3.Distance(localPointsFull[worldData.playerPoint.pointId].icon.transform.localPosition, localPointsFull[pointID].icon.transform.localPosition)
                    / (Mathf.Max(0.05f, RePlayer.Instance.PlayerData.carData.speed + RePlayer.Instance.PlayerData.carData.tempSpeedChange)
                        * GlobalData.BaseTravelSpeed * (nowRoad == null ? 1 : RoadTypeData[nowRoad.roadType].speedRate)
                        * (localPointsFull[pointID].localPoint.passed ? GlobalData.PassedExtraTravelSpeedRate : 1f)
                        ) * GlobalData.BaseTravelTimeScale[worldData.gameDifficulty];

            

            // Under 24 hours the estimate is shown as whole hours; otherwise as days with at most
            // one decimal, so 30 hours shows as 1.3 days.
            sureMenu.transform.Find("Text").GetComponent<UILabel>().text = 
                LTLocalization.GetText("要沿着[#RoadName#]向[#PointName#]移动吗？").Replace("#RoadName#", LTLocalization.GetText(RoadTypeData[nowRoad == null ? 0 : nowRoad.roadType].roadTypeName)).Replace("#PointName#", sizeName)
                + "\n"
                + LTLocalization.GetText("大约消耗")
                + " [b]"
                + (costTime < 24 ? costTime.ToString("f0") + LTLocalization.GetText("小时") : (costTime / 24f).ToString("0.#") + LTLocalization.GetText("天"))
                + "[/b]"
                ;
            // The info lines below must come after this call, because CallSureMenu clears
            // AddInfoGrid before showing the menu.
            CallSureMenu("LocalIconClickedSured", pointID.ToString());

            // 附加信息
            if (RePlayer.Instance.PlayerData.carData.totalHpNow <= RePlayer.Instance.PlayerData.carData.totalHp - 1 && RePlayer.Instance.PlayerData.supply > 0)
                AddSureMenuInfo(LTLocalization.GetText("卡车耐久可维修"));
            // Adds a note when fewer truck weapon slots are filled than are unlocked; the next
            // check does the same for crew slots.
            if (RePlayer.Instance.PlayerData.carData.CountCarWeaponNum() < RePlayer.Instance.PlayerData.carWeaponPosUnlockNum)
                AddSureMenuInfo(LTLocalization.GetText("卡车有空缺的武器位置"));
            if (RePlayer.Instance.PlayerData.carData.CountCarHeroNum() < RePlayer.Instance.PlayerData.carHeroPosUnlockNum)
                AddSureMenuInfo(LTLocalization.GetText("卡车有空缺的人员位置"));
        }
        
    }

    /// <summary>
    /// Confirm callback for a move. It takes the id as a string because it is registered through
    /// CallSureMenu's string parameter.
    /// </summary>
    public void LocalIconClickedSured(string pointID)
    {
        // Records the destination before playerPoint is cleared, so the map update that follows
        // sees the car as travelling toward targetPoint.
        targetPoint = localPointsFull[int.Parse(pointID)];
        // With playerPoint null, HeroGenerator falls back to worldData.lastPassedTreasureLv for a
        // new hero's level.
        worldData.playerPoint = null;
        UpdateMainMap();
        // Empties all three current and next background layers; the loop assumes both arrays hold
        // at least three entries.
        for (int i = 0; i < 3; i++)
        {
            RePrefabController.Instance.ClearAllChild(backGroundNow[i]);
            RePrefabController.Instance.ClearAllChild(backGroundNext[i]);
        }
        // Compares the raw string, so "1" matches but a padded form such as "01" would not.
        if (pointID == "1")
        {
            middleRoadEventHappened = true;
        }
        NGUITools.PlaySound(Resources.Load("Sound/CarStart") as AudioClip);
    }

    /// <summary>
    /// Appends one label to the menu's info grid and asks the grid to re-lay out; call it only
    /// after CallSureMenu, which wipes the grid.
    /// </summary>
    public void AddSureMenuInfo(string infoText)
    {
        // The child is built from the sureMenuAddInfo prefab and must carry a UILabel.
        GameObject g = NGUITools.AddChild(sureMenu.transform.Find("AddInfoGrid").gameObject, RePrefabController.Instance.sureMenuAddInfo);
        g.GetComponent<UILabel>().text = infoText;
        sureMenu.transform.Find("AddInfoGrid").GetComponent<UIGrid>().repositionNow = true;
    }

    /// <summary>
    /// Each shorter overload fills defaults: empty parameter, empty tag, cancel allowed, no pause
    /// and no picture, until the six-argument version does the work.
    /// </summary>
    public void CallSureMenu(string fucName)
    {
        CallSureMenu(fucName, "");
    }

    public void CallSureMenu(string fucName, string param)
    {
        CallSureMenu(fucName, param, "", true);
    }

    public void CallSureMenu(string fucName, string param, string tagToSendMessage, bool canCancel)
    {
        CallSureMenu(fucName, param, tagToSendMessage, canCancel, false);
    }

    public void CallSureMenu(string fucName, string param, string tagToSendMessage, bool canCancel, string picName)
    {
        CallSureMenu(fucName, param, tagToSendMessage, canCancel, false, picName);
    }

    public void CallSureMenu(string fucName, string param, string tagToSendMessage, bool canCancel, bool pause)
    {
        CallSureMenu(fucName, param, tagToSendMessage, canCancel, pause, "");
    }
    /// <summary>
    /// Opens the shared confirmation menu and stores the callback name, parameter and message tag
    /// on its ClickCallFunction. The menu holds one callback at a time, so a second call before
    /// confirming replaces the first.
    /// </summary>
    public void CallSureMenu(string fucName, string param, string tagToSendMessage, bool canCancel, bool pause, string picName)
    {
        // Pausing sets the global time scale to 0; nothing here restores it, and the pause flag is
        // passed on to ClickCallFunction.
        if (pause)
            Time.timeScale = 0;
        // Clears info lines left from the previous menu so notes do not pile up across calls.
        RePrefabController.Instance.ClearAllChild(sureMenu.transform.Find("AddInfoGrid").gameObject);
        sureMenu.SetActive(true);
        // An empty picName hides the picture by making it fully transparent rather than
        // deactivating it.
        if (picName == "")
        {
            sureMenu.transform.Find("Pic").GetComponent<UISprite>().alpha = 0f;
        }

        else
        {
            sureMenu.transform.Find("Pic").GetComponent<UISprite>().alpha = 1f;
            sureMenu.transform.Find("Pic").GetComponent<UISprite>().spriteName = picName;
            // MakePixelPerfect sizes the sprite to its native pixels, then the 0.8 scale shrinks
            // it.
            sureMenu.transform.Find("Pic").GetComponent<UISprite>().MakePixelPerfect();
            sureMenu.transform.Find("Pic").transform.localScale = Vector3.one * 0.8f;
        }
        sureMenu.GetComponent<ClickCallFunction>().pause = pause;
        sureMenu.GetComponent<ClickCallFunction>().SetButtonState(true);
        sureMenu.GetComponent<TweenScale>().PlayForward();
        // Resetting and then playing forward restarts the pop-in scale tween from the beginning
        // even when the menu is already open.
        sureMenu.GetComponent<TweenScale>().ResetToBeginning();
        sureMenu.GetComponent<TweenScale>().PlayForward();
        sureMenu.GetComponent<ClickCallFunction>().fucName = fucName;
        sureMenu.GetComponent<ClickCallFunction>().fucParam = param;
        sureMenu.GetComponent<ClickCallFunction>().tagToSendMessage = tagToSendMessage;
        // Hides the Cancel button for menus that must be confirmed, and the grid reposition closes
        // the gap it leaves.
        sureMenu.transform.Find("ButtonGrid").Find("Cancel").gameObject.SetActive(canCancel);
        sureMenu.transform.Find("ButtonGrid").GetComponent<UIGrid>().repositionNow = true;
        NGUITools.PlaySound(Resources.Load("Sound/WeaponBluntAtk_01") as AudioClip, 0.5f);
    }

    /// <summary>
    /// Chooses a random job from jobs not flagged hide, each visible job equally likely, then
    /// builds the hero with it.
    /// </summary>
    public HeroData HeroGenerator(int HeroStar, bool isNPC, float woundNum)
    {
        List<string> jobNames = new List<string>();

        for (int i = 0; i < (ReGameDataController.Instance.jobDataBase.Count); i++)
        {
            if (!ReGameDataController.Instance.jobDataBase[i].hide)
                jobNames.Add(ReGameDataController.Instance.jobDataBase[i].name);
        }

        // 计算工种
        string jobName = jobNames[UnityEngine.Random.Range(0, jobNames.Count)];

        // Throws if every job is hidden, because the list passed to Random.Range is empty.
        return HeroGenerator(HeroStar, isNPC, jobName, woundNum);
    }

    public HeroData HeroGenerator(int HeroStar, bool isNPC)
    {
        // With no wound given: a 60% chance of a random wound between 0 and 60, otherwise 0; the
        // string overload below uses the same rule.
        return HeroGenerator(HeroStar, isNPC, UnityEngine.Random.value < 0.6f ? UnityEngine.Random.Range(0f, 60f) : 0f);
    }

    public HeroData HeroGenerator(int HeroStar, bool isNPC, string jobName)
    {
        return HeroGenerator(HeroStar, isNPC, jobName, UnityEngine.Random.value < 0.6f ? UnityEngine.Random.Range(0f, 60f) : 0f);
    }

    /// <summary>
    /// Builds a hero in a fixed order. Sex comes first, since the face parts and name list depend
    /// on it. Name, job skills, star and attributes follow, then passive bonuses, profile text and,
    /// for non-NPCs, levels; wounds and army info are applied before HP is filled.
    /// </summary>
    public HeroData HeroGenerator(int HeroStar, bool isNPC, string jobName, float woundNum)
    {
        // Star is forced into 1..5, which keeps the rareData[star + 1] lookup below in 2..6.
        HeroStar = Mathf.Clamp(HeroStar, 1, 5);
        HeroData hero = new HeroData();

        // 性别
        hero.sex = UnityEngine.Random.Range(0, 2);

        GenerateHeroFaceData(hero);

        List<string> heroNameBook = new List<string>();

        List<string> nowNames = new List<string>();

        // Names already used by the current party are excluded, so a new hero never shares a name
        // with a member.
        for (int i = 0; i < RePlayer.Instance.PlayerData.heros.Count; i++)
        {
            nowNames.Add(RePlayer.Instance.PlayerData.heros[i].name);
        }

        // 性别名单
        List<string> nameList = hero.sex == 0 ? ReGameDataController.Instance.maleName : ReGameDataController.Instance.femaleName;

        for (int i = 0; i < nameList.Count; i++)
        {
            if (!nowNames.Contains(nameList[i]))
            {
                heroNameBook.Add(nameList[i]);
            }
        }

        // 姓名
        hero.name = heroNameBook[UnityEngine.Random.Range(0, heroNameBook.Count)];

        // 工种
        hero.jobName = jobName;
        // Adds every skill listed for the job to the hero's skillData.
        for (int i = 0; i < ReGameDataController.Instance.GetJobData(hero.jobName).skill.Count; i++)
        {
            hero.skillData.Add(ReGameDataController.Instance.GetJobData(hero.jobName).skill[i]);
        }

        // RandomNickName is called after jobName is set.
        hero.RandomNickName();

        // 星级
        hero.star = HeroStar;

        // LV
        hero.lv = 0;

        // exp
        hero.exp = UnityEngine.Random.Range(0, 20);

        // 基础属性
        hero.baseAttri = new List<int> { 1, 1, 1, 1, 1 };

        // totalAttri starts at zero here and is left unchanged in this method.
        hero.totalAttri = new List<int> { 0, 0, 0, 0, 0 };

        // Extra attribute points to hand out: a random value from 5*(star-1) to 5*star inclusive,
        // so a 3-star hero gets 10 to 15 on top of the five base 1s.
        int remainNum = UnityEngine.Random.Range(5 * (HeroStar - 1), 1 + 5 * HeroStar);

        // Points go out in chunks of 1 to 3, never more than remain, so the loop spends exactly
        // remainNum. Example: 4 remaining allows chunks of 1 to 3; 1 remaining allows only 1.
        while (remainNum > 0)
        {
            int index = UnityEngine.Random.Range(0, hero.baseAttri.Count);
            if (hero.baseAttri[index] >= 50)
            {
                continue;
            }
            else
            {
                int randomValue = UnityEngine.Random.Range(1, Mathf.Min(4, remainNum + 1));
                remainNum -= randomValue;
                hero.baseAttri[UnityEngine.Random.Range(0, hero.baseAttri.Count)] += randomValue;
            }
        }

        // 被动技能

        int buffPoint = UnityEngine.Random.Range(rareData[hero.star + 1].pointMin, rareData[hero.star + 1].pointMax + 1);

        // Passive bonus budget comes from rareData[star + 1]. The bonus count is capped at star +
        // 1 kept within 2..5, so a 1-star hero may get two entries and a 5-star hero five.
        ManageSpeBuffByValue(buffPoint, hero.baseSpeAddData, Mathf.Clamp(hero.star + 1, 2, 5));



        // 计算资料
        GenerateHeroBaseData(hero);

        // isNPC is set before the level step because the branch below and CountArmyInfo both
        // depend on it.
        hero.isNPC = isNPC;

        // 是不是NPC 如果不是NPC 则随机给与缥缈的等级
        if (!isNPC)
        {
            // 计算缥缈当前等级
            int l = worldData.playerPoint == null ? worldData.lastPassedTreasureLv: worldData.playerPoint.treasureLv;
            // Player-side heroes start near the current point's treasure level, or the last passed
            // one while travelling. The level is drawn between l and 1.5*l and rounded: l = 3
            // gives 3 or 4 levels, l = 0 gives none.
            int startLevel = Mathf.Max(0, Mathf.RoundToInt(UnityEngine.Random.Range( l, l * 1.5f)));

            for (int i = 0; i < startLevel; i++)
            {
                // Each LevelUp call raises the level once, and exp is then re-rolled to 0..9,
                // replacing the 0..19 roll made earlier.
                RePlayer.Instance.LevelUp(hero, false);
            }
            hero.exp = UnityEngine.Random.Range(0, 10);
        }

        // 负伤值随机
        hero.RandomChangeWound(woundNum);
        // SetWoundNotDie follows RandomChangeWound.
        hero.SetWoundNotDie();

        // Runs after the wound and before FullfillHp.
        RePlayer.Instance.CountArmyInfo(hero, !isNPC);

        // 干饭
        hero.FullfillHp();

        hero.pitch = UnityEngine.Random.Range(0.8f, 1.3f);

        return hero;
    }

    /// <summary>
    /// Rolls age, height and weight from fixed probability bands, then picks a hobby and one random
    /// line per profile and replacement entry.
    /// </summary>
    public void GenerateHeroBaseData(HeroData hero)
    {

        // 随机年纪
        float r = UnityEngine.Random.value;
        // Age bands by probability: 10% 15-19, 15% 20-24, 25% 25-29, 25% 30-34, 15% 35-39, 10%
        // 40-45; the int Range upper bound is exclusive, hence 46 on the last band.
        if (r <= 0.1f)
        {
            hero.age = UnityEngine.Random.Range(15, 20);
                }
        else
        {
            if (r <= 0.25f)
            {
                hero.age = UnityEngine.Random.Range(20, 25);
            }
            else
            {
                if (r <= 0.5f)
                {
                    hero.age = UnityEngine.Random.Range(25, 30);
                }
                else
                {
                    if (r <= 0.75f)
                    {
                        hero.age = UnityEngine.Random.Range(30, 35);
                    }
                    else
                    {
                        if (r <= 0.9f)
                        {
                            hero.age = UnityEngine.Random.Range(35, 40);
                        }
                        else
                        {
                            hero.age = UnityEngine.Random.Range(40, 46);
                        }
                    }
                }
            }
        }

        r = UnityEngine.Random.value;
        // Height bands: 5% 150-154, 10% 155-159, 15% 160-164, 20% 165-169, 20% 170-174, 15%
        // 175-179, 10% 180-184, 5% 185-190.
        if (r <= 0.05f)
        {
            hero.height = UnityEngine.Random.Range(150, 155);
                }
        else
        {
            if (r <= 0.15f)
            {
                hero.height = UnityEngine.Random.Range(155, 160);
            }
            else
            {
                if (r <= 0.3f)
                {
                    hero.height = UnityEngine.Random.Range(160, 165);
                }
                else
                {
                    if (r <= 0.5f)
                    {
                        hero.height = UnityEngine.Random.Range(165, 170);
                    }
                    else
                    {
                        if (r <= 0.7f)
                        {
                            hero.height = UnityEngine.Random.Range(170, 175);
                        }
                        else
                        {
                            if (r <= 0.85f)
                            {
                                hero.height = UnityEngine.Random.Range(175, 180);
                            }
                            else
                            {
                                if (r <= 0.95f)
                                {
                                    hero.height = UnityEngine.Random.Range(180, 185);
                                }
                                else
                                {
                                    hero.height = UnityEngine.Random.Range(185, 191);
                                }
                            }
                        }
                    }
                }
            }
        }

        // Weight uses the same band edges, but the roll is shifted by (height - 170)/100, so
        // taller heroes skew heavier. A 185 cm hero adds 0.15, so any roll above 0.8 lands in the
        // top band; a 150 cm hero subtracts 0.2.
        r = UnityEngine.Random.value + (hero.height - 170) / 100f;
        if (r <= 0.05f)
        {
            hero.weight = UnityEngine.Random.Range(40, 45);
                }
        else
        {
            if (r <= 0.15f)
            {
                hero.weight = UnityEngine.Random.Range(45, 50);
            }
            else
            {
                if (r <= 0.3f)
                {
                    hero.weight = UnityEngine.Random.Range(50, 55);
                }
                else
                {
                    if (r <= 0.5f)
                    {
                        hero.weight = UnityEngine.Random.Range(55, 60);
                    }
                    else
                    {
                        if (r <= 0.7f)
                        {
                            hero.weight = UnityEngine.Random.Range(60, 65);
                        }
                        else
                        {
                            if (r <= 0.85f)
                            {
                                hero.weight = UnityEngine.Random.Range(65, 70);
                            }
                            else
                            {
                                if (r <= 0.95f)
                                {
                                    hero.weight = UnityEngine.Random.Range(70, 75);
                                }
                                else
                                {
                                    hero.weight = UnityEngine.Random.Range(75, 81);
                                }
                            }
                        }
                    }
                }
            }
        }

        hero.hobby = ReGameDataController.Instance.reHobbyDataBase[UnityEngine.Random.Range(0, ReGameDataController.Instance.reHobbyDataBase.Count)].name;

        // A fresh BaseDescribeDatabase whose entries mirror the source list by index, each holding
        // one randomly chosen description.
        hero.baseLifeDescribe = new BaseDescribeDatabase();
        for (int i = 0; i < ReGameDataController.Instance.reBaseDescribeDataBase.describeList.Count; i++)
        {
            hero.baseLifeDescribe.describeList.Add(new BaseDescribe());
            hero.baseLifeDescribe.describeList[i].name = ReGameDataController.Instance.reBaseDescribeDataBase.describeList[i].name;
            hero.baseLifeDescribe.describeList[i].describe.Add(
                ReGameDataController.Instance.reBaseDescribeDataBase.describeList[i].describe[
                    UnityEngine.Random.Range(0, ReGameDataController.Instance.reBaseDescribeDataBase.describeList[i].describe.Count)
                    ]
                );
        }

        // Replacement entries get the same per-name single random pick as the description entries
        // above.
        for (int i = 0; i < ReGameDataController.Instance.reBaseDescribeDataBase.replaceList.Count; i++)
        {
            hero.baseLifeDescribe.replaceList.Add(new BaseDescribe());
            hero.baseLifeDescribe.replaceList[i].name = ReGameDataController.Instance.reBaseDescribeDataBase.replaceList[i].name;
            hero.baseLifeDescribe.replaceList[i].describe.Add(
                ReGameDataController.Instance.reBaseDescribeDataBase.replaceList[i].describe[
                    UnityEngine.Random.Range(0, ReGameDataController.Instance.reBaseDescribeDataBase.replaceList[i].describe.Count)
                    ]
                );
        }
    }

    public void GenerateHeroFaceData(HeroData hero)
    {
        GenerateHeroFaceData(hero.heroFaceData, hero.sex);
    }

    /// <summary>
    /// Picks a sprite index for each face slot from the face atlas. Slot 5 is always -1 for sex 1
    /// and half the time -1 for sex 0. Slot 6 is -1 half the time and has no sex prefix.
    /// </summary>
    public void GenerateHeroFaceData(HeroFaceData heroFaceData, int heroSex)
    {
        // The loop length comes from the size of the existing faceID list, so that list must
        // already have one entry per face type.
        for (int i = 0; i < heroFaceData.faceID.Count; i++)
        {
            // 计算图片数量
            string prefix = i == 6 ? "" : heroSex == 0 ? "男" : "女";

            int maxOption = 1;
            // Counts consecutive sprites named prefix + type name + 1, 2, 3 and so on. maxOption
            // ends one past the last found, so Range(1, maxOption) picks among all found variants.
            // Example: sprites 1 to 4 exist, maxOption becomes 5, result is 1..4.
            while (RePrefabController.Instance.faceAtlas.GetSprite(prefix + GlobalData.FaceTypeName[i] + maxOption) != null
                )
                maxOption += 1;

            // 随机选择图片
            if (i == 5)
            {
                if (heroSex == 1 || UnityEngine.Random.value < 0.5f)
                {
                    heroFaceData.faceID[i] = -1;
                    continue;
                }
            }

            // 是否有达拉崩吧
            if (i == 6)
            {
                if (UnityEngine.Random.value < 0.5f)
                {
                    heroFaceData.faceID[i] = -1;
                    continue;
                }
            }

            // When no numbered sprite exists, index 1 is still assigned.
            if (maxOption != 1)
                heroFaceData.faceID[i] = UnityEngine.Random.Range(1, maxOption);
            else
            {
                heroFaceData.faceID[i] = 1;
            }
        }
    }

    /// <summary>
    /// Picks uniformly among medicine entries whose lv equals medLv and returns their Clone()
    /// result; an unmatched level leaves the index list empty and Random.Range on it throws.
    /// </summary>
    public ReMedicineData MedGenerator(int medLv)
    {
        List<int> percent = new List<int>();
        for (int i = 0; i < ReGameDataController.Instance.reMedicineData.Count; i++)
        {
            if (ReGameDataController.Instance.reMedicineData[i].lv == medLv)
                percent.Add(i);
        }

        return (ReMedicineData)ReGameDataController.Instance.reMedicineData[
            percent[
                UnityEngine.Random.Range(0, percent.Count)
                ]
            ].Clone();
    }

    public CarPartData CarPartGenerator(int carPartID, int lv)
    {
        // Scales a cloned base part by level. Example at lv 2: HP and price times 3, speed and oil
        // cost times 2.
        CarPartData data = (CarPartData)ReGameDataController.Instance.reCarPartDataBase[carPartID].Clone();
        data.lv = lv;
        data.carPartHp = data.carPartHp * (1 + lv);
        data.speed = data.speed * (1f + 0.5f * lv);
        data.oilCost = data.oilCost * (1f + 0.5f * lv);
        // The recipe "id:lv" holds everything needed to rebuild the part through the string
        // overload below.
        data.recipe = carPartID + ":" + lv;
        data.costMoney = data.costMoney * (1 + lv);

        return data;
    }

    /// <summary>
    /// Parses the "id:lv" recipe; the text needs exactly these two integer fields separated by a
    /// colon.
    /// </summary>
    public CarPartData CarPartGenerator(string recipe)
    {
        string[] recp = recipe.Split(':');
        return CarPartGenerator(int.Parse(recp[0]), int.Parse(recp[1]));
    }

    public CarWeaponData CarWeaponGenerator(int carWeaponID, int lv)
    {
        // Damage grows 20% per level (lv 3 gives 1.6x) and price grows linearly as 1 + lv. The
        // recipe uses the same "id:lv" form as truck parts.
        CarWeaponData data = (CarWeaponData)ReGameDataController.Instance.reCarWeaponDataBase[carWeaponID].Clone();
        data.lv = lv;
        data.dam = data.dam * (1f + 0.2f * lv);
        data.recipe = carWeaponID + ":" + lv;
        data.costMoney = data.costMoney * (1 + lv);

        return data;
    }

    public CarWeaponData CarWeaponGenerator(string recipe)
    {
        string[] recp = recipe.Split(':');
        return CarWeaponGenerator(int.Parse(recp[0]), int.Parse(recp[1]));
    }

    /// <summary>
    /// Level is forced into 0..5.
    /// </summary>
    public CarData CarGenerator(int carTypeID, int carLv)
    {
        carLv = Mathf.Clamp(carLv, 0, 5);
        CarData carData = new CarData();
        carData.carTypeID = carTypeID;
        for (int i = 0; i < carData.carPartHp.Count; i++)
        {
            // Part HP = base * truck-type rate * (1 + level) * difficulty factor. The last factor
            // is 1 - 0.2*(1 - difficulty): 0.8 at difficulty 0, 1 at 1, 1.2 at 2. Difficulty 0
            // with level 0 also gets 0.75, so a starting truck there has 0.6x the base HP.
            carData.carPartHp[i] = GlobalData.CarPartBaseHp[i] * ReGameDataController.Instance.reCarTypeDataBase[carTypeID].carPartHpRate[i] * (1 + carLv) * (worldData.gameDifficulty == 0 && carLv == 0 ? 0.75f : 1f) * (1f - 0.2f * (1 - worldData.gameDifficulty));
            carData.carPartHpNow[i] = carData.carPartHp[i];
        }
        // Total HP is recomputed from the parts before current total HP is set to full.
        carData.ResetTotalHp();
        carData.totalHpNow = carData.totalHp;
        carData.speed = ReGameDataController.Instance.reCarTypeDataBase[carTypeID].baseSpeed;
        return carData;
    }

    // 随机生成饰品
    // 不做负面Buff生成

    public ReDecorationData DecorationGenerator(int rareLv)
    {
        return DecorationGenerator(rareLv, false);
    }

    /// <summary>
    /// Rarity is kept in 2..6, and the type is one of four, with its name taken from
    /// DecorationTypeName.
    /// </summary>
    public ReDecorationData DecorationGenerator(int rareLv, bool identified)
    {
        // 稀有度范围
        rareLv = Mathf.Clamp(rareLv, 2, 6);

        ReDecorationData decoration = new ReDecorationData();

        // 随机类型
        decoration.decorationType = UnityEngine.Random.Range(0, 4);

        decoration.name = GlobalData.DecorationTypeName[decoration.decorationType];

        // 饰品价格随机
        int speBuffPoint = Mathf.Max(1, UnityEngine.Random.Range(rareData[rareLv].pointMin, rareData[rareLv].pointMax + 1));
        decoration.rareLv = rareLv;

        // Bonus budget is at least 1, and value = 10 * (5 + points squared); 3 points gives 140.
        // The 0.5 floor can never apply because the expression is at least 5.
        decoration.value = (int)(10f * Mathf.Max(0.5f, 5 + speBuffPoint * speBuffPoint));
        // 分配属性值
        ManageSpeBuffByValue(speBuffPoint, decoration.speAddData, rareData[rareLv].maxSpeNum);

        decoration.speName = GenerateEquiSpeName(decoration.speAddData);

        decoration.identified = identified;

        return decoration;
    }

    /// <summary>
    /// Both shorter overloads allow all three heavy levels 0, 1 and 2; this one also passes
    /// identified through.
    /// </summary>
    public ReArmorData ArmorGenerator(int rareLv, int armorLv, bool identified)
    {
        int rareLv_ = rareLv;
        int armorLv_ = armorLv;
        List<int> heavyLv = new List<int> { 0, 1, 2};

        return ArmorGenerator(rareLv_, armorLv_, heavyLv, identified);
    }

    public ReArmorData ArmorGenerator(int rareLv, int armorLv)
    {
        int rareLv_ = rareLv;
        int armorLv_ = armorLv;
        List<int> heavyLv = new List<int> { 0, 1, 2 };

        return ArmorGenerator(rareLv_, armorLv_, heavyLv);
    }

    public ReArmorData ArmorGenerator(int rareLv, int armorLv, List<int> heavyLv)
    {
        return ArmorGenerator(rareLv, armorLv, heavyLv, false);
    }

    /// <summary>
    /// 生成防具
    /// 生成器在生成前会对生成的范围做出校正，防止出现超出范围的值
    /// </summary>
    /// <param name="rareLv">稀有度,0 ~ 6</param>
    /// <param name="armorLv">防具等级，0 ~ 5</param>
    public ReArmorData ArmorGenerator(int rareLv, int armorLv, List<int> heavyLv, bool identified)
    {
        // 生成范围校正
        rareLv = Mathf.Clamp(rareLv, 0, 6);
        // Picks a random base armor matching the clamped armor level and one of the allowed heavy
        // levels, then hands it to ArmorSpeGenerator for rarity stats and bonuses.
        armorLv = Mathf.Clamp(armorLv, 0, 5);

        List<int> percent = new List<int>();

        // 库存随机基础防具，防止出现0防具
        for (int i = 0; i < ReGameDataController.Instance.reArmorData.Count; i++)
        {
            if (ReGameDataController.Instance.reArmorData[i].lv == armorLv && heavyLv.Contains(ReGameDataController.Instance.reArmorData[i].heavyLv))
                percent.Add(i);
        }

        // When no armor matches, entry 0 of the armor table is used.
        if (percent.Count == 0)
            percent.Add(0);

        int index = percent[
            UnityEngine.Random.Range(0, percent.Count)
            ];

        return ArmorSpeGenerator(rareLv, ReGameDataController.Instance.reArmorData[index], identified);
    }

    /// <summary>
    /// 生成深化防具,
    /// 给原防具加特效，加名字
    /// </summary>
    public ReArmorData ArmorSpeGenerator(int rareLv, ReArmorData baseArmorData, bool identified)
    {
        // Works on the Clone() result of the base armor and returns it.
        ReArmorData nArmor = (ReArmorData)baseArmorData.Clone();

        // 防具价格随机
        int speBuffPoint = UnityEngine.Random.Range(rareData[rareLv].pointMin, rareData[rareLv].pointMax + 1);

        nArmor.rareLv = rareLv;

        float rareImpact = 0.08f * UnityEngine.Random.Range(rareLv - 2f, rareLv - 1f);
        // Defense multiplier = rarity bonus of 0.08 * a random value from rareLv-2 to rareLv-1,
        // plus a 0.92..1.08 jitter, rounded to one decimal. Rarity 4 adds 0.16..0.24; rarity 0
        // subtracts 0.08..0.16.
        nArmor.baseDef = (float)Math.Round(nArmor.baseDef * (rareImpact + UnityEngine.Random.Range(0.92f, 1.08f)), 1);
        nArmor.def = nArmor.baseDef;

        // Value grows 10% per bonus point, floored at half the base value when the point total is
        // negative.
        nArmor.value = (int)(nArmor.value * Mathf.Max(0.5f, 1 + 0.1f * speBuffPoint));

        // 分配属性值
        ManageSpeBuffByValue(speBuffPoint, nArmor.speAddData, rareData[rareLv].maxSpeNum);

        nArmor.speName = GenerateEquiSpeName(nArmor.speAddData);

        // GenerateDef runs after baseDef, def and the bonuses are set.
        nArmor.GenerateDef();

        nArmor.identified = identified;

        return nArmor;
    }

    /// <summary>
    /// 生成武器
    /// 生成器在生成前会对生成的范围做出校正，防止出现超出范围的值
    /// </summary>
    /// <param name="treasureLv">宝藏等级，0 ~ 10</param>
    /// <param name="bossLv">首领等级，0 ~ 3</param>
    public ReWeaponData WeaponGenerator(float treasureLv, float bossLv)
    {
        return WeaponGenerator(treasureLv, bossLv, false);
    }

    /// <summary>
    /// With no type limit, every index of reWeaponTypeData is allowed.
    /// </summary>
    public ReWeaponData WeaponGenerator(float treasureLv, float bossLv, bool identified)
    {
        List<int> list = new List<int>();
        for (int i = 0; i < reWeaponTypeData.Count; i++)
        {
            list.Add(i);
        }
        return WeaponGenerator(treasureLv, bossLv, list, identified);

    }

    public ReWeaponData WeaponGenerator(float treasureLv, float bossLv, List<int> weaponTypeLimit)
    {
        return WeaponGenerator(treasureLv, bossLv, weaponTypeLimit, false);
    }

    public ReWeaponData WeaponGenerator(float treasureLv, float bossLv, List<int> weaponTypeLimit, bool identified)
    {
        // 范围校正
        treasureLv = Mathf.Clamp(treasureLv, 0f, 10f);
        // The rarity and tier rules below assume treasure level 0..10 and boss level 0..3.
        bossLv = Mathf.Clamp(bossLv, 0f, 3f);
        // 稀有度判定
        int targetRareLv = 2;

        // Tries rarities 6 down to 3, stopping at the first success. Base chances are 0, 0.05,
        // 0.10 and 0.15, each raised by treasureLv*0.01 + bossLv squared * 0.1 and capped at 1.
        // Example: treasure 5, boss 0 gives 5% for rarity 6, then 10%, 15% and 20%.
        for (int i = 6; i > 2; i -= 1)
        {
            float rarePercent = 0.3f - 0.05f * i;
            if (UnityEngine.Random.value <= Mathf.Clamp(rarePercent + treasureLv * 0.01f + bossLv * bossLv * 0.1f, rarePercent, 1f))
            {
                targetRareLv = i;
                break;
            }
        }

        // 随机劣化或优化
        if (targetRareLv == 2)
        {
            // A weapon left at rarity 2 drops to 1 with 30% chance; otherwise a second roll drops
            // it to 0 with 25% chance, about 17.5% overall.
            if (UnityEngine.Random.value <= 0.3f)
                targetRareLv = 1;
            else if (UnityEngine.Random.value <= 0.25f)
                targetRareLv = 0;
        }


        // 武器等级判定
        List<int> listStarPercent = new List<int>();

        // Base weapon star tiers allowed by treasure level: 0 up to level 4, 1 from 2 to 7, 2 from
        // 4, 3 from 7. Level 3 allows tiers 0-1, level 5 allows 1-2, level 7 allows 1-3.
        if (treasureLv <= 4f)
            listStarPercent.Add(0);

        if (treasureLv >= 2f && treasureLv <= 7f)
            listStarPercent.Add(1);

        if (treasureLv >= 4f)
            listStarPercent.Add(2);

        if (treasureLv >= 7f)
            listStarPercent.Add(3);

        List<int> percent = new List<int>();

        // 随机基础武器，按照指定的武器类型，指定的武器等级库存，
        for (int i = 0; i < ReGameDataController.Instance.reWeaponData.Count; i++)
        {
            // Candidates must match both an allowed weapon type and an allowed star tier; an empty
            // candidate list makes the pick below throw.
            if (weaponTypeLimit.Contains(ReGameDataController.Instance.reWeaponData[i].weaponType) && listStarPercent.Contains(ReGameDataController.Instance.reWeaponData[i].star))
                percent.Add(i);
        }

        // 随机选择武器


        ReWeaponData nWeapon = (ReWeaponData)ReGameDataController.Instance.reWeaponData[
            percent[
                UnityEngine.Random.Range(0, percent.Count)
                ]
            ].Clone();

        // 分配稀有度和实际等级
        nWeapon.rareLv = targetRareLv;
        // The weapon level is the treasure level rounded to the nearest whole number.
        nWeapon.lv = Mathf.RoundToInt(treasureLv);

        // 计算武器属性值
        float rareImpact = 0.04f * UnityEngine.Random.Range(targetRareLv - 2f, targetRareLv - 1f);
        // Damage multiplier = rarity bonus of 0.04 * (rareLv-2 .. rareLv-1) plus 0.96..1.04
        // jitter, times 1 + 10% per treasure level; weapon type 5 gets another 10%.
        nWeapon.baseMinDam = (float)Math.Round(nWeapon.minDam * (rareImpact + UnityEngine.Random.Range(0.96f, 1.04f)) * (1 + treasureLv * 0.1f) * (nWeapon.weaponType == 5 ? 1.1f : 1f), 1);
        rareImpact = 0.04f * UnityEngine.Random.Range(targetRareLv - 2f, targetRareLv - 1f);
        nWeapon.baseMaxDam = Mathf.Max(nWeapon.minDam + 1, (float)Math.Round(nWeapon.maxDam * (rareImpact + UnityEngine.Random.Range(0.96f, 1.04f)) * (1 + treasureLv * 0.1f) * (nWeapon.weaponType == 5 ? 1.1f : 1f), 2));

        rareImpact = 0.02f * UnityEngine.Random.Range(targetRareLv - 2f, targetRareLv - 1f);
        // Accuracy and speed use a half-size rarity bonus (0.02 per step), with a 10% boost for
        // type 4 on accuracy and type 2 on speed.
        nWeapon.acc = (float)Math.Round(nWeapon.acc * (rareImpact + UnityEngine.Random.Range(0.96f, 1.04f)) * (nWeapon.weaponType == 4 ? 1.1f : 1f), 2);
        rareImpact = 0.02f * UnityEngine.Random.Range(targetRareLv - 2f, targetRareLv - 1f);
        nWeapon.speed = (float)Math.Round(nWeapon.speed * (rareImpact + UnityEngine.Random.Range(0.96f, 1.04f)) * (nWeapon.weaponType == 2 ? 1.1f : 1f), 2);

        
        // 计算武器价格
        int speBuffPoint = UnityEngine.Random.Range(rareData[targetRareLv].pointMin, rareData[targetRareLv].pointMax + 1);

        // Price = half the base value * (1 + treasure level) * (1 + 10% per bonus point), floored
        // at 0.4. Example: treasure 5 with 2 points gives 0.5 * 6 * 1.2 = 3.6x.
        nWeapon.value = (int)(nWeapon.value * 0.5f * Mathf.Max(0.4f, (1f + treasureLv) * (1 + 0.1f * speBuffPoint)));
        

        // 分配属性值
        ManageSpeBuffByValue(speBuffPoint, nWeapon.speAddData, rareData[targetRareLv].maxSpeNum);

        // 生成伤害值

        nWeapon.GenerateDam();

        // Names are drawn after GenerateDam, from the final bonus data.
        nWeapon.speName = GenerateEquiSpeName(nWeapon.speAddData);

        nWeapon.identified = identified;

        return nWeapon;
    }

    /// <summary>
    /// Returns up to three bonus names in random order, drawn without replacement from the non-zero
    /// bonus entries; a positive entry uses its positive name, a negative one its negative name,
    /// and all-zero data yields an empty list.
    /// </summary>
    public List<string> GenerateEquiSpeName(HeroSpeAddData speAddData)
    {
        // Caps the number of names drawn.
        int maxNum = 3;
        List<string> effList = new List<string>();
        List<string> totalSpeName = new List<string>();
        for (int i = 0; i < Enum.GetValues(typeof(HeroSpeAddDataType)).Length; i++)
        {
            if (speAddData.heroSpeAddData[i] != 0)
            {
                totalSpeName.Add(speAddData.heroSpeAddData[i] > 0 ? ReGameDataController.Instance.heroSpeDataBase[i].positiveName : ReGameDataController.Instance.heroSpeDataBase[i].negativeName);
            }
        }
        if (totalSpeName.Count == 0)
        {
            return effList;
        }
        else
        {
            for (int i = 0; i < maxNum && totalSpeName.Count > 0; i++)
            {
                int ran = UnityEngine.Random.Range(0, totalSpeName.Count);
                effList.Add(totalSpeName[ran]);
                totalSpeName.Remove(totalSpeName[ran]);
            }
            return effList;
        }
    }

    /// <summary>
    /// Splits a point budget into speNum bonus entries, each shown here as a value up to 5, and
    /// adds each to a random bonus type scaled by that type's speValue. Example: target 7, speNum 2
    /// gives restPoint 17; a cut at 6 gives parts 6 and 11, minus 5 each gives 1 and 6; the 1 over
    /// the cap moves to the first, ending as 2 and 5.
    /// </summary>
    public void ManageSpeBuffByValue(int targetValue, HeroSpeAddData speAddData, int maxSpeNum)
    {
        // 固定效果一的数值为5
        int speValue = 5;
        // 最小个数和最大个数
        int minSpeNum = (int)Mathf.Ceil(Mathf.Abs(targetValue / (float)speValue));
        // The count runs from the minimum needed (the absolute target divided by 5, rounded up) to
        // maxSpeNum; with a target of 0 it can be 0, and then nothing is added.
        int speNum = UnityEngine.Random.Range(minSpeNum, maxSpeNum + 1);

        // Each entry is pre-funded with 5 so the random cuts below yield parts around the 5
        // removed later, keeping the sum equal to targetValue.
        int restPoint = targetValue + speValue * speNum;

        // 随机几次
    
        List<int> randomPoint = new List<int>();

        // speNum - 1 sorted random cut points in [0, restPoint), plus restPoint as the final edge.
        for (int i = 0; i < speNum - 1; i++)
        {
            randomPoint.Add(UnityEngine.Random.Range(0, restPoint));
            randomPoint.Sort();
        }

        randomPoint.Add(restPoint);

        // Turns cut positions into segment lengths, walking backward so each subtraction uses the
        // previous cut's original position.
        for (int i = speNum - 1; i > 0; i--)
        {
            randomPoint[i] -= randomPoint[i - 1];
        }

        int rest = 0;
        List<int> linkList = new List<int>();
        for (int i = 0; i < speNum; i++)
        {
            // Removing the 5 pre-fund can leave a part negative; anything above 5 is clipped and
            // collected in rest.
            randomPoint[i] -= speValue;

            if (randomPoint[i] > speValue)
            {
                rest += randomPoint[i] - speValue;
                randomPoint[i] = speValue;
            }

            else if (randomPoint[i] < speValue)
            {
                linkList.Add(i);
            }
        }

        // Hands the clipped surplus out one point at a time to parts still below 5, retiring a
        // part once it reaches 5.
        while (rest > 0)
        {
            int ran = UnityEngine.Random.Range(0, linkList.Count);
            randomPoint[linkList[ran]] += 1;
            if (randomPoint[linkList[ran]] >= speValue)
            {
                linkList.RemoveAt(ran);
            }
            rest--;
        }

        // Bonus types are drawn independently, so two entries may land on the same type and add
        // together.
        for (int i = 0; i < speNum; i++)
        {
            // 随机获得一种属性
            int speType = UnityEngine.Random.Range(0, Enum.GetValues(typeof(HeroSpeAddDataType)).Length);

            speAddData.heroSpeAddData[speType] += randomPoint[i] * ReGameDataController.Instance.heroSpeDataBase[speType].speValue;
        }
    }

    /// <summary>
    /// 创建出血
    /// </summary>
    /// <param name="num">数量</param>
    /// <param name="createPos">创建位置transform,保证2D坐标的一致性，若为3D需要额外修改</param>
    /// <param name="parent">创建后的父级，注意调整scale</param>
    public void CreateBlood(int num, Transform createPos, GameObject parent)
    {
        // Blood effects are skipped entirely when the data version equals Version.CheckVersion.
        if (ReGameDataController.Instance.Version != Version.CheckVersion)
        {
            for (int i = 0; i < num; i++)
            {
                GameObject g = NGUITools.AddChild(parent, RePrefabController.Instance.bloodMistPrefab[UnityEngine.Random.Range(0, RePrefabController.Instance.bloodMistPrefab.Length)]);
                // Keeps the x and y of createPos but sets z just in front of the parent, 0.01
                // toward the camera, then applies a random tilt and spin.
                g.transform.position = new Vector3(createPos.position.x, createPos.position.y, parent.transform.position.z - 0.01f);
                g.transform.Rotate(new Vector3(0, UnityEngine.Random.Range(-20, 20), UnityEngine.Random.Range(-90, 90)));
            }
        }
    }
}
