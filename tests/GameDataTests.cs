using Xunit;

public class GameDataTests
{
    [Fact]
    public void AwakeAndStartFillEveryTable()
    {
        var data = GameBoot.Boot();

        Assert.Same(data, ReGameDataController.Instance);
        Assert.NotEmpty(data.reWeaponData);
        Assert.NotEmpty(data.reArmorData);
        Assert.NotEmpty(data.reTechData);
        Assert.NotEmpty(data.reMedicineData);
        Assert.NotEmpty(data.reFoodData);
        Assert.NotEmpty(data.buildTypeData);
        Assert.NotEmpty(data.CheckPlots);
        Assert.NotEmpty(data.reEnemyArmyData);
        Assert.NotEmpty(data.reLocalBuffData);
        Assert.NotEmpty(data.LoadingTextData);
        Assert.NotEmpty(data.reTextData);
        Assert.NotEmpty(data.reGoodBookData);
        Assert.NotEmpty(data.reAchievementData);
        Assert.NotEmpty(data.reCampHeroTalkData);
        Assert.NotEmpty(data.reHobbyDataBase);
        Assert.NotEmpty(data.reBaseDescribeDataBase.describeList);
        Assert.NotEmpty(data.reCarWeaponDataBase);
        Assert.NotEmpty(data.reCarPartDataBase);
        Assert.NotEmpty(data.reCarTypeDataBase);
        Assert.NotEmpty(data.tacticDataBase);
        Assert.Equal(System.Enum.GetValues(typeof(HeroSpeAddDataType)).Length, data.heroSpeDataBase.Count);

        // A number column: the weapon table's minimum damage of its second row, and the row's index as id.
        Assert.Equal(1, data.reWeaponData[1].weaponID);
        Assert.Equal(5f, data.reWeaponData[1].minDam);
        // Records over several rows: a plot's lines run until the next row with an id.
        Assert.Equal(new[] { 0, 1 }, new[] { data.Plots[0].ID, data.Plots[1].ID });
        Assert.Equal(2, data.Plots[0].plotTalks.Count);
        Assert.Equal("一支小小的队伍出发了，前路漫长。", data.Plots[0].plotTalks[1].text);
        // A table read by columns: the special effects, one a column.
        Assert.Equal("生命百分比", data.heroSpeDataBase[(int)HeroSpeAddDataType.maxHpMulti].name);
        Assert.True(data.heroSpeDataBase[(int)HeroSpeAddDataType.maxHpMulti].showPercent);
        Assert.Equal(5f, data.heroSpeDataBase[(int)HeroSpeAddDataType.maxHpAdd].speValue);
        // A JSON record: a job's talent tier names effects by the special effects' names.
        JobData job = data.GetJobData("突击兵");
        Assert.Equal(10f, job.talent[1].talentChoice[0].heroSpeAddData[(int)HeroSpeAddDataType.maxHpAdd]);
        Assert.Equal(3, job.skill.Count);

        // The names table turns to female names at its row "女"; a "*" cell holds no nickname.
        Assert.Equal("阿卜杜", data.maleName[0]);
        Assert.DoesNotContain("女", data.femaleName);
        Assert.NotEmpty(data.femaleName);
        Assert.DoesNotContain("*", data.nickNameData.after);
        Assert.Equal(8, data.nickNameData.before.Count);
        // The tips table has no header row.
        Assert.Equal(0f, data.Tips[0].needGameTime);
    }
}
