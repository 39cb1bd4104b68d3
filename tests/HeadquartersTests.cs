/*
 * Covers the headquarters screen: a practice that locks a hero for some days and then adds a
 * special effect, dispatching heroes to simple missions and bringing them back, and the reward
 * that each kind of finished mission pays. Each test builds the camp with CampScene.Make and a
 * HQUIController with MakeHeadquarters, then moves time on with ChangeHour. The tests show that
 * activating the HQ object is the step that collects finished missions, which is how the player
 * opening the screen is modelled. Each test ends by requiring GameBoot.Errors to be empty, so any
 * logged error or exception fails it.
 */
using UnityEngine;
using Xunit;

public class HeadquartersTests
{
    /// <summary>
    /// The controller gets one practice icon and `slots` mission slots. In ":HeroIcon" the empty
    /// name puts HeroIcon on the object itself, as the later GetComponent call on practiceShowHero
    /// relies on. The HQ object is activated only after every field is filled, because activation
    /// collects finished missions.
    /// </summary>
    static HQUIController MakeHeadquarters(int slots = 3)
    {
        var go = CampScene.Off(new GameObject("HQ"));
        var hq = go.AddComponent<HQUIController>();
        var icons = CampScene.Off(new GameObject("Icons"));
        hq.practiceShowHero = CampScene.Ui(new GameObject("PracticeHero"), ":HeroIcon");
        hq.practiceShowHero.transform.parent = icons.transform;
        // The order of simpleMissionObj follows the mission index: slot i shows SimpleMissions[i],
        // and a slot with no mission is inactive.
        for (int i = 0; i < slots; i++)
        {
            var slot = CampScene.Ui(new GameObject("Mission" + i), "Hero:HeroIcon", "Name:UILabel");
            slot.transform.parent = icons.transform;
            hq.simpleMissionObj.Add(slot);
        }
        go.SetActive(true);
        return hq;
    }

    /// <summary>
    /// The hero goes into both heros and backup, as a recruit would. The high maxExp keeps mission
    /// experience as exp, so the dispatch test can compare exp directly.
    /// </summary>
    static HeroData Hero(string name)
    {
        var hero = new HeroData { name = name, expRate = 1f, maxExp = 1000 };
        CampScene.Player.PlayerData.heros.Add(hero);
        CampScene.Player.PlayerData.backup.Add(hero);
        return hero;
    }

    [Fact]
    public void PracticeLocksTheHeroForItsDaysThenAddsTheSpecialAbility()
    {
        CampScene.Make();
        var player = CampScene.Player.PlayerData;
        // Five levels at -10% each halve the practice: the expected 3.5 days is half of seven.
        for (int i = 0; i < 5; i++)
        {
            CampScene.Player.AddPlayerTechLv(21); // practice plan: -10% time a level
        }
        var hq = MakeHeadquarters();
        var hero = Hero("Anna");
        // The object's name gives the index of the special effect being practised. The same index
        // 3 is read back from heroSpeDataBase at the end.
        var practice = new GameObject("3").AddComponent<SpePractice>(); // constitution

        hq.HeroPracticeIconClicked(hero);
        // A release (false) of the press is what starts the practice for the hero chosen just
        // before.
        practice.SendMessage("OnPress", false);
        Assert.Same(hero, player.practiceHero);
        Assert.Equal(3.5f, player.practiceLeftTime, 4);
        Assert.True(hero.locked);
        hq.HeroPracticeIconClicked(Hero("Bert")); // one practice at a time
        Assert.Same(hero, hq.practiceShowHero.GetComponent<HeroIcon>().heroData);

        // 72 hours is 3 days, short of 3.5, so the hero stays locked. Twelve more hours reach 84
        // hours, which is 3.5 days.
        CampScene.Game.ChangeHour(72);
        Assert.True(hero.locked);
        CampScene.Game.ChangeHour(12);
        Assert.False(hero.locked);
        Assert.Null(player.practiceHero);
        Assert.Equal(ReGameDataController.Instance.heroSpeDataBase[3].speValue, hero.baseSpeAddData.heroSpeAddData[3]);
        Assert.Empty(GameBoot.Errors);
    }

    [Fact]
    public void DispatchSendsHeroesToTheOpenMissionsAndBringsThemBackWithTheirReward()
    {
        CampScene.Make();
        var game = CampScene.Game;
        // The world gets a default last point before missions are generated from it.
        game.worldData.lastPoint = new LocalPoint();
        game.RegenerateSimpleMission(); // the scene's three slots
        var hq = MakeHeadquarters(4);
        // Only three missions exist, so the fourth slot is hidden.
        Assert.False(hq.simpleMissionObj[3].activeSelf); // the fourth slot is not open
        var anna = Hero("Anna");
        var heroes = new[] { anna, Hero("Bert"), Hero("Carl") };
        var dave = Hero("Dave");

        // Each click puts the hero on the next mission without a worker, so Anna gets the first
        // one.
        foreach (var hero in heroes) hq.HeroSimpleMissionIconClicked(hero);
        hq.HeroSimpleMissionIconClicked(dave); // no mission left
        var first = game.worldData.SimpleMissions[0];
        Assert.Same(anna, first.workingHero);
        Assert.False(dave.locked);
        Assert.Equal("派遣中", anna.lockReason);
        // lockTotalTime is counted in days, which is why leftHours is divided by 24.
        Assert.Equal(first.leftHours / 24f, anna.lockTotalTime, 4);

        first.speRewardType = SimpleMissionSpeRewardTypeLimit.teamMate;
        float hours = first.leftHours;
        // The other two missions get an extra hour, so only the first one finishes within `hours`.
        foreach (var mission in game.worldData.SimpleMissions.GetRange(1, 2)) mission.leftHours = hours + 1;
        game.ChangeHour(hours);
        Assert.Equal(0f, first.leftHours);
        // A finished mission keeps its hero locked, with the finished reason, until the screen is
        // opened.
        Assert.Equal("派遣完成", anna.lockReason);

        int members = CampScene.Player.PlayerData.heros.Count;
        // Deactivating and then reactivating runs the screen's opening step again, and that step
        // pays out the finished mission.
        hq.gameObject.SetActive(false);
        hq.gameObject.SetActive(true); // the player opens the HQ screen
        Assert.False(anna.locked);
        Assert.Equal(string.Empty, anna.lockReason);
        Assert.Equal(first.addExp * anna.GetDangerExpRate(), anna.exp, 4);
        // The teamMate reward set earlier adds one hero to the team.
        Assert.Equal(members + 1, CampScene.Player.PlayerData.heros.Count); // the recruit
        Assert.False(hq.simpleMissionObj[0].activeSelf);
        Assert.True(heroes[1].locked);

        var buildings = CampBuildingTests.MakeBuildings();
        CampScene.Player.PlayerData.stone = 5;
        buildings[0].UpgradeBuildingButtonClicked(); // the HQ's first level opens a fourth slot
        game.ChangeHour(12);
        EngineLoop.Frame();
        Assert.Equal(4, game.worldData.maxSimpleMissionCount);
        // The refill replaces the collected mission and fills the new fourth slot, but keeps the
        // mission that Bert is still working on.
        game.RegenerateAllShopsAndMission(); // the weekly refill
        Assert.NotSame(first, game.worldData.SimpleMissions[0]);
        Assert.Null(game.worldData.SimpleMissions[0].workingHero);
        Assert.Same(heroes[1], game.worldData.SimpleMissions[1].workingHero);
        Assert.False(string.IsNullOrEmpty(game.worldData.SimpleMissions[3].name));
        Assert.Empty(GameBoot.Errors);
    }

    [Fact]
    public void FinishedMissionsPayTheRewardOfTheirKind()
    {
        CampScene.Make();
        var game = CampScene.Game;
        var player = CampScene.Player.PlayerData;
        // The missions are generated from a last point with treasure level 4.
        game.worldData.lastPoint = new LocalPoint { treasureLv = 4 };
        game.worldData.campBuildingLv[6] = 1; // the telephone lets favour grow
        game.worldData.diplomacyForceData[2].unlocked = true;
        // An instance is present but switched off, so its Start and Update don't run.
        GameBoot.Add<LocalEventController>().enabled = false;
        // The HUD gets a resist strength object with a Label child, found by that name, for the
        // resistStrength reward to write to.
        HudController.Instance.resistStrength = new GameObject("ResistStrength");
        GameBoot.Child(HudController.Instance.resistStrength, "Label");
        var kinds = new[] { SimpleMissionSpeRewardTypeLimit.none, SimpleMissionSpeRewardTypeLimit.moneyPerDay, SimpleMissionSpeRewardTypeLimit.dipFavor,
            SimpleMissionSpeRewardTypeLimit.resistStrength, SimpleMissionSpeRewardTypeLimit.carBluePrint, SimpleMissionSpeRewardTypeLimit.cookRecipe, SimpleMissionSpeRewardTypeLimit.recoverBuff };
        // One mission for each reward kind, in the order of `kinds`, including none.
        game.worldData.maxSimpleMissionCount = kinds.Length;
        game.RegenerateSimpleMission();
        for (int i = 0; i < kinds.Length; i++)
        {
            var mission = game.worldData.SimpleMissions[i];
            mission.speRewardType = kinds[i];
            mission.addExp = 30;
            mission.dipForceID = 2;
            mission.workingHero = Hero("Hero" + i);
            mission.workingHero.locked = true;
            mission.workingHero.lockTotalTime = 2f;
            // With no hours left, every mission is finished, so building the HQ pays all of them
            // at once.
            mission.leftHours = 0f;
        }
        float money = player.moneyPerDay, strength = game.worldData.resistStrength;
        int carRecipes = player.carPartUnlocked.Count, foodRecipes = player.foodRecipes.Count;

        MakeHeadquarters(kinds.Length);
        Assert.Equal(money + 3f, player.moneyPerDay, 4);
        Assert.Equal(30f * player.diplomacyRate, game.worldData.diplomacyForceData[2].favorExp, 4);
        Assert.Equal(strength + 3f, game.worldData.resistStrength, 4);
        Assert.Equal(carRecipes + 1, player.carPartUnlocked.Count);
        Assert.Equal(foodRecipes + 1, player.foodRecipes.Count);
        var buff = player.teamBuff.Find(b => b.name == "临时伤势抗性");
        Assert.Equal((48f, 0.03f), (buff.time, buff.speAddData.heroSpeAddData[7]));
        // After paying, every slot up to the kinds count holds null.
        Assert.All(game.worldData.SimpleMissions.GetRange(0, kinds.Length), Assert.Null);
        Assert.Empty(GameBoot.Errors);
    }
}
