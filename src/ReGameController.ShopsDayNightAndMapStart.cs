/*
 * Handles the end of a mission and the opening of its reward bag, the daily refresh of shops and
 * missions, the area background and day-night tint, and the first build of the main map.
 * FinishMission fills the shared "MissionObj" panel; for diplomacy missions it leaves a clickable
 * bag, and MissionBagClicked later grants the reward and shows the confirm button.
 * GetDaynightColor mixes fixed palette colors by hour and subtracts sunAndCloudColorOffset, which
 * ManageSunAndCloudColorOffset eases toward a weather target; the Set*DaynightColor methods apply
 * the result to the camp, main map and background. GenerateMainMap runs point placement, icon
 * creation, roads and point typing in a fixed order.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using System;

public partial class ReGameController : MonoBehaviour
{

    public void FinishMission(ReMissionData missionFinished)
    {
        // The mission is removed and the table redrawn before any panel work, so the list is
        // current by the time the completion panel shows.
        Instance.worldData.Missions.Remove(missionFinished);
        MissionController.Instance.RefreshMissionTable();
        // Diplomacy missions pay favor and a bag to click; every other type just shows its end
        // text and the confirm button straight away.
        if (missionFinished.missionSourceType == MissionSourceType.diplomacy)
        {
            // Clears the source force's current mission so that force is free to hold a new one.
            worldData.diplomacyForceData[missionFinished.sourceForcceID].nowMission = null;
            RePlayer.Instance.speShowPanel.transform.Find("MissionObj").Find("MissionEndDescribe").gameObject.SetActive(false);
            RePlayer.Instance.speShowPanel.transform.Find("MissionObj").Find("FavorObj").gameObject.SetActive(true);
            // Favor gain is the mission type's base times (hardLv * 0.5 + 1); e.g. base 20 at
            // hardLv 2 gives 20 * 2 = 40. The returned flag drives the "LevelUp" marker. The
            // labels below read favorLv and favorExp only after this call, so they show the values
            // after the gain.
            bool levelup = ForceChangeFavorExp(worldData.diplomacyForceData[missionFinished.sourceForcceID], Instance.reMissionTypeData[(int)missionFinished.missionType].missionTypeFavorExp
                * (missionFinished.hardLv * 0.5f + 1));
            RePlayer.Instance.speShowPanel.transform.Find("MissionObj").Find("FavorObj").Find("LevelUp").gameObject.SetActive(levelup);
            RePlayer.Instance.speShowPanel.transform.Find("MissionObj").Find("FavorObj").Find("FavorLv").GetComponent<UILabel>().text = LTLocalization.GetText("好感度") + "\n" + LTLocalization.GetText("等级") + worldData.diplomacyForceData[missionFinished.sourceForcceID].favorLv;
            // The exp cap shown is FavorExpBase + favorLv * FavorExpPerLv, the same value the bar
            // below divides by.
            RePlayer.Instance.speShowPanel.transform.Find("MissionObj").Find("FavorObj").Find("FavorExp").GetComponent<UILabel>().text = worldData.diplomacyForceData[missionFinished.sourceForcceID].favorExp.ToString("f0")
                + "/" + (GlobalData.FavorExpBase + worldData.diplomacyForceData[missionFinished.sourceForcceID].favorLv * GlobalData.FavorExpPerLv);
            // The bar fills by x scale only, as the fraction favorExp / cap; e.g. 30 exp against a
            // cap of 120 gives 0.25.
            RePlayer.Instance.speShowPanel.transform.Find("MissionObj").Find("FavorObj").Find("FavorBar").localScale = new Vector3(worldData.diplomacyForceData[missionFinished.sourceForcceID].favorExp
                / (GlobalData.FavorExpBase + worldData.diplomacyForceData[missionFinished.sourceForcceID].favorLv * GlobalData.FavorExpPerLv), 1, 1);
            RePlayer.Instance.speShowPanel.transform.Find("MissionObj").Find("MissionBag").gameObject.SetActive(true);
            // The bag keeps the finished mission so that MissionBagClicked can read its reward
            // fields when the bag is pressed.
            RePlayer.Instance.speShowPanel.transform.Find("MissionObj").Find("MissionBag").GetComponent<MissionBag>().missionData = missionFinished;
            RePlayer.Instance.speShowPanel.transform.Find("MissionObj").Find("MissionBag").GetComponent<TweenPosition>().ResetToBeginning();
            RePlayer.Instance.speShowPanel.transform.Find("MissionObj").Find("MissionBag").GetComponent<TweenPosition>().PlayForward();
            // The confirm button stays hidden until the bag has been opened, which forces the
            // player to collect the reward first.
            RePlayer.Instance.speShowPanel.transform.Find("MissionObj").Find("SureButton").gameObject.SetActive(false);
        }
        else
        {
            RePlayer.Instance.speShowPanel.transform.Find("MissionObj").Find("MissionEndDescribe").gameObject.SetActive(true);
            // The localized text may hold a literal backslash-n, which is turned into a real line
            // break here.
            RePlayer.Instance.speShowPanel.transform.Find("MissionObj").Find("MissionEndDescribe").GetComponent<UILabel>().text = LTLocalization.GetText(missionFinished.endDescribe).Replace("\\n", "\n");
            RePlayer.Instance.speShowPanel.transform.Find("MissionObj").Find("FavorObj").gameObject.SetActive(false);
            RePlayer.Instance.speShowPanel.transform.Find("MissionObj").Find("MissionBag").gameObject.SetActive(false);
            RePlayer.Instance.speShowPanel.transform.Find("MissionObj").Find("SureButton").gameObject.SetActive(true);
            RePlayer.Instance.speShowPanel.transform.Find("MissionObj").Find("SureButton").GetComponent<TweenScale>().ResetToBeginning();
            RePlayer.Instance.speShowPanel.transform.Find("MissionObj").Find("SureButton").GetComponent<TweenScale>().PlayForward();
        }
        // The panel is shown only after both branches have chosen which children are visible.
        RePlayer.Instance.ShowSpeShowPanel(1, LTLocalization.GetText("任务完成！"));
        RePlayer.Instance.speShowPanel.transform.Find("MissionObj").Find("MissionName").GetComponent<UILabel>().text = LTLocalization.GetText(missionFinished.name);
        if (missionFinished.legacyPointReward > 0)
        {
            // The reward scales with difficulty as reward * (1 + gameDifficulty); e.g. 10 points
            // at difficulty 2 gives 30. The label shows this scaled amount.
            float legacy = missionFinished.legacyPointReward * (1 + worldData.gameDifficulty);
            GetLegacyPoint(legacy, RePlayer.Instance.speShowPanel.transform.Find("MissionObj").Find("LegacyPoint").position);
            RePlayer.Instance.speShowPanel.transform.Find("MissionObj").Find("LegacyPoint").gameObject.SetActive(true);
            RePlayer.Instance.speShowPanel.transform.Find("MissionObj").Find("LegacyPoint").GetComponent<UILabel>().text = legacy.ToString();
            RePlayer.Instance.speShowPanel.transform.Find("MissionObj").Find("LegacyPoint").GetComponent<TweenScale>().ResetToBeginning();
            RePlayer.Instance.speShowPanel.transform.Find("MissionObj").Find("LegacyPoint").GetComponent<TweenScale>().PlayForward();
        }
        else
        {
            RePlayer.Instance.speShowPanel.transform.Find("MissionObj").Find("LegacyPoint").gameObject.SetActive(false);
        }
        NGUITools.PlaySound((AudioClip)Resources.Load("Sound/FinishMission"), 1f);
    }

    public void MissionBagClicked(ReMissionData missionData)
    {
        // Each gear branch makes an item, gives it to the player and shows a display-only icon
        // under "Icon" with scale and spin tweens. Any other reward type pays out resources at the
        // bag's position instead.
        if (missionData.rewardType == RewardTypeLimit.weapon)
        {
            // The level is a random float in [treasureLv*2 - 1, treasureLv*2 + 1]; e.g. treasureLv
            // 3 gives 5 to 7. The second argument grows by 0.5 for each step of the mission type's
            // enum value.
            ReWeaponData weaponReward = WeaponGenerator((UnityEngine.Random.Range(missionData.treasureLv * 2f - 1f, missionData.treasureLv * 2f + 1f)), 0.5f + 0.5f * (int)missionData.missionType, true);
            RePlayer.Instance.GetWeapon(weaponReward);
            GameObject icon = NGUITools.AddChild(RePlayer.Instance.speShowPanel.transform.Find("MissionObj").Find("Icon").gameObject, RePrefabController.Instance.weaponIconPrefab);
            icon.GetComponent<WeaponIcon>().weaponData = weaponReward;
            icon.GetComponent<WeaponIcon>().weaponIconType = WeaponIconType.show;
            RePlayer.Instance.speShowPanel.transform.Find("MissionObj").Find("Icon").GetComponent<TweenScale>().ResetToBeginning();
            RePlayer.Instance.speShowPanel.transform.Find("MissionObj").Find("Icon").GetComponent<TweenScale>().PlayForward();
            RePlayer.Instance.speShowPanel.transform.Find("MissionObj").Find("Icon").GetComponent<TweenRotation>().ResetToBeginning();
            RePlayer.Instance.speShowPanel.transform.Find("MissionObj").Find("Icon").GetComponent<TweenRotation>().PlayForward();
            NGUITools.PlaySound((AudioClip)Resources.Load("Sound/ShowSpeIcon"));
        }
        else if (missionData.rewardType == RewardTypeLimit.armor)
        {
            // Both values are float draws truncated by the int cast. With treasureLv 3, the first
            // is drawn from [2, 5], so it is 2 to 4 except when the draw lands exactly on 5. The
            // second is drawn from [2, 4], so it is 2 or 3 except when the draw lands exactly on
            // 4.
            ReArmorData armorReward = ArmorGenerator((int)UnityEngine.Random.Range(missionData.treasureLv - 1f, missionData.treasureLv + 2f), (int)UnityEngine.Random.Range(missionData.treasureLv - 1f, missionData.treasureLv + 1f), true);
            RePlayer.Instance.GetArmor(armorReward);
            GameObject icon = NGUITools.AddChild(RePlayer.Instance.speShowPanel.transform.Find("MissionObj").Find("Icon").gameObject, RePrefabController.Instance.armorIconPrefab);
            icon.GetComponent<ArmorIcon>().armorData = armorReward;
            icon.GetComponent<ArmorIcon>().armorIconType = ArmorIconType.show;
            RePlayer.Instance.speShowPanel.transform.Find("MissionObj").Find("Icon").GetComponent<TweenScale>().ResetToBeginning();
            RePlayer.Instance.speShowPanel.transform.Find("MissionObj").Find("Icon").GetComponent<TweenScale>().PlayForward();
            RePlayer.Instance.speShowPanel.transform.Find("MissionObj").Find("Icon").GetComponent<TweenRotation>().ResetToBeginning();
            RePlayer.Instance.speShowPanel.transform.Find("MissionObj").Find("Icon").GetComponent<TweenRotation>().PlayForward();
            NGUITools.PlaySound((AudioClip)Resources.Load("Sound/ShowSpeIcon"));
        }
        else if (missionData.rewardType == RewardTypeLimit.decoration)
        {
            // The draw lies in [treasureLv - 2, treasureLv + 4] and is rounded to the nearest int,
            // so for treasureLv 3 the level is 1 to 7.
            ReDecorationData decorReward = DecorationGenerator(Mathf.RoundToInt(UnityEngine.Random.Range(missionData.treasureLv - 2f, missionData.treasureLv + 4f)), true);
            RePlayer.Instance.GetDecoration(decorReward);
            GameObject icon = NGUITools.AddChild(RePlayer.Instance.speShowPanel.transform.Find("MissionObj").Find("Icon").gameObject, RePrefabController.Instance.decorationIconPrefab);
            icon.GetComponent<DecorationIcon>().decorationData = decorReward;
            icon.GetComponent<DecorationIcon>().decorationIconType = DecorationIconType.show;
            RePlayer.Instance.speShowPanel.transform.Find("MissionObj").Find("Icon").GetComponent<TweenScale>().ResetToBeginning();
            RePlayer.Instance.speShowPanel.transform.Find("MissionObj").Find("Icon").GetComponent<TweenScale>().PlayForward();
            RePlayer.Instance.speShowPanel.transform.Find("MissionObj").Find("Icon").GetComponent<TweenRotation>().ResetToBeginning();
            RePlayer.Instance.speShowPanel.transform.Find("MissionObj").Find("Icon").GetComponent<TweenRotation>().PlayForward();
            NGUITools.PlaySound((AudioClip)Resources.Load("Sound/ShowSpeIcon"));
        }
        else
        {
            // The amount is drawn between (50 + 50*treasureLv) and (100 + 50*treasureLv), both
            // times the source force's wealthRate; e.g. treasureLv 2 with rate 1 gives 150 to 200.
            RePlayer.Instance.GetItem(GetRandomResource(missionData.rewardType, (50 + 50 * (float)missionData.treasureLv) * (float)diplomacyForceDataBase[(int)missionData.sourceForcceID].wealthRate,
                (100 + 50 * (float)missionData.treasureLv) * (float)diplomacyForceDataBase[missionData.sourceForcceID].wealthRate, true), RePlayer.Instance.speShowPanel.transform.Find("MissionObj").Find("MissionBag").position);
        }
        NGUITools.PlaySound((AudioClip)Resources.Load("Sound/OpenBox"));
        // Turning the bag off once it is opened keeps a second click from paying the reward twice.
        RePlayer.Instance.speShowPanel.transform.Find("MissionObj").Find("MissionBag").GetComponent<UIButton>().isEnabled = false;
        NGUITools.AddChild(RePlayer.Instance.speShowPanel, RePrefabController.Instance.speBonus);
        // The confirm button that FinishMission hid for diplomacy missions appears here, once the
        // reward has been given.
        RePlayer.Instance.speShowPanel.transform.Find("MissionObj").Find("SureButton").gameObject.SetActive(true);
        RePlayer.Instance.speShowPanel.transform.Find("MissionObj").Find("SureButton").GetComponent<TweenScale>().ResetToBeginning();
        RePlayer.Instance.speShowPanel.transform.Find("MissionObj").Find("SureButton").GetComponent<TweenScale>().PlayForward();
    }

    public void RegenerateAllShopsAndMission()
    {
        // Resets the free gamble count to one on every refresh.
        worldData.freeGambleTime = 1;
        // Each refresh is gated by one camp building level: index 0 covers simple missions, index
        // 4 the shop, and index 6 both the telephone items and diplomacy missions. A negative
        // level skips that refresh.
        if (worldData.campBuildingLv[0] >= 0)
        {
            RegenerateSimpleMission();
        }
        if (worldData.campBuildingLv[4] >= 0) RegenerateShopitem();
        if (worldData.campBuildingLv[6] >= 0)
        {
            RegenerateTelephoneItem();
            RegenerateDiplomacyMissionAndRequire();
        }
    }
    public void AutoChangePlayerHerosWound()
    {
        for (int i = 0; i < RePlayer.Instance.PlayerData.heros.Count; i++)
        {
        }
    }

    public void ChangeTimeScale(float targetScale)
    {
        // This sets Unity's global time scale, so it also speeds or slows every deltaTime-based
        // step, such as the weather color easing below.
        Time.timeScale = targetScale;
    }

    public void SetBackgroundSprite()
    {
        // Every sprite path below is built from the player's current area type, as
        // "BackGround/<areaType>/<name>".
        int areaType = Instance.worldData.playerPoint.areaType;
        //设置天空
        SkyController.Instance.GetComponent<SpriteRenderer>().sprite = (Sprite)Resources.Load("BackGround/" + areaType + "/sky", typeof(Sprite));
        //设置云朵
        SkyController.Instance.baseCloud.GetComponent<SpriteRenderer>().sprite = (Sprite)Resources.Load("BackGround/" + areaType + "/cloud", typeof(Sprite));
        //设置背景
        for (int i = 0; i < 3; i++)
        {
            // The current and next copies of each of the three layers get the same sprite, so
            // swapping between them shows no seam.
            backGroundNow[i].GetComponent<SpriteRenderer>().sprite = (Sprite)Resources.Load("BackGround/" + areaType + "/" + GlobalData.BackgroundSpriteType[i], typeof(Sprite));
            backGroundNext[i].GetComponent<SpriteRenderer>().sprite = (Sprite)Resources.Load("BackGround/" + areaType + "/" + GlobalData.BackgroundSpriteType[i], typeof(Sprite));
        }
		// Decorations are made only for layers 1 and 2, and only on the current copies; layer 0
		// gets none.
		for (int i = 1; i < 3; i++) {
            AreaGameController.Instance.CreateDecoration(i, backGroundNow[i]);
        }

        // The water object is switched with the area's flag, and its tint is set only when the
        // object is shown.
        RePrefabController.Instance.water.SetActive(areaTypeData[areaType].haveWater);
        if (areaTypeData[areaType].haveWater)
        {
            RePrefabController.Instance.water.transform.Find("WaterFX").GetComponent<WaterFX>().m_waterTint = areaTypeData[areaType].waterColor;
        }
    }

	private void ManageSunAndCloudColorOffset(){
		// The target darkening starts at zero and adds gray steps: 0.05 for a covered sun, plus
		// 0.08 for more clouds or 0.18 for full cover, so at most 0.23. Alpha stays 0.
		Color offsetBase = new Color(0,0,0,0);
		if(EnvironmentController.Instance.nowWeather.sunState == SunState.covered){
			offsetBase += new Color(0.05f,0.05f,0.05f,0);
		}
		if(EnvironmentController.Instance.nowWeather.cloudState == CloudState.more){
			offsetBase += new Color(0.08f,0.08f,0.08f,0);
		} else if(EnvironmentController.Instance.nowWeather.cloudState == CloudState.covered){
			offsetBase += new Color(0.18f,0.18f,0.18f,0);
		}

		// Each call moves the offset 30% of the gap per second of deltaTime. For example, from 0
		// toward 0.23 with deltaTime 0.02, one step adds 0.23 * 0.02 * 0.3 ≈ 0.0014. Only the red
		// channel is checked, which is enough because all three channels are always equal. Once
		// red is within 0.01 of the target, the offset snaps to it.
		if(Mathf.Abs(sunAndCloudColorOffset.r - offsetBase.r) > 0.01f){
			sunAndCloudColorOffset += (offsetBase - sunAndCloudColorOffset) * Time.deltaTime * 0.3f;
		} else {
			sunAndCloudColorOffset = offsetBase;
		}
	}

    public Color GetDaynightColor()
    {
        Color targetColor = RePrefabController.Instance.DayColor;
        // Day runs from 8 to 16 and night from 20 to 4. The gaps between are linear blends over
        // two hours each: night to morning, morning to day, day to the Dawn color, and Dawn to
        // night.
        if (worldData.hour >= 8 && worldData.hour < 16)
        {
            targetColor = RePrefabController.Instance.DayColor;
        }
        else if (worldData.hour < 4 || worldData.hour >= 20)
        {
            targetColor = RePrefabController.Instance.NightColor;
        }
        else if (worldData.hour >= 4 && worldData.hour < 6)
        {
            // The blend factor is (hour - 4) * 0.5, so hour 5 gives a color halfway between night
            // and morning.
            targetColor = RePrefabController.Instance.NightColor + (RePrefabController.Instance.MorningColor - RePrefabController.Instance.NightColor) * (worldData.hour - 4) * 0.5f;
        }
        else if (worldData.hour >= 6 && worldData.hour < 8)
        {
            targetColor = RePrefabController.Instance.MorningColor + (RePrefabController.Instance.DayColor - RePrefabController.Instance.MorningColor) * (worldData.hour - 6) * 0.5f;
        }
        else if (worldData.hour >= 16 && worldData.hour < 18)
        {
            targetColor = RePrefabController.Instance.DayColor + (RePrefabController.Instance.DawnColor - RePrefabController.Instance.DayColor) * (worldData.hour - 16) * 0.5f;
        }
        else if (worldData.hour >= 18 && worldData.hour < 20)
        {
            targetColor = RePrefabController.Instance.DawnColor + (RePrefabController.Instance.NightColor - RePrefabController.Instance.DawnColor) * (worldData.hour - 18) * 0.5f;
        }
		// Weather darkening is subtracted last. Each RGB channel is then held at or above
		// MostBlackDayNightColor, so heavy cloud at night cannot go below that floor. Alpha is
		// left as the blend produced it.
		targetColor -= sunAndCloudColorOffset;
       	targetColor = new Color(Mathf.Max(GlobalData.MostBlackDayNightColor, targetColor.r), Mathf.Max(GlobalData.MostBlackDayNightColor, targetColor.g), Mathf.Max(GlobalData.MostBlackDayNightColor, targetColor.b), targetColor.a);
        return targetColor;
    }

    public void SetCampDaynightColor(Color targetColor)
    {
        // Nothing happens while the camp is hidden, and SetMainMapDaynightColor runs only in that
        // case, so the two never tint at the same time.
        if (campObj.activeInHierarchy)
        {
            for (int i = 0; i < campObj.transform.childCount; i++)
            {
                campObj.transform.GetChild(i).gameObject.layer = campObj.layer;
                // A building under the cursor is skipped so that its hover look is not
                // overwritten. Its grandchildren are skipped too, but its layer is still set.
                if (campObj.transform.GetChild(i).GetComponent<BuildingController>() == null || UICamera.hoveredObject != campObj.transform.GetChild(i).gameObject)
                {
                    if (campObj.transform.GetChild(i).GetComponent<UISprite>() != null)
                    {
                        campObj.transform.GetChild(i).GetComponent<UISprite>().color = targetColor;
                    }
                    if (campObj.transform.GetChild(i).GetComponent<SpriteRenderer>() != null)
                    {
                        campObj.transform.GetChild(i).GetComponent<SpriteRenderer>().color = targetColor;
                    }
                    if (campObj.transform.GetChild(i).GetComponent<Spine.Unity.SkeletonAnimation>() != null && campObj.transform.GetChild(i).gameObject.activeInHierarchy)
                    {
                        AreaGameController.SetSkeletonColor(campObj.transform.GetChild(i).GetComponent<Spine.Unity.SkeletonAnimation>().skeleton, targetColor);
                    }
                    // For grandchildren only the layer and any active Spine skeleton are changed;
                    // their sprites keep their own colors.
                    for (int j = 0; j < campObj.transform.GetChild(i).childCount; j++)
                    {
                        campObj.transform.GetChild(i).GetChild(j).gameObject.layer = campObj.layer;
                        if (campObj.transform.GetChild(i).GetChild(j).GetComponent<Spine.Unity.SkeletonAnimation>() != null && campObj.transform.GetChild(i).GetChild(j).gameObject.activeInHierarchy)
                        {
                            AreaGameController.SetSkeletonColor(campObj.transform.GetChild(i).GetChild(j).GetComponent<Spine.Unity.SkeletonAnimation>().skeleton, targetColor);
                        }
                    }
                }
            }
            // The campfire is off only from hour 6 through hour 18 and on otherwise. Each
            // SetActive call is made only when the state actually changes.
            if (Instance.worldData.hour > 5 && Instance.worldData.hour < 19)
            {
                if (campFire.activeInHierarchy) campFire.SetActive(false);
            }
            else
            {
                if (!campFire.activeInHierarchy) campFire.SetActive(true);
            }
        }
    }

    public void SetMainMapDaynightColor(Color targetColor)
    {
        // The map is tinted only when the camp is hidden, the map panel is visible and a "MainMap"
        // child exists.
        if (!campObj.activeInHierarchy && mainMapPanel.GetComponent<UIPanel>().alpha > 0 && mainMapPanel.transform.Find("MainMap") != null)
        {
            mainMapPanel.transform.Find("MainMap").GetComponent<UISprite>().color = targetColor;
            for (int i = 0; i < mainMapPanel.transform.Find("MainMap").childCount; i++)
            {
                // The player icon is skipped so it keeps its own color, and inactive children are
                // skipped too.
                if (mainMapPanel.transform.Find("MainMap").GetChild(i).GetComponent<UISprite>() != null && mainMapPanel.transform.Find("MainMap").GetChild(i).name != "PlayerIcon" && mainMapPanel.transform.Find("MainMap").GetChild(i).gameObject.activeInHierarchy)
                {
                    // Only sprites that are already visible are tinted. Each one's alpha is saved
                    // and put back, so fades and hidden markers (alpha 0) keep their transparency.
                    if (mainMapPanel.transform.Find("MainMap").GetChild(i).GetComponent<UISprite>().color.a > 0)
                    {
                        float alpha = mainMapPanel.transform.Find("MainMap").GetChild(i).GetComponent<UISprite>().color.a;
                        mainMapPanel.transform.Find("MainMap").GetChild(i).GetComponent<UISprite>().color = targetColor;
                        mainMapPanel.transform.Find("MainMap").GetChild(i).GetComponent<UISprite>().alpha = alpha;
                    }
                }
            }
        }
    }

    public void SetBackgroundDaynighColor(Color targetColor)
    {
        // Both copies of each layer and all of their children get the same tint, matching the
        // sprite pairing in SetBackgroundSprite.
        for (int i = 0; i < 3; i++)
        {
            backGroundNow[i].GetComponent<SpriteRenderer>().color = targetColor;
            backGroundNext[i].GetComponent<SpriteRenderer>().color = targetColor;
            AreaGameController.Instance.ManageChildObjColor(backGroundNow[i].transform, targetColor);
            AreaGameController.Instance.ManageChildObjColor(backGroundNext[i].transform, targetColor);
        }
        SkyController.Instance.GetComponent<SpriteRenderer>().color = targetColor;
        foreach (Transform tr in SkyController.Instance.transform)
        {
            // Sky children tagged "StaticColor", or with no SpriteRenderer, keep whatever color
            // they have.
            if (tr.tag != "StaticColor"
               && tr.GetComponent<SpriteRenderer>() != null)
            {
                if (tr.name == "Sun")
                {
                    // The sun ignores the hour and is only dimmed by weather, as white minus the
                    // full offset.
                    tr.GetComponent<SpriteRenderer>().color = Color.white - sunAndCloudColorOffset;
                }
                else if (tr.name == "star")
                {
                    // Stars keep their RGB, and only their alpha follows the hour.
                    tr.GetComponent<SpriteRenderer>().color = new Color(tr.GetComponent<SpriteRenderer>().color.r, tr.GetComponent<SpriteRenderer>().color.g, tr.GetComponent<SpriteRenderer>().color.b, GetStarAlpha());
                }
                else
                {
					// Other sky pieces, such as clouds, take the hour color minus three quarters
					// of the weather offset. Each RGB channel is held at or above 0.23529412, and
					// alpha is kept.
					Color cc = targetColor - 0.75f * sunAndCloudColorOffset;
			        tr.GetComponent<SpriteRenderer>().color = new Color( Mathf.Max(0.23529412f, cc.r), Mathf.Max(0.23529412f, cc.g), Mathf.Max(0.23529412f, cc.b), tr.GetComponent<SpriteRenderer>().color.a);
                }
            }
        }
    }

    private float GetStarAlpha()
    {
        float hour = Instance.worldData.hour;
        // Stars are hidden indoors whatever the hour.
        if (LocalEventController.Instance.isIndoor)
        {
            return 0;
        }
        else if (hour >= 6 && hour < 18) { return 0; }
        else if (hour >= 20 || hour < 4) { return 1; }
        else if (hour >= 18 && hour < 20)
        {
            // Fade-in from 18 to 20: hour 19 gives 0.5.
            return 1 * (hour - 18) * 0.5f;
        }
        else
        {
            // This branch covers hours 4 to 6 and fades out; hour 5 gives 1 - 0.5 = 0.5.
            return 1 * (1 - (hour - 4) * 0.5f);
        }
    }

    public void CreateSmoke(Transform parent)
    {
        GameObject smoke = NGUITools.AddChild(parent.gameObject, smokePrefab);
        // The small negative z places the smoke slightly in front of its parent.
        smoke.transform.localPosition = new Vector3(0, 0, -0.1f);
    }

    public void CreateSmoke(Transform parent, Vector3 position)
    {
        GameObject smoke = NGUITools.AddChild(parent.gameObject, smokePrefab);
        // This overload places the smoke at a world position, not a local one.
        smoke.transform.position = position;
    }

    public void ShowBlack(bool state)
    {
        // Dims the screen to half alpha when no alpha is given.
        ShowBlack(state, 0.5f);
    }

    public void ShowBlack(bool state, float alpha)
    {
        // The tween's end alpha is set before playing. Play(true) runs it forward to that alpha,
        // and Play(false) runs it in reverse.
        blackBack.GetComponent<TweenAlpha>().to = alpha;
        blackBack.GetComponent<TweenAlpha>().Play(state);
    }

    public void GenerateMainMap()
    {
        // The order matters: GeneratePoint fills worldData.localPoints, which GenerateFullPoint
        // then reads to build an icon for each point.
        GeneratePoint();
        GenerateFullPoint();
        CreateRoad();
        CreateRoadObj();
        GeneratePointType();
        GenerateGovArmy();
    }

    private void GeneratePoint()
    {

        // The area is cut into an n-by-n grid with n = (int)sqrt(totalLocalPointNum); e.g. 50
        // points gives n = 7. The longest road is set to one cell's diagonal.
        int xSquareNum = (int)Mathf.Sqrt(totalLocalPointNum);
        float minPointX = localStartPoint.localPosition.x;
        float minPointY = localStartPoint.localPosition.y;
        float maxPointX = localEndPoint.localPosition.x;
        float maxPointY = localEndPoint.localPosition.y;
        float squarWidth = (maxPointX - minPointX) / xSquareNum;
        float squarHeight = (maxPointY - minPointY) / xSquareNum;
        worldData.maxRoadLength = Mathf.Sqrt(squarWidth * squarWidth + squarHeight * squarHeight);

        int i = 0;
        // Points are added until the list reaches totalLocalPointNum, so any points already in the
        // list count toward the total.
        while (worldData.localPoints.Count < totalLocalPointNum)
        {
            LocalPoint point = new LocalPoint();

            // The first two points are fixed at the start and end corners, so both ends of the map
            // are always present.
            if (i == 0)
            {
                point.x = minPointX;
                point.y = minPointY;
            }
            else if (i == 1)
            {
                point.x = maxPointX;
                point.y = maxPointY;
            }
            else
            {
                float minDistance = 0;
                int time = 0;
                // At least five random candidates are tried. The candidate with the largest
                // ClosestDistance value is kept, and sampling goes on until that value reaches
                // minPointDistance.
                while (minDistance < minPointDistance || time < 5)
                {
                    time++;
                    LocalPoint pointTemp = new LocalPoint();
                    pointTemp.x = UnityEngine.Random.Range(minPointX, maxPointX);
                    pointTemp.y = UnityEngine.Random.Range(minPointY, maxPointY);

                    float minDistanceTemp = ClosestDistance(pointTemp);
                    if (minDistanceTemp > minDistance)
                    {
                        point = pointTemp;
                        minDistance = minDistanceTemp;
                    }
                }
            }

            // The id is the point's index in localPoints. The -1 values mark area, building and
            // special event or buff fields as not set yet; GeneratePointType fills some of them
            // later.
            point.pointId = i;
            point.areaType = -1;
            point.buildingType = -1;
            // The debug-style flags allPassed, noWarFog and allScaned decide whether new points
            // start as passed, seen or scanned.
            point.passed = allPassed;
            point.seen = noWarFog;
            point.buildingTypeSeen = allScaned;
            point.dangerLvSeen = allScaned;
            point.treasureLvSeen = allScaned;
            point.speLocalBuffSeen = allScaned;
            point.speCampEventID = -1;
            point.speLocalEventID = -1;
            point.speLocalBuffID = -1;
            point.localPointSpeAdd = new LocalPointSpeAddData();
            worldData.localPoints.Add(point);
            i++;
        }
    }

    void GenerateFullPoint()
    {
        for (int i = 0; i < worldData.localPoints.Count; i++)
        {
            GameObject pointObject = NGUITools.AddChild(mainMapPanel.transform.Find("MainMap").gameObject, localPointPrefab);
            pointObject.transform.localPosition = new Vector3(worldData.localPoints[i].x, worldData.localPoints[i].y, 0);
            // Each icon is named after its list index and holds the same LocalPoint object.
            // localPointsFull keeps each data and icon pair in the same order as localPoints.
            pointObject.name = i.ToString();
            pointObject.GetComponent<LocalPointIcon>().pointData = worldData.localPoints[i];
            LocalPointFull localPointFull = new LocalPointFull();
            localPointFull.localPoint = worldData.localPoints[i];
            localPointFull.icon = pointObject;
            localPointsFull.Add(localPointFull);
        }
    }
}
