using UnityEngine;
using Xunit;

public class LanguageTests
{
    [Fact]
    public void TheSettingsPopupSwitchesTheLanguage()
    {
        GameBoot.Boot();
        // No language kept yet: the one the keys are written in.
        Assert.Equal("CN", ReGameDataController.playerPrefData.playerPrefData.GetString("Language"));
        Assert.Equal("剩余属性点", LTLocalization.GetText("剩余属性点"));

        // The settings popup as the scene joins it: its choice calls LanguageManger.ChangeLanguage.
        var popup = GameBoot.Add<UIPopupList>();
        var manager = popup.gameObject.AddComponent<LanguageManger>();
        Assert.Equal("简体中文", popup.value);
        manager.windowText = new GameObject().AddComponent<UILabel>();
        popup.onChange.Add(new EventDelegate(manager.ChangeLanguage));

        popup.value = "English";
        Assert.Equal("Points left", LTLocalization.GetText("剩余属性点"));
        Assert.Equal("Window", manager.windowText.text);
        // A cell in quotes holds its comma.
        Assert.Equal("Starting a new game will overwrite your save, continue?", LTLocalization.GetText("开始新游戏将会覆盖现有的游戏存档，确认继续吗？"));
        Assert.Equal("EN", ReGameDataController.playerPrefData.playerPrefData.GetString("Language"));
        Assert.Equal("EN", PlayerPrefs.GetString("Language"));

        popup.value = "繁體中文";
        Assert.Equal("剩餘屬性點", LTLocalization.GetText("剩余属性点"));

        // A key that the table lacks, and a language that it has no column for, give the key itself.
        Assert.Equal("没有这一行", LTLocalization.GetText("没有这一行"));
        popup.value = "Português";
        Assert.Equal("PT", ReGameDataController.playerPrefData.playerPrefData.GetString("Language"));
        Assert.Equal("剩余属性点", LTLocalization.GetText("剩余属性点"));

        // The kept language is the one that a fresh start reads.
        popup.value = "日本语";
        LTLocalization.mInstance = null;
        Assert.Equal("残りポイント", LTLocalization.GetText("剩余属性点"));
    }

    [Fact]
    public void CsvCellsInQuotesHoldCommasQuotesAndLineBreaks()
    {
        var table = new LTCSVLoader();
        table.ReadMultiLine("Key,CN,EN\r\n\"a,b\",\"第一行\n第二行\",\"say \"\"hi\"\"\"\r\n\r\nlast,,x");

        Assert.Equal(3, table.GetRow());
        Assert.Equal(3, table.GetCol());
        Assert.Equal("a,b", table.GetValueAt(0, 1));
        Assert.Equal("第一行\n第二行", table.GetValueAt(1, 1));
        Assert.Equal("say \"hi\"", table.GetValueAt(2, 1));
        Assert.Equal(string.Empty, table.GetValueAt(1, 2));
        Assert.Equal("x", table.GetValueAt(2, 2));
        Assert.Equal(string.Empty, table.GetValueAt(5, 2));
    }
}
