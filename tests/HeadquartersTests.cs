using UnityEngine;
using Xunit;

public class HeadquartersTests
{
    static HQUIController MakeHeadquarters()
    {
        var go = CampScene.Off(new GameObject("HQ"));
        var hq = go.AddComponent<HQUIController>();
        var icons = CampScene.Off(new GameObject("Icons"));
        hq.practiceShowHero = CampScene.Ui(new GameObject("PracticeHero"), ":HeroIcon");
        hq.practiceShowHero.transform.parent = icons.transform;
        for (int i = 0; i < 3; i++)
        {
            var slot = CampScene.Ui(new GameObject("Mission" + i), "Hero:HeroIcon", "Name:UILabel");
            slot.transform.parent = icons.transform;
            hq.simpleMissionObj.Add(slot);
        }
        go.SetActive(true);
        return hq;
    }

    static HeroData Hero(string name)
    {
        var hero = new HeroData { name = name };
        CampScene.Player.PlayerData.heros.Add(hero);
        CampScene.Player.PlayerData.backup.Add(hero);
        return hero;
    }

    [Fact]
    public void PracticeLocksTheHeroForItsDaysThenAddsTheSpecialAbility()
    {
        CampScene.Make();
        var player = CampScene.Player.PlayerData;
        for (int i = 0; i < 5; i++)
        {
            CampScene.Player.AddPlayerTechLv(21); // practice plan: -10% time a level
        }
        var hq = MakeHeadquarters();
        var hero = Hero("Anna");
        var practice = new GameObject("3").AddComponent<SpePractice>(); // constitution

        hq.HeroPracticeIconClicked(hero);
        practice.SendMessage("OnPress", false);
        Assert.Same(hero, player.practiceHero);
        Assert.Equal(3.5f, player.practiceLeftTime, 4);
        Assert.True(hero.locked);
        hq.HeroPracticeIconClicked(Hero("Bert")); // one practice at a time
        Assert.Same(hero, hq.practiceShowHero.GetComponent<HeroIcon>().heroData);

        CampScene.Game.ChangeHour(72);
        Assert.True(hero.locked);
        CampScene.Game.ChangeHour(12);
        Assert.False(hero.locked);
        Assert.Null(player.practiceHero);
        Assert.Equal(ReGameDataController.Instance.heroSpeDataBase[3].speValue, hero.baseSpeAddData.heroSpeAddData[3]);
        Assert.Empty(CampScene.Errors);
    }

    [Fact]
    public void DispatchSendsHeroesToTheOpenMissionsUntilTheirHoursRunOut()
    {
        CampScene.Make();
        var game = CampScene.Game;
        game.worldData.lastPoint = new LocalPoint();
        game.worldData.maxSimpleMissionCount = 2;
        game.RegenerateSimpleMission();
        var hq = MakeHeadquarters();
        Assert.False(hq.simpleMissionObj[2].activeSelf); // the third slot is not open
        var anna = Hero("Anna");
        var bert = Hero("Bert");
        var carl = Hero("Carl");

        hq.HeroSimpleMissionIconClicked(anna);
        hq.HeroSimpleMissionIconClicked(bert);
        hq.HeroSimpleMissionIconClicked(carl); // no mission left
        var first = game.worldData.SimpleMissions[0];
        Assert.Same(anna, first.workingHero);
        Assert.Same(bert, game.worldData.SimpleMissions[1].workingHero);
        Assert.False(carl.locked);
        Assert.Equal("派遣中", anna.lockReason);
        Assert.Equal(first.leftHours / 24f, anna.lockTotalTime, 4);

        float hours = first.leftHours;
        game.ChangeHour(hours);
        Assert.Equal(0f, first.leftHours);
        Assert.Equal("派遣完成", anna.lockReason);
        Assert.Empty(CampScene.Errors);
    }
}
