/*
 * Drives one hero portrait widget in NGUI. Each frame, Update reads the assigned HeroData and
 * several global singletons (fight state, player data and the screen controllers) and rewrites
 * child elements it finds by name: bars, lock cover, weapon badge, morale, skill slots, buff icons
 * and price. heroIconType picks the screen the icon serves, which decides how it dims, which
 * children get updated and what a press does. OnDrag and OnPress share the draged flag: movement
 * sets it and release clears it, so a drag does not also open the detail view. Using a skill takes
 * two presses: HeroUseSkill stores the chosen hero and skill in FightController, and a later press
 * on a target icon runs SureUseSkill.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Children are looked up by name through transform.Find on every use, so the prefab's child names
/// are the contract between prefab and code. Blocks guarded by a null check are skipped when a
/// child is missing. Unguarded lookups such as HpBar, RareBack, HeroName or WoundBar need the child
/// to exist, because calling GetComponent or localScale on a null Transform throws.
/// </summary>
public class HeroIcon : MonoBehaviour
{
    /// <summary>
    /// Selects the screen context. Update and OnPress branch on it; only the normal type gets
    /// dragging, tweened bars, skill slots, buff icons and the recover button.
    /// </summary>
    public HeroIconType heroIconType;

    /// <summary>
    /// The hero shown by this icon. When it is null or has an empty name, Update hides the sprite
    /// and returns before touching anything else, so an empty slot is simply a hero without a name.
    /// </summary>
    public HeroData heroData;

    /// <summary>
    /// When true, OnPress returns at once on both press and release.
    /// </summary>
    public bool cannotClick;

    /// <summary>
    /// Tick-mark prefab cloned into hpMarkGrid. Update keeps one clone per 20 max HP plus one.
    /// </summary>
    public GameObject hpMark;
    public UIGrid hpMarkGrid;

    /// <summary>
    /// Prefab for status icons. ManageBuffIconGrid names each clone after its buff so it can find
    /// that same icon again on later frames.
    /// </summary>
    public GameObject buffIconPrefab;
    public UIGrid buffGrid;

    /// <summary>
    /// Pixel width of HpBar, read once in Start. Update uses it to space the HP tick marks so that
    /// one grid cell spans 20 HP.
    /// </summary>
    int hpBarFullLength;
    /// <summary>
    /// Supply cost that Update computes while the recover button is visible. RecoverButtonClicked
    /// reads it, so it holds the value last shown on the button.
    /// </summary>
    float recoverCostSupply;

    /// <summary>
    /// Filled in Start. Update asks it to regenerate the face only when its nowshowHeroData differs
    /// from heroData.
    /// </summary>
    public HeroFaceController heroFaceController;

    /// <summary>
    /// Floating label created on the first HeroShowSkillText call and reused by every later call.
    /// </summary>
    GameObject skillText;
    GameObject leaderSkillText;
    /// <summary>
    /// The AI style popup. It stays null when the prefab has no AutoStyle child or heroData had no
    /// name at Start; in that case Update skips the whole popup block.
    /// </summary>
    GameObject autoStyle;

    /// <summary>
    /// Set by OnDrag on any nonzero movement and cleared by the release branch of OnPress. While it
    /// is true on a draggable icon, Update turns the collider off, and the release skips opening
    /// hero details.
    /// </summary>
    public bool draged;

	bool inited;
	
	void Awake()
	{
	}

    void Start()
    {
        // The width comes from the sprite's pixel size, not its scale, so the localScale changes
        // Update makes to HpBar later do not affect it.
        hpBarFullLength = transform.Find("HpBar").GetComponent<UISprite>().width;
        heroFaceController = transform.Find("HeroFace").GetComponent<HeroFaceController>();
        // Start runs only once, so the popup is set up only if the prefab has the child and a
        // named hero is already assigned at that moment. A hero assigned later leaves autoStyle
        // null.
        if (transform.Find("AutoStyle") != null && heroData != null && heroData.name != string.Empty)
        {
            autoStyle = transform.Find("AutoStyle").gameObject;
            // Shows the hero's current style as the selected value without adding a default entry.
            autoStyle.GetComponent<UIPopupList>().noDefault = true;
            autoStyle.GetComponent<UIPopupList>().value = LTLocalization.GetText(GlobalData.AutoStyleName[(int)heroData.autoStyle]);
            // Items are relabelled by position, so item i takes the localized AutoStyleName[i].
            // AutoStyleButtonClicked later maps a choice back to an enum index by comparing this
            // localized text, not by position.
            for (int i = 0; i < autoStyle.GetComponent<UIPopupList>().items.Count; i++)
            {
                autoStyle.GetComponent<UIPopupList>().items[i] = LTLocalization.GetText(GlobalData.AutoStyleName[i]);
            }
        }
    }
	
	void OnDisable()
	{
		
	}
    void Update()
    {
        // An empty slot is hidden through alpha only. The collider and the children below are left
        // as they were on the last frame that had a hero.
        if (heroData == null || heroData.name == null || heroData.name == string.Empty)
        {
            GetComponent<UISprite>().alpha = 0.0f;
            return;
        }

        // Dims to 0.2 and disables the collider when the same HeroData already sits in the open
        // simple-mission slot, so a hero cannot be picked twice. The slot's own icon is excluded
        // by comparing GameObjects. A nowActiveSimpleMissionObj of -1 means no slot is open and
        // skips this case.
        if (heroIconType == HeroIconType.simpleMission && HQUIController.Instance.nowActiveSimpleMissionObj != -1
            && HQUIController.Instance.simpleMissionObj[HQUIController.Instance.nowActiveSimpleMissionObj].transform.Find("Hero").GetComponent<HeroIcon>().heroData == heroData
            && gameObject != HQUIController.Instance.simpleMissionObj[HQUIController.Instance.nowActiveSimpleMissionObj].transform.Find("Hero").gameObject)
        {
            GetComponent<UISprite>().alpha = 0.2f;
            GetComponent<BoxCollider>().enabled = false;
        }
        else if (heroIconType == HeroIconType.practice 
            && HQUIController.Instance.practiceShowHero.GetComponent<HeroIcon>().heroData == heroData
            && gameObject != HQUIController.Instance.practiceShowHero)
        {
            // Same rule for the practice screen: a copy of the hero already shown in
            // practiceShowHero is dimmed, and practiceShowHero itself is not.
            GetComponent<UISprite>().alpha = 0.2f;
            GetComponent<BoxCollider>().enabled = false;
        }
        else if (heroIconType == HeroIconType.cure && HospitalUIController.Instance.medCureHeroTemp.Contains(heroData)
            && !name.Equals("MedHeroIcon"))
        {
            // In the hospital list, heroes already queued in medCureHeroTemp are dimmed. The icon
            // named MedHeroIcon is exempt, so the selected entry stays visible.
            GetComponent<UISprite>().alpha = 0.2f;
            GetComponent<BoxCollider>().enabled = false;
        }
        else if (heroIconType == HeroIconType.carHero && RePlayer.Instance.PlayerData.carData.carHeros.Contains(heroData)
            && CarUIController.Instance.activeCarPart != null && CarUIController.Instance.activeCarPart.name.Contains("CarHero"))
        {
            // Car heroes are dimmed to half alpha only while a part whose name contains CarHero is
            // active. The OnCar badge further down shows membership whatever part is active.
            GetComponent<UISprite>().alpha = 0.5f;
            GetComponent<BoxCollider>().enabled = false;
        }
        else
        {
            // None of the dim states is latched, so every frame with no match restores full alpha
            // and a working collider.
            GetComponent<UISprite>().alpha = 1.0f;
            GetComponent<BoxCollider>().enabled = true;
        }

        //正在拖动的处理
        if (heroIconType == HeroIconType.normal && !heroData.isNPC && FightController.Instance.fightState != FightState.fightStarted
            && !heroData.locked)
        {
            // Dragging is allowed only for normal, non-NPC, unlocked heroes while no fight has
            // started. During a drag the collider is turned off here after the final else above
            // turned it on, so this check must stay after that chain.
            GetComponent<DragDropHeroIcon>().enabled = true;
            if (draged)
            {
                GetComponent<BoxCollider>().enabled = false;
            }
        }
        else
        {
            GetComponent<DragDropHeroIcon>().enabled = false;
        }

        // The OnCar badge is toggled by alpha instead of SetActive, so the child stays findable
        // every frame.
        if (heroIconType == HeroIconType.carHero && transform.Find("OnCar") != null)
        {
            if (RePlayer.Instance.PlayerData.carData.carHeros.Contains(heroData))
                transform.Find("OnCar").GetComponent<UISprite>().alpha = 1.0f;
            else
                transform.Find("OnCar").GetComponent<UISprite>().alpha = 0.0f;
        }

        // The face is rebuilt only when the shown hero changes, not every frame.
        if (heroFaceController.nowshowHeroData != heroData)
        {
            heroFaceController.GenerateHeroFace(heroData);
        }

        //锁定的情况
        if (transform.Find("Lock") != null)
        {
            // A locked hero shows the Lock child with a localized reason, a radial cover and a
            // remaining-time text. An unlocked hero just hides Lock.
            if (heroData.locked)
            {
                transform.Find("Lock").gameObject.SetActive(true);
                if (transform.Find("Lock").Find("LockReason") != null)
                {
                    transform.Find("Lock").Find("LockReason").GetComponent<UILabel>().text = LTLocalization.GetText(heroData.lockReason);

                }
                if (transform.Find("Lock").Find("LockCover") != null)
                {
                    // For the one lock reason compared here, the remaining time is recalculated
                    // from GetCureTime each frame instead of using the stored countdown.
                    if (heroData.lockReason == "康复中")
                        heroData.lockLeftTime = heroData.GetCureTime();
                    // The cover shows the remaining share. For example, 3 left of a total of 10
                    // gives fillAmount 0.3.
                    transform.Find("Lock").Find("LockCover").GetComponent<UISprite>().fillAmount = heroData.lockLeftTime / heroData.lockTotalTime;
                }
                // Format 0.# keeps at most one decimal, so 2.45 prints as 2.5 followed by the
                // localized unit. Zero or less shows the localized finished text instead.
                transform.Find("Lock").GetComponent<SimpleDetailText>().text = heroData.lockLeftTime > 0.0f ? heroData.lockLeftTime.ToString("0.#") + LTLocalization.GetText("天") : LTLocalization.GetText("已完成");
            }
            else
            {
                transform.Find("Lock").gameObject.SetActive(false);
            }
        }
        //UI箭头
        if (transform.Find("DetailArrow") != null)
        {
            // The arrow marks the icon whose hero RePlayer is currently showing in detail. Every
            // other icon hides it.
            if (RePlayer.Instance.nowShowHero == heroData)
            {
                transform.Find("DetailArrow").gameObject.SetActive(true);
            }
            else
            {
                transform.Find("DetailArrow").gameObject.SetActive(false);
            }
        }

        // Stays -1 unless the weapon branch below computes it. Later,
        // ShowWeaponQuickDetail.suitPos reads it, and there -1 counts as suitable.
        int formationID = -1;
        //武器图标
        if (transform.Find("WeaponType") == null)
        {

        }
        else if (heroData.weapon == null 
            || heroIconType == HeroIconType.cure //在医院界面不显示武器图标和下一次攻击
            || heroIconType != HeroIconType.normal)
            transform.Find("WeaponType").GetComponent<UISprite>().alpha = 0.0f;
        else
        {
            // Sprite names are the weapon ID padded to three digits plus a suffix. For example, ID
            // 7 gives 007little for the badge and NextAttack and 007outline for the back.
            transform.Find("WeaponType").GetComponent<UISprite>().alpha = 0.65f;
            transform.Find("WeaponType").GetComponent<UISprite>().spriteName = heroData.weapon.weaponID.ToString("000") + "little";
            transform.Find("WeaponType").GetComponent<UISprite>().MakePixelPerfect();
            // Puts the badge's lower-left corner at (-46, -40) by offsetting its center by half
            // its size. A 20x16 sprite lands at (-36, -32). MakePixelPerfect must run first so
            // width and height are current.
            transform.Find("WeaponType").localPosition = new Vector3(-46f + 0.5f * transform.Find("WeaponType").GetComponent<UISprite>().width, -40f + 0.5f * transform.Find("WeaponType").GetComponent<UISprite>().height, 0.0f);
            transform.Find("WeaponType").Find("WeaponTypeBack").GetComponent<UISprite>().spriteName = heroData.weapon.weaponID.ToString("000") + "outline";
            transform.Find("WeaponType").Find("WeaponTypeBack").GetComponent<UISprite>().MakePixelPerfect();
            transform.Find("WeaponType").Find("NextAttack").GetComponent<UISprite>().spriteName = heroData.weapon.weaponID.ToString("000") + "little";
            transform.Find("WeaponType").Find("NextAttack").GetComponent<UISprite>().MakePixelPerfect();

            // Picks the slot used for suit checks. If this icon is the one being dragged, it takes
            // the drag component's nowID. If another drag is in progress and this hero is in the
            // formation, it parses this object's name, so such icons must be named by their slot
            // number. Otherwise it asks ReGameController for the stored slot, where -1 means not
            // placed.
            formationID = GetComponent<DragDropHeroIcon>().enabled && draged ? GetComponent<DragDropHeroIcon>().nowID : HeroList.Instance.draggingHeroIcon && RePlayer.Instance.PlayerData.formation.Contains(heroData)
                && GetComponent<DragDropHeroIcon>().enabled ? int.Parse(name) : ReGameController.Instance.GetHeroFormationID(heroData);
            if (formationID != -1)
            {
                // When no drag is in progress, an active suit icon is hidden. During a drag this
                // line changes nothing.
                if (!heroData.isNPC && transform.Find("WeaponSuitIcon").gameObject.activeInHierarchy != HeroList.Instance.draggingHeroIcon)
                    transform.Find("WeaponSuitIcon").gameObject.SetActive(false);
                // suitPos is indexed by formation slot and tells whether the weapon type suits
                // that slot. A suitable slot shows white during a drag and light gray otherwise;
                // an unsuitable slot uses NegativeColor.
                if (ReGameController.Instance.reWeaponTypeData[heroData.weapon.weaponType].suitPos[formationID])
                {
                    if (HeroList.Instance.draggingHeroIcon)
                        transform.Find("WeaponType").Find("WeaponTypeBack").GetComponent<UISprite>().color = new Color(1.0f, 1.0f, 1.0f);
                    else
                        transform.Find("WeaponType").Find("WeaponTypeBack").GetComponent<UISprite>().color = new Color(0.85f, 0.85f, 0.85f);
                }
                else
                    transform.Find("WeaponType").Find("WeaponTypeBack").GetComponent<UISprite>().color = GlobalData.NegativeColor;
            }
            else
            {
                // A hero with no formation slot gets a dark gray outline and no suit icon.
                transform.Find("WeaponType").Find("WeaponTypeBack").GetComponent<UISprite>().color = new Color (0.5f, 0.5f, 0.5f);
                if (transform.Find("WeaponSuitIcon").gameObject.activeInHierarchy)
                    transform.Find("WeaponSuitIcon").gameObject.SetActive(false);
            }
        }
        //士气显示
        if (transform.Find("Mor") != null)
        {
            // Morale elements appear only on the local map, while AreaGameStartController is
            // disabled, and on normal icons. NPC morale also needs campBuildingLv[5] to be at
            // least 1. MorFollow and MorAdd are toggled only when both exist.
            if (ReGameController.Instance.localMap.activeInHierarchy && !AreaGameStartController.Instance.enabled && heroIconType == HeroIconType.normal)
            {
                if (!heroData.isNPC || ReGameController.Instance.worldData.campBuildingLv[5] >= 1)
                {
                    transform.Find("MorBack").gameObject.SetActive(true);
                    transform.Find("Mor").gameObject.SetActive(true);
                    if (transform.Find("MorFollow") != null && transform.Find("MorAdd") != null)
                    {
                        transform.Find("MorFollow").gameObject.SetActive(true);
                        transform.Find("MorAdd").gameObject.SetActive(true);
                    }
                }
                else
                {
                    transform.Find("MorBack").gameObject.SetActive(false);
                    transform.Find("Mor").gameObject.SetActive(false);
                    if (transform.Find("MorFollow") != null && transform.Find("MorAdd") != null)
                    {
                        transform.Find("MorFollow").gameObject.SetActive(false);
                        transform.Find("MorAdd").gameObject.SetActive(false);
                    }
                }
            }
            else
            {
                transform.Find("MorBack").gameObject.SetActive(false);
                transform.Find("Mor").gameObject.SetActive(false);
                if (transform.Find("MorFollow") != null && transform.Find("MorAdd") != null)
                {
                    transform.Find("MorFollow").gameObject.SetActive(false);
                    transform.Find("MorAdd").gameObject.SetActive(false);
                }
            }
        }
        //更新颜色
        transform.Find("RareBack").GetComponent<UISprite>().color = ReGameController.Instance.rareData[heroData.star+1].rareColor;
        // rareData is indexed by star plus one, so a star value of 0 reads entry 1. The back and
        // the front rarity sprites always get the same color.
        transform.Find("Rare").GetComponent<UISprite>().color = ReGameController.Instance.rareData[heroData.star+1].rareColor;

        transform.Find("HeroName").GetComponent<UILabel>().text = LTLocalization.GetText(heroData.name);
        transform.Find("Lv").GetComponent<UILabel>().text = heroData.lv.ToString();

        if (transform.Find("MorAdd") != null)
        {
            // MorAdd holds the target morale fraction, which the Mor and MorFollow tweens below
            // chase. Max morale is floored at 1, so 30 of 60 gives 0.5 and a max of 0 cannot
            // divide by zero.
            transform.Find("MorAdd").localScale = new Vector3(heroData.morale / Mathf.Max(1.0f, heroData.maxMorale), 1.0f, 1.0f);
        }

        if (transform.Find("MorBack") != null)
        {
            // Format f0 rounds to whole numbers, so 29.6 of 60 prints as 30/60.
            transform.Find("MorBack").GetComponent<SimpleDetailText>().text = heroData.morale.ToString("f0") + "/" + heroData.maxMorale.ToString("f0");
        }
        if (heroIconType == HeroIconType.normal)
        {
            // On normal icons HpAddBar holds the target fraction, and HpBar and HpFollowBar are
            // tweened toward it further down; other icon types scale HpBar directly. The ratio is
            // capped at 1 and maxhp is floored at 1, so 45 of 60 gives 0.75 and overheal still
            // draws a full bar.
            transform.Find("HpAddBar").localScale = new Vector3(Mathf.Min(1.0f, heroData.hp / Mathf.Max(1.0f, heroData.maxhp)), 1.0f, 1.0f);
        }
        else
        {
            transform.Find("HpBar").localScale = new Vector3(Mathf.Min(1.0f, heroData.hp / Mathf.Max(1.0f, heroData.maxhp)), 1.0f, 1.0f);
        }
        if (transform.Find("ShieldBar") == null)
        {
        }
        else if (heroData.GetTotalBuff().shield > 0.0f)
        {
            // The shield bar shows the remaining share of the total shield, e.g. 20 left of 50
            // gives 0.4. With no shield it collapses to zero width.
            transform.Find("ShieldBar").localScale = new Vector3(heroData.GetTotalBuff().leftShield / heroData.GetTotalBuff().shield, 1.0f, 1.0f);
        }
        else
        {
            transform.Find("ShieldBar").localScale = new Vector3(0.0f, 1.0f, 1.0f);
        }

        // Width is WoundDecreaseMaxhpRate times the sum of the three disable levels. For example,
        // a rate of 0.1 with levels 1, 0 and 2 gives 0.3.
        transform.Find("WoundBar").localScale = new Vector3(GlobalData.WoundDecreaseMaxhpRate * (heroData.woundState.infectDisableLv + heroData.woundState.injuryDisableLv + heroData.woundState.fractureDisableLv), 1.0f, 1.0f);

        transform.Find("HpBarBack").GetComponent<SimpleDetailText>().text = heroData.hp.ToString("f0") + "/" + heroData.maxhp.ToString("f0");


        float lastCellWidth = hpMarkGrid.cellWidth;
        // One grid cell equals 20 HP in pixels, so a 200-pixel bar with 100 max HP puts ticks 40
        // pixels apart. The grid is repositioned only when the spacing actually changes.
        hpMarkGrid.cellWidth = hpBarFullLength * 20 / heroData.maxhp;
        if (hpMarkGrid.cellWidth != lastCellWidth)
            hpMarkGrid.repositionNow = true;


        // The mark count is max HP divided by 20, truncated, plus one. 100 max HP gives 6 marks,
        // 119 still gives 6 and 120 gives 7.
        int nowHpMarkNum = (int)(heroData.maxhp / 20.0f) + 1;
        if (hpMarkGrid.transform.childCount != nowHpMarkNum)
        {
            // When there are too many marks, the surplus is destroyed from the end of the child
            // list; when there are too few, the missing ones are cloned from hpMark. Either way
            // the grid is flagged for repositioning.
            if (hpMarkGrid.transform.childCount > nowHpMarkNum)
            {
                int removeNum = hpMarkGrid.transform.childCount - nowHpMarkNum;
                for (int i = 0; i < removeNum; i++)
                {
                    Destroy(hpMarkGrid.transform.GetChild(hpMarkGrid.transform.childCount - 1).gameObject);
                }
            }
            else
            {
                int addNum = nowHpMarkNum - hpMarkGrid.transform.childCount;
                for (int i = 0; i < addNum; i++)
                {
                    NGUITools.AddChild(hpMarkGrid.gameObject, hpMark);
                }
            }
            hpMarkGrid.repositionNow = true;
        }
        // The first mark is always hidden, so with n marks only n-1 ticks show.
        if (hpMarkGrid.transform.GetChild(0).gameObject.activeInHierarchy)
            hpMarkGrid.transform.GetChild(0).gameObject.SetActive(false);

        if (heroIconType == HeroIconType.normal)
        {
            // When HP rises, HpBar tweens up toward HpAddBar. When HP falls, HpBar snaps down at
            // once and HpFollowBar below tweens down after it, leaving a trailing segment. A tween
            // restarts only if it has stopped or its target moved, so a steady target does not
            // restart it every frame.
            if (transform.Find("HpBar").localScale.x < transform.Find("HpAddBar").localScale.x)
            {
                if (!transform.Find("HpBar").GetComponent<TweenScale>().enabled
                    || transform.Find("HpBar").GetComponent<TweenScale>().to != transform.Find("HpAddBar").localScale)
                {
                    transform.Find("HpBar").GetComponent<TweenScale>().from = transform.Find("HpBar").localScale;
                    transform.Find("HpBar").GetComponent<TweenScale>().to = transform.Find("HpAddBar").localScale;
                    transform.Find("HpBar").GetComponent<TweenScale>().ResetToBeginning();
                    transform.Find("HpBar").GetComponent<TweenScale>().PlayForward();
                }

            }
            else
                transform.Find("HpBar").localScale = transform.Find("HpAddBar").localScale;

            // The follow bar trails only downward. Any rise snaps it straight to the target.
            if (transform.Find("HpFollowBar").localScale.x > transform.Find("HpAddBar").localScale.x)
            {
                if (!transform.Find("HpFollowBar").GetComponent<TweenScale>().enabled
                    || transform.Find("HpFollowBar").GetComponent<TweenScale>().to != transform.Find("HpAddBar").localScale)
                {
                    transform.Find("HpFollowBar").GetComponent<TweenScale>().from = transform.Find("HpFollowBar").localScale;
                    transform.Find("HpFollowBar").GetComponent<TweenScale>().to = transform.Find("HpAddBar").localScale;
                    transform.Find("HpFollowBar").GetComponent<TweenScale>().ResetToBeginning();
                    transform.Find("HpFollowBar").GetComponent<TweenScale>().PlayForward();
                }

            }
            else
                transform.Find("HpFollowBar").localScale = transform.Find("HpAddBar").localScale;
            // The shield has only a trailing bar. ShieldFollowBar tweens down to ShieldBar and
            // snaps up at once.
            if (transform.Find("ShieldFollowBar").localScale.x > transform.Find("ShieldBar").localScale.x)
            {
                if (!transform.Find("ShieldFollowBar").GetComponent<TweenScale>().enabled
                    || transform.Find("ShieldFollowBar").GetComponent<TweenScale>().to != transform.Find("ShieldBar").localScale)
                {
                    transform.Find("ShieldFollowBar").GetComponent<TweenScale>().from = transform.Find("ShieldFollowBar").localScale;
                    transform.Find("ShieldFollowBar").GetComponent<TweenScale>().to = transform.Find("ShieldBar").localScale;
                    transform.Find("ShieldFollowBar").GetComponent<TweenScale>().ResetToBeginning();
                    transform.Find("ShieldFollowBar").GetComponent<TweenScale>().PlayForward();
                }
            }
            else
                transform.Find("ShieldFollowBar").localScale = transform.Find("ShieldBar").localScale;
            // Morale uses the same pair of bars as HP: Mor tweens up toward MorAdd, and MorFollow
            // trails it downward.
            if (transform.Find("Mor").localScale.x < transform.Find("MorAdd").localScale.x)
            {
                if (!transform.Find("Mor").GetComponent<TweenScale>().enabled
                    || transform.Find("Mor").GetComponent<TweenScale>().to != transform.Find("MorAdd").localScale)
                {
                    transform.Find("Mor").GetComponent<TweenScale>().from = transform.Find("Mor").localScale;
                    transform.Find("Mor").GetComponent<TweenScale>().to = transform.Find("MorAdd").localScale;
                    transform.Find("Mor").GetComponent<TweenScale>().ResetToBeginning();
                    transform.Find("Mor").GetComponent<TweenScale>().PlayForward();
                }

            }
            else
                transform.Find("Mor").localScale = transform.Find("MorAdd").localScale;

            if (transform.Find("MorFollow").localScale.x > transform.Find("MorAdd").localScale.x)
            {
                if (!transform.Find("MorFollow").GetComponent<TweenScale>().enabled
                    || transform.Find("MorFollow").GetComponent<TweenScale>().to != transform.Find("MorAdd").localScale)
                {
                    transform.Find("MorFollow").GetComponent<TweenScale>().from = transform.Find("MorFollow").localScale;
                    transform.Find("MorFollow").GetComponent<TweenScale>().to = transform.Find("MorAdd").localScale;
                    transform.Find("MorFollow").GetComponent<TweenScale>().ResetToBeginning();
                    transform.Find("MorFollow").GetComponent<TweenScale>().PlayForward();
                }
            }
            else
                transform.Find("MorFollow").localScale = transform.Find("MorAdd").localScale;

            // PlayerArmy may not exist on this screen, and the hero may have no spawned script. A
            // null hero keeps the skill checks below off without throwing.
            Hero hero = PlayerArmy.Instance == null ? null : PlayerArmy.Instance.GetHeroScript(heroData);
            if (transform.Find("CanUseSkill") != null)
            {
                // The CanUseSkill marker shows while skill 0 is usable in any fight state other
                // than notFighting. Tutorial step 22 is started each frame that this holds.
                if (FightController.Instance.fightState != FightState.notFighting && hero!=null)
                {
                    bool show = hero != null && hero.GetComponent<HeroFightController>().CanUseSkill(0);
                    if (show)
                        TutorialController.Instance.MainTutorialStart(22);
                    if (transform.Find("CanUseSkill").gameObject.activeInHierarchy != show)
                        transform.Find("CanUseSkill").gameObject.SetActive(show);
                }
                else if (transform.Find("CanUseSkill").gameObject.activeInHierarchy)
                    transform.Find("CanUseSkill").gameObject.SetActive(false);
            }

            // Skill slots start at index 1, because index 0 is the skill used by pressing the
            // portrait itself. The nested ifs have no braces, so the fight-state check only runs
            // for non-NPCs or when campBuildingLv[5] is at least 5. Any slot that does not reach
            // the continue gets hidden.
            for (int i = 1; i < heroData.skillLevel.Count; i++)
            {
                if(!heroData.isNPC || ReGameController.Instance.worldData.campBuildingLv[5] >= 5)
                if (FightController.Instance.fightState == FightState.fightStarted || FightController.Instance.fightState == FightState.fightPrepare)
                {
                    if (heroData.skillLevel[i] > -1)
                    {
                        if (!transform.Find("Skill" + i.ToString()).gameObject.activeInHierarchy)
                            transform.Find("Skill" + i.ToString()).gameObject.SetActive(true);

                        transform.Find("Skill" + i.ToString()).GetComponent<UISprite>().spriteName = heroData.skillData[i].name;
                        // Cooldowns are stored one index below their skills, so slot 2 reads
                        // skillCD[1]. With 3 left of a cd of 10, the cover fill is 0.3.
                        transform.Find("Skill" + i.ToString()).Find("Cover").GetComponent<UISprite>().fillAmount = heroData.skillCD[i - 1] / heroData.skillData[i].cd;
                        transform.Find("Skill" + i.ToString()).GetComponent<SimpleDetailText>().text = heroData.skillData[i].GetSkillDescribe();
                        bool canUse = hero != null && hero.GetComponent<HeroFightController>().CanUseSkill(i);
                        // Slots whose skill cannot be used are tinted light gray through the
                        // button's default color, so hover colors still work.
                        transform.Find("Skill" + i.ToString()).GetComponent<UIButton>().defaultColor = canUse ? Color.white : new Color(0.8f, 0.8f, 0.8f);
                        // The CanUse overlay turns NegativeColor while the hero is silenced or
                        // stunned, white while the skill is usable, and fully transparent
                        // otherwise.
                        transform.Find("Skill" + i.ToString()).Find("CanUse").GetComponent<UISprite>().color = heroData.GetTotalBuff().silent || heroData.GetTotalBuff().stun ? GlobalData.NegativeColor
                            : canUse ? Color.white : new Color(1.0f, 1.0f, 1.0f, 0.0f);
                        continue;
                    }
                }
                if (transform.Find("Skill" + i.ToString()).gameObject.activeInHierarchy)
                    transform.Find("Skill" + i.ToString()).gameObject.SetActive(false);
            }

            //恢复生命
            if (heroIconType == HeroIconType.normal && !heroData.isNPC && FightController.Instance.fightState != FightState.fightStarted 
                && heroData.hp < heroData.realmaxhp && (RePlayer.Instance.PlayerData.supply > 0.0f || RePlayer.Instance.PlayerData.tempSupply>0))
            {
                if (ReGameController.Instance.localMap.activeInHierarchy)
                {
                    transform.Find("RecoverButton").gameObject.SetActive(true);
                    // The cost is a quarter of the missing real HP times supRate, with a minimum
                    // of 1. 40 missing HP at supRate 0.5 costs 5; 2 missing at 0.5 would cost 0.25
                    // and is raised to 1.
                    recoverCostSupply = Mathf.Max(1.0f, (heroData.realmaxhp - heroData.hp) * heroData.supRate * 0.25f);
                    transform.Find("RecoverButton").GetComponent<SimpleDetailText>().text = LTLocalization.GetText("恢复生命") + "\n" + LTLocalization.GetText("补给") + "-" + recoverCostSupply.ToString("f0");
                    // The hint hand appears only while the player is at point 0, has passed no
                    // scenes and has never clicked the button. RecoverButtonClicked sets that
                    // flag, so after one click the hint is never re-shown.
                    if (ReGameController.Instance.worldData.playerPointID == 0 && RePlayer.Instance.PlayerData.scenePassed == 0 && !ReGameController.Instance.worldData.recoverButtonClicked
                        && !transform.Find("RecoverButton").Find("LittleHand").gameObject.activeInHierarchy)
                        transform.Find("RecoverButton").Find("LittleHand").gameObject.SetActive(true);
                }
                else
                    transform.Find("RecoverButton").gameObject.SetActive(false);
            }
            else
                transform.Find("RecoverButton").gameObject.SetActive(false);

            // Buff icons are maintained only for normal icons. Other types never touch buffGrid.
            ManageBuffIconGrid();

            // The level-up badge shows until OnPress clears showLvupIcon, and it is hidden while a
            // fight is running.
            if (transform.Find("Lvup") != null)
                transform.Find("Lvup").GetComponent<UISprite>().alpha = (heroData.showLvupIcon && FightController.Instance.fightState != FightState.fightStarted) ? 1 : 0;
        }

        if (transform.Find("WeaponType") != null && transform.Find("WeaponType").Find("NextAttack")!=null)
        {
            // Weapon quick-detail and the next-attack ring are used only on normal icons whose
            // hero has a named weapon. Otherwise the ring is hidden and the detail component is
            // cleared.
            if (heroData.weapon == null || heroData.weapon.name == null || heroData.weapon.name == string.Empty
                || heroIconType!=HeroIconType.normal) //只有队伍界面才能显示和武器附加属性
            {
                transform.Find("WeaponType").Find("NextAttack").GetComponent<UISprite>().alpha = 0.0f;
                transform.Find("WeaponType").GetComponent<ShowWeaponQuickDetail>().weaponData = null;

            }
            else
            {
                transform.Find("WeaponType").Find("NextAttack").GetComponent<UISprite>().alpha = 1.0f;
                transform.Find("WeaponType").GetComponent<ShowWeaponQuickDetail>().weaponData = heroData.weapon;
                // suitPos is true when the hero has no slot (-1) or when the weapon type suits the
                // slot, matching the outline colors chosen above.
                transform.Find("WeaponType").GetComponent<ShowWeaponQuickDetail>().suitPos = formationID == -1 || ReGameController.Instance.reWeaponTypeData[heroData.weapon.weaponType].suitPos[formationID];
            }

            // During a fight the ring fills with attackPower over FullAttackPower, so 50 of 100
            // gives 0.5. NPCs need campBuildingLv[5] of at least 3. Outside a fight the ring is
            // empty.
            if (FightController.Instance.fightState == FightState.fightStarted
                && (!heroData.isNPC || ReGameController.Instance.worldData.campBuildingLv[5] >= 3))
            transform.Find("WeaponType").Find("NextAttack").GetComponent<UISprite>().fillAmount
                = heroData.attackPower / GlobalData.FullAttackPower;
            else transform.Find("WeaponType").Find("NextAttack").GetComponent<UISprite>().fillAmount = 0.0f;
        }

        if (autoStyle != null)
        {
            // The popup shows only for player heroes in the formation during a fight phase, and
            // only once tutorial 26 is finished or currently running.
            if (heroData.isNPC || !RePlayer.Instance.PlayerData.formation.Contains(heroData) || FightController.Instance.fightState == FightState.notFighting 
                ||(!ReGameDataController.playerPrefData.playerPrefData.ContainsKey(26 + "TutorialFinished") && TutorialController.Instance.tutorialStarted!=26 ))
                autoStyle.SetActive(false);
            else
            {
                autoStyle.SetActive(true);
                // Below the skill unlock level, the two skill-based styles are removed; at or
                // above it they are appended again. The count checks make each edit happen once: a
                // full list triggers removal and a list two short triggers re-adding. Re-added
                // items go at the end, which is why matching elsewhere uses text and not position.
                if (heroData.lv < GlobalData.UnlockSkillLv[1] && autoStyle.GetComponent<UIPopupList>().items.Count == Enum.GetNames(typeof(AutoStyle)).Length)
                {
                    for (int i = autoStyle.GetComponent<UIPopupList>().items.Count - 1; i >= 0; i--)
                    {
                        if (autoStyle.GetComponent<UIPopupList>().items[i] == LTLocalization.GetText(GlobalData.AutoStyleName[(int)AutoStyle.AutoBigSkill])
                            || autoStyle.GetComponent<UIPopupList>().items[i] == LTLocalization.GetText(GlobalData.AutoStyleName[(int)AutoStyle.AutoLittleSkill]))
                            autoStyle.GetComponent<UIPopupList>().items.RemoveAt(i);
                    }
                }
                else if (heroData.lv >= GlobalData.UnlockSkillLv[1] && autoStyle.GetComponent<UIPopupList>().items.Count == Enum.GetNames(typeof(AutoStyle)).Length - 2)
                {
                    autoStyle.GetComponent<UIPopupList>().items.Add(LTLocalization.GetText(GlobalData.AutoStyleName[(int)AutoStyle.AutoBigSkill]));
                    autoStyle.GetComponent<UIPopupList>().items.Add(LTLocalization.GetText(GlobalData.AutoStyleName[(int)AutoStyle.AutoLittleSkill]));
                }

                //AI类型更改后需要播放动画

                string newText = string.Empty;
                // The label follows a priority order: an active defence timer, then an active
                // capture timer, then global auto fight (which disables the button), then the
                // hero's own style. Both timers draw a radial cover.
                if (heroData.defenceTimeLeft > 0.0f)
                {
                    autoStyle.transform.Find("Cover").GetComponent<UISprite>().alpha = 1.0f;
                    // For example, 5 left of a DefenceLastTime of 20 gives a fill of 0.25.
                    autoStyle.transform.Find("Cover").GetComponent<UISprite>().fillAmount = heroData.defenceTimeLeft / GlobalData.DefenceLastTime;
                    autoStyle.GetComponent<UIButton>().isEnabled = true;
                    newText = LTLocalization.GetText(GlobalData.AutoStyleName[(int)AutoStyle.Defence]);
                }
                else if (heroData.captureTimeLeft > 0.0f)
                {
                    autoStyle.transform.Find("Cover").GetComponent<UISprite>().alpha = 1.0f;
                    autoStyle.transform.Find("Cover").GetComponent<UISprite>().fillAmount = heroData.captureTimeLeft / GlobalData.CaptureLastTime;
                    autoStyle.GetComponent<UIButton>().isEnabled = true;
                    newText = LTLocalization.GetText(GlobalData.AutoStyleName[(int)AutoStyle.Capture]);
                }
                else if (FightController.Instance.autoFight)
                {
                    autoStyle.transform.Find("Cover").GetComponent<UISprite>().alpha = 0.0f;
                    autoStyle.GetComponent<UIButton>().isEnabled = false;
                    newText = LTLocalization.GetText(GlobalData.AutoStyleName[(int)AutoStyle.AllAuto]);
                }
                else
                {
                    autoStyle.transform.Find("Cover").GetComponent<UISprite>().alpha = 0.0f;
                    autoStyle.GetComponent<UIButton>().isEnabled = true;
                    newText = LTLocalization.GetText(GlobalData.AutoStyleName[(int)heroData.autoStyle]);
                }

                // The pop animation plays only when the shown text changes, whether the change
                // came from a click, a timer running out or auto fight toggling.
                if (autoStyle.transform.Find("Label").GetComponent<UILabel>().text != newText)
                {
                    autoStyle.GetComponent<TweenScale>().ResetToBeginning();
                    autoStyle.GetComponent<TweenScale>().PlayForward();
                    autoStyle.transform.Find("Label").GetComponent<UILabel>().text = newText;
                }

                // The description is found by matching the localized label back to its
                // AutoStyleName index. Only the first match is used.
                for (int i = 0; i < GlobalData.AutoStyleName.Count; i++)
                {
                    if (LTLocalization.GetText(GlobalData.AutoStyleName[i]) == autoStyle.transform.Find("Label").GetComponent<UILabel>().text)
                    {
                        autoStyle.GetComponent<SimpleDetailText>().text = LTLocalization.GetText(GlobalData.AutoStyleDescribe[i]);
                        break;
                    }
                }
            }
        }

        //出阵标志显示
        if (transform.Find("FightBack") != null)
        {
            // The alpha tweens start only from the fully transparent or fully opaque state, so a
            // fade already in progress is not restarted each frame.
            if (!heroData.isNPC && RePlayer.Instance.PlayerData.formation.Contains(heroData) || ReGameController.Instance.worldData.campBuildingLv[5] >= 5)
            {
                if (FightController.Instance.fightState != FightState.notFighting)
                {
                    if (transform.Find("FightBack").GetComponent<UISprite>().alpha == 0.0f)
                        transform.Find("FightBack").GetComponent<TweenAlpha>().PlayForward();

                }
                else
                {
                    if (transform.Find("FightBack").GetComponent<UISprite>().alpha == 1.0f)
                        transform.Find("FightBack").GetComponent<TweenAlpha>().PlayReverse();
                }
            }
            else
            {
                if (transform.Find("FightBack").GetComponent<UISprite>().alpha == 1.0f)
                    transform.Find("FightBack").GetComponent<TweenAlpha>().PlayReverse();
            }
        }
        //队长标志
        if (transform.Find("TeamLeader") != null)
            transform.Find("TeamLeader").GetComponent<UISprite>().alpha = heroData.teamLeader && FightController.Instance.fightState != FightState.fightStarted ? 1 : 0;

        // The dying overlay uses a fixed threshold of 20 HP, not a share of max HP, and is never
        // touched in the CheckVersion build. SetActive is called only on a change.
        if (transform.Find("Dying") != null && ReGameDataController.Instance.Version != Version.CheckVersion)
        {
            if (heroData.hp <= 20 && !transform.Find("Dying").gameObject.activeInHierarchy)
                transform.Find("Dying").gameObject.SetActive(true);
            else if (heroData.hp > 20 && transform.Find("Dying").gameObject.activeInHierarchy)
                transform.Find("Dying").gameObject.SetActive(false);
        }

        if (transform.Find("NearDead") != null)
        {
            // One localized label is appended for each wound value at 80 or above. For example,
            // infect 85 and fracture 90 produce two labels joined together, and no value at 80 or
            // above hides the marker.
            string text = string.Empty;
            if (heroData.woundState.Infect >= 80)
                text += LTLocalization.GetText("感染");
            if (heroData.woundState.Injury >= 80)
                text += LTLocalization.GetText("外伤");
            if (heroData.woundState.Fracture >= 80)
                text += LTLocalization.GetText("骨折");
            if (text != string.Empty)
            {
                transform.Find("NearDead").GetComponent<UISprite>().alpha = 1.0f;
                transform.Find("NearDead").GetComponent<SimpleDetailText>().text = text;
            }
            else
                transform.Find("NearDead").GetComponent<UISprite>().alpha = 0.0f;
        }

        if (transform.Find("BossLvIcon") != null)
        {
            // The icon shows only for NPC bosses. The sprite name is a fixed prefix plus the level
            // number, and the tooltip reads BossLvName at that level.
            if (heroData.isNPC && heroData.bossLv>0)
            {
                transform.Find("BossLvIcon").GetComponent<UISprite>().alpha = 1.0f;
                transform.Find("BossLvIcon").GetComponent<UISprite>().spriteName = "战斗标记"+heroData.bossLv.ToString();
                transform.Find("BossLvIcon").GetComponent<SimpleDetailText>().text = LTLocalization.GetText(GlobalData.BossLvName[heroData.bossLv]);
            }
            else transform.Find("BossLvIcon").GetComponent<UISprite>().alpha = 0.0f;
        }

        if (transform.Find("Price") != null)
        {
            // The price shows only on shop icons. It turns red when HaveItem reports that the
            // player cannot cover GetFinalValue of resource type 0.
            if (heroIconType == HeroIconType.shop)
            {
                transform.Find("Price").gameObject.SetActive(true);
                transform.Find("Price").GetComponent<UILabel>().text = heroData.GetFinalValue().ToString();
                
                if (RePlayer.Instance.HaveItem(new GetResource(0, (float)heroData.GetFinalValue())))
                    transform.Find("Price").GetComponent<UILabel>().color = Color.white;
                else transform.Find("Price").GetComponent<UILabel>().color = Color.red;
            }
            else transform.Find("Price").gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Maps the popup's chosen text back to an AutoStyle index by comparing it with each localized
    /// name. During a started fight, switching into Defence or Capture from another style starts
    /// that style's timer; choosing the same style again does not reset it. The hero is then marked
    /// dirty for the detail view.
    /// </summary>
    public void AutoStyleButtonClicked()
    {
        if (UIPopupList.current != null)
        {
            for (int i = 0; i < GlobalData.AutoStyleName.Count; i++)
            {
                if (LTLocalization.GetText(GlobalData.AutoStyleName[i]) == UIPopupList.current.value)
                {
                    if (FightController.Instance.fightState == FightState.fightStarted)
                    {
                        if (heroData.autoStyle != AutoStyle.Defence && i == (int)AutoStyle.Defence)
                            heroData.defenceTimeLeft = GlobalData.DefenceLastTime;
                        else if (heroData.autoStyle != AutoStyle.Capture && i == (int)AutoStyle.Capture)
                            heroData.captureTimeLeft = GlobalData.CaptureLastTime;
                    }
                    // The enum is set from the loop index, so AutoStyleName must stay in enum
                    // order.
                    heroData.autoStyle = (AutoStyle)i;
                    autoStyle.GetComponent<TweenScale>().ResetToBeginning();
                    autoStyle.GetComponent<TweenScale>().PlayForward();
					heroData.heroDetailDirty = true;
                }
            }
        }
    }

    /// <summary>
    /// Clicking records that the recover hint has been used and hides it. If the player can pay the
    /// cost shown on the button, the hero heals fully. Otherwise all remaining supply and
    /// tempSupply is spent on a partial heal.
    /// </summary>
    public void RecoverButtonClicked()
    {
        ReGameController.Instance.worldData.recoverButtonClicked = true;
        if (transform.Find("RecoverButton").Find("LittleHand").gameObject.activeInHierarchy)
            transform.Find("RecoverButton").Find("LittleHand").gameObject.SetActive(false);
        if (RePlayer.Instance.HaveItem(new GetResource(1, recoverCostSupply)))
        {
            // Passes the missing real HP as negative self-damage. With 100 real max and 60 HP,
            // that is -40.
            PlayerArmy.Instance.GetHeroScript(heroData).GetComponent<Hero>().TakeSelfDamage(-(heroData.realmaxhp-heroData.hp), false);
            RePlayer.Instance.ChangeResource(new GetResource(1, -recoverCostSupply));
        }
        else 
        {
            // The partial amount is all the supply divided by 0.2 times supRate. With 3 supply, no
            // tempSupply and supRate 0.5, that gives 3 / 0.1 = 30 HP.
            PlayerArmy.Instance.GetHeroScript(heroData).GetComponent<Hero>().TakeSelfDamage(-(RePlayer.Instance.PlayerData.supply + RePlayer.Instance.PlayerData.tempSupply) / (0.2f * heroData.supRate), false);
            RePlayer.Instance.ChangeResource(new GetResource(1, -(RePlayer.Instance.PlayerData.supply + RePlayer.Instance.PlayerData.tempSupply)));
        }
    }

    public void SkillButtonClicked(GameObject buttonClicked)
    {
        // The skill index comes from the button's name, so Skill2 gives 2. The buttons must keep
        // the Skill prefix followed by a number.
        int id = int.Parse(buttonClicked.name.Replace("Skill",string.Empty));
        HeroUseSkill(id);
    }

    /// <summary>
    /// The first step of skill use. It stores the caster, the skill index and the target type in
    /// FightController, then switches the cursor by whether the target type contains the enemy
    /// marker text. The target itself is picked later by SureUseSkill on another icon.
    /// </summary>
    void HeroUseSkill(int skillID)
    {
        Hero heroScript = PlayerArmy.Instance.GetHeroScript(heroData);
        if (heroScript != null && heroScript.GetComponent<HeroFightController>().CanUseSkill(skillID))
        {
            FightController.Instance.nowChooseHero = RePlayer.Instance.GetHeroScript(heroData);
            FightController.Instance.nowChooseSkillID = skillID;
            FightController.Instance.skillTargetType = ReGameDataController.Instance.GetJobData(heroData.jobName).skill[skillID].skillTargetType;
            if (FightController.Instance.skillTargetType.Contains("敌方"))
                CursorManager.Instance.ChangeCursorType(4);
            else
                CursorManager.Instance.ChangeCursorType(5);
            // An unusable skill or a missing hero script plays the wrong-click sound and leaves
            // FightController unchanged.
            NGUITools.PlaySound(Resources.Load("Sound/Button/DifficultyButton") as AudioClip, 1.0f);
        }
        else
        {
            NGUITools.PlaySound(Resources.Load("Sound/WrongClick") as AudioClip, 1.0f);
        }
    }

    /// <summary>
    /// The label is created once, 95 units above the icon, and reused. Each call replaces the text
    /// and restarts both tweens from the beginning, so rapid calls show only the latest name.
    /// </summary>
    public void HeroShowSkillText(string nameText)
    {
        if (skillText == null)
        {
            skillText = NGUITools.AddChild(gameObject, RePrefabController.Instance.skillText);
            skillText.transform.localPosition = new Vector3(0.0f, 95f, 0.0f);
		}
        skillText.GetComponent<UILabel>().text = nameText;
		skillText.GetComponent<TweenAlpha>().ResetToBeginning();
		skillText.GetComponent<TweenAlpha>().PlayForward();
		skillText.GetComponent<TweenScale>().ResetToBeginning();
		skillText.GetComponent<TweenScale>().PlayForward();
    }

    /// <summary>
    /// Keeps at most one child per status key in buffGrid. An icon is created when its buff turns
    /// on, destroyed when it turns off, and its text is refreshed in place while it stays. Outside
    /// a started fight every child is destroyed. repositionNow is set only when an icon was added
    /// or removed, because pure text updates keep the layout.
    /// </summary>
    void ManageBuffIconGrid()
    {
        bool dirty = false;
        if (FightController.Instance.fightState == FightState.fightStarted)
        {
            if (heroData.GetTotalBuff().stun)
            {
                if (buffGrid.transform.Find("眩晕") == null)
                {
                    GameObject go = NGUITools.AddChild(buffGrid.gameObject, buffIconPrefab);
                    go.name = "眩晕";
                    go.GetComponent<UISprite>().spriteName = "眩晕";
                    go.GetComponent<SimpleDetailText>().text = LTLocalization.GetText("眩晕");
                    dirty = true;
                }

            }
            else if(buffGrid.transform.Find("眩晕") != null)
            {
                Destroy(buffGrid.transform.Find("眩晕").gameObject);
                dirty = true;
            }

            if (heroData.GetTotalBuff().silent)
            {
                if (buffGrid.transform.Find("沉默") == null)
                {
                    GameObject go = NGUITools.AddChild(buffGrid.gameObject, buffIconPrefab);
                    go.name = "沉默";
                    go.GetComponent<UISprite>().spriteName = "沉默" + (ReGameDataController.Instance.Version == Version.CheckVersion ? "check" : string.Empty);
                    go.GetComponent<SimpleDetailText>().text = LTLocalization.GetText("沉默");
                    dirty = true;
                }

            }
            else if (buffGrid.transform.Find("沉默") != null)
            {
                Destroy(buffGrid.transform.Find("沉默").gameObject);
                dirty = true;
            }

            if (heroData.GetTotalBuff().invincible)
            {
                if (buffGrid.transform.Find("无敌") == null)
                {
                    GameObject go = NGUITools.AddChild(buffGrid.gameObject, buffIconPrefab);
                    go.name = "无敌";
                    go.GetComponent<UISprite>().spriteName = "无敌";
                    go.GetComponent<SimpleDetailText>().text = LTLocalization.GetText("无敌");
                    dirty = true;
                }

            }
            else if (buffGrid.transform.Find("无敌") != null)
            {
                Destroy(buffGrid.transform.Find("无敌").gameObject);
                dirty = true;
            }

            if (heroData.GetTotalBuff().changeHp != 0.0f)
            {
                // The text shows an explicit plus sign for gains. Negative values already carry
                // their minus sign from ToString.
                string text = LTLocalization.GetText("生命每秒") + (heroData.GetTotalBuff().changeHp > 0.0f ? "+" : string.Empty) + heroData.GetTotalBuff().changeHp.ToString();
                if (buffGrid.transform.Find("生命每秒") == null)
                {
                    GameObject go = NGUITools.AddChild(buffGrid.gameObject, buffIconPrefab);
                    go.name = "生命每秒";
                    go.GetComponent<UISprite>().spriteName = heroData.GetTotalBuff().changeHp > 0.0f ? "生命加" : "生命减" + (ReGameDataController.Instance.Version == Version.CheckVersion ? "check" : string.Empty);
                    go.GetComponent<SimpleDetailText>().text = text;
                    dirty = true;
                }
                else
                {
                    buffGrid.transform.Find("生命每秒").GetComponent<UISprite>().spriteName = heroData.GetTotalBuff().changeHp > 0.0f ? "生命加" : "生命减" + (ReGameDataController.Instance.Version == Version.CheckVersion ? "check" : string.Empty);
                    buffGrid.transform.Find("生命每秒").GetComponent<SimpleDetailText>().text = text;
                }
            }
            else if (buffGrid.transform.Find("生命每秒") != null)
            {
                Destroy(buffGrid.transform.Find("生命每秒").gameObject);
                dirty = true;
            }

            if (heroData.GetTotalBuff().changeMor != 0.0f)
            {
                string text = LTLocalization.GetText("士气每秒") + (heroData.GetTotalBuff().changeMor > 0.0f ? "+" : string.Empty) + heroData.GetTotalBuff().changeMor.ToString();
                if (buffGrid.transform.Find("士气每秒") == null)
                {
                    GameObject go = NGUITools.AddChild(buffGrid.gameObject, buffIconPrefab);
                    go.name = "士气每秒";
                    go.GetComponent<UISprite>().spriteName = heroData.GetTotalBuff().changeMor > 0.0f ? "士气加" : "士气减" + (ReGameDataController.Instance.Version == Version.CheckVersion ? "check" : string.Empty);
                    go.GetComponent<SimpleDetailText>().text = text;
                    dirty = true;
                }
                else
                {
                    buffGrid.transform.Find("士气每秒").GetComponent<UISprite>().spriteName = heroData.GetTotalBuff().changeMor > 0.0f ? "士气加" : "士气减" + (ReGameDataController.Instance.Version == Version.CheckVersion ? "check" : string.Empty);
                    buffGrid.transform.Find("士气每秒").GetComponent<SimpleDetailText>().text = text;
                }
            }
            else if (buffGrid.transform.Find("士气每秒") != null)
            {
                Destroy(buffGrid.transform.Find("士气每秒").gameObject);
                dirty = true;
            }

            // GetTotalBuff is called with true and then with false, and each result's speAddData
            // feeds its own icon. An empty or null speAddData removes that icon.
            HeroBuffData data = heroData.GetTotalBuff(true);
            if (data.speAddData != null && !data.speAddData.isEmpty())
            {
                string text = ReGameDataController.Instance.GetSpeDescribeText(data.speAddData);
                if (buffGrid.transform.Find("属性加成") == null)
                {
                    GameObject go = NGUITools.AddChild(buffGrid.gameObject, buffIconPrefab);
                    go.name = "属性加成";
                    go.GetComponent<UISprite>().spriteName = "属性加成";
                    go.GetComponent<SimpleDetailText>().text = text;
                    dirty = true;
                }
                else
                    buffGrid.transform.Find("属性加成").GetComponent<SimpleDetailText>().text = text;
            }
            else if (buffGrid.transform.Find("属性加成") != null)
            {
                Destroy(buffGrid.transform.Find("属性加成").gameObject);
                dirty = true;
            }

            data = heroData.GetTotalBuff(false);
            if (data.speAddData != null && !data.speAddData.isEmpty())
            {
                string text = ReGameDataController.Instance.GetSpeDescribeText(data.speAddData);
                if (buffGrid.transform.Find("属性减成") == null)
                {
                    GameObject go = NGUITools.AddChild(buffGrid.gameObject, buffIconPrefab);
                    go.name = "属性减成";
                    go.GetComponent<UISprite>().spriteName = "属性减成";
                    go.GetComponent<SimpleDetailText>().text = text;
                    dirty = true;
                }
                else
                    buffGrid.transform.Find("属性减成").GetComponent<SimpleDetailText>().text = text;
            }
            else if (buffGrid.transform.Find("属性减成") != null)
            {
                Destroy(buffGrid.transform.Find("属性减成").gameObject);
                dirty = true;
            }
        }
        else if (buffGrid.transform.childCount>0)
        {
            dirty = true;
            // Children are destroyed from the last to the first. Destroy is deferred, so the count
            // only drops after the frame ends.
            for (int i = buffGrid.transform.childCount - 1; i >= 0; i--)
                Destroy(buffGrid.transform.GetChild(i).gameObject);
        }
        buffGrid.repositionNow = dirty;
    }

    /// <summary>
    /// The second step of skill use, run when this icon is pressed as a target. The icon's hero
    /// must be in availableTargetList. Target types containing the all-targets marker hit every
    /// available target; any other type hits only this hero. After casting it plays sounds, clears
    /// the stored choice and resets the cursor.
    /// </summary>
    public void SureUseSkill()
    {
        if (FightController.Instance.availableTargetList != null 
            && FightController.Instance.availableTargetList.Contains(RePlayer.Instance.GetHeroScript(heroData)))
        {
            //对单个目标使用
            List<Hero> targetList = new List<Hero>();
            if (!FightController.Instance.skillTargetType.Contains("全体"))
            {
                targetList.Add(RePlayer.Instance.GetHeroScript(heroData));
            }
            else
            {
                // The list is copied, so the skill receives its own list rather than
                // FightController's.
                for (int i = 0; i < FightController.Instance.availableTargetList.Count; i++)
                    targetList.Add(FightController.Instance.availableTargetList[i]);
            }
            FightController.Instance.nowChooseHero.GetComponent<HeroFightController>().HeroUseSkill(FightController.Instance.nowChooseSkillID, targetList);
            // One of two voice clips is chosen at random, with the caster's sex and pitch.
            RePrefabController.PlayNPCSound(Resources.Load("Sound/NPC/" + FightController.Instance.nowChooseHero.heroData.sex.ToString() + "Meet" + UnityEngine.Random.Range(0, 2).ToString()) as AudioClip, 0.75f, FightController.Instance.nowChooseHero.heroData.pitch);
            NGUITools.PlaySound(Resources.Load("Sound/Button/DifficultyButton") as AudioClip);
            FightController.Instance.ResetNowChooseHero();
            CursorManager.Instance.ChangeCursorType(0);
        }
        else
        {
            NGUITools.PlaySound(Resources.Load("Sound/WrongClick") as AudioClip, 0.8f);
        }
    }

    /// <summary>
    /// The warning sound plays only on the first movement of a drag on a locked hero, because
    /// draged is already true on later calls.
    /// </summary>
    void OnDrag(Vector2 delta)
    {
        if (delta != Vector2.zero)
        {
            if (!draged && heroData!=null && heroData.locked)
            {
                NGUITools.PlaySound(Resources.Load("Sound/WrongClick") as AudioClip);
            }
            draged = true;
        }
    }

    void OnPress(bool bpress)
    {
        if (cannotClick) return;
        if (bpress == false)
        {
            // On release, a normal icon that was not dragged opens the hero detail outside a
            // started fight. The voice or sound plays only when switching to a different hero, and
            // the level-up badge is cleared. draged is then reset for the next press.
            if (heroIconType == HeroIconType.normal && !draged
                && FightController.Instance.fightState != FightState.fightStarted)
            {
                if (RePlayer.Instance.nowShowHero != heroData)
                {
                    if (!heroData.isNPC)
                        RePrefabController.PlayNPCSound(Resources.Load("Sound/NPC/" + heroData.sex.ToString() + "Meet" + UnityEngine.Random.Range(0, 2).ToString()) as AudioClip, 1.0f, heroData.pitch);
                    else NGUITools.PlaySound(Resources.Load("Sound/WeaponBluntAtk_01") as AudioClip, 1.0f);
                }
                RePlayer.Instance.SendMessage("ShowHeroDetail", heroData);
                heroData.showLvupIcon = false;
            }
            draged = false;
        }
        else if (bpress == true)
        {
            if (heroIconType == HeroIconType.normal)
            {
                // GetMouseButtonDown(0) is true only in the frame the left button went down, so
                // other buttons skip this branch.
                if (Input.GetMouseButtonDown(0))
                {
                    //使用技能
                    if (FightController.Instance.fightState == FightState.fightStarted && FightController.Instance.nowChooseHero != null)
                    {
                        // While a caster is waiting for a target, a press on this icon treats it
                        // as the target, even when it belongs to an NPC.
                        SureUseSkill();
                    }
                    else if (!heroData.isNPC)
                    {
                        // Outside auto fight, pressing a player hero uses skill 0 directly when it
                        // is available.
                        if (FightController.Instance.fightState == FightState.fightStarted && !FightController.Instance.autoFight && PlayerArmy.Instance.GetHeroScript(heroData).GetComponent<HeroFightController>().CanUseSkill(0))
                        {
                            HeroUseSkill(0);
                        }
                        else if (HeroList.Instance.showBackupButton.activeInHierarchy && !heroData.locked)
                        {
                        }
                    }
                }
            }
            else if (heroIconType == HeroIconType.cure && !heroData.locked)
            {
                // A hero with no counted wounds gives on-screen feedback and a wrong-click sound
                // instead of being sent to the hospital controller.
                if (heroData.woundState.CountTotalWound() > 0)
                {
                    HospitalUIController.Instance.MedHeroIconClicked(heroData);
                }
                else
                {
                    ReGameController.Instance.ShowTextOnMouse("该队员没有伤势");
                    NGUITools.PlaySound(Resources.Load("Sound/WrongClick") as AudioClip);
                }
            }
            else if (heroIconType == HeroIconType.practice && !heroData.locked)
            {
                HQUIController.Instance.HeroPracticeIconClicked(heroData);
            }
            else if (heroIconType == HeroIconType.simpleMission && !heroData.locked)
            {
                HQUIController.Instance.HeroSimpleMissionIconClicked(heroData);
            }
            else if (heroIconType == HeroIconType.carHero && !heroData.locked)
            {
                if (CarUIController.Instance.activeCarPart != null)
                {
                    // The car slot index is parsed from the active part's name, so CarHero3 equips
                    // into slot 3. After equipping, the build list is closed.
                    RePlayer.Instance.PlayerData.carData.EquipCarHero(heroData, int.Parse(CarUIController.Instance.activeCarPart.name.Replace("CarHero", string.Empty)));
                    RePrefabController.PlayNPCSound(Resources.Load("Sound/NPC/" + heroData.sex.ToString() + "Meet" + UnityEngine.Random.Range(0, 2).ToString()) as AudioClip, 1.0f, heroData.pitch);
                    CarUIController.Instance.CloseBuildList();
                }
            }
            else if (heroIconType == HeroIconType.carHeroEquiped)
            {
                // A left press selects the equipped part, which is this icon's parent. Any other
                // press unequips the hero from the car.
                if (Input.GetMouseButtonDown(0))
                {
                    CarUIController.Instance.CarPartButtonClicked(transform.parent.gameObject);
                }
                else
                {
                    RePlayer.Instance.PlayerData.carData.UnEquipCarHero(heroData);
                    RePrefabController.PlayNPCSound(Resources.Load("Sound/NPC/" + heroData.sex.ToString() + "Meet" + UnityEngine.Random.Range(0, 2).ToString()) as AudioClip, 1.0f, heroData.pitch);
                }
            }
        }
    }
}
