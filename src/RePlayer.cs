/*
 * Keeps the player's whole force state (ForceData) as a scene singleton and is the hub through
 * which resources, items, heroes, experience and technology change. Each frame Update applies
 * supply and night team buffs and, in test builds, debug keys. LateUpdate then runs a fixed
 * pipeline: expand the AllHeroDetailDirty request, tick buffs, recompute stats for every hero
 * flagged heroDetailDirty, redraw the open detail panel, clear the flags and handle deaths.
 * Callers that change a hero's inputs set heroDetailDirty and let CountArmyInfo rebuild the
 * derived numbers later that frame. Gains made while the local map is active usually go to temp
 * pools that ManageTempResource commits or discards when a search ends, and spending draws from
 * those pools first.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System;

public class RePlayer : MonoBehaviour
{

    /// <summary>
    /// Holds heroes and the formation/backup/dismissed/dead lists, inventories with their temp
    /// twins, resource totals, technology levels and team buffs. Nearly every method here reads or
    /// writes it, and CountAllArmyInfo writes the army-wide aggregates (armyAttri, armyTrophieRate,
    /// SupplyCostPerDay) back into it.
    /// </summary>
    public ForceData PlayerData;

    public GameObject ArmyDetail;
    //存储当前角色信息页面所显示的角色信息

    public HeroData nowShowHero;

    public UILabel armyIDText;
    /// <summary>
    /// Root of the hero detail panel. SetHeroDetail, EquipItem, UseMed and ShowEquipmentShine find
    /// its children by fixed names such as Equipment/Weapon, BaseDetail or RightMenu/IllMenu, so
    /// renaming those scene objects breaks the lookups.
    /// </summary>
    public GameObject heroDetails;
    /// <summary>
    /// Opened by ShowBagUI and closed by UnshowBagUI through SetBuildingUIState.
    /// </summary>
    public BuildingController bagUIController;

    //各个背包Tab的列表
    public List<GameObject> totalListTab;
    /// <summary>
    /// Only GetGridBigXNum reads it; its cellWidth is the slot spacing used to match child x
    /// positions.
    /// </summary>
    public UIGrid heroGrid;
    /// <summary>
    /// Request flag. LateUpdate turns it into heroDetailDirty on every player hero, the current
    /// enemy formation and the shop heroes, and then clears it. It is set by tech upgrades, hero
    /// death, dismissal and sending a hero back to camp.
    /// </summary>
    public bool AllHeroDetailDirty;
    /// <summary>
    /// Shared popup for item gains, deaths, search results and unlocks. While it is active in the
    /// hierarchy, ManagePlayerHeroDeath shows no death and checks no plot-hero loss, so pending
    /// deaths wait until it closes.
    /// </summary>
    public GameObject speShowPanel;

    private static RePlayer _instance;
    /// <summary>
    /// Assigned in Awake. Reads before Awake return null, and a second RePlayer that awakens later
    /// replaces the first.
    /// </summary>
    public static RePlayer Instance
    {
        get
        {
            return _instance;
        }
    }

    private void Awake()
    {
        _instance = this;
    }

    // Use this for initialization
    void Start()
    {

    }
    /// <summary>
    /// Builds a starting force in a fixed order: 8 decorations, 4 armors, then either four
    /// fixed-job heroes with four weapons (show version) or eight random heroes and eight weapons,
    /// then 3 of every medicine. It then equips and levels the first four heroes. The formation
    /// loop indexes heros, weapons, armors and decorations directly, so those Get calls must have
    /// gone into the main lists. That happens only while the local map is inactive; otherwise they
    /// land in the temp lists.
    /// </summary>
    public void TestBuildPlayerArmy()
    {
        // Local strength inputs for the generators below. They are separate from the world point's
        // dangerLv/treasureLv, which are set to 4 just after.
        int dangerLv = 5;
        int treaLv = 3;

        ReGameController.Instance.worldData.playerPoint.dangerLv = 4;
        ReGameController.Instance.worldData.playerPoint.treasureLv = 4;

        PlayerData.maxMemberNum = 12;
        PlayerData.maxItemNum = 99;

        for (int i = 0; i < 8; i++)
        {
            // Decoration level = 1 + round(random float in [0.35, 0.65] times (dangerLv +
            // 2*treaLv)). With 5 and 3 the base is 11, the range 3.85 to 7.15 rounds to 4..7, and
            // the level comes out 5..8. showSpeItem is false, so no popup opens.
            GetDecoration(ReGameController.Instance.DecorationGenerator(1 + Mathf.RoundToInt(UnityEngine.Random.Range((dangerLv + treaLv * 2) * 0.35f, (dangerLv + treaLv * 2) * 0.65f)), true), false);
        }


        for (int i = 0; i < 4; i++)
        {
            for (int j = 0; j < 1; j++)
            {
                // The int overload of Random.Range excludes its max, so Random.Range(3, 5) gives 3
                // or 4 and the first argument is 4 or 5. dangerLv / 2 is integer division: 5 / 2 =
                // 2.
                GetArmor(ReGameController.Instance.ArmorGenerator(UnityEngine.Random.Range(treaLv, treaLv + 2) + 1, dangerLv / 2, true));
            }
        }

        if (ReGameDataController.Instance.Version == Version.SpeShowVersion)
        {
            // The int Random.Range(1, 4) yields 1..3 for each fixed-job hero. The false argument
            // and the job name are passed unchanged to HeroGenerator.
            GetHero(ReGameController.Instance.HeroGenerator(UnityEngine.Random.Range(1, 4), false, "重装步兵"));
            GetHero(ReGameController.Instance.HeroGenerator(UnityEngine.Random.Range(1, 4), false, "突击兵"));
            GetHero(ReGameController.Instance.HeroGenerator(UnityEngine.Random.Range(1, 4), false, "急救兵"));
            GetHero(ReGameController.Instance.HeroGenerator(UnityEngine.Random.Range(1, 4), false, "狙击手"));

            // One weapon per type list {4}, {2}, {3}, {5}, all with the same first two arguments.
            GetWeapon(ReGameController.Instance.WeaponGenerator(8, 2, new List<int> { 4 }, true));
            GetWeapon(ReGameController.Instance.WeaponGenerator(8, 2, new List<int> { 2 }, true));
            GetWeapon(ReGameController.Instance.WeaponGenerator(8, 2, new List<int> { 3 }, true));
            GetWeapon(ReGameController.Instance.WeaponGenerator(8, 2, new List<int> { 5 }, true));
        }
        else
        {
            // i runs 1..8, so eight heroes and then eight weapons are made.
            for (int i = 1; i < 9; i++)
            {
                GetHero(ReGameController.Instance.HeroGenerator(3, true));
            }

            for (int i = 1; i < 9; i++)
            {
                GetWeapon(ReGameController.Instance.WeaponGenerator(dangerLv, treaLv, true));
            }
        }

        // Medicine IDs start at 50: GetResource(50 + i, 3) maps back to reMedicineData[i] in
        // GetItem, giving 3 of every medicine.
        for (int i = 0; i < ReGameDataController.Instance.reMedicineData.Count; i++)
        {
            GetItem(new GetResource(50 + i, 3));

        }

        // Forced level-up count for each formation hero: 5 * 3 = 15 normally and 10 in the show
        // version. It is also the base for the random skill point count below.
        int testExpNum = dangerLv * 3;

        if (ReGameDataController.Instance.Version == Version.SpeShowVersion)
        {
            testExpNum = 10;
        }

        for (int i = 0; i < 4; i++)
        {
            // The hero moves from backup to formation. Weapon i, armor i and decorations 2i and
            // 2i+1 go to it, so hero 2 gets decorations 4 and 5. equipHero is set to the hero's
            // name on every piece, the same link EquipItem maintains.
            PlayerData.formation.Add(PlayerData.heros[i]);
            PlayerData.backup.Remove(PlayerData.heros[i]);
            PlayerData.formation[i].weapon = PlayerData.weapons[i];
            PlayerData.formation[i].weapon.equipHero = PlayerData.formation[i].name;
            PlayerData.formation[i].armor = PlayerData.armors[i];
            PlayerData.formation[i].armor.equipHero = PlayerData.formation[i].name;
            PlayerData.formation[i].decoration[0] = PlayerData.decorations[2 * i];
            PlayerData.formation[i].decoration[1] = PlayerData.decorations[2 * i + 1];
            PlayerData.formation[i].decoration[0].equipHero = PlayerData.formation[i].name;
            PlayerData.formation[i].decoration[1].equipHero = PlayerData.formation[i].name;

            // Each LevelUp subtracts maxExp from exp, so forcing levels from zero exp leaves exp
            // negative. The next two lines reset exp and hide the level-up icon that LevelUp
            // switched on.
            for (int j = 0; j < testExpNum; j++)
            {
                LevelUp(PlayerData.formation[i], false);
            }
            PlayerData.formation[i].exp = 0;
            PlayerData.formation[i].showLvupIcon = false;

            // Outside the show version the attribute points granted by those level-ups are spent
            // automatically, with the formation index as the position argument; in the show
            // version they stay for the player.
            if (ReGameDataController.Instance.Version != Version.SpeShowVersion)
            {
                PlayerData.formation[i].AutoAddAllLeftAttri(i);
            }

            for (int j = 0; j < PlayerData.formation[i].skillLevel.Count; j++)
            {
                if (PlayerData.formation[i].skillLevel[j] != -1)
                {
                    // Only unlocked skills (level not -1) are raised. The count is round(random
                    // float in [0.6t, 0.8t] + bossLv), floored at 0. With t = 15 and bossLv 0 that
                    // is 9..12 AddSkillLv calls per skill.
                    for (int k = 0, len = Mathf.Max(0, Mathf.RoundToInt(UnityEngine.Random.Range(testExpNum * 0.6f, testExpNum * 0.8f) + PlayerData.formation[i].bossLv)); k < len; k++)
                    {
                        PlayerData.formation[i].AddSkillLv(j);
                    }
                }
            }


        }

        for (int i = 0; i < ReGameController.Instance.worldData.diplomacyForceData.Count; i++)
        {
            // Every diplomacy force starts with a random favor between 0 and
            // GlobalData.FavorExpBase.
            ReGameController.Instance.worldData.diplomacyForceData[i].favorExp = UnityEngine.Random.Range(0f, GlobalData.FavorExpBase);
        }


        for (int i = 0; i < ReGameDataController.Instance.tacticDataBase.Count; i++)
        {

            // Each tactic gets one level with no popup. In CheckVersion, tactics whose upgrade
            // text contains a fixed marker string are skipped.
            if (ReGameDataController.Instance.Version != Version.CheckVersion || !ReGameDataController.Instance.tacticDataBase[i].upgrade.Contains("好感"))
            {
                PlayerData.AddTacticLv(ReGameDataController.Instance.tacticDataBase[i].name, false);
            }
        }

        for (int i = 0; i < ReGameController.Instance.worldData.campBuildingLv.Count; i++)
        {
            // The show version keeps the existing camp building levels; other versions reset each
            // one to 0.
            ReGameController.Instance.worldData.campBuildingLv[i] = ReGameDataController.Instance.Version == Version.SpeShowVersion ? ReGameController.Instance.worldData.campBuildingLv[i] : 0;
        }

        for (int i = 0; i < ReGameController.Instance.worldData.diplomacyForceData.Count; i++)
        {
            // All diplomacy forces become unlocked and introduced directly, without the
            // ShowGetSpeItem popup.
            ReGameController.Instance.worldData.diplomacyForceData[i].unlocked = true;
            ReGameController.Instance.worldData.diplomacyForceData[i].introduced = true;
        }


        UnlockAllCarPart();
        UnlockAllCarWeapon();
        UnlockAllFoodRecipe();


        MissionController.Instance.GetMainMission1();

        // The show version starts with 100 money and 200 supply and no other resources, turns off
        // war fog and free movement, and wipes playerPrefData. That wipe also drops the collection
        // keys written by the Get calls above.
        if (ReGameDataController.Instance.Version == Version.SpeShowVersion)
        {
            PlayerData.money = 100;
            PlayerData.supply = 200;
            PlayerData.oil = 0;
            PlayerData.wood = 0;
            PlayerData.metal = 0;
            PlayerData.stone = 0;
            PlayerData.elec = 0;

            ReGameController.Instance.noWarFog = true;
            ReGameController.Instance.freeMove = false;

            ReGameDataController.playerPrefData.playerPrefData.Clear();


            // The sure menu's label is filled in before CallSureMenu. The empty arguments leave
            // the menu without a callback.
            ReGameController.Instance.sureMenu.transform.Find("Text").GetComponent<UILabel>().text = LTLocalization.GetText("欢迎来到归家异途2。这段试玩是对于本作的初次窥探，游戏仍在开发中，不代表最终版本。\n现在，你的团队遇上了一个棘手的麻烦……");
            ReGameController.Instance.CallSureMenu(string.Empty, string.Empty, string.Empty, false);
        }
    }

    /// <summary>
    /// Each car part entry gets recipes "index:variant" for variants 0 to 5, for example "3:0" to
    /// "3:5".
    /// </summary>
    public void UnlockAllCarPart()
    {
        for (int i = 0; i < ReGameDataController.Instance.reCarPartDataBase.Count; i++)
        {
            for (int j = 0; j < 6; j++)//因为j=6为隐藏配件
            {
                PlayerData.GetCarPartRecipe(i + ":" + j, true, true);
            }
        }
    }



    /// <summary>
    /// Same recipe id scheme as UnlockAllCarPart, applied to the car weapon database.
    /// </summary>
    public void UnlockAllCarWeapon()
    {
        for (int i = 0; i < ReGameDataController.Instance.reCarWeaponDataBase.Count; i++)
        {
            for (int j = 0; j < 6; j++)//因为j=6为隐藏配件
            {
                PlayerData.GetCarWeaponRecipe(i + ":" + j, true, true);
                PlayerData.GetCarWeaponRecipe(i + ":" + j, true, true);
            }
        }
    }

    public void UnlockAllFoodRecipe()
    {
        for (int i = 0; i < ReGameDataController.Instance.reFoodData.Count; i++)
        {
            // Adds every food recipe by name with false as the second argument; BuyItem passes
            // true for a single purchase.
            RePlayer.Instance.PlayerData.AddFoodRecipe(ReGameDataController.Instance.reFoodData[i].name, false);
        }
    }



    // Update is called once per frame
    void Update()
    {
        //-------------------    DEBUG    --------------------//

        if (ReGameController.Instance.worldData.testVersion)
        {
            // Debug keys respond only when worldData.testVersion is set. The show version gets
            // just Shift+R to restart; other versions get the full set below.
            if (ReGameDataController.Instance.Version == Version.SpeShowVersion)
            {
                if (Input.GetKey(KeyCode.LeftShift) && Input.GetKeyDown(KeyCode.R))
                {
                    ReGameController.Instance.SpeShowRestart();
                }
            }
            else
            {
                // GetKey reads held state, so holding A gives 20 exp to each formation hero on
                // every frame. The other keys use GetKeyDown or GetKeyUp and fire once per press.
                if (Input.GetKey(KeyCode.A))
                {
                    GetExp(20);
                }

                // H and J, on key release, add or remove 10 random wound on each formation member.
                if (Input.GetKeyUp(KeyCode.H))
                {
                    for (int i = 0; i < Instance.PlayerData.formation.Count; i++)
                    {
                        Instance.PlayerData.formation[i].RandomChangeWound(10);
                    }
                }
                if (Input.GetKeyUp(KeyCode.J))
                {
                    for (int i = 0; i < Instance.PlayerData.formation.Count; i++)
                    {
                        Instance.PlayerData.formation[i].RandomChangeWound(-10);
                    }
                }

                // W and S raise or lower resist strength by 5.
                if (Input.GetKeyDown(KeyCode.W))
                {
                    ReGameController.Instance.ChangeResistStrength(5);
                }
                if (Input.GetKeyDown(KeyCode.S))
                {
                    ReGameController.Instance.ChangeResistStrength(-5);
                }

                if (Input.GetKeyDown(KeyCode.T))
                {
                    // T resets every tutorial.
                    TutorialController.Instance.ResetAllTutorial();
                }

                if (Input.GetKeyDown(KeyCode.Z))
                {
                    // Z grants 500 of resources 0, 1 and 2 (money, supply, oil, as mapped in
                    // GetItem), X grants 100 of materials 10 to 13 and C grants 10 of each
                    // medicine. All go to the temp pools while the local map is active.
                    GetItem(new GetResource(0, 500), true);
                    GetItem(new GetResource(1, 500), true);
                    GetItem(new GetResource(2, 500), true);
                }

                if (Input.GetKeyDown(KeyCode.X))
                {
                    GetItem(new GetResource(10, 100), true);
                    GetItem(new GetResource(11, 100), true);
                    GetItem(new GetResource(12, 100), true);
                    GetItem(new GetResource(13, 100), true);
                }

                if (Input.GetKeyDown(KeyCode.C))
                {
                    for (int i = 0; i < ReGameDataController.Instance.reMedicineData.Count; i++)
                    {
                        GetItem(new GetResource(50 + i, 10));
                    }
                }

                if (Input.GetKeyDown(KeyCode.L))
                {
                    // L grants one legacy point at the world origin.
                    ReGameController.Instance.GetLegacyPoint(1, Vector3.zero);
                }


                if (Input.GetKeyDown(KeyCode.Alpha1))
                {
                    // Keys 1 to 5 grant a generated weapon with popup, a random armor, a random
                    // decoration, a random tactic and a hero of level 1..5.
                    GetWeapon(ReGameController.Instance.WeaponGenerator(10, 2, false), true);
                }

                if (Input.GetKeyDown(KeyCode.Alpha2))
                {
                    LocalEventController.Instance.GetRandomItem(new RewardTypeLimit[] { RewardTypeLimit.armor }, 1, Vector3.zero);
                }

                if (Input.GetKeyDown(KeyCode.Alpha3))
                {
                    LocalEventController.Instance.GetRandomItem(new RewardTypeLimit[] { RewardTypeLimit.decoration }, 1, Vector3.zero);
                }

                if (Input.GetKeyDown(KeyCode.Alpha4))
                {
                    LocalEventController.Instance.GetRandomTactic();
                }

                if (Input.GetKeyDown(KeyCode.Alpha5))
                {
                    GetHero(ReGameController.Instance.HeroGenerator(UnityEngine.Random.Range(1, 6), false), true);
                }

                if (Input.GetKeyDown(KeyCode.R))
                {
                    // R regenerates special events and redraws the main map.
                    ReGameController.Instance.RefreshSpeEvent();
                    ReGameController.Instance.UpdateMainMap();
                }
                if (Input.GetKeyDown(KeyCode.P))
                {
                    // P marks the current point passed without playing it. Because passedTime goes
                    // up, a later ShowFinishSearchLocal shows the first-completion rewards as
                    // already taken. conquerLv is set only for points that have a building.
                    ReGameController.Instance.worldData.playerPoint.passed = true;
                    ReGameController.Instance.worldData.playerPoint.passedTime += 1;
                    if (ReGameController.Instance.worldData.playerPoint.buildingType != -1)
                    {
                        ReGameController.Instance.worldData.playerPoint.conquerLv = 1;
                    }
                    Instance.PlayerData.scenePassed += 1;

                    ReGameController.Instance.UpdateMainMap();
                    ReGameController.Instance.ManagePlayerMission();
                }
                if (Input.GetKeyDown(KeyCode.E))
                {
                    // E ends the whole game at once.
                    ReGameController.Instance.GameTotalEnd();
                }

                //立刻完成当前的游戏主线任务
                if (Input.GetKeyDown(KeyCode.F))
                {
                    // Finishes main mission 0 if it is active, otherwise mission 1. Only the first
                    // match is finished per press.
                    if (ReGameController.Instance.HaveMission(MissionController.Instance.mainMissions[0].name))
                    {
                        MissionController.Instance.FinishMainMission1();
                    }
                    else if (ReGameController.Instance.HaveMission(MissionController.Instance.mainMissions[1].name))
                    {
                        MissionController.Instance.FinishMainMission2();
                    }
                }

            }




        }

        // Supply has three states. With supply at 0 or below, the heavy buff (-0.5 morale recovery
        // and exp multipliers) is applied. Between 0 and one day's cost the light buff (-0.25
        // each) is applied. Otherwise neither is. Each branch removes the other buff by name, so
        // at most one of them is present, and the Has checks keep the buff from being re-added
        // each frame.
        if (PlayerData.supply <= 0)
        {
            if (!PlayerData.TeamHaveBuff("补给库存告罄"))
            {
                HeroBuffData teamBuffData = new HeroBuffData();
                teamBuffData.name = "补给库存告罄";
                teamBuffData.time = 999;

                // heroSpeAddData is indexed by casting HeroSpeAddDataType, the same convention
                // CountArmyInfo uses when it reads the totals.
                teamBuffData.speAddData.heroSpeAddData[(int)HeroSpeAddDataType.moraleRecoverMulti] = -0.5f;
                teamBuffData.speAddData.heroSpeAddData[(int)HeroSpeAddDataType.expRateMulti] = -0.5f;

                Instance.PlayerData.TeamAddBuff(teamBuffData);
            }
            if (PlayerData.TeamHaveBuff("补给库存过低"))
            {
                PlayerData.TeamRemoveBuff("补给库存过低");
            }
        }
        else if (PlayerData.supply < PlayerData.SupplyCostPerDay)
        {
            if (PlayerData.TeamHaveBuff("补给库存告罄"))
            {
                PlayerData.TeamRemoveBuff("补给库存告罄");
            }
            if (!PlayerData.TeamHaveBuff("补给库存过低"))
            {
                HeroBuffData teamBuffData = new HeroBuffData();
                teamBuffData.name = "补给库存过低";
                teamBuffData.time = 999;

                teamBuffData.speAddData.heroSpeAddData[(int)HeroSpeAddDataType.moraleRecoverMulti] = -0.25f;
                teamBuffData.speAddData.heroSpeAddData[(int)HeroSpeAddDataType.expRateMulti] = -0.25f;

                Instance.PlayerData.TeamAddBuff(teamBuffData);
            }
        }
        else
        {
            if (PlayerData.TeamHaveBuff("补给库存告罄"))
            {
                PlayerData.TeamRemoveBuff("补给库存告罄");
            }
            if (PlayerData.TeamHaveBuff("补给库存过低"))
            {
                PlayerData.TeamRemoveBuff("补给库存过低");
            }
        }


        // Night covers hours 19 through 5 inclusive and gives a -0.15 accuracy buff. During the
        // day the buff is removed by name every frame.
        if (ReGameController.Instance.worldData.hour >= 19 || ReGameController.Instance.worldData.hour <= 5)
        {

            if (!PlayerData.TeamHaveBuff("夜晚"))
            {
                HeroBuffData teamBuffData = new HeroBuffData();
                teamBuffData.name = "夜晚";
                teamBuffData.time = 999;

                teamBuffData.speAddData.heroSpeAddData[(int)HeroSpeAddDataType.accAdd] = -0.15f;

                Instance.PlayerData.TeamAddBuff(teamBuffData);
            }
        }
        else
        {
            PlayerData.TeamRemoveBuff("夜晚");
        }
    }



    /// <summary>
    /// Runs after every Update, so it sees this frame's changes, and the order matters. The request
    /// flag is expanded first so everyone is recomputed; buffs tick before stats are counted; the
    /// open panel redraws from the fresh numbers; all flags are then cleared so each change is
    /// processed once; death handling runs last on the updated wounds.
    /// </summary>
    private void LateUpdate()
    {
        //判断已经选中角色详情是否需要刷新，需要在这个位置更新
        if (AllHeroDetailDirty)
        {
            SetAllHeroDetailDirty(true);
            AllHeroDetailDirty = false;
        }



        ManageAllArmyBuff();
        CountAllArmyInfo();

        //改动角色信息后更新角色信息页面

        if (nowShowHero != null && nowShowHero.name != String.Empty && nowShowHero.heroDetailDirty)
        {
            // newShow is false here, so wound bars that shrank animate their follow bars instead
            // of snapping.
            SetHeroDetail(nowShowHero, false);
        }

        // Clears the flags on player, enemy and shop heroes after they were counted. Anything that
        // sets heroDetailDirty later in this frame is picked up next frame.
        SetAllHeroDetailDirty(false);


        ManagePlayerHeroDeath();
    }

    public void ManagePlayerHeroDeath()
    {
        // Death is decided only while fightState is notFighting, so a hero can reach lethal wounds
        // mid-fight and die once the fight ends. deadReason lists each wound type at 100 or more,
        // each with a leading space.
        for (int i = 0; i < PlayerData.heros.Count; i++)
        {
            if (PlayerData.heros[i].woundState.HaveWoundCauseDeath() && (int)FightController.Instance.fightState == (int)FightState.notFighting)
            {
                PlayerData.heros[i].dead = true;
                PlayerData.heros[i].deadReason = (PlayerData.heros[i].woundState.Infect >= 100 ? " " + LTLocalization.GetText("感染") : String.Empty) +
                    (PlayerData.heros[i].woundState.Injury >= 100 ? " " + LTLocalization.GetText("外伤") : String.Empty) +
                        (PlayerData.heros[i].woundState.Fracture >= 100 ? " " + LTLocalization.GetText("骨折") : String.Empty);
            }

            //死亡处理，不强制也会直接死
            if (PlayerData.heros[i].dead && !speShowPanel.activeInHierarchy && (int)FightController.Instance.fightState == (int)FightState.notFighting)
            {
                // A death is shown only when the popup is closed, no fight is running and no car
                // fight is active. ShowSpeHeroDie opens the popup, so any further dead heroes wait
                // for later frames.
                if (CarFightController.Instance == null || !CarFightController.Instance.gameObject.activeInHierarchy)
                {
                    if (nowShowHero == PlayerData.heros[i])
                    {
                        // The detail panel is closed first if it shows the dying hero, so
                        // nowShowHero never points at a removed hero.
                        UnShowHeroDetail(null);
                    }
                    ShowSpeHeroDie(PlayerData.heros[i]);
                }
            }
        }

        //剧情角色重伤直接导致游戏失败
        if (!speShowPanel.activeInHierarchy)
            for (int i = 0; i < PlayerData.deadHeros.Count; i++)
            {
                // A plot hero in deadHeros without plotKill ends the game with a message built
                // from the name, a version-dependent phrase and the death reason. The check runs
                // only while the popup is closed, so the death screen shows first.
                if (PlayerData.deadHeros[i].isPlotHero && !PlayerData.deadHeros[i].plotKill)
                {
                    ReGameController.Instance.GameTotalLose(LTLocalization.GetText(PlayerData.deadHeros[i].name) + (ReGameDataController.Instance.Version == Version.CheckVersion ? "重伤撤离！原因" : LTLocalization.GetText("伤重不治！原因")) + LTLocalization.GetText(PlayerData.deadHeros[i].deadReason));
                }
            }
    }


    #region 各种刷新
    //如果详情改动，需要把AllHeroDetailDirty设true，这是为了减轻负担而不在FixedUpdate对所有英雄详情进行判断
    //让角色详情刷新时，调用SetAllHeroDetailDirty(true)所有角色的HeroDetailDirty就会设true，下面的函数会自动刷新这些角色的属性，并且LateUpdate会调用
    public void SetAllHeroDetailDirty(bool isDirty)
    {
        // Sets or clears heroDetailDirty on player heroes, on the enemy formation when
        // FightController has one, and on non-null shop hero slots. LateUpdate calls it with true
        // for the AllHeroDetailDirty request and with false after recomputing.
        for (int i = 0; i < PlayerData.heros.Count; i++)
        {
            PlayerData.heros[i].heroDetailDirty = isDirty;
        }
        if (FightController.Instance != null && FightController.Instance.EnemyArmy != null && FightController.Instance.EnemyArmy.npcFormation != null)
        {
            for (int i = 0; i < FightController.Instance.EnemyArmy.npcFormation.Count; i++)
            {
                FightController.Instance.EnemyArmy.npcFormation[i].heroDetailDirty = isDirty;
            }
        }
        for (int i = 0; i < ReGameController.Instance.worldData.heroShopItem.Count; i++)
        {
            if (ReGameController.Instance.worldData.heroShopItem[i] != null)
                ReGameController.Instance.worldData.heroShopItem[i].heroDetailDirty = isDirty;
        }
    }

    #endregion 各种刷新
    #region 各种黑科技购买/升级

    public void AddPlayerTechLv(int techID)
    {
        // The level goes up before the switch, so each case sees the new level. technologyLv must
        // have an entry for techID, and IDs without a case only raise the level.
        PlayerData.technologyLv[techID]++;

        HeroBuffData teamBuffData = new HeroBuffData();
        // The buff object is built for every call but used only by cases 0 and 5.
        teamBuffData.time = 999;

        switch (techID)
        {
            case 0:
                // Cases 0 and 5 replace rather than stack. They remove the buff named "<localized
                // tech name>Lv.<n-1>" and add "Lv.<n>" whose value is n * changePerLv. Level 3
                // with changePerLv 0.05 gives 0.15, not 0.05 per level added on top.
                if (PlayerData.technologyLv[techID] > 1)
                {
                    Instance.PlayerData.TeamRemoveBuff(LTLocalization.GetText(ReGameDataController.Instance.reTechData[techID].name) + "Lv." + (PlayerData.technologyLv[techID] - 1));
                }
                teamBuffData.name = LTLocalization.GetText(ReGameDataController.Instance.reTechData[techID].name) + "Lv." + PlayerData.technologyLv[techID];
                teamBuffData.speAddData.heroSpeAddData[(int)HeroSpeAddDataType.supMulti] = PlayerData.technologyLv[techID] * ReGameDataController.Instance.reTechData[techID].changePerLv;
                Instance.PlayerData.TeamAddBuff(teamBuffData);
                // The team buff reaches every player hero through GetTeamTotalBuff in
                // CountArmyInfo, so all of them need recomputing.
                AllHeroDetailDirty = true;
                break;
            case 1:
                // The (int) cast truncates changePerLv, so a value of 1.9 adds one hero slot.
                Instance.PlayerData.ChangeMaxHeroNum((int)ReGameDataController.Instance.reTechData[techID].changePerLv);
                break;
            case 2:
                // The remaining cases add changePerLv to a PlayerData rate once per upgrade, so
                // the total after n upgrades is n steps above the starting value.
                PlayerData.simpleMissionTimeRate += ReGameDataController.Instance.reTechData[techID].changePerLv;
                break;
            case 3:
                PlayerData.woundRecoverRate += ReGameDataController.Instance.reTechData[techID].changePerLv;
                break;
            case 4:
                PlayerData.woundRecoverCostRate += ReGameDataController.Instance.reTechData[techID].changePerLv;
                break;
            case 5:
                if (PlayerData.technologyLv[techID] > 1)
                {
                    Instance.PlayerData.TeamRemoveBuff(LTLocalization.GetText(ReGameDataController.Instance.reTechData[techID].name) + "Lv." + (PlayerData.technologyLv[techID] - 1));
                }
                teamBuffData.name = LTLocalization.GetText(ReGameDataController.Instance.reTechData[techID].name) + "Lv." + PlayerData.technologyLv[techID];
                teamBuffData.speAddData.heroSpeAddData[(int)HeroSpeAddDataType.woundResist] = PlayerData.technologyLv[techID] * ReGameDataController.Instance.reTechData[techID].changePerLv;
                Instance.PlayerData.TeamAddBuff(teamBuffData);
                AllHeroDetailDirty = true;
                break;
            case 6:
                PlayerData.carData.oilCost += ReGameDataController.Instance.reTechData[techID].changePerLv;
                break;
            case 7:
                PlayerData.carData.speed += ReGameDataController.Instance.reTechData[techID].changePerLv;
                break;
            case 8:
                // Cases 8 and 15 raise the level of a named tactic instead of changing a rate.
                PlayerData.AddTacticLv("卡车掩护");
                break;
            case 9:
                PlayerData.diplomacyRate += ReGameDataController.Instance.reTechData[techID].changePerLv;
                break;
            case 10:
                PlayerData.localTravelSpeed += ReGameDataController.Instance.reTechData[techID].changePerLv;
                break;
            case 11:
                PlayerData.forgeCostRate += ReGameDataController.Instance.reTechData[techID].changePerLv;
                break;
            case 12:
                PlayerData.forgeSuccessRate += ReGameDataController.Instance.reTechData[techID].changePerLv;
                break;
            case 13:
                PlayerData.spyRate += ReGameDataController.Instance.reTechData[techID].changePerLv;
                break;
            case 14:
                PlayerData.scanRate += ReGameDataController.Instance.reTechData[techID].changePerLv;
                break;
            case 15:
                PlayerData.AddTacticLv("无人机支援");
                break;
            case 16:
                PlayerData.shopPriceRate += ReGameDataController.Instance.reTechData[techID].changePerLv;
                break;
            case 17:
                // shopItemLv is an int, so only the whole part of changePerLv counts.
                PlayerData.shopItemLv += (int)ReGameDataController.Instance.reTechData[techID].changePerLv;
                break;
            case 18:
                PlayerData.enhanceSuccessRateAdd += ReGameDataController.Instance.reTechData[techID].changePerLv;
                break;
            case 19:
                PlayerData.cookExpRate += ReGameDataController.Instance.reTechData[techID].changePerLv;
                break;
            case 20:
                PlayerData.cookCostRate += ReGameDataController.Instance.reTechData[techID].changePerLv;
                break;
            case 21:
                PlayerData.spePracticeTimeRate += ReGameDataController.Instance.reTechData[techID].changePerLv;
                break;
            case 22:
                PlayerData.gambleWinRate += ReGameDataController.Instance.reTechData[techID].changePerLv;
                break;
            case 23:
                PlayerData.diplomacyMissionRewardRate += ReGameDataController.Instance.reTechData[techID].changePerLv;
                break;
        }
    }


    #endregion 各种黑科技购买/升级
    #region Army相关信息


    public GameObject GetGridBigXNum(int num)
    {
        // Returns the grid child whose local x equals -num * cellWidth exactly; with cellWidth
        // 100, num 2 matches x = -200. The float equality works only for children already placed
        // on the grid. Returns null when none matches.
        for(int i=0;i<heroGrid.transform.childCount;i++)
        {
            if(heroGrid.transform.GetChild(i).transform.localPosition.x == -num * heroGrid.cellWidth)
            {
                return heroGrid.transform.GetChild(i).gameObject;
            }
        }
        return null;
    }





    //读取所有的增益状态，处理增益的效果：改变士气/生命，处理持续时间刷新，以及一切对该状态有效果的处理，例如伤口加速/减速
    public void ManageAllArmyBuff()
    {
        // Ticks buffs for every player hero. For enemies it uses the fight's enemy formation when
        // one exists, otherwise the NpcArmy of the current local event object; only one of those
        // two sources is handled per frame.
        for (int i = 0; i < PlayerData.heros.Count; i++)
        {
            ManageArmyBuff(PlayerData.heros[i]);
        }

        if (FightController.Instance != null && FightController.Instance.EnemyArmy != null && FightController.Instance.EnemyArmy.npcFormation != null)
        {
            for (int i = 0; i < FightController.Instance.EnemyArmy.npcFormation.Count; i++)
            {
                ManageArmyBuff(FightController.Instance.EnemyArmy.npcFormation[i]);
            }
        }
        else if (LocalEventController.Instance.nowEventObject != null && LocalEventController.Instance.nowEventObject.GetComponent<NpcArmy>() != null)
        {
            for (int i = 0; i < LocalEventController.Instance.nowEventObject.GetComponent<NpcArmy>().npcFormation.Count; i++)
            {
                ManageArmyBuff(LocalEventController.Instance.nowEventObject.GetComponent<NpcArmy>().npcFormation[i]);
            }
        }
    }

    public void ManageArmyBuff(HeroData heroData)
    {
        #region 死掉的无视buff
        // Heroes at 0 hp or below are skipped entirely, so their buffs neither tick nor expire.
        if (heroData.hp <= 0)
        {
            return;
        }
        #endregion


        // Buff rates are per second and scaled by frame time: changeHp -2 with a 0.02 s frame
        // removes 0.04 hp. The wound change is applied only inside this branch, that is when the
        // hp or morale rate is nonzero. The hero is flagged for recount.
        if (heroData.GetTotalBuff().changeHp != 0 || heroData.GetTotalBuff().changeMor != 0)
        {
            heroData.ChangeHp(heroData.GetTotalBuff().changeHp * Time.deltaTime);
            heroData.ChangeMorale(heroData.GetTotalBuff().changeMor * Time.deltaTime);
            heroData.RandomChangeWound(heroData.GetTotalBuff().changeWound * Time.deltaTime);
            heroData.heroDetailDirty = true;
        }
        //处理单帧的增幅变动


        #region 处理buff除免疫性质外的所有性质

        //对于每个Buff进行处理：
        //判断持续时间，到了就消除
        for (int i = heroData.heroBuff.Count - 1; i >= 0; i--)
        {
            // Buffs with time 900 or more count as permanent and never tick. Iterating backwards
            // lets RemoveBuff drop entries without shifting any not yet visited.
            if (heroData.heroBuff[i].time < 900)
            {
                heroData.heroBuff[i].time -= Time.deltaTime;

                if (heroData.heroBuff[i].time <= 0)
                {
                    heroData.RemoveBuff(heroData.heroBuff[i]);
                }
            }
        }

        //初始化无敌状态
        heroData.GetTotalBuff().invincible = false;
        //初始化眩晕状态
        heroData.GetTotalBuff().stun = false;
        //初始化沉默状态
        heroData.GetTotalBuff().silent = false;
        //初始化标记状态
        heroData.GetTotalBuff().mark = false;
        //计算无敌状态
        for (int i = 0; i < heroData.heroBuff.Count; i++)
        {
            // The four flags were reset just above and are rebuilt as an OR over the current
            // buffs, so a flag drops on the frame its last source expires.
            if (heroData.heroBuff[i].invincible)
            {
                heroData.GetTotalBuff().invincible = true;
            }
            if (heroData.heroBuff[i].stun)
            {
                heroData.GetTotalBuff().stun = true;
            }
            if (heroData.heroBuff[i].silent)
            {
                heroData.GetTotalBuff().silent = true;
            }
            if (heroData.heroBuff[i].mark)
            {
                heroData.GetTotalBuff().mark = true;
            }

        }

        //初始化护盾
        heroData.GetTotalBuff().leftShield = 0;
        //处理护盾数值
        for (int i = 0; i < heroData.heroBuff.Count; i++)
        {
            // Total shield is the sum of each buff's remaining shield, rebuilt from zero each
            // frame.
            heroData.GetTotalBuff().leftShield += heroData.heroBuff[i].leftShield;
        }
        #endregion 处理buff除免疫性质外的所有性质

        // Rounds the aggregate rates to two decimals, for example 0.3333 to 0.33. These are the
        // per-second rates the top of this method applies next frame.
        heroData.GetTotalBuff().changeHp = (float)Math.Round(heroData.GetTotalBuff().changeHp, 2);
        heroData.GetTotalBuff().changeMor = (float)Math.Round(heroData.GetTotalBuff().changeMor, 2);
        heroData.GetTotalBuff().changeWound = (float)Math.Round(heroData.GetTotalBuff().changeWound, 2);

        // Stance timers count down in real frame time and clamp at 0. While either is positive,
        // CountArmyInfo applies the matching stance modifier during fights.
        if (heroData.defenceTimeLeft > 0)
        {
            heroData.defenceTimeLeft -= Time.deltaTime;
        }
        else
        {
            heroData.defenceTimeLeft = 0;
        }

        if (heroData.captureTimeLeft > 0)
        {
            heroData.captureTimeLeft -= Time.deltaTime;
        }
        else
        {
            heroData.captureTimeLeft = 0;
        }
    }

    #region 各种计算数值
    /// <summary>
    /// Recomputes dirty heroes in every pool: player, dismissed, fight enemies, car-fight enemy
    /// crew, local event NPCs and shop heroes. It then fixes the team leader, rebuilds the
    /// army-wide maxima and the daily supply cost, and empties car seats held by unusable heroes.
    /// Only player and dismissed heroes get team buffs (isPlayer true).
    /// </summary>
    public void CountAllArmyInfo()
    {
        //记录角色属性更新，更新角色信息
        for (int i = 0; i < PlayerData.heros.Count; i++)
        {
            if (PlayerData.heros[i].heroDetailDirty)
                CountArmyInfo(PlayerData.heros[i], true);
        }
        for (int i = 0; i < PlayerData.dismissedHeros.Count; i++)
        {
            if (PlayerData.dismissedHeros[i].heroDetailDirty)
                CountArmyInfo(PlayerData.dismissedHeros[i], true);
        }

        // Walking heros in list order, the first formation member that already has teamLeader
        // keeps it and every later one loses it; heroes outside the formation never lead. If no
        // member led, formation[0] becomes leader. With A and B both in formation and both
        // flagged, B is cleared.
        bool haveLeader = false;
        for (int i = 0; i < PlayerData.heros.Count; i++)
        {
            if (PlayerData.formation.Contains(PlayerData.heros[i]))
            {
                if (haveLeader)
                {
                    PlayerData.heros[i].teamLeader = false;
                }
                else if (PlayerData.heros[i].teamLeader)
                {
                    haveLeader = true;
                }
            }
            else
            {
                PlayerData.heros[i].teamLeader = false;
            }
        }
        if (!haveLeader && PlayerData.formation.Count > 0)
        {
            PlayerData.formation[0].teamLeader = true;
        }

        if (FightController.Instance != null && FightController.Instance.EnemyArmy != null && FightController.Instance.EnemyArmy.npcFormation != null)
        {
            for (int i = 0; i < FightController.Instance.EnemyArmy.npcFormation.Count; i++)
            {
                if (FightController.Instance.EnemyArmy.npcFormation[i].heroDetailDirty)
                {
                    CountArmyInfo(FightController.Instance.EnemyArmy.npcFormation[i], false);
                }
            }
        }

        // The enemy car's crew is counted whenever CarFightController exists and its car data and
        // crew list are set, even if the fight object is inactive.
        if (CarFightController.Instance != null && CarFightController.Instance.enemyCar.GetComponent<CarController>().carData != null && CarFightController.Instance.enemyCar.GetComponent<CarController>().carData.carHeros != null)
        {
            for (int i = 0; i < CarFightController.Instance.enemyCar.GetComponent<CarController>().carData.carHeros.Count; i++)
            {
                if (CarFightController.Instance.enemyCar.GetComponent<CarController>().carData.carHeros[i].heroDetailDirty)
                {
                    CountArmyInfo(CarFightController.Instance.enemyCar.GetComponent<CarController>().carData.carHeros[i], false);
                }
            }
        }

        if (LocalEventController.Instance.nowEventObject != null && LocalEventController.Instance.nowEventObject.GetComponent<NpcArmy>() != null)
        {
            for (int i = 0; i < LocalEventController.Instance.nowEventObject.GetComponent<NpcArmy>().npcFormation.Count; i++)
            {
                if (LocalEventController.Instance.nowEventObject.GetComponent<NpcArmy>().npcFormation[i].heroDetailDirty)
                {
                    CountArmyInfo(LocalEventController.Instance.nowEventObject.GetComponent<NpcArmy>().npcFormation[i], false);
                }
            }
        }

        for (int i = 0; i < ReGameController.Instance.worldData.heroShopItem.Count; i++)
        {
            // Shop slots can be null or hold an unnamed placeholder; both are skipped.
            if (ReGameController.Instance.worldData.heroShopItem[i] != null && ReGameController.Instance.worldData.heroShopItem[i].name != String.Empty && ReGameController.Instance.worldData.heroShopItem[i].heroDetailDirty)
            {
                CountArmyInfo(ReGameController.Instance.worldData.heroShopItem[i], false);
            }
        }






        //更新指挥部小队属性
        for (int i = 0; i < PlayerData.armyAttri.Count; i++)
        {
            // Each army attribute is the highest value among formation members, not a sum. Members
            // with 12 and 18 give 18. armyAttri must be at least as long as every totalAttri.
            PlayerData.armyAttri[i] = 0;
        }
        for (int i = 0; i < PlayerData.formation.Count; i++)
        {
            for (int j = 0; j < PlayerData.formation[i].totalAttri.Count; j++)
            {
                if (PlayerData.formation[i].totalAttri[j] > PlayerData.armyAttri[j])
                {
                    PlayerData.armyAttri[j] = PlayerData.formation[i].totalAttri[j];
                }
            }
        }

        // The trophy rate is likewise the best single member's rate.
        PlayerData.armyTrophieRate = 0;
        for (int i = 0; i < PlayerData.formation.Count; i++)
        {
            if (PlayerData.formation[i].trophieRate > PlayerData.armyTrophieRate)
            {
                PlayerData.armyTrophieRate = PlayerData.formation[i].trophieRate;
            }
        }

        // The daily supply cost sums over all heroes, backup included. It feeds the low-supply
        // buff check in Update.
        PlayerData.SupplyCostPerDay = 0;
        for (int i = 0; i < PlayerData.heros.Count; i++)
        {
            PlayerData.SupplyCostPerDay += PlayerData.heros[i].supplyCost;
        }

        for (int i = 0; i < PlayerData.carData.carHeros.Count; i++)
        {
            if (PlayerData.carData.carHeros[i] != null)
            {
                // Seats of locked, dismissed or dead heroes are set to null rather than removed,
                // so seat positions stay fixed.
                if (PlayerData.carData.carHeros[i].locked || PlayerData.carData.carHeros[i].dismissed || PlayerData.carData.carHeros[i].dead)
                {
                    PlayerData.carData.carHeros[i] = null;

                }
            }
        }
    }

    /// <summary>
    /// Rebuilds every derived stat of one hero from its inputs. It clears blank equipment, resets
    /// totalSpeAddData, sums base, trait, buff, equipment and (for players) team bonuses, turns
    /// attributes into extra modifiers, applies fight stance and wound levels, then computes hp,
    /// damage, defense, speed, accuracy, evade, crits, rates and supply cost. Everything starts
    /// from zero, so repeated calls do not accumulate. It reads FightController.Instance.fightState
    /// without a null check.
    /// </summary>
    public void CountArmyInfo(HeroData army, bool isPlayer)
    {
        // An item whose name is null or empty counts as no item; it is replaced by null here so
        // later checks need only test for null.
        if (army.weapon != null)
        {
            if (army.weapon.name == null || army.weapon.name == string.Empty)
            {
                army.weapon = null;
            }
        }
        if (army.armor != null)
        {
            if (army.armor.name == null || army.armor.name == string.Empty)
            {
                army.armor = null;
            }
        }
        for (int i = 0; i < army.decoration.Count; i++)
        {
            if (army.decoration[i] != null)
            {
                if (army.decoration[i].name == null || army.decoration[i].name == string.Empty)
                {
                    army.decoration[i] = null;
                }
            }
        }


        //总加成归零
        if (army.totalSpeAddData == null)
        {
            // Three cases: a missing object is created; an empty list is sized to the
            // HeroSpeAddDataType count so enum indexing below stays in range; otherwise Reset
            // zeroes it.
            army.totalSpeAddData = new HeroSpeAddData();
        }
        else if (army.totalSpeAddData.heroSpeAddData.Count == 0)
        {
            army.totalSpeAddData.heroSpeAddData = new List<float>(new float[Enum.GetValues(typeof(HeroSpeAddDataType)).Length]);
        }
        else
        {
            army.totalSpeAddData.Reset();
        }

        //加上基础加成
        if (army.baseSpeAddData == null)
        {
            army.baseSpeAddData = new HeroSpeAddData();
        }
        else if (army.baseSpeAddData.heroSpeAddData.Count == 0)
        {
            army.baseSpeAddData.heroSpeAddData = new List<float>(new float[Enum.GetValues(typeof(HeroSpeAddDataType)).Length]);
        }

        // The += operator adds HeroSpeAddData entry by entry. Sources are only added, so their
        // order does not affect the sum.
        army.totalSpeAddData += army.baseSpeAddData;

        army.totalSpeAddData += army.GetAgeSpeAdd();
        army.totalSpeAddData += army.GetHeightSpeAdd();
        army.totalSpeAddData += army.GetWeightSpeAdd();
        army.totalSpeAddData += army.GetHobbySpeAddData();

        army.totalSpeAddData += (army.GetTotalBuff().speAddData);

        if (army.weapon != null)
        {
            army.totalSpeAddData += army.weapon.speAddData;
        }

        if (army.armor != null)
        {
            army.totalSpeAddData += army.armor.speAddData;
        }
        for (int i = 0; i < army.decoration.Count; i++)
        {
            if (army.decoration[i] != null)
            {
                army.totalSpeAddData += army.decoration[i].speAddData;
            }
        }
        // Team buffs (supply, night, tech) reach only player heroes; NPC and shop heroes skip
        // them.
        if (isPlayer)
        {
            army.totalSpeAddData += PlayerData.GetTeamTotalBuff().speAddData;
        }

        for (int i = 0; i < 5; i++)
        {
            // The first five spe entries are flat attribute bonuses, rounded before being added:
            // base 12 with 2.6 in bonuses gives 15.
            army.totalAttri[i] = army.baseAttri[i] + Mathf.RoundToInt(army.totalSpeAddData.Get(i));
        }

        // Each attribute point feeds fixed modifiers. Attribute 0 adds 0.01 each to attack multi,
        // crit rate and block. Attribute 1 adds 0.01 to accuracy and speed and 0.02 to crit
        // damage. Attribute 2 adds 0.01 med, 0.02 exp, 0.01 trophy and -0.02 supply. Attribute 3
        // adds 0.02 defense, 0.01 wound resist and +1 flat max hp. Attribute 4 adds 0.01 each to
        // evade, anti-crit and morale recovery. Attribute 3 at 20 gives +0.4 defense multi and +20
        // max hp.
        army.totalSpeAddData.heroSpeAddData[(int)HeroSpeAddDataType.atkMulti] += army.totalAttri[0] * 0.01f;


        army.totalSpeAddData.heroSpeAddData[(int)HeroSpeAddDataType.accAdd] += army.totalAttri[1] * 0.01f;
        army.totalSpeAddData.heroSpeAddData[(int)HeroSpeAddDataType.speedMulti] += army.totalAttri[1] * 0.01f;

        army.totalSpeAddData.heroSpeAddData[(int)HeroSpeAddDataType.defMulti] += army.totalAttri[3] * 0.02f;
        army.totalSpeAddData.heroSpeAddData[(int)HeroSpeAddDataType.evadeAdd] += army.totalAttri[4] * 0.01f;
        army.totalSpeAddData.heroSpeAddData[(int)HeroSpeAddDataType.maxHpAdd] += army.totalAttri[3];


        army.totalSpeAddData.heroSpeAddData[(int)HeroSpeAddDataType.critRateAdd] += army.totalAttri[0] * 0.01f;
        army.totalSpeAddData.heroSpeAddData[(int)HeroSpeAddDataType.critDamAdd] += army.totalAttri[1] * 0.02f;
        army.totalSpeAddData.heroSpeAddData[(int)HeroSpeAddDataType.antiCritRateAdd] += army.totalAttri[4] * 0.01f;

        army.totalSpeAddData.heroSpeAddData[(int)HeroSpeAddDataType.woundResist] += army.totalAttri[3] * 0.01f;
        army.totalSpeAddData.heroSpeAddData[(int)HeroSpeAddDataType.moraleRecoverMulti] += army.totalAttri[4] * 0.01f;


        army.totalSpeAddData.heroSpeAddData[(int)HeroSpeAddDataType.blockRateAdd] += army.totalAttri[0] * 0.01f;
        army.totalSpeAddData.heroSpeAddData[(int)HeroSpeAddDataType.medMulti] += army.totalAttri[2] * 0.01f;
        army.totalSpeAddData.heroSpeAddData[(int)HeroSpeAddDataType.expRateMulti] += army.totalAttri[2] * 0.02f;
        army.totalSpeAddData.heroSpeAddData[(int)HeroSpeAddDataType.supMulti] += army.totalAttri[2] * -0.02f;
        army.totalSpeAddData.heroSpeAddData[(int)HeroSpeAddDataType.trophieMulti] += army.totalAttri[2] * 0.01f;



        int fakeLv = 0;
        // Stances matter only during a fight. Defence applies when chosen by hand (autoFight off)
        // or while defenceTimeLeft runs, adding 0.25 defense multi and evade. Capture takes away
        // 0.75 of each. Both can apply at once for a net -0.5.
        if ((int)FightController.Instance.fightState != (int)FightState.notFighting)
        {
            if ((army.autoStyle == AutoStyle.Defence && !FightController.Instance.autoFight) || army.defenceTimeLeft > 0)
            {
                army.totalSpeAddData.heroSpeAddData[(int)HeroSpeAddDataType.defMulti] += 0.25f;
                army.totalSpeAddData.heroSpeAddData[(int)HeroSpeAddDataType.evadeAdd] += 0.25f;
            }

            if ((army.autoStyle == AutoStyle.Capture && !FightController.Instance.autoFight) || army.captureTimeLeft > 0)
            {
                army.totalSpeAddData.heroSpeAddData[(int)HeroSpeAddDataType.defMulti] -= 0.75f;
                army.totalSpeAddData.heroSpeAddData[(int)HeroSpeAddDataType.evadeAdd] -= 0.75f;
            }
        }

        {
            // Each wound's disable level is floor(value / 10), so Infect 37 gives level 3. The
            // change against the stored level drives the floating text, so a recount with
            // unchanged wounds shows nothing.
            int lastWoundLv = army.woundState.infectDisableLv;
            army.woundState.infectDisableLv = (int)(army.woundState.Infect / 10);
            ManageDisableLvChangeText(LTLocalization.GetText("感染"), army.woundState.infectDisableLv - lastWoundLv, army);

            lastWoundLv = army.woundState.injuryDisableLv;
            army.woundState.injuryDisableLv = (int)(army.woundState.Injury / 10);
            ManageDisableLvChangeText(LTLocalization.GetText("外伤"), army.woundState.injuryDisableLv - lastWoundLv, army);

            lastWoundLv = army.woundState.fractureDisableLv;
            army.woundState.fractureDisableLv = (int)(army.woundState.Fracture / 10);
            ManageDisableLvChangeText(LTLocalization.GetText("骨折"), army.woundState.fractureDisableLv - lastWoundLv, army);
        }

        // maxhp = (BaseMaxHp + maxHpAdd + lv * BaseHpPerLv) * (1 + maxHpMulti + NPC bonus),
        // floored at 1. The NPC bonus is bossLv * (0.125 + 0.05 * difficulty); bossLv 2 at
        // difficulty 1 gives 2 * 0.175 = 0.35.
        army.maxhp = Mathf.Max(1, (GlobalData.BaseMaxHp +
            army.totalSpeAddData.Get(HeroSpeAddDataType.maxHpAdd) +
            army.lv * GlobalData.BaseHpPerLv) * (1 + army.totalSpeAddData.Get(HeroSpeAddDataType.maxHpMulti) +
            (army.isNPC ? (army.bossLv * (0.125f + 0.05f *
                ReGameController.Instance.worldData.gameDifficulty)) : 0)));


        army.woundResist = army.totalSpeAddData.Get(HeroSpeAddDataType.woundResist);

        army.maxMorale = 100;
        army.moraleRecover = 1 + army.totalSpeAddData.Get(HeroSpeAddDataType.moraleRecoverMulti);

        // Each disable level across all three wounds takes WoundDecreaseMaxhpRate off the real
        // cap. With no wounds, realmaxhp equals maxhp.
        army.realmaxhp = army.maxhp * (1 - GlobalData.WoundDecreaseMaxhpRate * (army.woundState.infectDisableLv + army.woundState.injuryDisableLv + army.woundState.fractureDisableLv));

        // While the camp object is active, every recount refills hp to the real cap; elsewhere hp
        // is only clamped into [0, realmaxhp].
        if (ReGameController.Instance.campObj.activeInHierarchy)
        {
            army.hp = army.realmaxhp;
        }
        else
        {
            army.hp = Mathf.Clamp(army.hp, 0, army.realmaxhp);
        }


        army.morale = Mathf.Clamp(army.morale, 0, army.maxMorale);

        // The formation slot, or -1 when the hero is not in the player formation. It indexes the
        // GlobalData placement tables below.
        int pos = ReGameController.Instance.GetHeroFormationID(army);


        // Damage = (weapon value, or 1 for min and 2 for max without a weapon, plus atkAdd) *
        // max(0.01, 1 + atkMulti) * infection penalty, floored at 1. Weapon minDam 10, atkAdd 2,
        // atkMulti 0.2 and no infection give 12 * 1.2 = 14.4.
        army.minDam = Mathf.Max(1, ((army.weapon != null ? army.weapon.minDam : 1) + army.totalSpeAddData.Get(HeroSpeAddDataType.atkAdd))
            * Mathf.Max(0.01f, 1 + army.totalSpeAddData.Get(HeroSpeAddDataType.atkMulti))
            * (1 - GlobalData.WoundDecreaseStrengthRate * army.woundState.infectDisableLv + fakeLv * GlobalData.HeavyLvEffectRate));

        army.maxDam = Mathf.Max(1, ((army.weapon != null ? army.weapon.maxDam : 2) + army.totalSpeAddData.Get(HeroSpeAddDataType.atkAdd))
            * Mathf.Max(0.01f, 1 + army.totalSpeAddData.Get(HeroSpeAddDataType.atkMulti))
            * (1 - GlobalData.WoundDecreaseStrengthRate * army.woundState.infectDisableLv + fakeLv * GlobalData.HeavyLvEffectRate));


        // Armor penetration is the weapon's value plus flat bonuses, with no multiplier or floor.
        army.antiDef = (army.weapon != null ? army.weapon.antiDef : 0) + army.totalSpeAddData.Get(HeroSpeAddDataType.antiDefAdd);

        // Defense sums armor and weapon values with flat bonuses, then applies the multiplier
        // (floored at 0.01) and the injury penalty. It has no lower bound.
        army.def = ((army.armor != null ? army.armor.def : 0) + (army.weapon != null ? army.weapon.def : 0) + army.totalSpeAddData.Get(HeroSpeAddDataType.defAdd))
            * Mathf.Max(0.01f, 1 + army.totalSpeAddData.Get(HeroSpeAddDataType.defMulti))
            * (1 - GlobalData.WoundDecreaseStrengthRate * army.woundState.injuryDisableLv);


        // Speed defaults to 2 without a weapon, adds armor speed, applies the multiplier and the
        // fracture penalty, and is floored at 0.01.
        army.speed = Mathf.Max(0.01f, ((army.weapon != null ? army.weapon.speed : 2) + (army.armor != null ? army.armor.speed : 0) + army.totalSpeAddData.Get(HeroSpeAddDataType.speedAdd))
            * Mathf.Max(0.01f, 1 + army.totalSpeAddData.Get(HeroSpeAddDataType.speedMulti))
            * (1 - GlobalData.WoundDecreaseStrengthRate * army.woundState.fractureDisableLv));


        // Accuracy defaults to 0.75 without a weapon and is scaled by the slot's placement factor
        // (1 outside the formation), with a floor of 0.05.
        float posStyle = pos != -1 ? GlobalData.TeamFormationPlaceAcc[pos] : 1;
        army.acc = Mathf.Max(0.05f, ((army.weapon != null ? army.weapon.acc : 0.75f) + army.totalSpeAddData.Get(HeroSpeAddDataType.accAdd)) * posStyle);

        posStyle = pos != -1 ? GlobalData.TeamFormationPlaceEvade[pos] : 1;
        // Armor evade is stored as a percent: 10 becomes 0.1. The placement factor applies only to
        // positive evade, so slot bonuses never deepen a negative value.
        army.evade = ((army.armor != null ? (army.armor.evade / 100) : 0) + army.totalSpeAddData.Get(HeroSpeAddDataType.evadeAdd));
        army.evade = army.evade * (army.evade > 0 ? posStyle : 1);



        // Crit damage defaults to 1.5 without a weapon. Crit rate, crit damage and block are
        // floored at 0; anti-crit is not.
        army.critRate = Mathf.Max(0, (army.weapon != null ? army.weapon.critRate : 0) + army.totalSpeAddData.Get(HeroSpeAddDataType.critRateAdd));
        army.critDam = Mathf.Max(0, (army.weapon != null ? army.weapon.critDam : 1.5f) + army.totalSpeAddData.Get(HeroSpeAddDataType.critDamAdd));
        army.antiCritRate = army.totalSpeAddData.Get(HeroSpeAddDataType.antiCritRateAdd);
        army.blockRate = Mathf.Max(0, army.totalSpeAddData.Get(HeroSpeAddDataType.blockRateAdd));


        // The four rate stats are 1 plus their multi, floored at 0.05, so penalties cannot reach
        // zero.
        army.expRate = Mathf.Max(0.05f, 1 + army.totalSpeAddData.Get(HeroSpeAddDataType.expRateMulti));

        army.medRate = Mathf.Max(0.05f, 1 + army.totalSpeAddData.Get(HeroSpeAddDataType.medMulti));

        army.supRate = Mathf.Max(0.05f, 1 + army.totalSpeAddData.Get(HeroSpeAddDataType.supMulti));

        army.trophieRate = Mathf.Max(0.05f, 1 + army.totalSpeAddData.Get(HeroSpeAddDataType.trophieMulti));


        army.maxExp = army.GetMaxExp();
        // Supply cost = (BaseSupplyCost + truncated total attributes times
        // AttriChangeSupplyCostRate) * supRate. It is summed in CountAllArmyInfo.
        army.supplyCost = (ArmyStateData.BaseSupplyCost + (int)(army.GetTotalAttri() * ArmyStateData.AttriChangeSupplyCostRate)) * army.supRate;
    }
    #endregion 各种计算数值
    public void ManageDisableLvChangeText(string name, int deltaLv, HeroData heroData)
    {
        // Shows floating text only for a nonzero change on a hero that has a scene script.
        // Decreases always show, in green. Increases show in red with a "+" only once the fight
        // has started.
        if (deltaLv != 0)
        {
            Hero heroScript = GetHeroScript(heroData);
            if (heroScript != null)
            {
                if (deltaLv < 0 || FightController.Instance.fightState == FightState.fightStarted)
                    heroScript.HeroHeadShow(name + GlobalData.GetMiddleSpace() +
                        (deltaLv > 0 ? "+" : string.Empty)
                        + deltaLv, deltaLv < 0 ? Color.green : Color.red);
            }
        }
    }

    public Hero GetHeroScript(HeroData heroData)
    {
        // Player heroes resolve through PlayerArmy when it is active, otherwise through
        // CampPlayerArmy. NPCs resolve through the fight's enemy army if there is one. The result
        // is null when no source has the hero.
        Hero result = null;
        if (!heroData.isNPC)
        {
            if (PlayerArmy.Instance != null && PlayerArmy.Instance.gameObject.activeInHierarchy)
            {
                result = PlayerArmy.Instance.GetHeroScript(heroData);
            }
            else
            {
                result = CampPlayerArmy.Instance.GetHeroScript(heroData);
            }
        }
        else if (heroData.isNPC && FightController.Instance.EnemyArmy != null)
        {
            result = FightController.Instance.EnemyArmy.GetHeroScript(heroData);
        }

        return result;
    }







    #endregion Army相关信息



    public void ChangeArmyName(int armyID, string newName)
    {
        // armyID is a formation index, not a hero id.
        PlayerData.formation[armyID].name = newName;
    }










    #region Equipment装备购买相关
    public void BuyItem(ReFoodData foodData)
    {
        // Every BuyItem overload follows one pattern: grant the item, charge GetFinalValue as
        // money (CostItem takes temp money first), reset discount, play a sound, set the shop slot
        // to null so other slots keep their positions, then refresh that shop. The item must be in
        // the list it is looked up in.
        RePlayer.Instance.PlayerData.AddFoodRecipe(foodData.name, true);
        CostItem(new GetResource(0, foodData.GetFinalValue()));
        foodData.discount = 0;
        NGUITools.PlaySound(Resources.Load("Sound/buy") as AudioClip, 0.8f);


        TempShopUIController.Instance.foodRecipeShopItem[TempShopUIController.Instance.foodRecipeShopItem.IndexOf(foodData)] = null;


        TempShopUIController.Instance.RefreshShopItem(ShopType.FoodRecipeType);
    }

    public void BuyItem(CarPartData carPartData)
    {
        // Grants the car part recipe with both flags false; UnlockAllCarPart passes true for both.
        PlayerData.GetCarPartRecipe(carPartData.recipe, false, false);
        CostItem(new GetResource(0, carPartData.GetFinalValue()));
        carPartData.discount = 0;
        NGUITools.PlaySound(Resources.Load("Sound/buy") as AudioClip, 0.8f);

        TempShopUIController.Instance.carPartRecipeShopItem[TempShopUIController.Instance.carPartRecipeShopItem.IndexOf(carPartData)] = null;
        TempShopUIController.Instance.RefreshShopItem(ShopType.CarPartRecipeType);

    }


    public void BuyItem(CarWeaponData carWeaponData)
    {
        PlayerData.GetCarWeaponRecipe(carWeaponData.recipe, false, false);
        CostItem(new GetResource(0, carWeaponData.GetFinalValue()));
        carWeaponData.discount = 0;
        NGUITools.PlaySound(Resources.Load("Sound/buy") as AudioClip, 0.8f);

        TempShopUIController.Instance.carWeaponRecipeShopItem[TempShopUIController.Instance.carWeaponRecipeShopItem.IndexOf(carWeaponData)] = null;
        TempShopUIController.Instance.RefreshShopItem(ShopType.CarWeaponRecipeType);

    }




    public void BuyItem(ReDecorationData decorationData)
    {

        // Decorations, medicine, armor and weapons may come from the world shop or the temporary
        // shop. The world shop list is checked first and the temporary shop is the fallback.
        GetDecoration(decorationData, true);
        CostItem(new GetResource(0, decorationData.GetFinalValue()));
        decorationData.discount = 0;
        NGUITools.PlaySound(Resources.Load("Sound/buy") as AudioClip, 0.8f);

        if (ReGameController.Instance.worldData.decorationShopItem.Contains(decorationData))
        {
            ReGameController.Instance.worldData.decorationShopItem[ReGameController.Instance.worldData.decorationShopItem.IndexOf(decorationData)] = null;
            ShopUIController.Instance.RefreshShopItem();
        }
        else
        {
            TempShopUIController.Instance.decorationShopItem[TempShopUIController.Instance.decorationShopItem.IndexOf(decorationData)] = null;
            TempShopUIController.Instance.RefreshShopItem(ShopType.DecorationType);
        }

    }

    public void BuyItem(HeroData heroData)
    {
        // The hero's equipment is moved into inventory by GetHero. The hero list grid is flagged
        // for rebuild, and world shop heroes refresh the telephone UI rather than a shop. Hero
        // prices are not reset to a zero discount.
        GetHero(heroData, true);
        HeroList.Instance.gridDirty = true;
        CostItem(new GetResource(0, heroData.GetFinalValue()));
        NGUITools.PlaySound(Resources.Load("Sound/buy") as AudioClip, 0.8f);

        if (ReGameController.Instance.worldData.heroShopItem.Contains(heroData))
        {
            ReGameController.Instance.worldData.heroShopItem[ReGameController.Instance.worldData.heroShopItem.IndexOf(heroData)] = null;
            TelephoneUIController.Instance.RefreshTelephoneItem();
        }
        else
        {
            TempShopUIController.Instance.heroShopItem[TempShopUIController.Instance.heroShopItem.IndexOf(heroData)] = null;
            TempShopUIController.Instance.RefreshShopItem(ShopType.HeroType);

        }

    }

    public void BuyItem(ReMedicineData medData)
    {
        // The medicine id comes from its name, and the icon starts at the mouse in world space.
        // One unit is granted per purchase.
        GetItem(new GetResource(ReGameController.Instance.GetMedID(medData.name), 1), UICamera.mainCamera.ScreenToWorldPoint(Input.mousePosition));
        CostItem(new GetResource(0, medData.GetFinalValue()));
        medData.discount = 0;
        NGUITools.PlaySound(Resources.Load("Sound/buy") as AudioClip, 0.8f);

        if (ReGameController.Instance.worldData.medShopItem.Contains(medData))
        {
            ReGameController.Instance.worldData.medShopItem[ReGameController.Instance.worldData.medShopItem.IndexOf(medData)] = null;
            ShopUIController.Instance.RefreshShopItem();
        }
        else
        {
            TempShopUIController.Instance.medShopItem[TempShopUIController.Instance.medShopItem.IndexOf(medData)] = null;
            TempShopUIController.Instance.RefreshShopItem(ShopType.MedType);

        }

    }

    public void BuyItem(ReArmorData armorData)
    {
        GetArmor(armorData, true);
        CostItem(new GetResource(0, armorData.GetFinalValue()));
        armorData.discount = 0;
        NGUITools.PlaySound(Resources.Load("Sound/buy") as AudioClip, 0.8f);

        if (ReGameController.Instance.worldData.armorShopItem.Contains(armorData))
        {
            ReGameController.Instance.worldData.armorShopItem[ReGameController.Instance.worldData.armorShopItem.IndexOf(armorData)] = null;
            ShopUIController.Instance.RefreshShopItem();
        }
        else
        {
            TempShopUIController.Instance.armorShopItem[TempShopUIController.Instance.armorShopItem.IndexOf(armorData)] = null;
            TempShopUIController.Instance.RefreshShopItem(ShopType.ArmorType);
        }
    }

    public void BuyItem(ReWeaponData weaponData)
    {

        GetWeapon(weaponData, true);
        CostItem(new GetResource(0, weaponData.GetFinalValue()));
        weaponData.discount = 0;
        NGUITools.PlaySound(Resources.Load("Sound/buy") as AudioClip, 0.8f);

        if (ReGameController.Instance.worldData.weaponShopItem.Contains(weaponData))
        {
            ReGameController.Instance.worldData.weaponShopItem[ReGameController.Instance.worldData.weaponShopItem.IndexOf(weaponData)] = null;
            ShopUIController.Instance.RefreshShopItem();
        }
        else
        {
            TempShopUIController.Instance.weaponShopItem[TempShopUIController.Instance.weaponShopItem.IndexOf(weaponData)] = null;
            TempShopUIController.Instance.RefreshShopItem(ShopType.WeaponType);

        }
    }


    public void ShowEquipmentShine(int shineID)
    {
        // Shine index 0 is the weapon slot, 1 armor, and 2 and 3 the two decoration slots,
        // matching EquipItem's calls.
        heroDetails.transform.Find("Equipment").Find("Shine" + shineID).gameObject.SetActive(true);
        heroDetails.transform.Find("Equipment").Find("Shine" + shineID).GetComponent<TweenAlpha>().ResetToBeginning();
        heroDetails.transform.Find("Equipment").Find("Shine" + shineID).GetComponent<TweenAlpha>().PlayForward();
        NGUITools.PlaySound(Resources.Load("Sound/CraftButton") as AudioClip, 0.6f);
    }

    #endregion

    #region 装备加减

    //装备：向角色内载入物品
    public void EquipItem(ReWeaponData weapon, Vector3 iconStartPos)
    {
        // With no panel open, nothing is equipped: the hero wearing the weapon is found and shown,
        // the hero list switches to the backup grid if that hero is in backup, and the weapon slot
        // flashes.
        if (nowShowHero == null || nowShowHero.name == String.Empty)
        {

            HeroData equipHero = null;
            for (int i = 0; i < PlayerData.heros.Count; i++)
            {
                if (PlayerData.heros[i].weapon == weapon)
                {
                    equipHero = PlayerData.heros[i];
                    break;
                }
            }

            if (equipHero != null)
            {
                ShowHeroDetail(equipHero);

                if (!HeroList.Instance.backupGrid.activeInHierarchy && PlayerData.backup.Contains(equipHero))
                {
                    HeroList.Instance.ShowBackupButtonClicked();
                }

                ShowEquipmentShine(0);
            }

            return;
        }
        // Re-equipping the worn weapon only flashes the slot. If the shown hero is an NPC, nothing
        // happens.
        if (nowShowHero.weapon == weapon)
        {
            ShowEquipmentShine(0);
        }
        else if (!nowShowHero.isNPC && nowShowHero.weapon != weapon)
        {
            // The weapon is detached from its previous wearer (the first match), the shown hero's
            // old weapon loses its owner name, and the new weapon takes the hero's name. Both
            // heroes are flagged so stats recompute this frame.
            for (int i = 0; i < PlayerData.heros.Count; i++)
            {
                if (PlayerData.heros[i].weapon == weapon)
                {
                    PlayerData.heros[i].weapon.equipHero = String.Empty;
                    PlayerData.heros[i].weapon = null;
                    PlayerData.heros[i].heroDetailDirty = true;
                    break;
                }
            }
            if (nowShowHero.weapon != null)
            {
                nowShowHero.weapon.equipHero = String.Empty;
            }
            nowShowHero.weapon = weapon;
            nowShowHero.weapon.equipHero = nowShowHero.name;

            NGUITools.PlaySound(Resources.Load("Sound/GunReady") as AudioClip);
            nowShowHero.heroDetailDirty = true;



            // A flying icon is spawned on AbovePanel at the drag start and springs to the weapon
            // slot. ignoreTimeScale keeps it moving while the game is paused.
            GameObject itemIcon = NGUITools.AddChild(ReGameController.Instance.AbovePanel.gameObject, RePrefabController.Instance.weaponIconPrefab);
            itemIcon.GetComponent<WeaponIcon>().weaponData = weapon;
            itemIcon.GetComponent<WeaponIcon>().weaponIconType = WeaponIconType.icon;

            itemIcon.GetComponent<TweenAlpha>().PlayForward();
            itemIcon.transform.position = iconStartPos;
            itemIcon.AddComponent<SpringPosition>().ignoreTimeScale = true;
            SpringPosition.Begin(itemIcon, heroDetails.transform.Find("Equipment").Find("Weapon").localPosition + heroDetails.transform.localPosition, GlobalData.EquipIconStrength);
        }
    }

    public void EquipItem(ReArmorData armor, Vector3 iconStartPos)
    {
        // Same flow as the weapon overload, using the armor slot (shine 1) and armor icon prefab.
        if (nowShowHero == null || nowShowHero.name == String.Empty)
        {

            HeroData equipHero = null;
            for (int i = 0; i < PlayerData.heros.Count; i++)
            {
                if (PlayerData.heros[i].armor == armor)
                {
                    equipHero = PlayerData.heros[i];
                    break;
                }
            }
            if (equipHero != null)
            {
                ShowHeroDetail(equipHero);

                if (!HeroList.Instance.backupGrid.activeInHierarchy && PlayerData.backup.Contains(equipHero))
                {
                    HeroList.Instance.ShowBackupButtonClicked();
                }

                ShowEquipmentShine(1);
            }
            return;
        }
        if (nowShowHero.armor == armor)
        {
            ShowEquipmentShine(1);

        }
        else if (!nowShowHero.isNPC && nowShowHero.armor != armor)
        {
            for (int i = 0; i < PlayerData.heros.Count; i++)
            {
                if (PlayerData.heros[i].armor == armor)
                {
                    PlayerData.heros[i].armor.equipHero = String.Empty;
                    PlayerData.heros[i].armor = null;
                    PlayerData.heros[i].heroDetailDirty = true;
                    break;
                }
            }
            if (nowShowHero.armor != null)
            {
                nowShowHero.armor.equipHero = String.Empty;
            }
            nowShowHero.armor = armor;
            nowShowHero.armor.equipHero = nowShowHero.name;



            NGUITools.PlaySound(Resources.Load("Sound/IronArmor") as AudioClip);
            nowShowHero.heroDetailDirty = true;

            GameObject itemIcon = NGUITools.AddChild(ReGameController.Instance.AbovePanel.gameObject, RePrefabController.Instance.armorIconPrefab);
            itemIcon.GetComponent<ArmorIcon>().armorData = armor;
            itemIcon.GetComponent<ArmorIcon>().armorIconType = ArmorIconType.icon;

            itemIcon.GetComponent<TweenAlpha>().PlayForward();
            itemIcon.transform.position = iconStartPos;
            itemIcon.AddComponent<SpringPosition>().ignoreTimeScale = true;
            SpringPosition.Begin(itemIcon, heroDetails.transform.Find("Equipment").Find("Armor").localPosition + heroDetails.transform.localPosition, GlobalData.EquipIconStrength);
        }
    }

    public void EquipItem(ReDecorationData decoration, Vector3 iconStartPos)
    {
        // With no panel open, the wearer is found and shown, and the slot holding the decoration
        // (0 or 1) flashes.
        if (nowShowHero == null || nowShowHero.name == String.Empty)
        {
            HeroData equipHero = null;
            for (int i = 0; i < PlayerData.heros.Count; i++)
            {
                if (PlayerData.heros[i].decoration.Contains(decoration))
                {
                    equipHero = PlayerData.heros[i];
                    break;
                }
            }
            if (equipHero != null)
            {
                ShowHeroDetail(equipHero);

                if (!HeroList.Instance.backupGrid.activeInHierarchy && PlayerData.backup.Contains(equipHero))
                {
                    HeroList.Instance.ShowBackupButtonClicked();
                }



                if (equipHero.decoration[0] == decoration)
                {
                    ShowEquipmentShine(2);
                }
                else if (equipHero.decoration[1] == decoration)
                {
                    ShowEquipmentShine(3);
                }
            }
            return;
        }
        if (nowShowHero.decoration[0] == decoration)
        {
            ShowEquipmentShine(2);
        }
        else if (nowShowHero.decoration[1] == decoration)
        {
            ShowEquipmentShine(3);

        }
        else if (!nowShowHero.isNPC && !nowShowHero.decoration.Contains(decoration))
        {

            // Picks the first empty slot, where empty means null or unnamed. With both slots full
            // the index stays -1 and the wrong-click sound plays.
            int replaceDecoraID = -1;

            for (int i = 0; i < nowShowHero.decoration.Count; i++)
            {
                if (nowShowHero.decoration[i] == null || nowShowHero.decoration[i].name == null || nowShowHero.decoration[i].name == string.Empty)
                {
                    replaceDecoraID = i;
                    break;
                }
            }

            if (replaceDecoraID != -1)
            {
                // Two worn decorations may not share a decorationType. If a filled slot already
                // has this type, equipping is refused with a message even though a slot was free.
                for (int i = 0; i < nowShowHero.decoration.Count; i++)
                {
                    if (nowShowHero.decoration[i] != null && nowShowHero.decoration[i].name != null && nowShowHero.decoration[i].name != string.Empty && nowShowHero.decoration[i].decorationType == decoration.decorationType)
                    {
                        replaceDecoraID = -1;
                        ReGameController.Instance.ShowTextOnMouse("饰品类型不能重复！");
                        break;
                    }
                }
            }



            if (replaceDecoraID != -1)
            {
                // Frees the decoration from any hero already wearing it before placing it in the
                // chosen slot.
                for (int i = 0; i < PlayerData.heros.Count; i++)
                {
                    if (PlayerData.heros[i].decoration.Contains(decoration))
                    {
                        PlayerData.heros[i].decoration[PlayerData.heros[i].decoration.IndexOf(decoration)].equipHero = String.Empty;
                        PlayerData.heros[i].decoration[PlayerData.heros[i].decoration.IndexOf(decoration)] = null;
                        PlayerData.heros[i].heroDetailDirty = true;
                        break;
                    }
                }
                if (nowShowHero.decoration[replaceDecoraID] != null)
                {
                    nowShowHero.decoration[replaceDecoraID].equipHero = String.Empty;
                }
                nowShowHero.decoration[replaceDecoraID] = decoration;
                nowShowHero.decoration[replaceDecoraID].equipHero = nowShowHero.name;



                NGUITools.PlaySound(Resources.Load("Sound/Rock") as AudioClip);
                nowShowHero.heroDetailDirty = true;


                GameObject itemIcon = NGUITools.AddChild(ReGameController.Instance.AbovePanel.gameObject, RePrefabController.Instance.decorationIconPrefab);
                itemIcon.GetComponent<DecorationIcon>().decorationData = decoration;
                itemIcon.GetComponent<DecorationIcon>().decorationIconType = DecorationIconType.icon;

                itemIcon.GetComponent<TweenAlpha>().PlayForward();
                itemIcon.transform.position = iconStartPos;
                itemIcon.AddComponent<SpringPosition>().ignoreTimeScale = true;
                // The icon target is the "Decoration" child for the slot index, such as
                // Decoration1.
                SpringPosition.Begin(itemIcon, heroDetails.transform.Find("Equipment").Find("Decoration" + replaceDecoraID.ToString()).localPosition + heroDetails.transform.localPosition, GlobalData.EquipIconStrength);
            }
            else
            {
                NGUITools.PlaySound(Resources.Load("Sound/WrongClick") as AudioClip, 1);
            }
        }
    }


    public void StartTweenItemIcon(ReWeaponData weapon, Vector3 iconStartPos, Vector3 iconEndPos)
    {
        // The same flying icon as EquipItem, but parented to MostTopPanel and sent to any end
        // position; used for unequip and popup dismissal.
        GameObject itemIcon = NGUITools.AddChild(ReGameController.Instance.MostTopPanel.gameObject, RePrefabController.Instance.weaponIconPrefab);
        itemIcon.GetComponent<WeaponIcon>().weaponData = weapon;
        itemIcon.GetComponent<WeaponIcon>().weaponIconType = WeaponIconType.icon;

        itemIcon.GetComponent<TweenAlpha>().PlayForward();
        itemIcon.transform.position = iconStartPos;
        itemIcon.AddComponent<SpringPosition>().ignoreTimeScale = true;
        SpringPosition.Begin(itemIcon, iconEndPos, GlobalData.EquipIconStrength);
    }

    public void StartTweenItemIcon(ReArmorData armor, Vector3 iconStartPos, Vector3 iconEndPos)
    {
        GameObject itemIcon = NGUITools.AddChild(ReGameController.Instance.MostTopPanel.gameObject, RePrefabController.Instance.armorIconPrefab);
        itemIcon.GetComponent<ArmorIcon>().armorData = armor;
        itemIcon.GetComponent<ArmorIcon>().armorIconType = ArmorIconType.icon;

        itemIcon.GetComponent<TweenAlpha>().PlayForward();
        itemIcon.transform.position = iconStartPos;
        itemIcon.AddComponent<SpringPosition>().ignoreTimeScale = true;
        SpringPosition.Begin(itemIcon, iconEndPos, GlobalData.EquipIconStrength);
    }

    public void StartTweenItemIcon(ReDecorationData decoration, Vector3 iconStartPos, Vector3 iconEndPos)
    {
        GameObject itemIcon = NGUITools.AddChild(ReGameController.Instance.MostTopPanel.gameObject, RePrefabController.Instance.decorationIconPrefab);
        itemIcon.GetComponent<DecorationIcon>().decorationData = decoration;
        itemIcon.GetComponent<DecorationIcon>().decorationIconType = DecorationIconType.icon;

        itemIcon.GetComponent<TweenAlpha>().PlayForward();
        itemIcon.transform.position = iconStartPos;
        itemIcon.AddComponent<SpringPosition>().ignoreTimeScale = true;
        SpringPosition.Begin(itemIcon, iconEndPos, GlobalData.EquipIconStrength);
    }

    //装备：向背包里载入物品
    public void UnEquipItem(ReWeaponData weapon, Vector3 iconStartPos)
    {
        // Works only for a shown player hero while the local map is hidden. The weapon is cleared
        // only if the hero actually wears it, but the icon flies to bag tab 0 and the bag opens on
        // that tab either way.
        if (nowShowHero != null && !nowShowHero.isNPC && !ReGameController.Instance.localMap.activeInHierarchy)
        {
            NGUITools.PlaySound(Resources.Load("Sound/GunReady") as AudioClip);
            if (nowShowHero.weapon == weapon)
            {
                nowShowHero.weapon.equipHero = String.Empty;
                nowShowHero.weapon = null;
            }
            nowShowHero.heroDetailDirty = true;

            StartTweenItemIcon(weapon, iconStartPos, totalListTab[0].transform.localPosition);

            Instance.ShowBagUI(0);
        }
    }

    public void UnEquipItem(ReArmorData armor, Vector3 iconStartPos)
    {
        // Armor version: clears the armor if worn, flies to tab 1 and opens it.
        if (nowShowHero != null && !nowShowHero.isNPC && !ReGameController.Instance.localMap.activeInHierarchy)
        {
            NGUITools.PlaySound(Resources.Load("Sound/IronArmor") as AudioClip);

            if (nowShowHero.armor == armor)
            {
                nowShowHero.armor.equipHero = String.Empty;
                nowShowHero.armor = null;
            }
            nowShowHero.heroDetailDirty = true;

            StartTweenItemIcon(armor, iconStartPos, totalListTab[1].transform.localPosition);


            Instance.ShowBagUI(1);
        }
    }

    public void UnEquipItem(ReDecorationData decoration, Vector3 iconStartPos)
    {
        // Decoration version: clears whichever slot holds it, flies to tab 2 and opens it.
        if (nowShowHero != null && !nowShowHero.isNPC && !ReGameController.Instance.localMap.activeInHierarchy)
        {
            NGUITools.PlaySound(Resources.Load("Sound/Rock") as AudioClip);

            if (nowShowHero.decoration.Contains(decoration))
            {
                nowShowHero.decoration[nowShowHero.decoration.IndexOf(decoration)].equipHero = String.Empty;
                nowShowHero.decoration[nowShowHero.decoration.IndexOf(decoration)] = null;
            }
            nowShowHero.heroDetailDirty = true;

            StartTweenItemIcon(decoration, iconStartPos, totalListTab[2].transform.localPosition);

            Instance.ShowBagUI(2);

        }
    }

    //装备，丢弃物品
    public void AbandonItem(ReWeaponData weapon)
    {
        // Unequips the first wearer and removes the weapon from the main list only; the temp list
        // is not touched. The last abandoned item is recorded in ReGameController after its
        // previous record is cleared. In sell mode the payout is (int)(value * SellPriceRate), for
        // example 150 * 0.5 = 75, credited through GetItem, so it goes to temp money on the local
        // map.
        for (int i = 0; i < PlayerData.heros.Count; i++)
        {
            if (PlayerData.heros[i].weapon == weapon)
            {
                PlayerData.heros[i].weapon = null;
                PlayerData.heros[i].heroDetailDirty = true;
                break;
            }
        }
        weapon.equipHero = null;
        PlayerData.weapons.Remove(weapon);
        if (TotalList.Instance != null)
        {
            TotalList.Instance.listDirty = true;
        }



        ReGameController.Instance.ClearTempSellData();
        ReGameController.Instance.tempSellWeapon = weapon;


        if (CursorManager.Instance.cursorType == CursorType.sell)
        {
            ReGameController.Instance.tempSellMoney = (int)(weapon.value * GlobalData.SellPriceRate);
            GetItem(new GetResource(0, (int)(weapon.value * GlobalData.SellPriceRate)), UICamera.mainCamera.ScreenToWorldPoint(Input.mousePosition));
            NGUITools.PlaySound(Resources.Load("Sound/buy") as AudioClip);

        }
        else if (CursorManager.Instance.cursorType == CursorType.throwaway)
        {
            NGUITools.PlaySound(Resources.Load("Sound/MaterialLittle") as AudioClip);
        }

    }

    public void AbandonItem(ReArmorData armor)
    {
        // Same flow as the weapon overload, for armor.
        for (int i = 0; i < PlayerData.heros.Count; i++)
        {
            if (PlayerData.heros[i].armor == armor)
            {
                PlayerData.heros[i].armor = null;
                PlayerData.heros[i].heroDetailDirty = true;
                break;
            }
        }
        armor.equipHero = null;
        PlayerData.armors.Remove(armor);
        if (TotalList.Instance != null)
        {
            TotalList.Instance.listDirty = true;
        }

        ReGameController.Instance.ClearTempSellData();
        ReGameController.Instance.tempSellArmor = armor;

        if (CursorManager.Instance.cursorType == CursorType.sell)
        {
            ReGameController.Instance.tempSellMoney = (int)(armor.value * GlobalData.SellPriceRate);
            GetItem(new GetResource(0, (int)(armor.value * GlobalData.SellPriceRate)), UICamera.mainCamera.ScreenToWorldPoint(Input.mousePosition));
            NGUITools.PlaySound(Resources.Load("Sound/buy") as AudioClip);

        }
        else if (CursorManager.Instance.cursorType == CursorType.throwaway)
        {
            NGUITools.PlaySound(Resources.Load("Sound/MaterialLittle") as AudioClip);
        }

    }

    public void AbandonItem(ReDecorationData decoration)
    {
        // Same flow for decorations, nulling whichever slot held it.
        for (int i = 0; i < PlayerData.heros.Count; i++)
        {
            if (PlayerData.heros[i].decoration.Contains(decoration))
            {
                PlayerData.heros[i].decoration[PlayerData.heros[i].decoration.IndexOf(decoration)] = null;
                PlayerData.heros[i].heroDetailDirty = true;
                break;
            }
        }
        decoration.equipHero = null;
        PlayerData.decorations.Remove(decoration);
        if (TotalList.Instance != null)
        {
            TotalList.Instance.listDirty = true;
        }

        ReGameController.Instance.ClearTempSellData();
        ReGameController.Instance.tempSellDecoration = decoration;

        if (CursorManager.Instance.cursorType == CursorType.sell)
        {
            ReGameController.Instance.tempSellMoney = (int)(decoration.value * GlobalData.SellPriceRate);
            GetItem(new GetResource(0, (int)(decoration.value * GlobalData.SellPriceRate)), UICamera.mainCamera.ScreenToWorldPoint(Input.mousePosition));
            NGUITools.PlaySound(Resources.Load("Sound/buy") as AudioClip);

        }
        else if (CursorManager.Instance.cursorType == CursorType.throwaway)
        {
            NGUITools.PlaySound(Resources.Load("Sound/MaterialLittle") as AudioClip);
        }

    }
    #endregion
    #region 角色操作：换队形，获取物品
    //角色：换队形
    public void ExchangeFormation(int ID1, int ID2)
    {
        // Swaps two formation slots by index; both must be valid indices.
        HeroData tempHero = PlayerData.formation[ID2];
        PlayerData.formation[ID2] = PlayerData.formation[ID1];
        PlayerData.formation[ID1] = tempHero;
    }


    //增加武器
    public void GetWeapon(ReWeaponData weaponData)
    {
        // Overloads without showSpeItem grant silently.
        GetWeapon(weaponData, false);
    }
    public void GetWeapon(ReWeaponData weaponData, bool showSpeItem)
    {
        // On the local map the weapon goes to the temp list with a temp icon and stays
        // unidentified until ManageTempResource commits it. Elsewhere it goes straight to the main
        // list, identified.
        if (ReGameController.Instance.localMap.activeInHierarchy)
        {
            PlayerData.tempWeapons.Add(weaponData);
            TempListController.Instance.AddNewTempIcon(weaponData);
        }
        else
        {
            PlayerData.weapons.Add(weaponData);
            weaponData.identified = true;
        }
        if (TotalList.Instance != null)
        {
            TotalList.Instance.listDirty = true;
        }

        if (showSpeItem)
        {
            ShowGetSpeItem(weaponData);
        }
        // getTime is the TotalGameTime pref formatted "0000.00", so 123.456 becomes "0123.46".
        weaponData.getTime = ReGameDataController.playerPrefData.playerPrefData.GetFloat("TotalGameTime").ToString("0000.00");
        weaponData.isNew = true;
        // Marks this weapon id as collected in the player prefs.
        ReGameDataController.playerPrefData.playerPrefData.SetKey("WeaponCollectionID" + weaponData.weaponID, "1");
    }

    public void GetArmor(ReArmorData armorData)
    {
        GetArmor(armorData, false);
    }
    //增加防具
    public void GetArmor(ReArmorData armorData, bool showSpeItem)
    {
        // Armor follows the same temp or main routing as GetWeapon.
        if (ReGameController.Instance.localMap.activeInHierarchy)
        {
            PlayerData.tempArmors.Add(armorData);
            TempListController.Instance.AddNewTempIcon(armorData);
        }
        else
        {
            PlayerData.armors.Add(armorData);
            armorData.identified = true;
        }
        if (TotalList.Instance != null)
        {
            TotalList.Instance.listDirty = true;

        }

        if (showSpeItem)
        {
            ShowGetSpeItem(armorData);
        }
        armorData.getTime = ReGameDataController.playerPrefData.playerPrefData.GetFloat("TotalGameTime").ToString("0000.00");
        armorData.isNew = true;
        ReGameDataController.playerPrefData.playerPrefData.SetKey("ArmorCollectionID" + armorData.armorID, "1");
    }

    public void GetDecoration(ReDecorationData decorationData)
    {
        GetDecoration(decorationData, false);
    }
    //增加装饰
    public void GetDecoration(ReDecorationData decorationData, bool showSpeItem)
    {
        // Decorations follow the same routing, without a collection key.
        if (ReGameController.Instance.localMap.activeInHierarchy)
        {
            PlayerData.tempDecorations.Add(decorationData);
            TempListController.Instance.AddNewTempIcon(decorationData);
        }
        else
        {
            PlayerData.decorations.Add(decorationData);
            decorationData.identified = true;
        }
        if (TotalList.Instance != null)
        {
            TotalList.Instance.listDirty = true;

        }
        if (showSpeItem)
        {
            ShowGetSpeItem(decorationData);
        }
        decorationData.getTime = ReGameDataController.playerPrefData.playerPrefData.GetFloat("TotalGameTime").ToString("0000.00");
        decorationData.isNew = true;
    }

    //增加角色
    public void GetHero(HeroData heroData)
    {
        GetHero(heroData, false);
    }
    public void GetHero(HeroData heroData, bool showSpeItem)
    {
        // The hero becomes a player hero and enters both heros and backup. Any equipment it
        // carried is granted to inventory (temp pools on the local map) and its slots are cleared,
        // so purchased or recruited heroes arrive unequipped.
        heroData.isNPC = false;
        PlayerData.heros.Add(heroData);
        PlayerData.backup.Add(heroData);
        heroData.heroDetailDirty = true;
        if (showSpeItem)
        {
            ShowGetSpeItem(heroData);
        }


        if (heroData.weapon != null && heroData.weapon.name != null && heroData.weapon.name != string.Empty)
        {
            GetWeapon(heroData.weapon);
            heroData.weapon = null;
        }
        if (heroData.armor != null && heroData.armor.name != null && heroData.armor.name != string.Empty)
        {
            GetArmor(heroData.armor);
            heroData.armor = null;
        }
        for (int i = 0; i < heroData.decoration.Count; i++)
        {
            if (heroData.decoration[i] != null && heroData.decoration[i].name != null && heroData.decoration[i].name != string.Empty)
            {
                GetDecoration(heroData.decoration[i]);
            }
            // Every decoration slot is set to null, blank ones included.
            heroData.decoration[i] = null;
        }


        // ForceAlive runs after the equipment is stripped.
        heroData.ForceAlive();

        // Marks the job as collected by id. Outside the demo and show versions the job name is
        // also stored as a pref key.
        ReGameDataController.playerPrefData.playerPrefData.SetKey("JobCollectionID" + ReGameDataController.Instance.GetJobData(heroData.jobName).id, "1");
        if (ReGameDataController.Instance.Version != Version.DemoVersion && ReGameDataController.Instance.Version != Version.SpeShowVersion)
            ReGameDataController.playerPrefData.playerPrefData.SetKey(heroData.jobName, "true");
    }
    #endregion
    #region 显示物品

    public void SetParticleColor(GameObject anim, Color targetColor)
    {
        // Legacy ParticleAnimator: every keyframe takes the target color but keeps its own alpha.
        // Otherwise a ParticleSystem gets the color as its start color. Other objects are left
        // unchanged.
        if (anim.GetComponent<ParticleAnimator>() != null)
        {
            Color[] cs = anim.GetComponent<ParticleAnimator>().colorAnimation;
            for (int i = 0; i < cs.Length; i++)
            {
                cs[i] = targetColor;
                cs[i].a = anim.GetComponent<ParticleAnimator>().colorAnimation[i].a;
            }
            anim.GetComponent<ParticleAnimator>().colorAnimation = cs;
        }
        else if (anim.GetComponent<ParticleSystem>() != null)
        {
            anim.GetComponent<ParticleSystem>().startColor = targetColor;
        }
    }

    private IEnumerator ShowSpeAfterTime(GameObject spePrefab, float delayTime, Color targetColor)
    {
        // Waits in real time, so the delayed effects still appear when timeScale is 0.
        yield return new WaitForSecondsRealtime(delayTime);
        SetParticleColor(NGUITools.AddChild(speShowPanel, spePrefab), targetColor);
    }

    //获得特殊物品图标（包含关卡物品，材料，获得队员）
    public void ShowGetSpeItem(CarPartAndWeaponUnlockData recipeData, bool isCarPart)
    {
        // Builds a display item from the recipe with the generator. Its level picks the rarity
        // color at rareData[lv + 1]. The bonus effect plays at once, and spark and hit effects
        // follow after 0.85 s.
        int tempLv = 0;
        if (isCarPart)
        {
            ShowSpeShowPanel(0, LTLocalization.GetText("获得车辆配件蓝图"));
            GameObject temp = NGUITools.AddChild(speShowPanel.transform.Find("GetItem").Find("Icon").gameObject, RePrefabController.Instance.carPartIconPrefab);
            temp.transform.localScale = Vector3.one * 1.2f;
            temp.GetComponent<CarPartIcon>().carPartData = ReGameController.Instance.CarPartGenerator(recipeData.recipe);
            temp.GetComponent<CarPartIcon>().carPartIconType = CarPartIconType.show;
            tempLv = temp.GetComponent<CarPartIcon>().carPartData.lv;
        }
        else
        {
            ShowSpeShowPanel(0, LTLocalization.GetText("获得车载武器"));
            GameObject temp = NGUITools.AddChild(speShowPanel.transform.Find("GetItem").Find("Icon").gameObject, RePrefabController.Instance.carWeaponIconPrefab);
            temp.transform.localScale = Vector3.one * 1.2f;
            temp.GetComponent<CarWeaponIcon>().carWeaponData = ReGameController.Instance.CarWeaponGenerator(recipeData.recipe);
            temp.GetComponent<CarWeaponIcon>().carWeaponIconType = CarPartIconType.show;
            tempLv = temp.GetComponent<CarWeaponIcon>().carWeaponData.lv;
        }
        SetParticleColor(NGUITools.AddChild(speShowPanel, RePrefabController.Instance.speBonus), ReGameController.Instance.rareData[tempLv + 1].rareColor);
        StartCoroutine(ShowSpeAfterTime(RePrefabController.Instance.sparkSpePrefab, 0.85f, ReGameController.Instance.rareData[tempLv + 1].rareColor));
        StartCoroutine(ShowSpeAfterTime(RePrefabController.Instance.hitAirSpePrefab, 0.85f, ReGameController.Instance.rareData[tempLv + 1].rareColor));
        NGUITools.PlaySound(Resources.Load("Sound/ShowSpeIcon") as AudioClip);
    }

    public void ShowGetSpeItem(FoodRecipe foodRecipe)
    {
        // Food recipes use the same effect set, colored by rareData[food lv + 1].
        ShowSpeShowPanel(0, LTLocalization.GetText("获得食谱"));
        GameObject temp = NGUITools.AddChild(speShowPanel.transform.Find("GetItem").Find("Icon").gameObject, RePrefabController.Instance.foodRecipePrefab);
        temp.transform.localScale = Vector3.one * 1.2f;
        temp.GetComponent<FoodIcon>().foodData = ReGameDataController.Instance.GetFoodData(foodRecipe.name);
        temp.GetComponent<FoodIcon>().foodIconType = FoodIconType.show;

        SetParticleColor(NGUITools.AddChild(speShowPanel, RePrefabController.Instance.speBonus), ReGameController.Instance.rareData[ReGameDataController.Instance.GetFoodData(foodRecipe.name).lv + 1].rareColor);
        StartCoroutine(ShowSpeAfterTime(RePrefabController.Instance.sparkSpePrefab, 0.85f, ReGameController.Instance.rareData[ReGameDataController.Instance.GetFoodData(foodRecipe.name).lv + 1].rareColor));
        StartCoroutine(ShowSpeAfterTime(RePrefabController.Instance.hitAirSpePrefab, 0.85f, ReGameController.Instance.rareData[ReGameDataController.Instance.GetFoodData(foodRecipe.name).lv + 1].rareColor));
        NGUITools.PlaySound(Resources.Load("Sound/ShowSpeIcon") as AudioClip);
    }

    public void ShowGetSpeItem(ReWeaponData weaponData)
    {

        // The title replaces #RareName# with the localized rarity name. Equipment indexes rareData
        // by rareLv directly, unlike the lv + 1 used for recipes and heroes.
        ShowSpeShowPanel(0, LTLocalization.GetText("获得#RareName#武器").Replace("#RareName#", LTLocalization.GetText(ReGameController.Instance.rareData[weaponData.rareLv].rareName)));
        GameObject temp = NGUITools.AddChild(speShowPanel.transform.Find("GetItem").Find("Icon").gameObject, RePrefabController.Instance.weaponIconPrefab);
        temp.GetComponent<WeaponIcon>().weaponData = weaponData;
        temp.GetComponent<WeaponIcon>().weaponIconType = WeaponIconType.show;

        SetParticleColor(NGUITools.AddChild(speShowPanel, RePrefabController.Instance.speBonus), ReGameController.Instance.rareData[weaponData.rareLv].rareColor);
        StartCoroutine(ShowSpeAfterTime(RePrefabController.Instance.sparkSpePrefab, 0.85f, ReGameController.Instance.rareData[weaponData.rareLv].rareColor));
        StartCoroutine(ShowSpeAfterTime(RePrefabController.Instance.hitAirSpePrefab, 0.85f, ReGameController.Instance.rareData[weaponData.rareLv].rareColor));
        NGUITools.PlaySound(Resources.Load("Sound/ShowSpeIcon") as AudioClip);
        // Rarity 6 adds the legend impact effect and a delayed drop sound.
        if (weaponData.rareLv == 6)
        {
            NGUITools.AddChild(speShowPanel.gameObject, RePrefabController.Instance.impactLegendSpePrefab);

            StartCoroutine(ReGameController.Instance.PlaySoundDelay("Sound/LegendDrop", 0.8f, 0.5f));
        }
    }

    /// <summary>
    /// Same layout as the weapon popup, with the armor icon.
    /// </summary>
    public void ShowGetSpeItem(ReArmorData armorData)
    {
        ShowSpeShowPanel(0, LTLocalization.GetText("获得#RareName#防具").Replace("#RareName#", LTLocalization.GetText(ReGameController.Instance.rareData[armorData.rareLv].rareName)));
        GameObject temp = NGUITools.AddChild(speShowPanel.transform.Find("GetItem").Find("Icon").gameObject, RePrefabController.Instance.armorIconPrefab);
        temp.GetComponent<ArmorIcon>().armorData = armorData;
        temp.GetComponent<ArmorIcon>().armorIconType = ArmorIconType.show;

        SetParticleColor(NGUITools.AddChild(speShowPanel, RePrefabController.Instance.speBonus), ReGameController.Instance.rareData[armorData.rareLv].rareColor);
        StartCoroutine(ShowSpeAfterTime(RePrefabController.Instance.sparkSpePrefab, 0.85f, ReGameController.Instance.rareData[armorData.rareLv].rareColor));
        StartCoroutine(ShowSpeAfterTime(RePrefabController.Instance.hitAirSpePrefab, 0.85f, ReGameController.Instance.rareData[armorData.rareLv].rareColor));
        NGUITools.PlaySound(Resources.Load("Sound/ShowSpeIcon") as AudioClip);

        if (armorData.rareLv == 6)
        {
            NGUITools.AddChild(speShowPanel.gameObject, RePrefabController.Instance.impactLegendSpePrefab);

            StartCoroutine(ReGameController.Instance.PlaySoundDelay("Sound/LegendDrop", 0.8f, 0.5f));
        }
    }

    /// <summary>
    /// Same layout as the weapon popup, with the decoration icon.
    /// </summary>
    public void ShowGetSpeItem(ReDecorationData decorationData)
    {
        ShowSpeShowPanel(0, LTLocalization.GetText("获得#RareName#饰品").Replace("#RareName#", LTLocalization.GetText(ReGameController.Instance.rareData[decorationData.rareLv].rareName)));
        GameObject temp = NGUITools.AddChild(speShowPanel.transform.Find("GetItem").Find("Icon").gameObject, RePrefabController.Instance.decorationIconPrefab);
        temp.GetComponent<DecorationIcon>().decorationData = decorationData;
        temp.GetComponent<DecorationIcon>().decorationIconType = DecorationIconType.show;

        SetParticleColor(NGUITools.AddChild(speShowPanel, RePrefabController.Instance.speBonus), ReGameController.Instance.rareData[decorationData.rareLv].rareColor);
        StartCoroutine(ShowSpeAfterTime(RePrefabController.Instance.sparkSpePrefab, 0.85f, ReGameController.Instance.rareData[decorationData.rareLv].rareColor));
        StartCoroutine(ShowSpeAfterTime(RePrefabController.Instance.hitAirSpePrefab, 0.85f, ReGameController.Instance.rareData[decorationData.rareLv].rareColor));
        NGUITools.PlaySound(Resources.Load("Sound/ShowSpeIcon") as AudioClip);
        if (decorationData.rareLv == 6)
        {
            NGUITools.AddChild(speShowPanel.gameObject, RePrefabController.Instance.impactLegendSpePrefab);

            StartCoroutine(ReGameController.Instance.PlaySoundDelay("Sound/LegendDrop", 0.8f, 0.5f));
        }
    }

    /// <summary>
    /// Adds a component of the source's type to target and copies every public field value via
    /// reflection. Properties and non-public fields are not copied.
    /// </summary>
    public void CopyComponentToObj(TweenRotation source, GameObject target)
    {
        System.Type type = source.GetType();
        Component copy = target.AddComponent(type);
        System.Reflection.FieldInfo[] fields = type.GetFields();
        foreach (System.Reflection.FieldInfo field in fields)
        {
            field.SetValue(copy, field.GetValue(source));
        }
    }

    /// <summary>
    /// Hero popups use type -2, which starts no rotation on the Icon container. Instead each icon
    /// gets its own copy of the container's TweenRotation. The hero icon comes first, followed by
    /// any equipment it still carries.
    /// </summary>
    public void ShowGetSpeItem(HeroData heroData)
    {
        ShowSpeShowPanel(-2, LTLocalization.GetText("获得队员"));
        GameObject temp = NGUITools.AddChild(speShowPanel.transform.Find("GetItem").Find("Icon").gameObject, RePrefabController.Instance.heroIconPrefab);
        temp.GetComponent<HeroIcon>().heroData = heroData;
        temp.GetComponent<HeroIcon>().heroIconType = HeroIconType.show;
        //copy rotation component
        CopyComponentToObj(speShowPanel.transform.Find("GetItem").Find("Icon").GetComponent<TweenRotation>(), temp);
        temp.GetComponent<TweenRotation>().PlayForward();

        if (heroData.weapon != null && heroData.weapon.name != null && heroData.weapon.name != string.Empty)
        {
            temp = NGUITools.AddChild(speShowPanel.transform.Find("GetItem").Find("Icon").gameObject, RePrefabController.Instance.weaponIconPrefab);
            temp.GetComponent<WeaponIcon>().weaponData = heroData.weapon;
            temp.GetComponent<WeaponIcon>().weaponIconType = WeaponIconType.show;
            //copy rotation component
            CopyComponentToObj(speShowPanel.transform.Find("GetItem").Find("Icon").GetComponent<TweenRotation>(), temp);
            temp.GetComponent<TweenRotation>().PlayForward();
            speShowPanel.transform.Find("GetItem").Find("Icon").GetComponent<UITable>().repositionNow = true;
        }
        if (heroData.armor != null && heroData.armor.name != null && heroData.armor.name != string.Empty)
        {
            temp = NGUITools.AddChild(speShowPanel.transform.Find("GetItem").Find("Icon").gameObject, RePrefabController.Instance.armorIconPrefab);
            temp.GetComponent<ArmorIcon>().armorData = heroData.armor;
            temp.GetComponent<ArmorIcon>().armorIconType = ArmorIconType.show;
            //copy rotation component
            CopyComponentToObj(speShowPanel.transform.Find("GetItem").Find("Icon").GetComponent<TweenRotation>(), temp);
            temp.GetComponent<TweenRotation>().PlayForward();
            speShowPanel.transform.Find("GetItem").Find("Icon").GetComponent<UITable>().repositionNow = true;
        }
        for (int i = 0; i < heroData.decoration.Count; i++)
        {
            if (heroData.decoration[i] != null && heroData.decoration[i].name != null && heroData.decoration[i].name != string.Empty)
            {
                temp = NGUITools.AddChild(speShowPanel.transform.Find("GetItem").Find("Icon").gameObject, RePrefabController.Instance.decorationIconPrefab);
                temp.GetComponent<DecorationIcon>().decorationData = heroData.decoration[i];
                temp.GetComponent<DecorationIcon>().decorationIconType = DecorationIconType.show;
                //copy rotation component
                CopyComponentToObj(speShowPanel.transform.Find("GetItem").Find("Icon").GetComponent<TweenRotation>(), temp);
                temp.GetComponent<TweenRotation>().PlayForward();
                speShowPanel.transform.Find("GetItem").Find("Icon").GetComponent<UITable>().repositionNow = true;
            }
        }
        // With only the hero icon, the table is disabled so it does not reposition a single child.
        // UnshowGetSpeItem turns it back on.
        if (speShowPanel.transform.Find("GetItem").Find("Icon").childCount <= 1)
        {
            speShowPanel.transform.Find("GetItem").Find("Icon").GetComponent<UITable>().enabled = false;
        }

        // Hero rarity color is rareData[star + 1]; 5 stars adds the legend effect.
        SetParticleColor(NGUITools.AddChild(speShowPanel, RePrefabController.Instance.speBonus), ReGameController.Instance.rareData[heroData.star + 1].rareColor);
        StartCoroutine(ShowSpeAfterTime(RePrefabController.Instance.sparkSpePrefab, 0.85f, ReGameController.Instance.rareData[heroData.star + 1].rareColor));
        StartCoroutine(ShowSpeAfterTime(RePrefabController.Instance.hitAirSpePrefab, 0.85f, ReGameController.Instance.rareData[heroData.star + 1].rareColor));
        NGUITools.PlaySound(Resources.Load("Sound/ShowSpeIcon") as AudioClip);

        if (heroData.star == 5)
        {
            NGUITools.AddChild(speShowPanel.gameObject, RePrefabController.Instance.impactLegendSpePrefab);

            StartCoroutine(ReGameController.Instance.PlaySoundDelay("Sound/LegendDrop", 0.8f, 0.5f));
        }
    }

    //深陷绝境，必死无疑的队员
    public void ShowSpeHeroDie(HeroData heroData)
    {
        // Shows the death popup, then moves the hero to deadHeros and out of heros, formation and
        // backup. AllHeroDetailDirty makes the remaining heroes recompute, so leader and supply
        // totals follow.
        ShowSpeShowPanel(-1, LTLocalization.GetText("队员") + (ReGameDataController.Instance.Version == Version.CheckVersion ? "重伤撤离！原因" : LTLocalization.GetText("伤重不治！原因")) + heroData.deadReason);
        GameObject temp = NGUITools.AddChild(speShowPanel.transform.Find("GetItem").Find("Icon").gameObject, RePrefabController.Instance.heroIconPrefab);
        temp.GetComponent<HeroIcon>().heroData = heroData;
        temp.GetComponent<HeroIcon>().heroIconType = HeroIconType.show;
        NGUITools.AddChild(speShowPanel, RePrefabController.Instance.speBonus);
        NGUITools.PlaySound(Resources.Load("Sound/BigFail") as AudioClip);


        PlayerData.deadHeros.Add(heroData);
        PlayerData.heros.Remove(heroData);
        PlayerData.formation.Remove(heroData);
        PlayerData.backup.Remove(heroData);
        HeroList.Instance.gridDirty = true;

        if (PlayerArmy.Instance != null)
        {
            PlayerArmy.Instance.RefreshArmy();

        }



        AllHeroDetailDirty = true;
    }

    public void ShowGetSpeItem(TacticData tacticData)
    {
        // Tactic popups show the icon with the bonus effect, uncolored and without delayed
        // effects.
        ShowSpeShowPanel(0, LTLocalization.GetText("战术卡等级提升！"));
        GameObject temp = NGUITools.AddChild(speShowPanel.transform.Find("GetItem").Find("Icon").gameObject, RePrefabController.Instance.tacticIconPrefab);
        temp.GetComponent<TacticIcon>().tacticData = tacticData;
        temp.GetComponent<TacticIcon>().tacticIconType = TacticIconType.show;
        NGUITools.AddChild(speShowPanel, RePrefabController.Instance.speBonus);
        NGUITools.PlaySound(Resources.Load("Sound/ShowSpeIcon") as AudioClip);
    }

    public void ShowGetSpeItem(DiplomacyForceData diplomacyForceData)
    {
        // Type 3 uses the picture-and-text layout. The sprite is named after the force, and the
        // literal "\n" sequences in the description become line breaks.
        ShowSpeShowPanel(3, LTLocalization.GetText("解锁外交通讯频道") + ": " + LTLocalization.GetText(diplomacyForceData.name));
        NGUITools.AddChild(speShowPanel, RePrefabController.Instance.speBonus);
        speShowPanel.transform.Find("PicAndText").Find("Sprite").GetComponent<UISprite>().spriteName = diplomacyForceData.name;
        speShowPanel.transform.Find("PicAndText").Find("Sprite").GetComponent<UISprite>().MakePixelPerfect();
        speShowPanel.transform.Find("PicAndText").Find("Sprite").localScale = Vector3.one * 0.6f;
        speShowPanel.transform.Find("PicAndText").Find("Label").GetComponent<UILabel>().text = LTLocalization.GetText(ReGameDataController.Instance.GetLoadingText(diplomacyForceData.name).describe).Replace("\\n", "\n");
        NGUITools.PlaySound(Resources.Load("Sound/Radar") as AudioClip);
    }

    public void ShowFinishSearchLocal(bool finished)
    {
        // Without a resist change, a failed search changes no resist strength.
        ShowFinishSearchLocal(finished, 0);
    }

    public void ShowFinishSearchLocal(bool finished, int changeResist)
    {
        // Result screen for a local search. The title is built from map size, area type and
        // outcome. Failure recolors the screen, hides the rewards and applies changeResist.
        // Success handles the building, any government army and first-time rewards. In both cases
        // temp gains are listed, then committed or dropped, and formation heroes may roll a
        // permanent modifier.
        ShowSpeShowPanel(2, LTLocalization.GetText(ReGameController.Instance.localSizeData[ReGameController.Instance.worldData.playerPoint.mapSizeID].sizeName)
            + GlobalData.GetMiddleSpace() + LTLocalization.GetText(ReGameController.Instance.areaTypeData[ReGameController.Instance.worldData.playerPoint.areaType].typeName) + " "
            + (finished ? LTLocalization.GetText("探索完成！") : LTLocalization.GetText("探索失败！")));

        if (!finished)
        {
            speShowPanel.transform.Find("FinishSearchObj").Find("Title").GetComponent<UILabel>().gradientTop = Color.white;
            speShowPanel.transform.Find("FinishSearchObj").Find("Title").GetComponent<UILabel>().gradientBottom = new Color(72f / 255, 56f / 255, 56f / 255);
            speShowPanel.transform.Find("FinishSearchObj").Find("Title").Find("TitleBack").GetComponent<UISprite>().color = new Color(200f / 255, 22f / 255, 22f / 255);
            speShowPanel.transform.Find("FinishSearchObj").Find("SubTitle").GetComponent<UILabel>().text = LTLocalization.GetText("本次搜集的以下资源已丢失！");
            speShowPanel.transform.Find("FinishSearchObj").Find("SubTitle").GetComponent<UILabel>().color = Color.red;
            speShowPanel.transform.Find("FinishSearchObj").Find("FailBack").gameObject.SetActive(true);
            speShowPanel.transform.Find("FinishSearchObj").Find("FinishReward").gameObject.SetActive(false);

            speShowPanel.transform.Find("FinishSearchObj").Find("House").gameObject.SetActive(false);

            speShowPanel.transform.Find("FinishSearchObj").Find("GovArmySprite").gameObject.SetActive(false);

            // On failure, a nonzero changeResist is applied to resist strength and shown in the
            // negative color.
            if (changeResist != 0)
            {
                speShowPanel.transform.Find("FinishSearchObj").Find("ResistStrength").gameObject.SetActive(true);
                ReGameController.Instance.ChangeResistStrength(changeResist);
                speShowPanel.transform.Find("FinishSearchObj").Find("ResistStrength").GetComponent<UILabel>().text = changeResist.ToString();
                speShowPanel.transform.Find("FinishSearchObj").Find("ResistStrength").GetComponent<UILabel>().color = GlobalData.NegativeColor;
                speShowPanel.transform.Find("FinishSearchObj").Find("ResistStrength").GetComponent<TweenScale>().ResetToBeginning();
                speShowPanel.transform.Find("FinishSearchObj").Find("ResistStrength").GetComponent<TweenScale>().PlayForward();
            }
            else
            {
                speShowPanel.transform.Find("FinishSearchObj").Find("ResistStrength").gameObject.SetActive(false);
            }


            speShowPanel.transform.Find("FinishSearchObj").Find("LegacyPoint").gameObject.SetActive(false);

        }
        else
        {
            speShowPanel.transform.Find("FinishSearchObj").Find("Title").GetComponent<UILabel>().gradientTop = new Color(254f / 255, 255f / 255, 214f / 255);
            speShowPanel.transform.Find("FinishSearchObj").Find("Title").GetComponent<UILabel>().gradientBottom = new Color(255f / 255, 238f / 255, 48f / 255);
            speShowPanel.transform.Find("FinishSearchObj").Find("Title").Find("TitleBack").GetComponent<UISprite>().color = Color.white;
            NGUITools.AddChild(speShowPanel, RePrefabController.Instance.speBonus);
            speShowPanel.transform.Find("FinishSearchObj").Find("SubTitle").GetComponent<UILabel>().color = Color.white;
            speShowPanel.transform.Find("FinishSearchObj").Find("FailBack").gameObject.SetActive(false);

            // A point with a building shows it as occupied, with its sprite and detail text;
            // buildingType -1 means none.
            if (ReGameController.Instance.worldData.playerPoint.buildingType != -1)
            {
                speShowPanel.transform.Find("FinishSearchObj").Find("SubTitle").GetComponent<UILabel>().text = LTLocalization.GetText(ReGameDataController.Instance.buildTypeData[ReGameController.Instance.worldData.playerPoint.buildingType].typeName) + " " + LTLocalization.GetText("已占领");
                speShowPanel.transform.Find("FinishSearchObj").Find("House").gameObject.SetActive(true);
                speShowPanel.transform.Find("FinishSearchObj").Find("House").GetComponent<SimpleDetailText>().text = ReGameController.Instance.GetBuildingText(ReGameController.Instance.worldData.playerPoint);
                speShowPanel.transform.Find("FinishSearchObj").Find("House").GetComponent<UISprite>().spriteName = ReGameDataController.Instance.buildTypeData[ReGameController.Instance.worldData.playerPoint.buildingType].typeName;
            }
            else
            {
                speShowPanel.transform.Find("FinishSearchObj").Find("SubTitle").GetComponent<UILabel>().text = string.Empty;
                speShowPanel.transform.Find("FinishSearchObj").Find("House").gameObject.SetActive(false);
            }


            // A government army on this point is removed. govArmyData and GovArmyIcon are parallel
            // lists, so both lose the same index and the icon object is destroyed, keeping them
            // aligned.
            GovArmyData checkGovArmy = ReGameController.Instance.GetLocalPointGovArmy(ReGameController.Instance.worldData.playerPoint);
            if (checkGovArmy != null)
            {
                speShowPanel.transform.Find("FinishSearchObj").Find("GovArmySprite").gameObject.SetActive(true);
                speShowPanel.transform.Find("FinishSearchObj").Find("GovArmySprite").GetComponent<UISprite>().spriteName = ReGameController.Instance.govArmyDataBase[checkGovArmy.GovArmyTypeId].name;

                speShowPanel.transform.Find("FinishSearchObj").Find("GovArmySprite").GetComponent<UISprite>().MakePixelPerfect();

                speShowPanel.transform.Find("FinishSearchObj").Find("GovArmySprite").GetComponent<SimpleDetailText>().text = ReGameController.Instance.govArmyDataBase[checkGovArmy.GovArmyTypeId].GetArmyDescribe();
                speShowPanel.transform.Find("FinishSearchObj").Find("GovArmySprite").Find("GovArmyText").GetComponent<UILabel>().text = LTLocalization.GetText(ReGameController.Instance.govArmyDataBase[checkGovArmy.GovArmyTypeId].name) + " " + LTLocalization.GetText("已消灭");

                // One in three chance of a newspaper entry. The int Random.Range(3, 7) gives a
                // delay of 3 to 6.
                if (UnityEngine.Random.Range(0, 3) == 0)
                {
                    List<ReplaceString> addReplaceString = new List<ReplaceString>();
                    addReplaceString.Add(new ReplaceString("#GovArmyName#", ReGameController.Instance.govArmyDataBase[checkGovArmy.GovArmyTypeId].name));

                    addReplaceString.Add(new ReplaceString("#LocalPointName#", ReGameController.Instance.localSizeData[checkGovArmy.nowPoint.mapSizeID].sizeName + ReGameController.Instance.areaTypeData[checkGovArmy.nowPoint.areaType].typeName));
                    ReGameController.Instance.AddNewspaperEventTimeLine("一支#GovArmyName#被击溃！", (float)UnityEngine.Random.Range(3, 7), addReplaceString);
                }

                int removeID = ReGameController.Instance.worldData.govArmyData.IndexOf(checkGovArmy);
                ReGameController.Instance.worldData.govArmyData.RemoveAt(removeID);
                UnityEngine.Object.Destroy(ReGameController.Instance.GovArmyIcon[removeID]);
                ReGameController.Instance.GovArmyIcon.RemoveAt(removeID);


                // The army's danger and treasure contributions are taken off the point and zeroed,
                // so they cannot be subtracted twice.
                ReGameController.Instance.worldData.playerPoint.dangerLv -= ReGameController.Instance.worldData.playerPoint.governmentDanger;
                ReGameController.Instance.worldData.playerPoint.governmentDanger = 0;

                ReGameController.Instance.worldData.playerPoint.treasureLv -= ReGameController.Instance.worldData.playerPoint.governmentTreasure;
                ReGameController.Instance.worldData.playerPoint.governmentTreasure = 0;

            }
            else
            {
                speShowPanel.transform.Find("FinishSearchObj").Find("GovArmySprite").gameObject.SetActive(false);
            }

            // First-time rewards apply only while passedTime is 0: the building's resist change,
            // legacy points and the point's finishReward, which goes into the temp pools and is
            // committed below. Legacy = 0.05 * (1 + mapSizeID + treasureLv) * (1 + difficulty);
            // mapSizeID 1, treasure 2 and difficulty 1 give 0.05 * 4 * 2 = 0.4.
            if (ReGameController.Instance.worldData.playerPoint.passedTime == 0)
            {
                float changeAmount = (ReGameController.Instance.worldData.playerPoint.buildingType == -1) ? 0 : ReGameDataController.Instance.buildTypeData[ReGameController.Instance.worldData.playerPoint.buildingType].changeResistStrength;
                if (changeAmount != 0)
                {
                    ReGameController.Instance.ChangeResistStrength(changeAmount);
                    speShowPanel.transform.Find("FinishSearchObj").Find("ResistStrength").gameObject.SetActive(true);
                    speShowPanel.transform.Find("FinishSearchObj").Find("ResistStrength").GetComponent<UILabel>().text = changeAmount.ToString();
                    speShowPanel.transform.Find("FinishSearchObj").Find("ResistStrength").GetComponent<UILabel>().color = GlobalData.PositiveColor;
                    speShowPanel.transform.Find("FinishSearchObj").Find("ResistStrength").GetComponent<TweenScale>().ResetToBeginning();
                    speShowPanel.transform.Find("FinishSearchObj").Find("ResistStrength").GetComponent<TweenScale>().PlayForward();
                }


                float changeLegacy = 0.05f * (1 + ReGameController.Instance.worldData.playerPoint.mapSizeID + ReGameController.Instance.worldData.playerPoint.treasureLv) * (1 + ReGameController.Instance.worldData.gameDifficulty);
                ReGameController.Instance.GetLegacyPoint(changeLegacy, speShowPanel.transform.Find("FinishSearchObj").Find("LegacyPoint").position);
                speShowPanel.transform.Find("FinishSearchObj").Find("LegacyPoint").gameObject.SetActive(true);
                speShowPanel.transform.Find("FinishSearchObj").Find("LegacyPoint").GetComponent<UILabel>().text = changeLegacy.ToString();
                speShowPanel.transform.Find("FinishSearchObj").Find("LegacyPoint").GetComponent<TweenScale>().ResetToBeginning();
                speShowPanel.transform.Find("FinishSearchObj").Find("LegacyPoint").GetComponent<TweenScale>().PlayForward();
                //change resource
                GetItem(true, ReGameController.Instance.worldData.playerPoint.finishReward);
                speShowPanel.transform.Find("FinishSearchObj").Find("FinishReward").gameObject.SetActive(true);
                speShowPanel.transform.Find("FinishSearchObj").Find("FinishReward").GetComponent<UILabel>().text =
                    LTLocalization.GetText("完成探索奖励") + "\n" +
                    ReGameController.Instance.worldData.playerPoint.finishReward.GetResourceText(true);
                speShowPanel.transform.Find("FinishSearchObj").Find("FinishReward").GetComponent<TweenScale>().ResetToBeginning();
                speShowPanel.transform.Find("FinishSearchObj").Find("FinishReward").GetComponent<TweenScale>().PlayForward();
            }
            else
            {
                // Repeat completions show the three reward labels greyed out as already obtained.
                speShowPanel.transform.Find("FinishSearchObj").Find("ResistStrength").gameObject.SetActive(true);
                speShowPanel.transform.Find("FinishSearchObj").Find("ResistStrength").GetComponent<UILabel>().text = LTLocalization.GetText("已获得");
                speShowPanel.transform.Find("FinishSearchObj").Find("ResistStrength").GetComponent<UILabel>().color = Color.gray;
                speShowPanel.transform.Find("FinishSearchObj").Find("ResistStrength").GetComponent<TweenScale>().ResetToBeginning();
                speShowPanel.transform.Find("FinishSearchObj").Find("ResistStrength").GetComponent<TweenScale>().PlayForward();
                speShowPanel.transform.Find("FinishSearchObj").Find("LegacyPoint").gameObject.SetActive(true);
                speShowPanel.transform.Find("FinishSearchObj").Find("LegacyPoint").GetComponent<UILabel>().text = LTLocalization.GetText("已获得");
                speShowPanel.transform.Find("FinishSearchObj").Find("LegacyPoint").GetComponent<UILabel>().color = Color.gray;
                speShowPanel.transform.Find("FinishSearchObj").Find("LegacyPoint").GetComponent<TweenScale>().ResetToBeginning();
                speShowPanel.transform.Find("FinishSearchObj").Find("LegacyPoint").GetComponent<TweenScale>().PlayForward();
                speShowPanel.transform.Find("FinishSearchObj").Find("FinishReward").gameObject.SetActive(true);
                speShowPanel.transform.Find("FinishSearchObj").Find("FinishReward").GetComponent<UILabel>().text = LTLocalization.GetText("完成探索奖励") + "\n" + LTLocalization.GetText("已获得");
                speShowPanel.transform.Find("FinishSearchObj").Find("FinishReward").GetComponent<TweenScale>().ResetToBeginning();
                speShowPanel.transform.Find("FinishSearchObj").Find("FinishReward").GetComponent<TweenScale>().PlayForward();
            }
        }

        // Shows the temp pools, that is what this trip gathered; the float pools are rounded for
        // display.
        ShowFinishSearchResource("Money", Mathf.RoundToInt(PlayerData.tempMoney));
        ShowFinishSearchResource("Supply", Mathf.RoundToInt(PlayerData.tempSupply));
        ShowFinishSearchResource("Oil", Mathf.RoundToInt(PlayerData.tempOil));
        ShowFinishSearchResource("Stone", PlayerData.tempStone);
        ShowFinishSearchResource("Wood", PlayerData.tempWood);
        ShowFinishSearchResource("Metal", PlayerData.tempMetal);
        ShowFinishSearchResource("Elec", PlayerData.tempElec);

        GameObject medGrid = speShowPanel.transform.Find("FinishSearchObj").Find("MedView").Find("MedTable").gameObject;
        GameObject equipGrid = speShowPanel.transform.Find("FinishSearchObj").Find("EquipView").Find("EquipTable").gameObject;

        // Icons are built from the temp lists before ManageTempResource clears them, so this order
        // is required.
        for (int i = 0; i < PlayerData.tempMeds.Count; i++)
        {
            GameObject game_object = NGUITools.AddChild(medGrid, RePrefabController.Instance.medIconPrefab);
            game_object.GetComponent<MedIcon>().medData = PlayerData.tempMeds[i];
            game_object.GetComponent<MedIcon>().medIconType = MedIconType.show;

        }
        for (int i = 0; i < PlayerData.tempWeapons.Count; i++)
        {
            GameObject game_object = NGUITools.AddChild(equipGrid, RePrefabController.Instance.weaponIconPrefab);
            game_object.GetComponent<WeaponIcon>().weaponData = PlayerData.tempWeapons[i];
            game_object.GetComponent<WeaponIcon>().weaponIconType = WeaponIconType.show;

        }

        for (int i = 0; i < PlayerData.tempArmors.Count; i++)
        {
            GameObject game_object = NGUITools.AddChild(equipGrid, RePrefabController.Instance.armorIconPrefab);
            game_object.GetComponent<ArmorIcon>().armorData = PlayerData.tempArmors[i];
            game_object.GetComponent<ArmorIcon>().armorIconType = ArmorIconType.show;

        }

        for (int i = 0; i < PlayerData.tempDecorations.Count; i++)
        {
            GameObject game_object = NGUITools.AddChild(equipGrid, RePrefabController.Instance.decorationIconPrefab);
            game_object.GetComponent<DecorationIcon>().decorationData = PlayerData.tempDecorations[i];
            game_object.GetComponent<DecorationIcon>().decorationIconType = DecorationIconType.show;

        }
        medGrid.GetComponent<UITable>().Reposition();
        medGrid.transform.parent.GetComponent<UIScrollView>().ResetPosition();
        equipGrid.GetComponent<UITable>().Reposition();
        equipGrid.transform.parent.GetComponent<UIScrollView>().ResetPosition();


        // Commits the temp pools on success and discards them on failure.
        ManageTempResource(finished);


        GameObject disableIconGrid = speShowPanel.transform.Find("FinishSearchObj").Find("DisableIconGrid").gameObject;
        disableIconGrid.SetActive(true);

        int soundCount = 0;
        for (int i = 0; i < Instance.PlayerData.formation.Count; i++)
        {
            // Each formation hero rolls for a permanent modifier. The chance is (max(20, total
            // wound) + 1) out of 400, or 500 for plot heroes: an unwounded normal hero has 21/400,
            // and one with 100 total wound has 101/400.
            if (UnityEngine.Random.Range(0, 400 + (Instance.PlayerData.formation[i].isPlotHero ? 100 : 0)) <= Mathf.Max(20, Instance.PlayerData.formation[i].woundState.CountTotalWound()))
            {
                HeroSpeAddData finishSpeAdd = new HeroSpeAddData();
                // Good-modifier chance = 0.2 on success plus 0.03 per star. A 3-star hero has 0.29
                // after success and 0.09 after failure.
                bool isGood = UnityEngine.Random.value <= (finished ? 0.2f : 0) + Instance.PlayerData.formation[i].star * 0.03f;
                ReGameController.Instance.ManageSpeBuffByValue(isGood ? 1 : -1, finishSpeAdd, 1);
                Instance.PlayerData.formation[i].baseSpeAddData += finishSpeAdd;


                // Icons are indexed by formation slot, so DisableIcon0 up to the largest formation
                // size must exist.
                disableIconGrid.transform.Find("DisableIcon" + i).gameObject.SetActive(true);
                disableIconGrid.transform.Find("DisableIcon" + i).GetComponent<UISprite>().spriteName = isGood ? "探索结束永久加成" : "探索结束永久减成";

                disableIconGrid.transform.Find("DisableIcon" + i).GetComponent<SimpleDetailText>().text = ReGameDataController.Instance.GetSpeDescribeText(finishSpeAdd);

                // Pops and sounds are staggered at 1.0, 1.5, 2.0 s and so on, counting only heroes
                // that rolled.
                disableIconGrid.transform.Find("DisableIcon" + i).GetComponent<TweenScale>().delay = (soundCount + 2) * 0.5f;
                disableIconGrid.transform.Find("DisableIcon" + i).GetComponent<TweenScale>().ResetToBeginning();
                disableIconGrid.transform.Find("DisableIcon" + i).GetComponent<TweenScale>().PlayForward();
                StartCoroutine(ReGameController.Instance.PlaySoundDelay(isGood ? "Sound/Success" : "Sound/Fail", (soundCount + 2) * 0.5f));
                soundCount++;

            }
            else
            {
                disableIconGrid.transform.Find("DisableIcon" + i).gameObject.SetActive(false);
            }

        }
        NGUITools.PlaySound(Resources.Load("Sound/" + (finished ? "FinishSearch" : "BigFail")) as AudioClip, 0.8f);
    }

    public void ShowFinishSearchResource(string target, int deltaNum)
    {
        // Labels are found by resource name, colored green, red or grey by sign, and count up from
        // 0 to the amount.
        speShowPanel.transform.Find("FinishSearchObj").Find(target).GetComponent<UILabel>().color = deltaNum > 0 ? new Color(101f / 255f, 214f / 255f, 16f / 255f) : deltaNum < 0 ? Color.red : Color.gray;
        speShowPanel.transform.Find("FinishSearchObj").Find(target).GetComponent<TweenText>().from = 0;
        speShowPanel.transform.Find("FinishSearchObj").Find(target).GetComponent<TweenText>().to = deltaNum;
        speShowPanel.transform.Find("FinishSearchObj").Find(target).GetComponent<TweenText>().ResetToBeginning();
        speShowPanel.transform.Find("FinishSearchObj").Find(target).GetComponent<TweenText>().PlayForward();
    }

    public void ManageTempResource(bool finished)
    {
        if (finished)
        {
            // Success adds every temp pool to its main total.
            PlayerData.money += PlayerData.tempMoney;
            PlayerData.supply += PlayerData.tempSupply;
            PlayerData.oil += PlayerData.tempOil;
            PlayerData.stone += PlayerData.tempStone;
            PlayerData.wood += PlayerData.tempWood;
            PlayerData.metal += PlayerData.tempMetal;
            PlayerData.elec += PlayerData.tempElec;

            for (int i = 0; i < PlayerData.tempMeds.Count; i++)
            {
                // Medicine stacks merge by name into existing stacks. Unmatched stacks move over
                // as they are.
                bool medSameFind = false;
                for (int j = 0; j < PlayerData.meds.Count; j++)
                {
                    if (PlayerData.meds[j].name == PlayerData.tempMeds[i].name)
                    {
                        PlayerData.meds[j].itemNum += PlayerData.tempMeds[i].itemNum;
                        medSameFind = true;
                        break;
                    }
                }

                if (!medSameFind)
                {
                    PlayerData.meds.Add(PlayerData.tempMeds[i]);
                }
            }

            // Concat builds new lists and replaces PlayerData's references, so anything still
            // holding the old lists does not see the merged items.
            PlayerData.weapons = PlayerData.weapons.Concat(PlayerData.tempWeapons).ToList();
            PlayerData.armors = PlayerData.armors.Concat(PlayerData.tempArmors).ToList();
            PlayerData.decorations = PlayerData.decorations.Concat(PlayerData.tempDecorations).ToList();

            // Every item in the main lists is marked identified, not only the new ones.
            for (int i = 0; i < PlayerData.weapons.Count; i++)
            {
                PlayerData.weapons[i].identified = true;
            }
            for (int i = 0; i < PlayerData.armors.Count; i++)
            {
                PlayerData.armors[i].identified = true;
            }
            for (int i = 0; i < PlayerData.decorations.Count; i++)
            {
                PlayerData.decorations[i].identified = true;
            }
        }


        // Temp pools are emptied whether or not the search succeeded.
        PlayerData.tempMoney = 0;
        PlayerData.tempSupply = 0;
        PlayerData.tempOil = 0;

        PlayerData.tempStone = 0;
        PlayerData.tempWood = 0;
        PlayerData.tempMetal = 0;
        PlayerData.tempElec = 0;

        PlayerData.tempMeds.Clear();
        PlayerData.tempWeapons.Clear();
        PlayerData.tempArmors.Clear();
        PlayerData.tempDecorations.Clear();

        if (TotalList.Instance != null)
        {
            TotalList.Instance.listDirty = true;

        }
    }

    public void ShowSpeShowPanel(int type, string title)
    {
        // Resetting first hides every sub-layout and empties the result grids. Calling
        // PlayForward, ResetToBeginning, PlayForward restarts the scale tween from the start even
        // if it was mid-reverse. On the local map the player is stopped while the popup is open.
        ResetSpePanel();
        speShowPanel.SetActive(true);
        speShowPanel.GetComponent<TweenScale>().PlayForward();
        speShowPanel.GetComponent<TweenScale>().ResetToBeginning();
        speShowPanel.GetComponent<TweenScale>().PlayForward();

        if (ReGameController.Instance.localMap.activeInHierarchy)
        {
            AreaGameController.Instance.PlayerStop();
        }

        // Types: -2 hero gain (no container rotation), -1 death, 0 item gain (with rotation), 1
        // mission, 2 search result, 3 picture and text.
        switch (type)
        {
            case -2:
                speShowPanel.transform.Find("GetItem").gameObject.SetActive(true);
                speShowPanel.transform.Find("GetItem").GetComponent<UISprite>().spriteName = "获得物品底";
                speShowPanel.transform.Find("GetItem").Find("SureButton").GetComponent<UISprite>().spriteName = "获得确认底";
                speShowPanel.transform.Find("GetItem").Find("Title").GetComponent<UILabel>().gradientTop = new Color(254f / 255, 255f / 255, 214f / 255);
                speShowPanel.transform.Find("GetItem").Find("Title").GetComponent<UILabel>().gradientBottom = new Color(255f / 255, 238f / 255, 48f / 255);
                speShowPanel.transform.Find("GetItem").Find("Title").GetComponent<UILabel>().text = title;
                speShowPanel.transform.Find("GetItem").Find("SureButton").GetComponent<TweenScale>().ResetToBeginning();
                speShowPanel.transform.Find("GetItem").Find("SureButton").GetComponent<TweenScale>().PlayForward();
                speShowPanel.transform.Find("GetItem").Find("Icon").GetComponent<TweenScale>().ResetToBeginning();
                speShowPanel.transform.Find("GetItem").Find("Icon").GetComponent<TweenScale>().PlayForward();
                break;
            case -1:
                speShowPanel.transform.Find("GetItem").gameObject.SetActive(true);
                speShowPanel.transform.Find("GetItem").GetComponent<UISprite>().spriteName = "阵亡底";
                speShowPanel.transform.Find("GetItem").Find("SureButton").GetComponent<UISprite>().spriteName = "阵亡确认底";
                speShowPanel.transform.Find("GetItem").Find("Title").GetComponent<UILabel>().gradientTop = Color.white;
                speShowPanel.transform.Find("GetItem").Find("Title").GetComponent<UILabel>().gradientBottom = new Color(72f / 255, 56f / 255, 56f / 255);
                speShowPanel.transform.Find("GetItem").Find("Title").GetComponent<UILabel>().text = title;
                speShowPanel.transform.Find("GetItem").Find("SureButton").GetComponent<TweenScale>().ResetToBeginning();
                speShowPanel.transform.Find("GetItem").Find("SureButton").GetComponent<TweenScale>().PlayForward();
                speShowPanel.transform.Find("GetItem").Find("Icon").GetComponent<TweenScale>().ResetToBeginning();
                speShowPanel.transform.Find("GetItem").Find("Icon").GetComponent<TweenScale>().PlayForward();
                break;
            case 0:
                speShowPanel.transform.Find("GetItem").gameObject.SetActive(true);
                speShowPanel.transform.Find("GetItem").GetComponent<UISprite>().spriteName = "获得物品底";
                speShowPanel.transform.Find("GetItem").Find("SureButton").GetComponent<UISprite>().spriteName = "获得确认底";
                speShowPanel.transform.Find("GetItem").Find("Title").GetComponent<UILabel>().gradientTop = new Color(254f / 255, 255f / 255, 214f / 255);
                speShowPanel.transform.Find("GetItem").Find("Title").GetComponent<UILabel>().gradientBottom = new Color(255f / 255, 238f / 255, 48f / 255);
                speShowPanel.transform.Find("GetItem").Find("Title").GetComponent<UILabel>().text = title;
                speShowPanel.transform.Find("GetItem").Find("SureButton").GetComponent<TweenScale>().ResetToBeginning();
                speShowPanel.transform.Find("GetItem").Find("SureButton").GetComponent<TweenScale>().PlayForward();
                speShowPanel.transform.Find("GetItem").Find("Icon").GetComponent<TweenScale>().ResetToBeginning();
                speShowPanel.transform.Find("GetItem").Find("Icon").GetComponent<TweenScale>().PlayForward();
                speShowPanel.transform.Find("GetItem").Find("Icon").GetComponent<TweenRotation>().ResetToBeginning();
                speShowPanel.transform.Find("GetItem").Find("Icon").GetComponent<TweenRotation>().PlayForward();
                break;
            case 1:

                speShowPanel.transform.Find("MissionObj").gameObject.SetActive(true);
                speShowPanel.transform.Find("MissionObj").Find("Title").GetComponent<UILabel>().text = title;
                break;
            case 2:
                speShowPanel.transform.Find("FinishSearchObj").gameObject.SetActive(true);
                speShowPanel.transform.Find("FinishSearchObj").Find("Title").GetComponent<UILabel>().text = title;
                speShowPanel.transform.Find("FinishSearchObj").Find("SureButton").GetComponent<TweenScale>().ResetToBeginning();
                speShowPanel.transform.Find("FinishSearchObj").Find("SureButton").GetComponent<TweenScale>().PlayForward();
                break;
            case 3:
                speShowPanel.transform.Find("PicAndText").gameObject.SetActive(true);
                speShowPanel.transform.Find("PicAndText").Find("Title").GetComponent<UILabel>().text = title;
                speShowPanel.transform.Find("PicAndText").Find("SureButton").GetComponent<TweenScale>().ResetToBeginning();
                speShowPanel.transform.Find("PicAndText").Find("SureButton").GetComponent<TweenScale>().PlayForward();
                break;
        }

    }

    public void UnshowGetSpeItem()
    {
        // Undoes the table disable from the hero popup and hides the modifier icons before the
        // panel scales down.
        speShowPanel.transform.Find("GetItem").Find("Icon").GetComponent<UITable>().enabled = true;
        speShowPanel.transform.Find("FinishSearchObj").Find("DisableIconGrid").gameObject.SetActive(false);

        speShowPanel.GetComponent<TweenScale>().PlayReverse();

        // The Icon container has a scale above 0 only after an item popup. On the local map the
        // first child's item then flies toward the temp list button and the equip tutorial is
        // queued.
        if (speShowPanel.transform.Find("GetItem").Find("Icon").transform.localScale.x > 0 && speShowPanel.transform.Find("GetItem").Find("Icon").childCount > 0)
        {
            if (TempListController.Instance != null && ReGameController.Instance.localMap.activeInHierarchy)
            {
                if (speShowPanel.transform.Find("GetItem").Find("Icon").GetChild(0).GetComponent<WeaponIcon>() != null)
                {
                    StartTweenItemIcon(speShowPanel.transform.Find("GetItem").Find("Icon").GetChild(0).GetComponent<WeaponIcon>().weaponData, Vector3.zero, TempListController.Instance.tempListButton.transform.localPosition);
                    // Invoke finds CallEquipTutorial by name, so renaming that method stops the
                    // tutorial.
                    Invoke("CallEquipTutorial", 0.5f);
                }
                else if (speShowPanel.transform.Find("GetItem").Find("Icon").GetChild(0).GetComponent<ArmorIcon>() != null)
                {
                    StartTweenItemIcon(speShowPanel.transform.Find("GetItem").Find("Icon").GetChild(0).GetComponent<ArmorIcon>().armorData, Vector3.zero, TempListController.Instance.tempListButton.transform.localPosition);
                    Invoke("CallEquipTutorial", 0.5f);
                }
                else if (speShowPanel.transform.Find("GetItem").Find("Icon").GetChild(0).GetComponent<DecorationIcon>() != null)
                {
                    StartTweenItemIcon(speShowPanel.transform.Find("GetItem").Find("Icon").GetChild(0).GetComponent<DecorationIcon>().decorationData, Vector3.zero, TempListController.Instance.tempListButton.transform.localPosition);
                    Invoke("CallEquipTutorial", 0.5f);
                }
            }
        }
        for (int i = 0; i < speShowPanel.transform.Find("GetItem").Find("Icon").transform.childCount; i++)
        {
            // Destroy takes effect at frame end, so indexing forward still reaches every child.
            Destroy(speShowPanel.transform.Find("GetItem").Find("Icon").GetChild(i).gameObject);
        }

        for (int i = 0; i < speShowPanel.transform.Find("MissionObj").Find("Icon").transform.childCount; i++)
        {
            Destroy(speShowPanel.transform.Find("MissionObj").Find("Icon").GetChild(i).gameObject);
        }

    }
    public void CallEquipTutorial()
    {
        // Starts main tutorial 41 after the 0.5 s Invoke delay.
        TutorialController.Instance.MainTutorialStart(41);
    }

    public void SpePanelAnimFinished()
    {
        // Tween-finished callback. The panel is deactivated only when the reverse tween has
        // brought it to scale 0, not at the end of the opening tween.
        if (speShowPanel.transform.localScale.x == 0)
        {
            speShowPanel.SetActive(false);
        }
    }

    public void ResetSpePanel()
    {
        // Hides all four layouts, re-enables the mission bag button and destroys the result grid
        // icons from the last child down.
        speShowPanel.transform.Find("GetItem").gameObject.SetActive(false);
        speShowPanel.transform.Find("FinishSearchObj").gameObject.SetActive(false);
        speShowPanel.transform.Find("PicAndText").gameObject.SetActive(false);
        speShowPanel.transform.Find("MissionObj").gameObject.SetActive(false);
        speShowPanel.transform.Find("MissionObj").Find("MissionBag").GetComponent<UIButton>().isEnabled = true;
        speShowPanel.transform.Find("MissionObj").Find("MissionBag").GetComponent<TweenPosition>().ResetToBeginning();

        GameObject medGrid = speShowPanel.transform.Find("FinishSearchObj").Find("MedView").Find("MedTable").gameObject;
        GameObject equipGrid = speShowPanel.transform.Find("FinishSearchObj").Find("EquipView").Find("EquipTable").gameObject;

        for (int i = medGrid.transform.childCount - 1; i >= 0; i--)
        {
            Destroy(medGrid.transform.GetChild(i).gameObject);
        }
        for (int i = equipGrid.transform.childCount - 1; i >= 0; i--)
        {
            Destroy(equipGrid.transform.GetChild(i).gameObject);
        }
    }
    #endregion


    #region 角色面板相关内容

    public void UnShowHeroDetail(HeroData useless = null)
    {
        // Closes the panel only if a hero is shown, so repeated calls play no sound.
        if (nowShowHero != null)
        {
            nowShowHero = null;
            heroDetails.GetComponent<TweenScale>().PlayReverse();
            heroDetails.GetComponent<TweenAlpha>().PlayReverse();
            heroDetails.GetComponent<TweenPosition>().PlayReverse();


            NGUITools.PlaySound(Resources.Load("Sound/WeaponBluntAtk_01") as AudioClip, 1);
        }

    }

    public void ShowHeroDetail(HeroData hero)
    {
        // Works as a toggle: showing the hero already open, or null, closes the panel. A new hero
        // opens with tweens starting at the mouse position and redraws fully with newShow true,
        // which also rebuilds the medicine list and hides any mission view.
        if (hero != null && nowShowHero != hero)
        {
            nowShowHero = hero;
            heroDetails.GetComponent<TweenScale>().PlayForward();
            heroDetails.GetComponent<TweenScale>().ResetToBeginning();
            heroDetails.GetComponent<TweenScale>().PlayForward();

            heroDetails.GetComponent<TweenAlpha>().PlayForward();
            heroDetails.GetComponent<TweenAlpha>().ResetToBeginning();
            heroDetails.GetComponent<TweenAlpha>().PlayForward();

            heroDetails.GetComponent<TweenPosition>().worldSpace = true;
            heroDetails.GetComponent<TweenPosition>().from = UICamera.mainCamera.ScreenToWorldPoint(Input.mousePosition);
            heroDetails.GetComponent<TweenPosition>().PlayForward();
            heroDetails.GetComponent<TweenPosition>().ResetToBeginning();
            heroDetails.GetComponent<TweenPosition>().PlayForward();



            SetHeroDetail(hero, true);
            MedList.Instance.RebuildMedList();
            MissionController.Instance.UnshowMission();
        }
        else
        {
            nowShowHero = null;
            heroDetails.GetComponent<TweenScale>().PlayReverse();
            heroDetails.GetComponent<TweenAlpha>().PlayReverse();
            heroDetails.GetComponent<TweenPosition>().PlayReverse();

            NGUITools.PlaySound(Resources.Load("Sound/WeaponBluntAtk_01") as AudioClip, 1);
        }
    }


    private void SetHeroDetail(HeroData hero, bool newShow)
    {
        // Needs a named hero. It reads stats that CountArmyInfo derives, so it must run after the
        // recount. newShow true snaps the wound follow bars; false lets them animate down.
        if (hero != null && hero.name != null && hero.name != String.Empty)
        {
            heroDetails.transform.Find("TeamLeader").GetComponent<UISprite>().alpha = 1;
            // The leader badge shows for NPCs and formation members, filled when teamLeader is
            // set, and is hidden for backup heroes.
            if (hero.isNPC || PlayerData.formation.Contains(hero))
            {
                heroDetails.transform.Find("TeamLeader").GetComponent<UIButton>().normalSprite = hero.teamLeader ? "队长标记" : "队长标记底";
            }
            else
            {
                heroDetails.transform.Find("TeamLeader").GetComponent<UISprite>().alpha = 0;

            }


            Transform baseDetail = heroDetails.transform.Find("BaseDetail");
            // Face tint uses rareData[star + 1], the same index as the hero gain popup.
            baseDetail.Find("HeroFace").GetComponent<UISprite>().color = ReGameController.Instance.rareData[hero.star + 1].rareColor;
            baseDetail.Find("HeroFace").GetComponent<HeroFaceController>().GenerateHeroFace(hero);
            // Star children 0 to 4 are shown up to the star count: 3 stars shows 0, 1 and 2.
            for (int i = 0; i <= 4; i++)
            {
                if (i < hero.star)
                {
                    baseDetail.Find("Stars").Find(i.ToString()).gameObject.SetActive(true);
                }
                else
                {
                    baseDetail.Find("Stars").Find(i.ToString()).gameObject.SetActive(false);
                }
            }
            baseDetail.Find("Stars").GetComponent<UIGrid>().repositionNow = true;
            baseDetail.Find("NickName").GetComponent<UILabel>().text = "\"" + hero.GetNickName() + "\"";
            baseDetail.Find("Name").GetComponent<UILabel>().text = LTLocalization.GetText(hero.name);
            baseDetail.Find("Lv").GetComponent<UILabel>().text = LTLocalization.GetText("等级") + hero.lv.ToString();
            // At max level the label reads as maximum and the bar is full instead of exp / maxExp.
            baseDetail.Find("Exp").GetComponent<UILabel>().text = hero.lv >= GlobalData.MaxLv ? LTLocalization.GetText("最大值") : hero.exp.ToString("f0") + "/" + hero.maxExp.ToString("f0");
            baseDetail.Find("ExpBar").transform.localScale = new Vector3(hero.lv >= GlobalData.MaxLv ? 1 : (hero.exp / hero.maxExp), 1, 1);
            baseDetail.Find("ExpRate").GetComponent<UILabel>().text = LTLocalization.GetText("经验获取率") + " " + hero.GetDangerExpRate().ToString("0.#%");
            baseDetail.Find("ExpRate").GetComponent<UILabel>().color = hero.GetDangerExpRate() >= 1 ? GlobalData.PositiveColor : GlobalData.NegativeColor;

            Transform equipLabels = heroDetails.transform.Find("Equipment");
            equipLabels.Find("Weapon").GetComponent<WeaponIcon>().weaponData = hero.weapon;
            equipLabels.Find("Armor").GetComponent<ArmorIcon>().armorData = hero.armor;
            equipLabels.Find("Decoration0").GetComponent<DecorationIcon>().decorationData = hero.decoration[0];
            equipLabels.Find("Decoration1").GetComponent<DecorationIcon>().decorationData = hero.decoration[1];

            // The empty-slot plus markers show only off the local map, where equipping is
            // possible.
            if (hero.weapon == null && !ReGameController.Instance.localMap.activeInHierarchy)
            {
                equipLabels.Find("WeaponPlus").gameObject.SetActive(true);
            }
            else
            {
                equipLabels.Find("WeaponPlus").gameObject.SetActive(false);
            }
            if (hero.armor == null && !ReGameController.Instance.localMap.activeInHierarchy)
            {
                equipLabels.Find("ArmorPlus").gameObject.SetActive(true);
            }
            else
            {
                equipLabels.Find("ArmorPlus").gameObject.SetActive(false);
            }
            if (hero.decoration[0] == null && !ReGameController.Instance.localMap.activeInHierarchy)
            {
                equipLabels.Find("DecorationPlus").gameObject.SetActive(true);
            }
            else
            {
                equipLabels.Find("DecorationPlus").gameObject.SetActive(false);
            }
            if (hero.decoration[1] == null && !ReGameController.Instance.localMap.activeInHierarchy)
            {
                equipLabels.Find("DecorationPlus1").gameObject.SetActive(true);
            }
            else
            {
                equipLabels.Find("DecorationPlus1").gameObject.SetActive(false);
            }

            Transform attriLabels = heroDetails.transform.Find("Attri");
            attriLabels.Find("LeftAttri").Find("num").GetComponent<UILabel>().text = hero.leftAttri.ToString();
            for (int i = 0; i < hero.totalAttri.Count; i++)
            {
                attriLabels.Find(i.ToString()).Find("num").GetComponent<UILabel>().text = hero.totalAttri[i].ToString();
                attriLabels.Find(i.ToString()).Find("num").GetComponent<HeroDataAnalysis>().hero = hero;
                // Attributes above their base are colored positive, below base negative, otherwise
                // black.
                if (hero.totalAttri[i] > hero.baseAttri[i])
                {
                    attriLabels.Find(i.ToString()).Find("num").GetComponent<UILabel>().color = GlobalData.AttriPositiveColor;
                }
                else if (hero.totalAttri[i] < hero.baseAttri[i])
                {
                    attriLabels.Find(i.ToString()).Find("num").GetComponent<UILabel>().color = GlobalData.AttriNegativeColor;
                }
                else
                {
                    attriLabels.Find(i.ToString()).Find("num").GetComponent<UILabel>().color = Color.black;
                }

                // The add button shows for player heroes with points left and base below 20 +
                // level; at level 10 an attribute caps at 30.
                if (!hero.isNPC && hero.leftAttri > 0 && hero.baseAttri[i] < 20 + hero.lv)
                {
                    attriLabels.Find(i.ToString()).Find("addbutton").gameObject.SetActive(true);
                }
                else
                {
                    attriLabels.Find(i.ToString()).Find("addbutton").gameObject.SetActive(false);
                }

            }

            Transform detailLabels = heroDetails.transform.Find("MoreDetail");
            // The bracketed hex codes color the label prefix, and [-] ends the color.
            detailLabels.Find("Dam").GetComponent<UILabel>().text = "[EDD085]" + LTLocalization.GetText("伤害") + "[-] " + ((hero.minDam + hero.maxDam) * 0.5f).ToString("0.#");
            detailLabels.Find("Dam").GetComponent<HeroDataAnalysis>().hero = hero;
            detailLabels.Find("Acc").GetComponent<UILabel>().text = "[EDD085]" + LTLocalization.GetText("命中") + "[-] " + (hero.acc * 100).ToString("0.#") + "%";
            detailLabels.Find("Acc").GetComponent<HeroDataAnalysis>().hero = hero;
            detailLabels.Find("Speed").GetComponent<UILabel>().text = "[EDD085]" + LTLocalization.GetText("速度") + "[-] " + hero.speed.ToString("0.##");
            detailLabels.Find("Speed").GetComponent<HeroDataAnalysis>().hero = hero;
            detailLabels.Find("AntiDef").GetComponent<UILabel>().text = "[EDD085]" + LTLocalization.GetText("穿甲") + "[-] " + hero.antiDef.ToString("0.#");
            detailLabels.Find("AntiDef").GetComponent<HeroDataAnalysis>().hero = hero;
            detailLabels.Find("CritRate").GetComponent<UILabel>().text = "[EDD085]" + LTLocalization.GetText("暴击率") + "[-] " + (hero.critRate * 100).ToString("0.#") + "%";
            detailLabels.Find("CritRate").GetComponent<HeroDataAnalysis>().hero = hero;
            detailLabels.Find("CritDam").GetComponent<UILabel>().text = "[EDD085]" + LTLocalization.GetText("暴击伤害") + "[-] " + (hero.critDam * 100).ToString("0.#") + "%";
            detailLabels.Find("CritDam").GetComponent<HeroDataAnalysis>().hero = hero;
            detailLabels.Find("Evade").GetComponent<UILabel>().text = "[EDD085]" + LTLocalization.GetText("闪避") + "[-] " + (hero.evade * 100).ToString("0.#") + "%";
            detailLabels.Find("Evade").GetComponent<HeroDataAnalysis>().hero = hero;
            detailLabels.Find("Def").GetComponent<UILabel>().text = "[EDD085]" + LTLocalization.GetText("护甲") + "[-] " + hero.def.ToString("0.#");
            detailLabels.Find("Def").GetComponent<HeroDataAnalysis>().hero = hero;
            detailLabels.Find("AntiCritRate").GetComponent<UILabel>().text = "[EDD085]" + LTLocalization.GetText("韧性") + "[-] " + (hero.antiCritRate * 100).ToString("0.#") + "%";
            detailLabels.Find("AntiCritRate").GetComponent<HeroDataAnalysis>().hero = hero;
            detailLabels.Find("BlockRate").GetComponent<UILabel>().text = "[EDD085]" + LTLocalization.GetText("格挡") + "[-] " + (hero.blockRate * 100).ToString("0.#") + "%";
            detailLabels.Find("BlockRate").GetComponent<HeroDataAnalysis>().hero = hero;
            detailLabels.Find("WoundResist").GetComponent<UILabel>().text = "[EDD085]" + LTLocalization.GetText("伤势抗性") + "[-] " + (hero.woundResist * 100).ToString("0.#") + "%";
            detailLabels.Find("WoundResist").GetComponent<HeroDataAnalysis>().hero = hero;
            detailLabels.Find("MorAdd").GetComponent<UILabel>().text = "[EDD085]" + LTLocalization.GetText("士气获取") + "[-] " + (hero.moraleRecover * 100).ToString("0.#") + "%";
            detailLabels.Find("MorAdd").GetComponent<HeroDataAnalysis>().hero = hero;
            detailLabels.Find("MaxHp").GetComponent<UILabel>().text = "[EDD085]" + LTLocalization.GetText("生命上限") + "[-] " + hero.maxhp.ToString("f0");
            detailLabels.Find("MaxHp").GetComponent<HeroDataAnalysis>().hero = hero;
            detailLabels.Find("MedRate").GetComponent<UILabel>().text = "[EDD085]" + LTLocalization.GetText("医疗效率") + "[-] " + (hero.medRate * 100).ToString("0.#") + "%";
            detailLabels.Find("MedRate").GetComponent<HeroDataAnalysis>().hero = hero;
            detailLabels.Find("ExpRate").GetComponent<UILabel>().text = "[EDD085]" + LTLocalization.GetText("经验获取") + "[-] " + (hero.expRate * 100).ToString("0.#") + "%";
            detailLabels.Find("ExpRate").GetComponent<HeroDataAnalysis>().hero = hero;
            detailLabels.Find("SupRate").GetComponent<UILabel>().text = "[EDD085]" + LTLocalization.GetText("补给消耗") + "[-] " + (hero.supRate * 100).ToString("0.#") + "%";
            detailLabels.Find("SupRate").GetComponent<HeroDataAnalysis>().hero = hero;
            detailLabels.Find("TrophieRate").GetComponent<UILabel>().text = "[EDD085]" + LTLocalization.GetText("战利品") + "[-] " + (hero.trophieRate * 100).ToString("0.#") + "%";
            detailLabels.Find("TrophieRate").GetComponent<HeroDataAnalysis>().hero = hero;
            detailLabels.Find("SupplyCost").GetComponent<UILabel>().text = "[EDD085]" + LTLocalization.GetText("每日补给") + "[-] " + hero.supplyCost.ToString("f1");
            detailLabels.Find("SupplyCost").GetComponent<HeroDataAnalysis>().hero = hero;

            // Shown output = average damage * accuracy * (1 + critRate * (critDam - 1)) * speed.
            // Damage 10 to 20, accuracy 0.8, crit 0.2 at 1.5 and speed 1 give 15 * 0.8 * 1.1 =
            // 13.2.
            float hitRate = (hero.minDam + hero.maxDam) * 0.5f * hero.acc * (1 + hero.critRate * (hero.critDam - 1)) * hero.speed;
            baseDetail.Find("TotalDam").GetComponent<UILabel>().text = LTLocalization.GetText("输出") + " " + hitRate.ToString("0.#");


            heroDetails.transform.Find("Talent").Find("TalentPanel").Find("TalentText").GetComponent<UILabel>().text = ReGameDataController.Instance.GetSpeDescribeText(hero.baseSpeAddData);
            heroDetails.transform.Find("Talent").Find("TalentPanel").GetComponent<UIScrollView>().ResetPosition();



            #region 角色基础信息

            Transform baseLabels = heroDetails.transform.Find("Base").Find("BasePanel");
            baseLabels.Find("Age").GetComponent<UILabel>().text = LTLocalization.GetText("年龄") + ": " + hero.age;
            baseLabels.Find("Age").GetComponent<SimpleDetailText>().text = ReGameDataController.Instance.GetSpeDescribeText(hero.GetAgeSpeAdd());
            if (baseLabels.Find("Age").GetComponent<SimpleDetailText>().text == String.Empty)
            {
                baseLabels.Find("Age").GetComponent<SimpleDetailText>().text = LTLocalization.GetText("无特殊效果");
            }
            baseLabels.Find("Height").GetComponent<UILabel>().text = LTLocalization.GetText("身高") + ": " + hero.height + LTLocalization.GetText("厘米");
            baseLabels.Find("Height").GetComponent<SimpleDetailText>().text = ReGameDataController.Instance.GetSpeDescribeText(hero.GetHeightSpeAdd());
            if (baseLabels.Find("Height").GetComponent<SimpleDetailText>().text == String.Empty)
            {
                baseLabels.Find("Height").GetComponent<SimpleDetailText>().text = LTLocalization.GetText("无特殊效果");
            }
            baseLabels.Find("Weight").GetComponent<UILabel>().text = LTLocalization.GetText("体重") + ": " + hero.weight + LTLocalization.GetText("公斤");
            baseLabels.Find("Weight").GetComponent<SimpleDetailText>().text = ReGameDataController.Instance.GetSpeDescribeText(hero.GetWeightSpeAdd());

            if (baseLabels.Find("Weight").GetComponent<SimpleDetailText>().text == String.Empty)
            {
                baseLabels.Find("Weight").GetComponent<SimpleDetailText>().text = LTLocalization.GetText("无特殊效果");
            }
            baseLabels.Find("Hobby").GetComponent<UILabel>().text = LTLocalization.GetText("爱好") + ": " + LTLocalization.GetText(hero.hobby);
            baseLabels.Find("Hobby").GetComponent<SimpleDetailText>().text = ReGameDataController.Instance.GetSpeDescribeText(hero.GetHobbySpeAddData());
            if (baseLabels.Find("Hobby").GetComponent<SimpleDetailText>().text == String.Empty)
            {
                baseLabels.Find("Hobby").GetComponent<SimpleDetailText>().text = LTLocalization.GetText("无特殊效果");
            }

            baseLabels.Find("BaseText").GetComponent<UILabel>().text = hero.GetBaseDescribe();
            baseLabels.GetComponent<UIScrollView>().ResetPosition();

            #endregion

            #region 角色右侧菜单
            GameObject rightLabels = heroDetails.transform.Find("RightMenu").gameObject;

            JobData jobData = ReGameDataController.Instance.GetJobData(hero.jobName);
            rightLabels.transform.Find("JobMenu").Find("Job").Find("Name").GetComponent<UILabel>().text = LTLocalization.GetText(hero.jobName);
            rightLabels.transform.Find("JobMenu").Find("Job").Find("Icon").GetComponent<UISprite>().spriteName = jobData.name;
            rightLabels.transform.Find("JobMenu").Find("Job").Find("Icon").GetComponent<SimpleDetailText>().text = LTLocalization.GetText(jobData.describe) + "\n" + LTLocalization.GetText("推荐定位") + ": " + jobData.GetQuickDescribe();

            // The talent stars are rebuilt on every redraw.
            RefreshJobTalentMenu(hero, newShow);

            for (int i = 0; i < 3; i++)
            {
                // Three skill slots come from the job data. Slot 0 never shows a lock; slots 1 and
                // 2 lock while their level is -1.
                string skillName = ReGameDataController.Instance.GetJobData(hero.jobName).skill[i].name;
                rightLabels.transform.Find("JobMenu").Find(i.ToString()).Find("Name").GetComponent<UILabel>().text = LTLocalization.GetText(skillName);
                rightLabels.transform.Find("JobMenu").Find(i.ToString()).Find("Icon").GetComponent<UISprite>().spriteName = skillName;
                rightLabels.transform.Find("JobMenu").Find(i.ToString()).Find("Icon").GetComponent<SimpleDetailText>().text = hero.skillData[i].GetSkillDescribe();
                rightLabels.transform.Find("JobMenu").Find(i.ToString()).Find("Lv").gameObject.SetActive(hero.skillLevel[i] > -1);
                rightLabels.transform.Find("JobMenu").Find(i.ToString()).Find("Lv").GetComponent<UILabel>().text = LTLocalization.GetText("等级") + hero.skillLevel[i].ToString();
                rightLabels.transform.Find("JobMenu").Find(i.ToString()).Find("Lv").GetComponent<SimpleDetailText>().text = LTLocalization.GetText("额外命中") + (hero.GetSkillSpeAccAdd(i) * 100).ToString("0.#") + "%";
                rightLabels.transform.Find("JobMenu").Find(i.ToString()).Find("addbutton").GetComponent<SimpleDetailText>().text = ReGameDataController.Instance.GetJobData(hero.jobName).skillPerlevel[i].GetSkillLvUpDescribe();
                if (i != 0)
                {
                    if (hero.skillLevel[i] >= 0)
                    {
                        rightLabels.transform.Find("JobMenu").Find(i.ToString()).Find("Lock").gameObject.SetActive(false);
                        rightLabels.transform.Find("JobMenu").Find(i.ToString()).Find("Icon").GetComponent<UISprite>().color = Color.white;
                    }
                    else
                    {
                        rightLabels.transform.Find("JobMenu").Find(i.ToString()).Find("Lock").gameObject.SetActive(true);
                        rightLabels.transform.Find("JobMenu").Find(i.ToString()).Find("Icon").GetComponent<UISprite>().color = Color.blue;
                    }
                }
                if (!hero.isNPC && hero.skillLevel[i] >= 0 && !ReGameController.Instance.localMap.activeInHierarchy)
                {
                    rightLabels.transform.Find("JobMenu").Find(i.ToString()).Find("addbutton").gameObject.SetActive(true);
                    // The add-skill button is enabled while the skill level is below the hero
                    // level and main supply covers the cost; the cost label turns red when it does
                    // not.
                    rightLabels.transform.Find("JobMenu").Find(i.ToString()).Find("addbutton").GetComponent<UIButton>().isEnabled = (hero.skillLevel[i] < hero.lv && PlayerData.supply >= hero.GetSkillUpgradeCost(i));
                    rightLabels.transform.Find("JobMenu").Find(i.ToString()).Find("addbutton").Find("AddMoney").gameObject.SetActive(true);
                    rightLabels.transform.Find("JobMenu").Find(i.ToString()).Find("addbutton").Find("AddMoney").GetComponent<UILabel>().text = hero.skillLevel[i] >= GlobalData.MaxLv ? LTLocalization.GetText("最大值") : "x" + hero.GetSkillUpgradeCost(i).ToString();
                    if (PlayerData.supply < hero.GetSkillUpgradeCost(i))
                    {
                        rightLabels.transform.Find("JobMenu").Find(i.ToString()).Find("addbutton").Find("AddMoney").GetComponent<UILabel>().color = Color.red;
                    }
                    else
                    {

                        rightLabels.transform.Find("JobMenu").Find(i.ToString()).Find("addbutton").Find("AddMoney").GetComponent<UILabel>().color = Color.white;
                    }
                }
                else
                {
                    rightLabels.transform.Find("JobMenu").Find(i.ToString()).Find("addbutton").gameObject.SetActive(false);
                }
            }

            heroDetails.transform.Find("TeamLeader").GetComponent<SimpleDetailText>().text = LTLocalization.GetText("设为队长") + "\n" + LTLocalization.GetText(hero.jobName) + " " + LTLocalization.GetText("队长加成") + ": " + jobData.leaderSkill.GetLeaderSkillDescribe();



            Transform illMenu = rightLabels.transform.Find("IllMenu");
            illMenu.Find("Infect").Find("bar").localScale = new Vector3(1, hero.woundState.Infect / 100, 1);
            illMenu.Find("Infect").Find("DisabledLv").GetComponent<UILabel>().text = hero.woundState.infectDisableLv.ToString();
            // The badge color is looked up by disable level, so woundDisableLvColor needs an entry
            // for every level a wound can reach.
            illMenu.Find("Infect").Find("DisabledLv").Find("back").GetComponent<UISprite>().color = RePrefabController.Instance.woundDisableLvColor[hero.woundState.infectDisableLv];
            illMenu.Find("Infect").Find("Num").GetComponent<UILabel>().text = hero.woundState.Infect.ToString("f0") + "/100";
            illMenu.Find("Infect").Find("DisabledLv").GetComponent<SimpleDetailText>().text = LTLocalization.GetText("伤害") + " -" + (GlobalData.WoundDecreaseStrengthRate * hero.woundState.infectDisableLv * 100).ToString() + "%\n" +
                LTLocalization.GetText("生命上限") + " -" + (GlobalData.WoundDecreaseMaxhpRate * hero.woundState.infectDisableLv * 100).ToString() + "%";
            illMenu.Find("Injury").Find("bar").localScale = new Vector3(1, hero.woundState.Injury / 100, 1);
            illMenu.Find("Injury").Find("DisabledLv").GetComponent<UILabel>().text = hero.woundState.injuryDisableLv.ToString();
            illMenu.Find("Injury").Find("DisabledLv").Find("back").GetComponent<UISprite>().color = RePrefabController.Instance.woundDisableLvColor[hero.woundState.injuryDisableLv];
            illMenu.Find("Injury").Find("Num").GetComponent<UILabel>().text = hero.woundState.Injury.ToString("f0") + "/100";
            illMenu.Find("Injury").Find("DisabledLv").GetComponent<SimpleDetailText>().text = LTLocalization.GetText("护甲") + " -" + (GlobalData.WoundDecreaseStrengthRate * hero.woundState.injuryDisableLv * 100).ToString() + "%\n" +
                LTLocalization.GetText("生命上限") + " -" + (GlobalData.WoundDecreaseMaxhpRate * hero.woundState.injuryDisableLv * 100).ToString() + "%";
            illMenu.Find("Fracture").Find("bar").localScale = new Vector3(1, hero.woundState.Fracture / 100, 1);
            illMenu.Find("Fracture").Find("DisabledLv").GetComponent<UILabel>().text = hero.woundState.fractureDisableLv.ToString();
            illMenu.Find("Fracture").Find("DisabledLv").Find("back").GetComponent<UISprite>().color = RePrefabController.Instance.woundDisableLvColor[hero.woundState.fractureDisableLv];
            illMenu.Find("Fracture").Find("Num").GetComponent<UILabel>().text = hero.woundState.Fracture.ToString("f0") + "/100";
            illMenu.Find("Fracture").Find("DisabledLv").GetComponent<SimpleDetailText>().text = LTLocalization.GetText("速度") + " -" + (GlobalData.WoundDecreaseStrengthRate * hero.woundState.fractureDisableLv * 100).ToString() + "%\n" +
                LTLocalization.GetText("生命上限") + " -" + (GlobalData.WoundDecreaseMaxhpRate * hero.woundState.fractureDisableLv * 100).ToString() + "%";

            string[] tempStrings = new string[] { "Infect", "Injury", "Fracture" };
            for (int i = 0; i < 3; i++)
            {
                // When a wound bar shrank on a refresh, the follow bar tweens down to it,
                // restarting only if it is idle or aiming elsewhere. Otherwise the follow bar
                // snaps to the bar.
                if (!newShow && illMenu.Find(tempStrings[i]).Find("followbar").localScale.y > illMenu.Find(tempStrings[i]).Find("bar").localScale.y)
                {
                    if (!illMenu.Find(tempStrings[i]).Find("followbar").GetComponent<TweenScale>().enabled || illMenu.Find(tempStrings[i]).Find("followbar").GetComponent<TweenScale>().to != illMenu.Find(tempStrings[i]).Find("bar").localScale)
                    {
                        illMenu.Find(tempStrings[i]).Find("followbar").GetComponent<TweenScale>().from = illMenu.Find(tempStrings[i]).Find("followbar").localScale;
                        illMenu.Find(tempStrings[i]).Find("followbar").GetComponent<TweenScale>().to = illMenu.Find(tempStrings[i]).Find("bar").localScale;
                        illMenu.Find(tempStrings[i]).Find("followbar").GetComponent<TweenScale>().ResetToBeginning();
                        illMenu.Find(tempStrings[i]).Find("followbar").GetComponent<TweenScale>().PlayForward();
                    }

                }
                else
                {
                    illMenu.Find(tempStrings[i]).Find("followbar").GetComponent<TweenScale>().enabled = false;
                    illMenu.Find(tempStrings[i]).Find("followbar").localScale = illMenu.Find(tempStrings[i]).Find("bar").localScale;
                }
            }


            if (hero.isNPC)
            {
                // NPCs hide the medicine list and its background and scroll bar, since medicine
                // applies to nowShowHero.
                MedList.Instance.gameObject.SetActive(false);
                illMenu.Find("MedBack").GetComponent<UISprite>().alpha = 0;
                if (illMenu.Find("Scroll Bar").gameObject.activeInHierarchy)
                {
                    illMenu.Find("Scroll Bar").gameObject.SetActive(false);
                }

            }
            else
            {
                MedList.Instance.gameObject.SetActive(true);
                illMenu.Find("MedBack").GetComponent<UISprite>().alpha = 1;
                if (!illMenu.Find("Scroll Bar").gameObject.activeInHierarchy)
                {
                    illMenu.Find("Scroll Bar").gameObject.SetActive(true);
                }
            }
            if (hero.isNPC)
            {
                // Only the back-to-camp button is settled by this chain. The dismiss button's
                // final state comes from the next check.
                rightLabels.transform.Find("DismissButton").gameObject.SetActive(false);
                rightLabels.transform.Find("BackCampButton").gameObject.SetActive(false);
            }
            else if (ReGameController.Instance.localMap.activeInHierarchy)
            {
                rightLabels.transform.Find("DismissButton").gameObject.SetActive(false);
                rightLabels.transform.Find("BackCampButton").gameObject.SetActive(true);
            }
            else
            {
                rightLabels.transform.Find("BackCampButton").gameObject.SetActive(false);
                if (hero.isPlotHero)
                {
                    rightLabels.transform.Find("DismissButton").gameObject.SetActive(false);
                }
                else
                {
                    rightLabels.transform.Find("DismissButton").gameObject.SetActive(true);

                }
            }
            // Dismiss is offered only for non-plot player heroes while the local map is hidden.
            if (!hero.isNPC && !ReGameController.Instance.localMap.activeInHierarchy && !hero.isPlotHero)
            {
                rightLabels.transform.Find("DismissButton").gameObject.SetActive(true);
            }
            else
            {
                rightLabels.transform.Find("DismissButton").gameObject.SetActive(false);
            }


            #endregion
        }
    }


    public void RefreshJobTalentMenu(HeroData heroData, bool newShow)
    {
        // Draws the talent track and its choice stars, reusing star objects by name and destroying
        // any left over.
        Transform jobTalent = heroDetails.transform.Find("RightMenu").Find("JobMenu").Find("JobTalent");

        JobData jobData = ReGameDataController.Instance.GetJobData(heroData.jobName);
        // The lit line is 6 px per level up to level 5, then 12 px per level up to 25. Level 12
        // gives 30 + 84 = 114; level 25 and above gives 270.
        jobTalent.Find("LightLine").GetComponent<UISprite>().width = heroData.lv <= 5 ? 6 * heroData.lv : 30 + 12 * (Mathf.Min(25, heroData.lv) - 5);

        int nowStarID = 0;
        for (int i = 0; i < 5; i++)
        {
            // Tier i unlocks at level 5(i+1): level 12 gives 12 / 5 - 1 = 1, so tiers 0 and 1 are
            // lit.
            if (heroData.lv / 5 - 1 < i)
            {
                jobTalent.Find("Lv" + i).GetComponent<UILabel>().color = Color.gray;
            }
            else
            {
                jobTalent.Find("Lv" + i).GetComponent<UILabel>().color = new Color(1, 249f / 255, 152f / 255);
            }
            for (int j = 0; j < jobData.talent[i].talentChoice.Count; j++)
            {
                GameObject star;

                // Stars are found as TalentStar0, TalentStar1 and so on in running order across
                // tiers and created if missing.
                if (jobTalent.Find("TalentStar").Find("TalentStar" + nowStarID) == null)
                {
                    star = NGUITools.AddChild(jobTalent.Find("TalentStar").gameObject, RePrefabController.Instance.talentStarPrefab);
                    star.name = "TalentStar" + nowStarID;
                }
                else
                {
                    star = jobTalent.Find("TalentStar").Find("TalentStar" + nowStarID).gameObject;
                }

                nowStarID++;


                star.GetComponent<TalentStarController>().talentID = i;
                star.GetComponent<TalentStarController>().talentChoiceID = j;
                star.GetComponent<SimpleDetailText>().text = GetJobTalentText(jobData, i, j);
                if (jobData.talent[i].talentChoice.Count == 1)
                {
                    star.transform.localPosition = new Vector3(jobTalent.Find("Line" + i).localPosition.x, 0, 0);
                    jobTalent.Find("Line" + i).gameObject.SetActive(false);
                }
                else
                {
                    // Choices spread from y -30 to 30 using integer division. Three choices sit at
                    // -30, 0 and 30; four at -30, -10, 10 and 30.
                    star.transform.localPosition = new Vector3(jobTalent.Find("Line" + i).localPosition.x, -30 + 60 * j / (jobData.talent[i].talentChoice.Count - 1), 0);
                    jobTalent.Find("Line" + i).gameObject.SetActive(true);
                }
                jobTalent.Find("Line" + i).Find(j.ToString()).gameObject.SetActive(false);
                // Chosen tiers lock all their stars and light the chosen one together with its
                // line segment.
                if (i < heroData.talentAdded.Count)
                {
                    star.GetComponent<TalentStarController>().available = false;
                    star.GetComponent<UIButton>().normalSprite = "campsite_star_bg";
                    if (j == heroData.talentAdded[i])
                    {
                        star.GetComponent<UIButton>().normalSprite = "campsite_star";
                        star.GetComponent<UISprite>().spriteName = "campsite_star";
                        jobTalent.Find("Line" + i).Find(j.ToString()).gameObject.SetActive(true);

                    }
                }
                else if (heroData.lv / 5 - 1 < i || i > heroData.talentAdded.Count || heroData.isNPC)
                {
                    // Tiers not yet reached, tiers past the next open one, and NPCs are
                    // unavailable. A star is selectable only in the tier equal to
                    // talentAdded.Count once the level allows it.
                    star.GetComponent<TalentStarController>().available = false;
                    star.GetComponent<UIButton>().normalSprite = "campsite_star_bg";
                }
                else
                {
                    star.GetComponent<TalentStarController>().available = true;
                    star.GetComponent<UIButton>().normalSprite = "campsite_star_bg";
                }

                star.transform.Find("HighLight").gameObject.SetActive(star.GetComponent<TalentStarController>().available);
            }
        }

        // Stars whose number is at or above the count used this time belong to a previous job
        // layout and are removed.
        for (int i = jobTalent.Find("TalentStar").childCount - 1; i >= 0; i--)
        {
            if (int.Parse(jobTalent.Find("TalentStar").GetChild(i).name.Replace("TalentStar", string.Empty)) >= nowStarID)
                Destroy(jobTalent.Find("TalentStar").GetChild(i).gameObject);
        }
    }

    public void FightStyleChanged()
    {
    }


    public void PlusButtonClicked(GameObject plusButton)
    {
        // Routes by the button's name: names containing Weapon, Armor or Decoration open bag tabs
        // 0, 1 and 2.
        string checkName = plusButton.name;
        if (checkName.Contains("Weapon"))
        {
            ShowBagUI(0);
        }
        else if (checkName.Contains("Armor"))
        {
            ShowBagUI(1);
        }
        else if (checkName.Contains("Decoration"))
        {
            ShowBagUI(2);
        }
    }

    //显示背包界面，默认第一个物品
    public void ShowBagUI(int bagTabID)
    {
        // Stops tab 0 forcing itself active, opens the bag and simulates a click on the chosen
        // tab.
        totalListTab[0].GetComponent<UIToggle>().startsActive = false;
        bagUIController.SetBuildingUIState(true);
        totalListTab[bagTabID].SendMessage("OnClick");

    }

    public void UnshowBagUI()
    {
        bagUIController.SetBuildingUIState(false);
    }


    public void UnshowAllBuildingUI()
    {
        // Closes every camp building UI, plus the tomb and free trade UIs when those exist.
        for (int i = 0; i < ReGameController.Instance.campBuildingController.Length; i++)
        {
            ReGameController.Instance.campBuildingController[i].SetBuildingUIState(false);
        }

        if (TombButton.Instance != null)
        {
            TombButton.Instance.SetBuildingUIState(false);
        }

        if (FreeTradeController.Instance != null)
        {
            FreeTradeController.Instance.SetBuildingUIState(false);
        }
    }

    #endregion

    #region 各种显示文字
    public string GetJobTalentText(JobData jobData, int talentID, int talentChoiceID)
    {
        if (jobData == null)
        {
            return string.Empty;
        }
        // Returns the description of one talent choice, or an empty string when the job data is
        // missing.
        return ReGameDataController.Instance.GetSpeDescribeText(jobData.talent[talentID].talentChoice[talentChoiceID], true);
    }

    private void WeaponTextColorAdd(UILabel label, float baseNum, float nowNum, bool reverse)
    {
        // Appends a color code for the next text: green when the new value is better, red when
        // worse, white when equal. reverse is for stats where lower is better.
        if ((reverse ? baseNum > nowNum : baseNum < nowNum))
        {
            label.text += "[76EE00]";//绿色颜色控制符
        }
        else if ((reverse ? baseNum < nowNum : baseNum > nowNum))
        {

            label.text += "[EE0000]";//红色颜色控制符
        }
        else
        {
            label.text += "[FFFFFF]";//白色颜色控制符
        }

    }
    private void WeaponTextColorAdd(UILabel label, float baseNum, float nowNum)
    {
        WeaponTextColorAdd(label, baseNum, nowNum, false);

    }

    #endregion

    #region 获得资源（travel、search、fight、consume、equip等）
    public void ShowResourceChangeText(GetResource resource)
    {
        // Money, supply and oil float their change text over their HUD counter; any other id falls
        // back to the money counter.
        Transform showTransform = HudController.Instance.moneyNum.transform;
        if (resource.sourceID == 0)
        {
            showTransform = HudController.Instance.moneyNum.transform;
        }
        else if (resource.sourceID == 1)
        {
            showTransform = HudController.Instance.supplyNum.transform;

        }
        else if (resource.sourceID == 2)
        {
            showTransform = HudController.Instance.oilNum.transform;
        }

        GameObject changeText = NGUITools.AddChild(showTransform.gameObject, RePrefabController.Instance.simpleTextPrefab);
        changeText.GetComponent<UILabel>().color = resource.num > 0 ? Color.green : Color.red;
        changeText.GetComponent<UILabel>().text = (resource.num > 0 ? "+" : String.Empty) + resource.num.ToString("f0");
        changeText.GetComponent<UILabel>().fontSize = 32;
        changeText.transform.position = showTransform.position;
        changeText.GetComponent<AdjustPos>().stopped = false;
        // Flipping upSpeed makes this text move the other way from the prefab default.
        changeText.GetComponent<AdjustPos>().upSpeed = -changeText.GetComponent<AdjustPos>().upSpeed;
        changeText.GetComponent<DestroyAfterTimeOld>().stopped = false;
        changeText.GetComponent<TweenAlpha>().ResetToBeginning();
        changeText.GetComponent<TweenAlpha>().PlayForward();
    }
    //改变资源
    public void ChangeResource(GetResource resource)
    {
        // Gains go straight to the main total. Costs come out of the temp pool first, and if it is
        // short, the temp pool is zeroed and the rest is taken from the main total. tempMoney 30
        // with -50 leaves temp 0 and takes 20 from money. Only ids 0 to 2 change anything, but the
        // float text shows for any id.
        if (resource.num != 0)
        {
            if (resource.sourceID == 0)
            {
                if (resource.num > 0)
                {
                    PlayerData.money += resource.num;
                }
                else if (PlayerData.tempMoney + resource.num >= 0)
                {
                    PlayerData.tempMoney += resource.num;
                }
                else
                {
                    PlayerData.money += (PlayerData.tempMoney + resource.num);
                    PlayerData.tempMoney = 0;
                }
            }
            else if (resource.sourceID == 1)
            {
                if (resource.num > 0)
                {
                    PlayerData.supply += resource.num;
                }
                else if (PlayerData.tempSupply + resource.num >= 0)
                {
                    PlayerData.tempSupply += resource.num;
                }
                else
                {
                    PlayerData.supply += (PlayerData.tempSupply + resource.num);
                    PlayerData.tempSupply = 0;
                }

            }
            else if (resource.sourceID == 2)
            {
                if (resource.num > 0)
                {
                    PlayerData.oil += resource.num;
                }
                else if (PlayerData.tempOil + resource.num >= 0)
                {
                    PlayerData.tempOil += resource.num;
                }
                else
                {
                    PlayerData.oil += (PlayerData.tempOil + resource.num);
                    PlayerData.tempOil = 0;
                }


            }

            ShowResourceChangeText(resource);
        }
    }

    public bool HaveItem(GetResource resource)
    {
        // Counts main and temp together. Materials 10 to 13 compare against the int part of the
        // amount. Medicine ids 50 to 99 sum matching stacks in both lists via reMedicineData[id -
        // 50]. Any other id reports true.
        bool haveItem = true;
        if (resource.sourceID == 0)
        {
            haveItem = PlayerData.money + PlayerData.tempMoney >= resource.num;
        }
        else if (resource.sourceID == 1)
        {
            haveItem = PlayerData.supply + PlayerData.tempSupply >= resource.num;
        }
        else if (resource.sourceID == 2)
        {
            haveItem = PlayerData.oil + PlayerData.tempOil >= resource.num;
        }
        else if (resource.sourceID == 10)
        {
            haveItem = PlayerData.stone + PlayerData.tempStone >= (int)resource.num;
        }
        else if (resource.sourceID == 11)
        {
            haveItem = PlayerData.wood + PlayerData.tempWood >= (int)resource.num;
        }
        else if (resource.sourceID == 12)
        {
            haveItem = PlayerData.metal + PlayerData.tempMetal >= (int)resource.num;
        }
        else if (resource.sourceID == 13)
        {
            haveItem = PlayerData.elec + PlayerData.tempElec >= (int)resource.num;
        }
        else if (resource.sourceID >= 50 && resource.sourceID <= 99)
        {
            haveItem = false;
            int medItemNum = 0;
            for (int i = 0; i < PlayerData.meds.Count; i++)
            {
                if (PlayerData.meds[i].name == ReGameDataController.Instance.reMedicineData[resource.sourceID - 50].name)
                {
                    medItemNum += PlayerData.meds[i].itemNum;
                }
            }
            for (int i = 0; i < PlayerData.tempMeds.Count; i++)
            {
                if (PlayerData.tempMeds[i].name == ReGameDataController.Instance.reMedicineData[resource.sourceID - 50].name)
                {
                    medItemNum += PlayerData.tempMeds[i].itemNum;
                }
            }
            haveItem = medItemNum >= (int)resource.num;
        }
        return haveItem;
    }

    public int GetMedNum(string medName)
    {
        // Looks up the id by name, then counts matching stacks in the main medicine list only.
        return GetMedNum(ReGameController.Instance.GetMedID(medName));
    }

    public int GetMedNum(int medID)
    {
        int medItemNum = 0;
        for (int i = 0; i < PlayerData.meds.Count; i++)
        {
            if (PlayerData.meds[i].name == ReGameDataController.Instance.reMedicineData[medID - 50].name)
            {
                medItemNum += PlayerData.meds[i].itemNum;
            }
        }
        return medItemNum;
    }

    public bool HaveItem(List<GetResource> resourceList)
    {


        // True only if every entry is affordable, stopping at the first that is not. An empty list
        // gives true.
        bool haveItem = true;
        for (int i = 0; i < resourceList.Count; i++)
        {
            haveItem = HaveItem(resourceList[i]);
            if (!haveItem)
            {
                break;
            }
        }
        return haveItem;
    }

    public void CostItem(GetResource resource)
    {
        CostItem(resource, true);
    }
    public void CostItem(GetResource resource, bool soundOn)
    {

        // A zero amount does nothing and plays no sound. Money, supply and oil are spent through
        // ChangeResource with the amount negated, so the temp-first rule applies.
        if (resource.num != 0)
        {
            if (resource.sourceID == 0)
            {
                ChangeResource(new GetResource(resource.sourceID, -resource.num));
            }

            else if (resource.sourceID == 1)
            {
                ChangeResource(new GetResource(resource.sourceID, -resource.num));
            }
            else if (resource.sourceID == 2)
            {
                ChangeResource(new GetResource(resource.sourceID, -resource.num));
            }
            else if (resource.sourceID == 10)
            {
                // Materials come out of the temp pool first. If the pool is short, the rest comes
                // from the main total: tempStone 3 with a cost of 5 takes 2 stone and leaves temp
                // 0.
                if (PlayerData.tempStone >= resource.num)
                {
                    PlayerData.tempStone -= (int)resource.num;
                }
                else
                {
                    PlayerData.stone -= ((int)resource.num - PlayerData.tempStone);
                    PlayerData.tempStone = 0;
                }
            }
            else if (resource.sourceID == 11)
            {
                if (PlayerData.tempWood >= resource.num)
                {
                    PlayerData.tempWood -= (int)resource.num;
                }
                else
                {
                    PlayerData.wood -= ((int)resource.num - PlayerData.tempWood);
                    PlayerData.tempWood = 0;
                }
            }
            else if (resource.sourceID == 12)
            {
                if (PlayerData.tempMetal >= resource.num)
                {
                    PlayerData.tempMetal -= (int)resource.num;
                }
                else
                {
                    PlayerData.metal -= ((int)resource.num - PlayerData.tempMetal);
                    PlayerData.tempMetal = 0;
                }
            }
            else if (resource.sourceID == 13)
            {
                if (PlayerData.tempElec >= resource.num)
                {
                    PlayerData.tempElec -= (int)resource.num;
                }
                else
                {
                    PlayerData.elec -= ((int)resource.num - PlayerData.tempElec);
                    PlayerData.tempElec = 0;
                }
            }
            else if (resource.sourceID >= 50 && resource.sourceID <= 99)
            {
                // Medicine is taken from the first matching temp stack, then from the first
                // matching main stack. A main stack holding no more than what is left is removed
                // whole and leftCount is set to 0.
                int leftCount = (int)resource.num;
                for (int i = 0; i < PlayerData.tempMeds.Count; i++)
                {
                    if (PlayerData.tempMeds[i].name == ReGameDataController.Instance.reMedicineData[resource.sourceID - 50].name)
                    {
                        if (PlayerData.tempMeds[i].itemNum > leftCount)
                        {
                            PlayerData.tempMeds[i].itemNum -= leftCount;
                            leftCount = 0;
                        }
                        else
                        {
                            leftCount -= PlayerData.tempMeds[i].itemNum;
                            PlayerData.tempMeds.RemoveAt(i);
                        }
                        break;
                    }
                }

                if (leftCount > 0)
                {
                    for (int i = 0; i < PlayerData.meds.Count; i++)
                    {
                        if (PlayerData.meds[i].name == ReGameDataController.Instance.reMedicineData[resource.sourceID - 50].name)
                        {
                            if (PlayerData.meds[i].itemNum > leftCount)
                            {
                                PlayerData.meds[i].itemNum -= leftCount;
                                leftCount = 0;
                            }
                            else
                            {
                                PlayerData.meds.RemoveAt(i);
                                leftCount = 0;
                            }
                            break;
                        }
                    }
                }
            }

            if (soundOn)
            {
                // The sound is picked by resource id, with a generic discard sound for medicines
                // and other ids.
                NGUITools.PlaySound(resource.sourceID == 0 ? Resources.Load("Sound/buy") as AudioClip : resource.sourceID == 1 ? Resources.Load("Sound/FoodRot") as AudioClip : resource.sourceID == 2 ? Resources.Load("Sound/WaterLittle") as AudioClip : resource.sourceID == 10 ? Resources.Load("Sound/Rock") as AudioClip : resource.sourceID == 11 ? Resources.Load("Sound/WeaponBlunt") as AudioClip : resource.sourceID == 12 ? Resources.Load("Sound/WeaponSharp") as AudioClip : resource.sourceID == 13 ? Resources.Load("Sound/IronArmor") as AudioClip : Resources.Load("Sound/discard") as AudioClip, 0.6f);
            }
        }
    }

    public void CostItem(List<GetResource> resourceList)
    {
        for (int i = 0; i < resourceList.Count; i++)
        {
            // List costs play no sound.
            CostItem(resourceList[i], false);
        }
    }

    //从伙食车/战利品直接获得资源（travel、search、combat、consume、equip等）
    public void GetItem(bool intoTemp, GetResource resource, Vector3 itemUIPosition, bool soundOn)
    {
        // Money, supply, oil and materials fly one icon to their HUD counter. Other ids, such as
        // medicines, fly one icon per unit toward the hero list. The amount is then granted
        // through the sound overload.
        if (resource.sourceID == 0 || resource.sourceID == 1 || resource.sourceID == 2 || (resource.sourceID >= 10 && resource.sourceID <= 13))
        {
            GameObject aimTansform = null;
            if (resource.sourceID == 0)
            {
                aimTansform = HudController.Instance.moneyNum.gameObject;
            }
            else if (resource.sourceID == 1)
            {
                aimTansform = HudController.Instance.supplyNum.gameObject;

            }
            else if (resource.sourceID == 2)
            {
                aimTansform = HudController.Instance.oilNum.gameObject;
            }
            else if (resource.sourceID == 10)
            {
                aimTansform = HudController.Instance.stoneNum.gameObject;
            }
            else if (resource.sourceID == 11)
            {
                aimTansform = HudController.Instance.woodNum.gameObject;
            }
            else if (resource.sourceID == 12)
            {
                aimTansform = HudController.Instance.metalNum.gameObject;
            }
            else if (resource.sourceID == 13)
            {
                aimTansform = HudController.Instance.elecNum.gameObject;
            }
            StartTweenItemIcon(resource, itemUIPosition, aimTansform);
        }
        else
        {
            for (int i = 0; i < resource.num; i++)
            {
                StartTweenItemIcon(resource, itemUIPosition, QuickDetail.Instance.heroList);
            }
        }

        if (resource.num != 0)
        {
            GetItem(intoTemp, resource, soundOn);
        }
    }

    public void StartTweenItemIcon(GetResource resource, Vector3 startPos, GameObject target)
    {
        GameObject newObj = NGUITools.AddChild(ReGameController.Instance.MostTopPanel.gameObject, RePrefabController.Instance.getitemUIPrefab);
        newObj.name = resource.sourceID.ToString();
        newObj.GetComponent<UISprite>().depth = -9;
        // Medicine icons use the medicine's name as their sprite and show no number. Other icons
        // use the id as the sprite name and show a signed amount.
        newObj.GetComponent<UISprite>().spriteName = resource.sourceID >= 50 && resource.sourceID < 50 + ReGameDataController.Instance.reMedicineData.Count ? ReGameDataController.Instance.reMedicineData[resource.sourceID - 50].name : resource.sourceID.ToString();
        newObj.GetComponent<UISprite>().MakePixelPerfect();
        newObj.transform.position = startPos;
        newObj.transform.Find("num").GetComponent<UILabel>().text = resource.sourceID >= 50 && resource.sourceID < 50 + ReGameDataController.Instance.reMedicineData.Count ? string.Empty : (resource.num > 0 ? "+" : string.Empty) + resource.num;
        newObj.GetComponent<GetItemUI>().target = target;
    }

    public void GetItem(bool intoTemp, GetResource resource, bool soundOn)
    {
        if (soundOn)
        {
            // The sound plays even for a zero amount, but nothing is granted then.
            NGUITools.PlaySound(resource.sourceID == 0 ? Resources.Load("Sound/GetMoney") as AudioClip : resource.sourceID == 1 ? Resources.Load("Sound/GetFood") as AudioClip : resource.sourceID == 2 ? Resources.Load("Sound/GetOil") as AudioClip : resource.sourceID == 10 ? Resources.Load("Sound/Rock") as AudioClip : resource.sourceID == 11 ? Resources.Load("Sound/WeaponBlunt") as AudioClip : resource.sourceID == 12 ? Resources.Load("Sound/WeaponSharp") as AudioClip : resource.sourceID == 13 ? Resources.Load("Sound/IronArmor") as AudioClip : Resources.Load("Sound/discard") as AudioClip, 0.7f);
        }

        if (resource.num != 0)
        {
            GetItem(intoTemp, resource);
        }
    }

    public void GetItem(bool intoTemp, GetResource resource)
    {
        // Any positive gain of ids 0 to 20 triggers main tutorial 35.
        if (resource.sourceID >= 0 && resource.sourceID <= 20 && resource.num > 0)
        {
            TutorialController.Instance.MainTutorialStart(35);
        }

        if (resource.sourceID == 0)
        {
            if (intoTemp)
            {
                // Temp gains are rounded and at least 1: 0.4 money becomes 1, 2.6 becomes 3.
                // Direct gains add the raw amount, with materials cut to int.
                PlayerData.tempMoney += Mathf.Max(1, Mathf.RoundToInt(resource.num));

            }
            else
            {
                PlayerData.money += resource.num;
            }
        }
        else if (resource.sourceID == 1)
        {
            if (intoTemp)
            {
                PlayerData.tempSupply += Mathf.Max(1, Mathf.RoundToInt(resource.num));

            }
            else
            {
                PlayerData.supply += resource.num;
            }
        }
        else if (resource.sourceID == 2)
        {
            if (intoTemp)
            {
                PlayerData.tempOil += Mathf.Max(1, Mathf.RoundToInt(resource.num));
            }
            else
            {
                PlayerData.oil += resource.num;
            }

            // Oil gains, temp or not, add their rounded amount to the AchData4 counter.
            ReGameDataController.playerPrefData.playerPrefData.SetKey("AchData4", ReGameDataController.playerPrefData.playerPrefData.GetInt("AchData4") + Mathf.RoundToInt(resource.num));
        }
        else if (resource.sourceID == 10)
        {
            if (intoTemp)
            {
                PlayerData.tempStone += Mathf.Max(1, Mathf.RoundToInt(resource.num));
            }
            else
            {
                PlayerData.stone += (int)resource.num;
            }
        }
        else if (resource.sourceID == 11)
        {
            if (intoTemp)
            {
                PlayerData.tempWood += Mathf.Max(1, Mathf.RoundToInt(resource.num));
            }
            else
            {
                PlayerData.wood += (int)resource.num;
            }
        }
        else if (resource.sourceID == 12)
        {
            if (intoTemp)
            {
                PlayerData.tempMetal += Mathf.Max(1, Mathf.RoundToInt(resource.num));
            }
            else
            {
                PlayerData.metal += (int)resource.num;
            }
        }
        else if (resource.sourceID == 13)
        {
            if (intoTemp)
            {
                PlayerData.tempElec += Mathf.Max(1, Mathf.RoundToInt(resource.num));
            }
            else
            {
                PlayerData.elec += (int)resource.num;
            }
        }
        else if (resource.sourceID >= 50 && resource.sourceID <= 99)
        {
            // Medicine merges into the first stack with the same name in the target list.
            // Otherwise a clone of the template with itemNum set is added and the medicine list
            // rebuilt.
            bool medSameFind = false;
            if (intoTemp)
            {
                for (int i = 0; i < PlayerData.tempMeds.Count; i++)
                {
                    if (PlayerData.tempMeds[i].name == ReGameDataController.Instance.reMedicineData[resource.sourceID - 50].name)
                    {
                        PlayerData.tempMeds[i].itemNum += (int)resource.num;
                        medSameFind = true;
                        break;
                    }
                }

                if (!medSameFind)
                {
                    ReMedicineData tempMed = (ReMedicineData)ReGameDataController.Instance.reMedicineData[resource.sourceID - 50].Clone();
                    tempMed.itemNum = (int)resource.num;
                    PlayerData.tempMeds.Add(tempMed);
                    MedList.Instance.RebuildMedList();
                }
            }
            else
            {
                for (int i = 0; i < PlayerData.meds.Count; i++)
                {
                    if (PlayerData.meds[i].name == ReGameDataController.Instance.reMedicineData[resource.sourceID - 50].name)
                    {
                        PlayerData.meds[i].itemNum += (int)resource.num;
                        medSameFind = true;
                        break;
                    }
                }

                if (!medSameFind)
                {

                    ReMedicineData tempMed = (ReMedicineData)ReGameDataController.Instance.reMedicineData[resource.sourceID - 50].Clone();
                    tempMed.itemNum = (int)resource.num;
                    PlayerData.meds.Add(tempMed);
                    MedList.Instance.RebuildMedList();
                }
            }

            // Marks this medicine index as collected.
            ReGameDataController.playerPrefData.playerPrefData.SetKey("MedCollectionID" + (resource.sourceID - 50), "1");
        }
    }

    public void GetItem(GetResource resource)
    {
        // These overloads choose the temp pools while the local map is active and ignore zero
        // amounts.
        if (resource.num != 0)
            GetItem(ReGameController.Instance.localMap.activeInHierarchy, resource);
    }

    public void GetItem(GetResource resource, bool soundOn)
    {
        if (resource.num != 0)
            GetItem(ReGameController.Instance.localMap.activeInHierarchy, resource, soundOn);
    }

    public void GetItem(GetResource resource, Vector3 itemUIPosition)
    {
        if (resource.num != 0)
            GetItem(ReGameController.Instance.localMap.activeInHierarchy, resource, itemUIPosition, true);
    }

    public void GetItem(GetResource resource, Vector3 itemUIPosition, bool soundOn)
    {
        if (resource.num != 0)
            GetItem(ReGameController.Instance.localMap.activeInHierarchy, resource, itemUIPosition, soundOn);
    }
    #endregion

    #region 使用道具
    //使用医疗品
    public void UseMed(ReMedicineData medData)
    {
        // Uses one unit; the last unit removes the stack from whichever list holds it. Healing
        // goes to nowShowHero, so a hero must be shown.
        if (medData.itemNum > 1)
        {
            medData.itemNum -= 1;
        }
        else
        {
            if (PlayerData.meds.Contains(medData))
            {
                PlayerData.meds.Remove(medData);
            }
            else
            {
                PlayerData.tempMeds.Remove(medData);
            }
            MedList.Instance.RebuildMedList();
        }

        // The wound state's + operator applies the medicine's recovery values.
        nowShowHero.woundState = nowShowHero.woundState + medData.recoverWound;

        nowShowHero.heroDetailDirty = true;


        // A medicine icon flies from the mouse to the wound panel background.
        StartTweenItemIcon(new GetResource(ReGameController.Instance.GetMedID(medData.name), 1), UICamera.mainCamera.ScreenToWorldPoint(Input.mousePosition), heroDetails.transform.Find("RightMenu").Find("IllMenu").Find("IllBack").gameObject);

        NGUITools.PlaySound(Resources.Load("Sound/Recover") as AudioClip);
    }

    #endregion


    #region 收起和放下角色队列中正在显示详情的角色
    public void DismissButtonClicked()
    {
        // Locked heroes cannot be dismissed. The preview value = round((lv * 0.1 + 1) * star * 3 *
        // 0.01, 2); level 10 with 3 stars gives 2 * 9 * 0.01 = 0.18.
        if (!nowShowHero.locked)
        {
            nowShowHero.StrengthPerDayAfterDismiss = (float)Math.Round((nowShowHero.lv * 0.1f + 1) * (nowShowHero.star * 3) * 0.01f, 2);

            ReGameController.Instance.sureMenu.transform.Find("Text").GetComponent<UILabel>().text =
                LTLocalization.GetText("确认将该队员遣散吗？") + "\n" +
                (ReGameDataController.Instance.Version == Version.CheckVersion ? string.Empty : LTLocalization.GetText("他将加入革命军前线部队并每日提升#Num#点革命士气。").Replace("#Num#", nowShowHero.StrengthPerDayAfterDismiss.ToString()));

            // The sure menu calls DismissButtonSured by name on the RePlayer object, so renaming
            // that method breaks confirmation.
            ReGameController.Instance.CallSureMenu("DismissButtonSured", string.Empty, "RePlayer", true);
        }
        else
        {
            ReGameController.Instance.ShowTextOnMouse("无法解散锁定中的队员！");
            NGUITools.PlaySound(Resources.Load("Sound/WrongClick") as AudioClip);
        }
    }

    public void DismissButtonSured()
    {
        ReGameController.Instance.ShowBlack(false);

        // The hero is captured before ShowHeroDetail(null) clears nowShowHero. It is then flagged,
        // leaves leadership, adds its daily resist strength and moves to dismissedHeros out of
        // every active list.
        HeroData dismissHero = nowShowHero;
        dismissHero.dismissed = true;
        dismissHero.teamLeader = false;
        PlayerData.heroResistStrengthPerDay += dismissHero.StrengthPerDayAfterDismiss;
        ShowHeroDetail(null);
        Instance.PlayerData.dismissedHeros.Add(dismissHero);
        Instance.PlayerData.heros.Remove(dismissHero);
        Instance.PlayerData.formation.Remove(dismissHero);
        Instance.PlayerData.backup.Remove(dismissHero);
        HeroList.Instance.gridDirty = true;

        NGUITools.PlaySound(Resources.Load("Sound/FootStepContinue") as AudioClip);

        AllHeroDetailDirty = true;
    }

    public void BackCampButtonClicked()
    {

        // At least one hero must stay exploring; confirmation calls BackCampButtonSured by name.
        if (PlayerData.formation.Count > 1)
        {
            ReGameController.Instance.sureMenu.transform.Find("Text").GetComponent<UILabel>().text = LTLocalization.GetText("确认让该队员撤离吗？") + "\n" + LTLocalization.GetText("他将立刻返回营地。");
            ReGameController.Instance.CallSureMenu("BackCampButtonSured", string.Empty, "RePlayer", true);
        }
        else
        {
            ReGameController.Instance.ShowTextOnMouse("至少需要保留一名探索队员！");
            NGUITools.PlaySound(Resources.Load("Sound/WrongClick") as AudioClip);
        }
    }

    public void BackCampButtonSured()
    {
        // Captures the hero before the panel is closed, then moves it to backup and drops its
        // leadership.
        HeroData nowHero = nowShowHero;
        nowHero.teamLeader = false;
        BackupHero(nowHero);
        ShowHeroDetail(null);
        HeroList.Instance.gridDirty = true;

        NGUITools.PlaySound(Resources.Load("Sound/FootStepContinue") as AudioClip);

        AllHeroDetailDirty = true;
    }

    public void TeamLeaderButtonClicked()
    {
        // Only a shown player hero in the formation can become leader. Everyone else in the
        // formation is cleared first, so there is exactly one. Backup heroes get no response at
        // all.
        if (!nowShowHero.isNPC)
        {
            if (PlayerData.formation.Contains(nowShowHero))
            {
                for (int i = 0; i < PlayerData.formation.Count; i++)
                {
                    PlayerData.formation[i].teamLeader = false;
                }
                nowShowHero.teamLeader = true;
                nowShowHero.heroDetailDirty = true;

                NGUITools.PlaySound(Resources.Load("Sound/Success") as AudioClip);
            }

        }
        else
        {
            NGUITools.PlaySound(Resources.Load("Sound/WrongClick") as AudioClip);
        }

    }
    #endregion


    public void AddSkillButtonClicked(GameObject skill)
    {
        // Shift raises up to 5 levels per click. Each level needs the skill below the hero's level
        // and enough supply counting temp. The cost is paid through ChangeResource, temp supply
        // first, and the loop stops at the first failure.
        int skillcount = 1;
        if (Input.GetKey(KeyCode.LeftShift))
        {
            skillcount = 5;
        }
        for (int i = 0; i < skillcount; i++)
        {
            if (nowShowHero.skillLevel[int.Parse(skill.name)] < nowShowHero.lv && HaveItem(new GetResource(1, nowShowHero.GetSkillUpgradeCost(int.Parse(skill.name)))))
            {
                ChangeResource(new GetResource(1, -nowShowHero.GetSkillUpgradeCost(int.Parse(skill.name))));
                nowShowHero.AddSkillLv(int.Parse(skill.name));
            }
            else
            {
                break;
            }

        }


        // The level label pulses and the success sound plays even if no level was bought.
        Transform lvEffectTransform = heroDetails.transform.Find("RightMenu").Find("JobMenu").Find(skill.name).Find("Lv");
        lvEffectTransform.GetComponent<TweenScale>().ResetToBeginning();
        lvEffectTransform.GetComponent<TweenScale>().PlayForward();


        NGUITools.PlaySound(Resources.Load("Sound/Success") as AudioClip);
        nowShowHero.heroDetailDirty = true;
    }

    public void AddAttriButtonClicked(GameObject attri)
    {
        // Shift adds up to min(5, points left, cap - base), with cap 20 + level. Level 10, base 28
        // and 4 points give 2. A plain click adds 1 with no check here; the button's visibility in
        // SetHeroDetail is the guard.
        int attrcount = 1;
        if (Input.GetKey(KeyCode.LeftShift))
        {
            attrcount = Mathf.Min(5, nowShowHero.leftAttri, 20 + nowShowHero.lv - nowShowHero.baseAttri[int.Parse(attri.name)]);
        }

        nowShowHero.baseAttri[int.Parse(attri.name)] += attrcount;
        nowShowHero.leftAttri -= attrcount;
        nowShowHero.heroDetailDirty = true;

    }

    #region 升级和获得战斗经验值

    public void GetExp(HeroData heroData, int expNum)
    {
        // The shorter overloads default to no floating text and the danger-level exp factor on.
        GetExp(heroData, expNum, false);
    }

    public void GetExp(HeroData heroData, int expNum, bool showExpText)
    {
        GetExp(heroData, expNum, showExpText, true);
    }

    public void GetExp(HeroData heroData, int expNum, bool showExpText, bool dangerLvFix)
    {
        // Heroes at max level gain nothing.
        if (heroData.lv < GlobalData.MaxLv)
        {
            float rate = (dangerLvFix ? heroData.GetDangerExpRate() : 1);
            // Gains are scaled by expRate and, if enabled, the danger rate; losses are not scaled.
            // Exp is floored at 0.
            heroData.exp = Mathf.Max(0, heroData.exp + expNum * (expNum > 0 ? heroData.expRate * rate : 1));

            if (showExpText)
            {
                // Floating exp text assumes PlayerArmy is up and has this hero's script.
                PlayerArmy.Instance.GetHeroScript(heroData).HeroHeadShow(LTLocalization.GetText("经验值") + (expNum > 0 ? "+" : string.Empty) + expNum.ToString(),
                    20, expNum > 0 ? GlobalData.PositiveColor : GlobalData.NegativeColor);
            }
            // Levels up while exp is strictly above maxExp: 90/100 plus 30 gives 120, one LevelUp
            // leaves 20 at the next level. Reaching max level stops the loop.
            while (heroData.exp > heroData.maxExp && heroData.lv < GlobalData.MaxLv)
            {
                LevelUp(heroData);
            }

            heroData.heroDetailDirty = true;
        }
    }


    public void AllGetExp(int expNum)
    {

        // Gives exp to every hero, backup included.
        for (int i = 0; i < PlayerData.heros.Count; i++)
        {
            GetExp(PlayerData.heros[i], expNum);
        }
    }

    public void GetExp(int expNum)
    {
        GetExp(expNum, false);
    }

    public void GetExp(int expNum, bool showExpText)
    {
        // Gives exp only to formation members.
        for (int i = 0; i < PlayerData.formation.Count; i++)
        {
            GetExp(PlayerData.formation[i], expNum, showExpText);
        }
    }

    //升级
    public void LevelUp(HeroData hero)
    {
        // The short overloads default to position 0 and sound on; the bool form sets sound with
        // position 0.
        LevelUp(hero, 0);
    }



    public void LevelUp(HeroData hero, bool playSound)
    {
        LevelUp(hero, 0, playSound);
    }



    public void LevelUp(HeroData hero, int posID)
    {
        LevelUp(hero, posID, true);
    }

    public void ShowTextAtLevelUpPos(string text, Vector3 heroPos)
    {
        // Shows green text at the hero and lifts it 260 units with z set to -10.
        GameObject lvText = ReGameController.Instance.ShowTextAtPos(text, heroPos, 25, Color.green);
        lvText.transform.localPosition = new Vector3(lvText.transform.localPosition.x, lvText.transform.localPosition.y + 260f, -10);
    }

    public void LevelUp(HeroData hero, int posID, bool playSound)
    {
        // The old maxExp is subtracted before the level rises and the threshold is recalculated,
        // so the excess carries over.
        hero.exp -= hero.maxExp;
        hero.lv += 1;
        hero.maxExp = hero.GetMaxExp();



        for (int i = 0; i < hero.skillLevel.Count; i++)
        {
            // Locked skills (-1) unlock at level 0 once the hero reaches that slot's
            // UnlockSkillLv.
            if (hero.skillLevel[i] == -1 && hero.lv >= GlobalData.UnlockSkillLv[i])
            {
                hero.skillLevel[i] = 0;
            }
        }
        // Player heroes gain 2 attribute points, show level-up text and effects when their scene
        // script exists, set showLvupIcon and raise the AchData10 best-level pref.
        if (!hero.isNPC)
        {
            hero.leftAttri += 2;

            if (PlayerArmy.Instance != null && (PlayerArmy.Instance.gameObject.activeInHierarchy) && PlayerArmy.Instance.GetHeroScript(hero) != null)
            {
                ShowTextAtLevelUpPos(LTLocalization.GetText("等级提升!"), PlayerArmy.Instance.GetHeroScript(hero).heroSkeleton.transform.position);

                LocalEventController.Instance.CreateExplodeAtPos(PlayerArmy.Instance.GetHeroScript(hero).heroSkeleton.transform.position + new Vector3(0, 0.55f), PlayerArmy.Instance.GetHeroScript(hero).heroSkeleton.gameObject, "强化");

            }
            hero.showLvupIcon = true;

            if (hero.lv > ReGameDataController.playerPrefData.playerPrefData.GetInt("AchData10"))
            {
                ReGameDataController.playerPrefData.playerPrefData.SetKey("AchData10", hero.lv);
            }
        }
        else
        {
            //如果是非本方角色，直接随机符合配置强度的属性数值
            hero.leftAttri += 2;
            // NPCs gain the same 2 points but spend them at once through AutoAddAllLeftAttri for
            // the given position.
            hero.AutoAddAllLeftAttri(posID);
        }

        //升级的时候，如果等级是5的倍数，非玩家角色直接加个天赋
        if (hero.isNPC && hero.lv % 5 == 0 && hero.lv < 30)
        {
            // NPCs get a random talent at every fifth level below 30: level 5 picks from tier 0,
            // level 25 from tier 4.
            hero.AddTalent(UnityEngine.Random.Range(0, ReGameDataController.Instance.GetJobData(hero.jobName).talent[hero.lv / 5 - 1].talentChoice.Count));
        }

        if (!hero.isNPC && playSound)
        {
            NGUITools.PlaySound(Resources.Load("Sound/LevelUp") as AudioClip, 0.5f);
        }
    }
    #endregion
    //队员从指挥部调到备份人员
    public void BackupHero(HeroData targetHero)
    {
        // Does nothing unless the hero is in the formation. Otherwise it moves the hero to backup,
        // refreshes the hero list and rebuilds PlayerArmy when it exists.
        if (PlayerData.formation.Contains(targetHero))
        {
            PlayerData.backup.Add(targetHero);
            PlayerData.formation.Remove(targetHero);
            HeroList.Instance.RefreshHeroListBackground();
            HeroList.Instance.gridDirty = true;

            if (PlayerArmy.Instance != null)
            {
                PlayerArmy.Instance.RefreshArmy();
            }
        }
    }
}
