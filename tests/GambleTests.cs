using System.Reflection;
using UnityEngine;
using Xunit;

public class GambleTests
{
    static GambleController MakeMachine()
    {
        GameBoot.Add<MissionController>();
        var go = CampScene.Off(CampScene.Ui(new GameObject("Gamble"), ":AudioSource", "BigShineBox", "BlackMask:TweenAlpha", "RewardOut:TweenScale", "Cover",
            "Cost:UILabel,TweenScale", "Cost/CostSprite:UISprite", "Screen:UILabel,TypewriterEffect"));
        var machine = go.AddComponent<GambleController>();
        var reels = new UIScrollView[3];
        machine.knifeTween = new TweenRotation[3];
        machine.ShineBox = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            reels[i] = CampScene.Ui(new GameObject("Reel" + i), ":UIScrollView,GambleScrollColumn", "WrapContent:UIWrapContent").GetComponent<UIScrollView>();
            reels[i].GetComponent<GambleScrollColumn>().selfID = i;
            machine.knifeTween[i] = new GameObject("Knife" + i).AddComponent<TweenRotation>();
            machine.ShineBox[i] = CampScene.Ui(go, "ShineBox" + i).transform.Find("ShineBox" + i).gameObject;
        }
        typeof(GambleController).GetField("m_ScrollArr", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(machine, reels); // the scene's reels
        machine.BigShineBox = go.transform.Find("BigShineBox").gameObject;
        machine.BlackMaskTween = go.transform.Find("BlackMask").GetComponent<TweenAlpha>();
        machine.RewardOutPos = go.transform.Find("RewardOut");
        machine.Cover = go.transform.Find("Cover").gameObject;
        machine.costLabel = go.transform.Find("Cost").GetComponent<UILabel>();
        machine.screenText = go.transform.Find("Screen").GetComponent<UILabel>();
        go.SetActive(true);
        EngineLoop.Frame();
        return machine;
    }

    // Pulls the stick, sets where the reels will stop, and runs the machine until they have.
    static void Pull(GambleController machine, params int[] symbols)
    {
        machine.StickPulled();
        Spin(symbols);
    }

    static void Spin(params int[] symbols)
    {
        for (int i = 0; i < 3; i++)
        {
            GameObject.Find("Reel" + i).GetComponent<GambleScrollColumn>().scrollIndex = symbols[i];
        }
        for (int i = 0; i < 2000 && GambleController.isBusy; i++)
        {
            EngineLoop.Frame();
        }
        Assert.False(GambleController.isBusy);
    }

    [Fact]
    public void FreePullSpinsTheReelsAndPaysThreeOfAKind()
    {
        CampScene.Make();
        var world = CampScene.Game.worldData;
        var player = CampScene.Player.PlayerData;
        var machine = MakeMachine();
        Assert.Equal(1, world.freeGambleTime);

        Pull(machine, 0, 0, 0);
        Assert.Equal(0, world.freeGambleTime);
        Assert.Equal(400, player.money); // 20 times the bet base
        Assert.True(machine.BigShineBox.activeSelf);
        Assert.Equal(1, ReGameDataController.playerPrefData.playerPrefData.GetInt("AchData13"));

        world.GambleTicket = 1;
        machine.StickPulled();
        machine.gameObject.SetActive(false); // the panel is closed while the reels turn
        machine.gameObject.SetActive(true);
        Spin(0, 0, 0);
        Assert.Equal(800, player.money);
        Assert.False(machine.Cover.activeSelf);
        Assert.Empty(GameBoot.Errors);
    }

    [Fact]
    public void PullIsPaidByFreeTurnThenTicketThenGoldAndRefusedWithout()
    {
        CampScene.Make();
        var world = CampScene.Game.worldData;
        var player = CampScene.Player.PlayerData;
        var machine = MakeMachine();
        world.freeGambleTime = 0;
        world.GambleTicket = 1;
        player.money = 40;

        machine.StickPulled();
        machine.StickPulled(); // refused while the reels spin
        Assert.Equal(0, world.GambleTicket);
        Spin(1, 2, 3);
        Assert.Equal(40, player.money); // a losing pull
        Pull(machine, 1, 2, 3);
        Assert.Equal(0, player.money); // for the gold cost
        Assert.True(machine.screenText.text.Length > 0);

        machine.StickPulled();
        Assert.False(GambleController.isBusy);
        Assert.Equal(2, ReGameDataController.playerPrefData.playerPrefData.GetInt("AchData13"));
        Assert.Empty(GameBoot.Errors);
    }

    [Fact]
    public void PayoutTablePaysFivesAndSpareWeapons()
    {
        CampScene.Make();
        var player = CampScene.Player.PlayerData;
        var machine = MakeMachine();
        CampScene.Game.worldData.GambleTicket = 1; // the free turn pays the first pull, the ticket the second

        Pull(machine, 5, 1, 5);
        Assert.Equal(100, player.money); // two fives: 5 times the bet base
        Assert.True(machine.ShineBox[0].activeSelf && !machine.ShineBox[1].activeSelf && machine.ShineBox[2].activeSelf);

        Pull(machine, 8, 8, 1);
        Assert.Equal(10, player.stone + player.wood + player.metal + player.elec); // a tenth of 5 times the base in one material
        Assert.Equal(100, player.money);
        Assert.Empty(GameBoot.Errors);
    }
}
