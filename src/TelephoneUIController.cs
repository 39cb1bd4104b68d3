/*
 * Drives a panel with two halves: a hero shop of three icons bound to the world's hero shop list,
 * and a diplomacy view where the player picks an unlocked force tab to see its favor level, weekly
 * support, favor tactic, resource exchange and mission offer. nowShowForce is the shared state:
 * DiplomacyTabClicked sets it, RefreshDiplomacyMenu draws it, and the exchange and mission button
 * handlers change it or the world data and then call RefreshDiplomacyMenu to redraw. OnEnable and
 * BuildingUpgraded refresh both halves. Update re-checks the building level at index 6 on every
 * frame to lock or unlock the recruit-level tab.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;

public class TelephoneUIController : MonoBehaviour
{
    /// <summary>
    /// Holds the same list object as worldData.heroShopItem, taken in Awake, so
    /// RefreshTelephoneItem and BuyHero see changes made to that list as long as worldData keeps
    /// the same instance.
    /// </summary>
    private List<HeroData> heroShopItem;

    public GameObject heroShopGrid;

    public GameObject diplomacyTabGrid;
    public GameObject diplomacyForceTabPrefab;
    public GameObject diplomacyMenu;
    public GameObject redLine;

    /// <summary>
    /// Null until a tab is clicked. While it is null, RefreshDiplomacyMenu hides diplomacyMenu, and
    /// the exchange and mission buttons found under that menu are hidden with it.
    /// </summary>
    private DiplomacyData nowShowForce = null;

    private static TelephoneUIController _instance;

    public static TelephoneUIController Instance
    {
        get { return _instance; }
    }

    /// <summary>
    /// Creates exactly three HeroIcon children in shop mode. RefreshTelephoneItem addresses them by
    /// child index 0 to 2, so the loop bound here must match the one there.
    /// </summary>
    void Awake()
    {
        _instance = this;
        // ReGameController must already have its worldData loaded when this Awake runs.
        heroShopItem = ReGameController.Instance.worldData.heroShopItem;
        for (int i = 0; i < 3; i++)
        {
            GameObject nowHeroIcon = NGUITools.AddChild(heroShopGrid, RePrefabController.Instance.heroIconPrefab);
            nowHeroIcon.GetComponent<HeroIcon>().heroIconType = HeroIconType.shop;
        }
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // Evaluated on every frame. At building level 1 or more the toggle is enabled and the lock
        // sprite hidden, and MainTutorialStart(43) is called on each such frame, not just once.
        if (ReGameController.Instance.worldData.campBuildingLv[6] >= 1)
        {
            transform.Find("RecruitLvTab").GetComponent<UIToggle>().enabled = true;
            transform.Find("RecruitLvTab").transform.Find("Lock").GetComponent<UISprite>().alpha = 0;
            TutorialController.Instance.MainTutorialStart(43);
        }
        else
        {
            transform.Find("RecruitLvTab").GetComponent<UIToggle>().enabled = false;
            transform.Find("RecruitLvTab").transform.Find("Lock").GetComponent<UISprite>().alpha = 1;
        }
    }

    /// <summary>
    /// Redraws both halves whenever the panel becomes active, so changes made while it was hidden
    /// appear.
    /// </summary>
    private void OnEnable()
    {
        RefreshDiplomacyMenu();
        RefreshTelephoneItem();
    }

    void BuildingUpgraded()
    {
        //新的配置造成的槽扩充，需要重新生成Item
        ReGameController.Instance.RegenerateTelephoneItem();
        // Both refreshes run after the regeneration, so they draw the new items and slots instead
        // of the old ones.
        RefreshDiplomacyMenu();
        RefreshTelephoneItem();
    }

    /// <summary>
    /// The exchange button is enabled only when the player holds the asked item and favorLv is
    /// below the building level, so the cost can be paid here. Favor gain is 10 + 2 × favorLv, for
    /// example 16 at level 3.
    /// </summary>
    public void AcceptExchangeButtonClicked()
    {
        RePlayer.Instance.CostItem(nowShowForce.nowAskResource);
        ReGameController.Instance.ForceChangeFavorExp(nowShowForce, 10 + 2 * nowShowForce.favorLv);
        // Clearing the request makes the redraw fall into the empty-exchange branch, which
        // disables the button until a new request is set.
        nowShowForce.nowAskResource = null;
        RefreshDiplomacyMenu();
        NGUITools.PlaySound(Resources.Load("Sound/Helicopter") as AudioClip,0.8f);
    }

    public void GiveUpMissionButtonClicked()
    {
        // After the redraw, the board shows the in-progress state only if the mission is still in
        // worldData.Missions.
        ReGameController.Instance.GiveUpMission(nowShowForce.nowMission);
        RefreshDiplomacyMenu();
    }

    public void AcceptMissionButtonClicked()
    {
        // The first limit is favorLv × 2 − 2, so level 1 gives 0 and level 3 gives 4. The flag is
        // true only for fight missions. A null result means no point fits.
        nowShowForce.nowMission.targetPoint = ReGameController.Instance.GetRandomPointWithLimit(nowShowForce.favorLv * 2 - 2, GlobalData.MissionDistance,nowShowForce.nowMission.missionType == MissionType.fight? true : false);
        if(nowShowForce.nowMission.targetPoint!= null)
        {
            nowShowForce.nowMission.distance = ReGameController.Instance.PointDistance(nowShowForce.nowMission.targetPoint, ReGameController.Instance.worldData.playerPoint);
            nowShowForce.nowMission.targetPoint.seen = true;
            ReGameController.Instance.UpdateMainMap();
            // Adding the mission to worldData.Missions moves the board into its in-progress branch
            // on the redraw below.
            ReGameController.Instance.worldData.Missions.Add(nowShowForce.nowMission);
            MissionController.Instance.RefreshMissionTable();
            RefreshDiplomacyMenu();
            NGUITools.PlaySound(Resources.Load("Sound/NPC/1Meet0") as AudioClip, 0.6f);
            NGUITools.PlaySound(Resources.Load("Sound/PencilWriting") as AudioClip);

            // The redraw has already set the Accept stamp's alpha to 1. Resetting first replays
            // the scale tween from its start on every acceptance.
            diplomacyMenu.transform.Find("MissionPaper").Find("MissionSureButton").Find("Accept").GetComponent<TweenScale>().ResetToBeginning();
            diplomacyMenu.transform.Find("MissionPaper").Find("MissionSureButton").Find("Accept").GetComponent<TweenScale>().PlayForward();
        }
        else
        {
            // With no point found, nothing is added and the board keeps its accept state.
            ReGameController.Instance.ShowTextOnMouse("无可用任务地点！");
        }
    }

    /// <summary>
    /// Adds a tab for each unlocked force, named with the force's index so DiplomacyTabClicked can
    /// parse it back. The lookup by that name stops repeat refreshes from duplicating tabs, and
    /// tabs are only added here, never removed. The rest redraws the menu for nowShowForce.
    /// </summary>
    public void RefreshDiplomacyMenu()
    {
        for (int i = 0; i < ReGameController.Instance.worldData.diplomacyForceData.Count; i++)
        {
            if (ReGameController.Instance.worldData.diplomacyForceData[i].unlocked && diplomacyTabGrid.transform.Find(i.ToString()) == null)
            {
                GameObject nowForceTab = NGUITools.AddChild(
                    diplomacyTabGrid, diplomacyForceTabPrefab);
                nowForceTab.name = i.ToString();
                nowForceTab.GetComponent<DiplomacyForceTab>().forceID = i;
                nowForceTab.GetComponent<BoxCollider>().enabled = true;
            }
        }

        // Makes UIGrid lay out the tabs again on its next update, including any tabs just added.
        diplomacyTabGrid.GetComponent<UIGrid>().repositionNow = true;

        if (nowShowForce == null)
        {
            diplomacyMenu.SetActive(false);
        }
        else
        {
            diplomacyMenu.SetActive(true);

            // This is the same cap check that disables the exchange button. For example, with
            // building level 3 and favor 3 the hint appears with the upgrade text. It shows the
            // maximum text once favor reaches 5.
            if(nowShowForce.favorLv >= ReGameController.Instance.worldData.campBuildingLv[6])
            {
                diplomacyMenu.transform.Find("UpgradeBuilding").gameObject.SetActive(true);
                if (nowShowForce.favorLv >= 5)
                {
                    diplomacyMenu.transform.Find("UpgradeBuilding").GetComponent<SimpleDetailText>().text = LTLocalization.GetText("已达到最大值");
                }
                else
                {
                    diplomacyMenu.transform.Find("UpgradeBuilding").GetComponent<SimpleDetailText>().text = LTLocalization.GetText("需要升级卫星电话");
                }
            }
            else
            {
                diplomacyMenu.transform.Find("UpgradeBuilding").gameObject.SetActive(false);
            }

            diplomacyMenu.transform.Find("ForceName").GetComponent<UILabel>().text = LTLocalization.GetText(ReGameController.Instance.diplomacyForceDataBase[nowShowForce.id].name);
            diplomacyMenu.transform.Find("FavorLv").GetComponent<UILabel>().text = "Lv." + nowShowForce.favorLv.ToString();
            // The requirement for the next level is FavorExpBase + favorLv × FavorExpPerLv. The
            // label is hidden at level 5 or above.
            diplomacyMenu.transform.Find("FavorExp").GetComponent<UILabel>().text = nowShowForce.favorExp.ToString("f0") + "/" 
                + (GlobalData.FavorExpBase + nowShowForce.favorLv * GlobalData.FavorExpPerLv).ToString();
            diplomacyMenu.transform.Find("FavorExp").GetComponent<UILabel>().alpha = nowShowForce.favorLv >= 5 ? 0 : 1;
            // The bar's x scale is the fill ratio against that same requirement. For example, with
            // a base of 100 and 50 per level, level 2 with 100 exp gives 100 / 200 = 0.5.
            diplomacyMenu.transform.Find("FavorBar").localScale = new Vector3(nowShowForce.favorExp/(GlobalData.FavorExpBase + nowShowForce.favorLv * GlobalData.FavorExpPerLv), 1, 1);

            // Support is the base entry's supportEveryWeek multiplied by favorLv, so a level 0
            // force shows 0. The icon comes from the base entry's sourceID.
            diplomacyMenu.transform.Find("EveryWeekSupport").GetComponent<UILabel>().text = (ReGameController.Instance.diplomacyForceDataBase[nowShowForce.id].supportEveryWeek * nowShowForce.favorLv).num.ToString();
            diplomacyMenu.transform.Find("EveryWeekSupport").Find("Sprite").GetComponent<UISprite>().spriteName = ReGameController.Instance.diplomacyForceDataBase[nowShowForce.id].supportEveryWeek.sourceID.ToString();
            // The key stores literal backslash-n sequences, which are replaced with real newlines
            // after lookup. The description of the force's finalSpeAdd is then appended.
            diplomacyMenu.transform.Find("QuestionMark").GetComponent<SimpleDetailText>().text = LTLocalization.GetText("提升好感度的途径：\\n完成势力提供的任务\\n与势力进行资源交换\\n\\n更高的好感度带来：\\n更多每日援助\\n更高级的战术卡\\n达到满级获取永久盟友加成").Replace("\\n", "\n")
                + " " + ReGameDataController.Instance.GetSpeDescribeText(ReGameController.Instance.diplomacyForceDataBase[nowShowForce.id].finalSpeAdd,false);
            
            diplomacyMenu.transform.Find("Face").Find("Back").GetComponent<UISprite>().spriteName = ReGameController.Instance.diplomacyForceDataBase[nowShowForce.id].name;
            // Finishing the old typing, swapping the text and then resetting makes the typewriter
            // start over on the new line. talkText needs an entry for every favor level that can
            // be reached.
            diplomacyMenu.transform.Find("TalkText").GetComponent<TypewriterEffect>().Finish();
            diplomacyMenu.transform.Find("TalkText").GetComponent<UILabel>().text 
                = LTLocalization.GetText(ReGameController.Instance.diplomacyForceDataBase[nowShowForce.id].talkText[nowShowForce.favorLv]);
            diplomacyMenu.transform.Find("TalkText").GetComponent<TypewriterEffect>().ResetToBeginning();

            // A force above level 0 shows, in white, the first tactic the player owns whose
            // upgrade text names both the force and the favor keyword. At level 0 the same search
            // runs over the whole tactic database and the icon is greyed as a preview. If nothing
            // matches, the icon keeps its previous tacticData.
            if (nowShowForce.favorLv > 0)
            {
                diplomacyMenu.transform.Find("TacticIcon").GetComponent<UISprite>().color = Color.white;
                for (int i = 0; i < RePlayer.Instance.PlayerData.tactics.Count; i++)
                {
                    if (RePlayer.Instance.PlayerData.tactics[i].upgrade.Contains(ReGameController.Instance.diplomacyForceDataBase[nowShowForce.id].name) &&
                        RePlayer.Instance.PlayerData.tactics[i].upgrade.Contains("好感"))
                    {
                        diplomacyMenu.transform.Find("TacticIcon").GetComponent<TacticIcon>().tacticData =
                            RePlayer.Instance.PlayerData.tactics[i];
                        break;
                    }
                }
            }
            else
            {
                diplomacyMenu.transform.Find("TacticIcon").GetComponent<UISprite>().color = Color.gray;
                for (int i = 0; i < ReGameDataController.Instance.tacticDataBase.Count; i++)
                {
                    if (ReGameDataController.Instance.tacticDataBase[i].upgrade.Contains(ReGameController.Instance.diplomacyForceDataBase[nowShowForce.id].name) &&
                        ReGameDataController.Instance.tacticDataBase[i].upgrade.Contains("好感"))
                    {
                        diplomacyMenu.transform.Find("TacticIcon").GetComponent<TacticIcon>().tacticData =
                            ReGameDataController.Instance.tacticDataBase[i];
                        break;
                    }
                }
            }

            var tempForceFlag = diplomacyMenu.transform.Find("MissionPaper").Find("ForceFlag").gameObject;
            tempForceFlag.GetComponent<UISprite>().spriteName = ReGameController.Instance.diplomacyForceDataBase[nowShowForce.id].name;
            // MakePixelPerfect sizes the sprite to its native size, and the 0.45 scale then
            // shrinks it.
            tempForceFlag.GetComponent<UISprite>().MakePixelPerfect();
            tempForceFlag.transform.localScale = Vector3.one * 0.45f;

            var tempMissionBoard = diplomacyMenu.transform.Find("MissionPaper").gameObject;

            // An offer counts only if a request exists with a non-zero amount. The button then has
            // three states in priority order: favor cap reached, item missing, or ready to submit.
            if (nowShowForce.nowAskResource != null && nowShowForce.nowAskResource.num != 0)
            {
                tempMissionBoard.transform.Find("ExchangeIcon").GetComponent<UISprite>().alpha = 1;
                tempMissionBoard.transform.Find("ExchangeIcon").GetComponent<UISprite>().spriteName = nowShowForce.nowAskResource.sourceID.ToString();
                tempMissionBoard.transform.Find("ExchangeIcon").GetComponent<UISprite>().MakePixelPerfect();
                // The same label shows either a bold, left-aligned amount or a smaller, centered
                // placeholder, so both branches must set the font size, style and pivot.
                tempMissionBoard.transform.Find("ExchangeDescribe").GetComponent<UILabel>().fontSize = 24;
                tempMissionBoard.transform.Find("ExchangeDescribe").GetComponent<UILabel>().fontStyle = FontStyle.Bold;
                tempMissionBoard.transform.Find("ExchangeDescribe").GetComponent<UILabel>().pivot = UIWidget.Pivot.Left;
                tempMissionBoard.transform.Find("ExchangeDescribe").GetComponent<UILabel>().text = "x" + nowShowForce.nowAskResource.num;
                if (nowShowForce.favorLv >= ReGameController.Instance.worldData.campBuildingLv[6])
                {
                    tempMissionBoard.transform.Find("ExchangeSureButton").GetComponent<UIButton>().isEnabled = false;
                    tempMissionBoard.transform.Find("ExchangeSureButton").Find("Label").GetComponent<UILabel>().text 
                        = LTLocalization.GetText("好感已达上限");
                }
                else if (!RePlayer.Instance.HaveItem(nowShowForce.nowAskResource))
                {
                    tempMissionBoard.transform.Find("ExchangeSureButton").GetComponent<UIButton>().isEnabled = false;
                    tempMissionBoard.transform.Find("ExchangeSureButton").Find("Label").GetComponent<UILabel>().text 
                        = LTLocalization.GetText("不足");
                }
                else
                {
                    tempMissionBoard.transform.Find("ExchangeSureButton").GetComponent<UIButton>().isEnabled = true;
                    tempMissionBoard.transform.Find("ExchangeSureButton").Find("Label").GetComponent<UILabel>().text 
                        = LTLocalization.GetText("提交");
                }
            }
            else
            {
                tempMissionBoard.transform.Find("ExchangeIcon").GetComponent<UISprite>().alpha = 0;
                tempMissionBoard.transform.Find("ExchangeDescribe").GetComponent<UILabel>().fontSize = 16;
                tempMissionBoard.transform.Find("ExchangeDescribe").GetComponent<UILabel>().fontStyle = FontStyle.Normal;
                tempMissionBoard.transform.Find("ExchangeDescribe").GetComponent<UILabel>().pivot = UIWidget.Pivot.Center;
                tempMissionBoard.transform.Find("ExchangeDescribe").GetComponent<UILabel>().text 
                    = LTLocalization.GetText("暂无\\n请等待周末刷新").Replace("\\n","\n");
                tempMissionBoard.transform.Find("ExchangeSureButton").GetComponent<UIButton>().isEnabled = false;
                tempMissionBoard.transform.Find("ExchangeSureButton").Find("Label").GetComponent<UILabel>().text = "-";
            }
            
            // Aligns the description's x with ExchangeLabel and keeps its own y and z. This runs
            // after both branches because the pivot may have changed.
            tempMissionBoard.transform.Find("ExchangeDescribe").localPosition
                    = new Vector3(tempMissionBoard.transform.Find("ExchangeLabel").localPosition.x, tempMissionBoard.transform.Find("ExchangeDescribe").localPosition.y,
                        tempMissionBoard.transform.Find("ExchangeDescribe").localPosition.z);
            
            // The mission board has four states, checked in order: no mission (null, or null or
            // empty name); already accepted (listed in worldData.Missions, with give-up and stamp
            // shown); diplomacy mission cap reached (GetMissionNum against
            // maxDiplomacyMissionNum); and available to accept. Every state except the first shows
            // the photo sprite named from the prefix plus the mission name.
            if (nowShowForce.nowMission == null || nowShowForce.nowMission.name == null || nowShowForce.nowMission.name == string.Empty)
            {
                tempMissionBoard.transform.Find("MissionDescribe").GetComponent<UILabel>().text = LTLocalization.GetText("暂无\\n请等待周末刷新").Replace("\\n","\n");
                tempMissionBoard.transform.Find("MissionSureButton").GetComponent<UIButton>().isEnabled = false;
                tempMissionBoard.transform.Find("MissionSureButton").Find("Label").GetComponent<UILabel>().text = "-";
                tempMissionBoard.transform.Find("MissionGiveUpButton").gameObject.SetActive(false);
                tempMissionBoard.transform.Find("MissionPhoto").GetComponent<UISprite>().alpha = 0;
                tempMissionBoard.transform.Find("MissionSureButton").Find("Accept").GetComponent<UISprite>().alpha = 0;
            }
            else if (ReGameController.Instance.worldData.Missions.Contains(nowShowForce.nowMission))
            {
                tempMissionBoard.transform.Find("MissionDescribe").GetComponent<UILabel>().text = LTLocalization.GetText(nowShowForce.nowMission.name) + "\n\n" 
                    + nowShowForce.nowMission.describe;
                tempMissionBoard.transform.Find("MissionSureButton").GetComponent<UIButton>().isEnabled = false;
                tempMissionBoard.transform.Find("MissionSureButton").Find("Label").GetComponent<UILabel>().text 
                    = LTLocalization.GetText("进行中");
                tempMissionBoard.transform.Find("MissionGiveUpButton").gameObject.SetActive(true);
                tempMissionBoard.transform.Find("MissionPhoto").GetComponent<UISprite>().alpha = 1;
                tempMissionBoard.transform.Find("MissionPhoto").GetComponent<UISprite>().spriteName = "外交任务" + nowShowForce.nowMission.name;
                tempMissionBoard.transform.Find("MissionSureButton").Find("Accept").GetComponent<UISprite>().alpha = 1;
            }
            else if(ReGameController.Instance.GetMissionNum(MissionSourceType.diplomacy) >= RePlayer.Instance.PlayerData.maxDiplomacyMissionNum)
            {
                tempMissionBoard.transform.Find("MissionDescribe").GetComponent<UILabel>().text
                    = LTLocalization.GetText("你身上有太多外交任务了");
                tempMissionBoard.transform.Find("MissionSureButton").GetComponent<UIButton>().isEnabled = false;
                tempMissionBoard.transform.Find("MissionSureButton").Find("Label").GetComponent<UILabel>().text 
                    = "-";
                tempMissionBoard.transform.Find("MissionGiveUpButton").gameObject.SetActive(false);
                tempMissionBoard.transform.Find("MissionPhoto").GetComponent<UISprite>().alpha = 1;
                tempMissionBoard.transform.Find("MissionPhoto").GetComponent<UISprite>().spriteName = "外交任务" + nowShowForce.nowMission.name;
                tempMissionBoard.transform.Find("MissionSureButton").Find("Accept").GetComponent<UISprite>().alpha = 0;
            }
            else
            {
                tempMissionBoard.transform.Find("MissionDescribe").GetComponent<UILabel>().text = LTLocalization.GetText(nowShowForce.nowMission.name) + "\n\n"
                    + nowShowForce.nowMission.describe;
                tempMissionBoard.transform.Find("MissionSureButton").GetComponent<UIButton>().isEnabled = true;
                tempMissionBoard.transform.Find("MissionSureButton").Find("Label").GetComponent<UILabel>().text 
                    = LTLocalization.GetText("接受");
                tempMissionBoard.transform.Find("MissionGiveUpButton").gameObject.SetActive(false);
                tempMissionBoard.transform.Find("MissionPhoto").GetComponent<UISprite>().alpha = 1;
                tempMissionBoard.transform.Find("MissionPhoto").GetComponent<UISprite>().spriteName = "外交任务" + nowShowForce.nowMission.name;
                tempMissionBoard.transform.Find("MissionSureButton").Find("Accept").GetComponent<UISprite>().alpha = 0;
            }
        }
    }

    /// <summary>
    /// Acts only when the toggle turns on for a force other than the current one. A toggle-off
    /// event, or clicking the tab that is already open, replays nothing. The tab name is the index
    /// assigned in RefreshDiplomacyMenu.
    /// </summary>
    public void DiplomacyTabClicked(GameObject tabClicked)
    {
        if (tabClicked.GetComponent<UIToggle>().value
            && nowShowForce != ReGameController.Instance.worldData.diplomacyForceData[int.Parse(tabClicked.name)])
        {
            nowShowForce = ReGameController.Instance.worldData.diplomacyForceData[int.Parse(tabClicked.name)];

            diplomacyMenu.transform.Find("Face").GetComponent<TweenScale>().ResetToBeginning();
            diplomacyMenu.transform.Find("Face").GetComponent<TweenScale>().PlayForward();
            diplomacyMenu.transform.Find("Face").GetComponent<TweenAlpha>().ResetToBeginning();
            diplomacyMenu.transform.Find("Face").GetComponent<TweenAlpha>().PlayForward();
            diplomacyMenu.transform.Find("MissionPaper").GetComponent<TweenPosition>().ResetToBeginning();
            diplomacyMenu.transform.Find("MissionPaper").GetComponent<TweenPosition>().PlayForward();
            redLine.GetComponent<TweenPosition>().ResetToBeginning();
            redLine.GetComponent<TweenPosition>().PlayForward();
            diplomacyMenu.transform.Find("TalkText").GetComponent<TweenScale>().ResetToBeginning();
            diplomacyMenu.transform.Find("TalkText").GetComponent<TweenScale>().PlayForward();

            NGUITools.PlaySound(Resources.Load("Sound/传真机接收") as AudioClip);
            // The tweens are restarted first, so the redraw fills content that is already
            // animating in.
            RefreshDiplomacyMenu();
        }
    }

    /// <summary>
    /// Refreshes six shop slots under the sibling SlotGrid. It then binds heroes to the three icons
    /// in order and sets icons beyond the list length to null. For example, with two heroes, icons
    /// 0 and 1 are bound and icon 2 is cleared.
    /// </summary>
    public void RefreshTelephoneItem()
    {
        ReGameController.Instance.RefreshShopSlot(
            heroShopGrid.transform.parent.Find("SlotGrid"), ShopType.HeroType,6);
        for (int i = 0; i < 3; i++)
        {
            if (i < heroShopItem.Count)
            {
                heroShopGrid.transform.GetChild(i).GetComponent<HeroIcon>().heroData =
                    heroShopItem[i];
            }
            else
            {
                heroShopGrid.transform.GetChild(i).GetComponent<HeroIcon>().heroData = null;
            }
        }
        heroShopGrid.GetComponent<UIGrid>().repositionNow = true;
    }

    public void BuyHero(GameObject buttonClicked)
    {
        // The index into heroShopItem is the clicked button's parent name, so that parent must be
        // named with its position in the list.
        RePlayer.Instance.BuyItem(heroShopItem[int.Parse(buttonClicked.transform.parent.name)]);
    }
}
