/*
 * Tests the newspaper and camp-event panels of NewspaperController. Camp boots a camp where the
 * player stands on a danger 3, treasure 2 point, adds Hud's resource counters, floating texts and
 * camera, and gives each panel a title, a description and three choice buttons. The tests show
 * events and click choices, then read back resources, panel visibility, Time.timeScale and each
 * event's happen count. The mission tests also use Hud before paying out a reward bag.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class NewspaperTests
{
    /// <summary>
    /// Only the camp-event panel (camp true) gets a Pic sprite. Both panels start inactive and fade
    /// with a TweenAlpha.
    /// </summary>
    static GameObject Panel(string name, bool camp)
    {
        var ui = new GameObject(name);
        ui.AddComponent<TweenAlpha>();
        GameBoot.Child(ui, "Title", typeof(UILabel));
        GameBoot.Child(ui, "Describe", typeof(UILabel));
        if (camp) GameBoot.Child(ui, "Pic", typeof(UISprite));
        ui.SetActive(false);
        return ui;
    }

    /// <summary>
    /// Three choice buttons named "0" to "2". Each has a SimpleDetailText, which the tests read for
    /// the cost and gain lines, and a "text" label child.
    /// </summary>
    static System.Collections.Generic.List<GameObject> Buttons(GameObject ui) =>
        Enumerable.Range(0, 3).Select(i =>
        {
            var b = GameBoot.Child(ui, i.ToString(), typeof(TweenScale), typeof(SimpleDetailText));
            GameBoot.Child(b, "text", typeof(UILabel));
            return b;
        }).ToList();

    /// <summary>The resource counters, floating texts and camera that gaining and paying show themselves on.</summary>
    internal static void Hud()
    {
        GameBoot.Add<TutorialController>();
        GameBoot.Add<PlotController>().plotUI = new GameObject("PlotUI");
        PlotController.Instance.plotUI.SetActive(false);
        ReGameDataController.playerPrefData.playerPrefData.SetKey("35TutorialFinished", 1);   // past the lesson on gains
        ReGameController.Instance.MostTopPanel = new GameObject("MostTopPanel");
        var hud = GameBoot.Add<HudController>();
        hud.enabled = false;
        // Each counter is a public field set by name through reflection to a fresh UILabel.
        foreach (var f in new[] { "moneyNum", "supplyNum", "oilNum", "stoneNum", "woodNum", "metalNum", "elecNum" })
            typeof(HudController).GetField(f).SetValue(hud, new GameObject(f).AddComponent<UILabel>());
        // An existing prefab controller, such as the one World adds, is reused, so the mission
        // tests' controller gets these prefabs instead of a second controller being added.
        var prefabs = RePrefabController.Instance != null ? RePrefabController.Instance : GameBoot.Add<RePrefabController>();
        prefabs.getitemUIPrefab = new GameObject("GetItemUI");
        prefabs.getitemUIPrefab.AddComponent<UISprite>();
        prefabs.getitemUIPrefab.AddComponent<GetItemUI>();
        GameBoot.Child(prefabs.getitemUIPrefab, "num", typeof(UILabel));
        prefabs.simpleTextPrefab = new GameObject("SimpleText");
        foreach (var t in new[] { typeof(UILabel), typeof(AdjustPos), typeof(DestroyAfterTimeOld), typeof(TweenScale), typeof(TweenAlpha) })
            prefabs.simpleTextPrefab.AddComponent(t);
        prefabs.getitemUIPrefab.SetActive(false);     // prefabs: copied, not run
        prefabs.simpleTextPrefab.SetActive(false);
        // A camera tagged MainCamera with a UICamera.
        var camera = new GameObject("UICamera") { tag = "MainCamera" };
        camera.AddComponent<Camera>();
        camera.AddComponent<UICamera>();
    }

    /// <summary>The camp with the event panels and what gaining, costing and the mouse texts use.</summary>
    static NewspaperController Camp()
    {
        GameBoot.Boot();
        var game = GameBoot.Add<ReGameController>();
        game.campObj = new GameObject("Camp");
        game.localMap = new GameObject("LocalMap");
        game.localMap.SetActive(false);
        game.sureMenu = new GameObject("SureMenu");
        game.sureMenu.SetActive(false);
        // Danger 3 and treasure 2 are the levels that scale every event cost and gain in these
        // tests.
        game.worldData.playerPoint = game.worldData.lastPoint = new LocalPoint { dangerLv = 3, treasureLv = 2, localPointSpeAdd = new LocalPointSpeAddData() };
        var player = GameBoot.Add<RePlayer>();
        player.speShowPanel = new GameObject("SpeShowPanel");
        player.speShowPanel.SetActive(false);
        player.PlayerData.heros.Add(new HeroData { name = "拜娜妮" });
        GameBoot.Add<FightController>();
        GameBoot.Add<LocalEventController>().enabled = false;
        Hud();
        GameBoot.AddPopInfo();
        var news = GameBoot.Add<NewspaperController>();
        news.newspaperUI = Panel("Newspaper", false);
        news.newspaperButtonUI = Buttons(news.newspaperUI);
        news.campeventUI = Panel("CampEvent", true);
        news.campeventButtonUI = Buttons(news.campeventUI);
        return news;
    }

    static UILabel Label(GameObject ui, string path) => ui.transform.Find(path).GetComponent<UILabel>();

    [Fact]
    public void NewsIsPickedFromTheOrdinaryEventsAndAChoicePaysWhatItsLinesSay()
    {
        var news = Camp();
        // 18 newspaper events and 15 camp events are expected to be loaded.
        Assert.Equal((18, 15), (news.reNewspaperEventData.Count, news.reCampEventData.Count));
        var picked = new System.Collections.Generic.HashSet<string>();
        // Over 30 draws, only non-special events come up. The set of titles drawn is expected to
        // be exactly the three listed below.
        for (int i = 0; i < 30; i++)
        {
            news.ShowRandomNewspaper(true);
            Assert.True(news.newspaperUI.activeSelf);
            Assert.False(news.nowEvent.speEvent);
            Assert.Equal(LTLocalization.GetText(news.nowEvent.title), Label(news.newspaperUI, "Title").text);
            picked.Add(news.nowEvent.title);
            news.UnshowNewspaper(news.newspaperUI);
        }
        Assert.Equal(new[] { "战地采访", "物价上涨", "黑市交易" }.OrderBy(t => t), picked.OrderBy(t => t));

        // "金钱-10\n补给+10": a cost grows 20% a danger level (3), a gain 20% a treasure level (2).
        RePlayer.Instance.PlayerData.money = 20;
        RePlayer.Instance.PlayerData.supply = 10;
        // The count is read before showing, because ShowNewsPaper raises it by one.
        var shown = ReGameController.Instance.worldData.newsEventHappenTime["物价上涨"];
        news.ShowNewsPaper("物价上涨", true);
        Assert.Equal(shown + 1, ReGameController.Instance.worldData.newsEventHappenTime["物价上涨"]);
        // Time is stopped while a panel is up, and set back to 1 once a choice closes it.
        Assert.Equal(0f, Time.timeScale);
        var choice = news.newspaperButtonUI[1];
        // 10 x (1 + 0.2 x 3) = 16 money cost and 10 x (1 + 0.2 x 2) = 14 supply gain.
        Assert.Contains("金钱-16", choice.GetComponent<SimpleDetailText>().text);
        Assert.Contains("补给+14", choice.GetComponent<SimpleDetailText>().text);
        news.EventButtonClicked(choice);
        // Money 20 - 16 = 4, supply 10 + 14 = 24.
        Assert.Equal((4f, 24f), (RePlayer.Instance.PlayerData.money, RePlayer.Instance.PlayerData.supply));
        Assert.False(news.newspaperUI.activeSelf);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void UnaffordableChoiceKeepsThePanelAndEventsKeepTheirLimits()
    {
        var news = Camp();
        RePlayer.Instance.PlayerData.money = 15;
        RePlayer.Instance.PlayerData.supply = 10;
        news.ShowNewsPaper("物价上涨", true);
        news.EventButtonClicked(news.newspaperButtonUI[1]);     // costs 16
        Assert.Equal((15f, 10f), (RePlayer.Instance.PlayerData.money, RePlayer.Instance.PlayerData.supply));
        Assert.True(news.newspaperUI.activeSelf);
        // The choice fails without paying anything, and a "not enough money" text appears under
        // MostTopPanel.
        Assert.Equal(LTLocalization.GetText("金钱不足"), ReGameController.Instance.MostTopPanel.GetComponentInChildren<UILabel>(true).text);

        // One panel at a time: a camp event while the paper is up is dropped.
        news.ShowNewsPaper("营地篝火", false);
        // The newspaper panel is still up, so the camp event is not shown.
        Assert.False(news.campeventUI.activeSelf);
        news.EventButtonClicked(news.newspaperButtonUI[0]);     // "补给-5" at danger 3: -8
        Assert.Equal(2f, RePlayer.Instance.PlayerData.supply);

        // "革命万岁！" may happen once.
        news.ShowNewsPaper("革命万岁！", true);
        news.UnshowNewspaper(news.newspaperUI);
        news.ShowNewsPaper("革命万岁！", true);
        Assert.False(news.newspaperUI.activeSelf);
        Assert.Equal(1, ReGameController.Instance.worldData.newsEventHappenTime["革命万岁！"]);
    }

    [Fact]
    public void CampEventHandlersGiveTheRandomResourceAndSupply()
    {
        var news = Camp();
        var data = RePlayer.Instance.PlayerData;
        news.ShowNewsPaper("路边残骸", false);
        // The random find is drawn when the event is shown, so the button text and the payout use
        // the same resource.
        var found = news.randomResource;
        Assert.InRange(found.sourceID, 10, 13);                   // a material
        Assert.InRange(found.num, 1, 2);                          // a tenth of 10..20 at treasure 0
        Assert.Contains(found.GetResourceText(true), news.campeventButtonUI[0].GetComponent<SimpleDetailText>().text);
        news.EventButtonClicked(news.campeventButtonUI[0]);
        // Only one of the four materials is paid, so their sum equals the number found.
        Assert.Equal(found.num, data.stone + data.wood + data.metal + data.elec);
        Assert.False(news.campeventUI.activeSelf);

        news.ShowNewsPaper("废弃补给站", false);
        news.EventButtonClicked(news.campeventButtonUI[0]);
        Assert.InRange(data.supply, 15f, 31f);                    // 1.5 x 10..20
    }
}
