/*
 * Holds a tactic card's level, texts and skills, and puts a localized name-and-level header in
 * front of the skill's full description. Clone deep-copies the card through binary serialization.
 */
using System;
using LitJson;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

[System.Serializable]
public class TacticData : ICloneable
{
	public string name = null;
	public int lv = 0;
	public int leftTime = 0;
	
	public string describe;
	public string upgrade;

	public string speSoundName;
	public string speSpeName;

	public SkillData tacticSkill = new SkillData();
	public SkillData tacticSkillPerLv = new SkillData();

    public bool needSpeShow;
    public bool seen;

    #region ICloneable implementation
    public object Clone ()
	{
		using (var memstream = new MemoryStream(1000))
		{
			var formatter = new BinaryFormatter(null, new System.Runtime.Serialization.StreamingContext(System.Runtime.Serialization.StreamingContextStates.Clone));
			formatter.Serialize(memstream, this);
			memstream.Seek(0, SeekOrigin.Begin);
			var result = formatter.Deserialize(memstream);
			memstream.Close();
			return result;
		}
	}
	#endregion

	/// <summary>
	/// The header has no line break, so the skill text, starting with its bold name, follows on the
	/// same line.
	/// </summary>
	public string GetTacticShortDescribe()
	{
		string tmp = LTLocalization.GetText(name) + " (" +LTLocalization.GetText("等级") + lv.ToString() + ")";
		tmp += tacticSkill.GetSkillDescribe();
		return tmp;
	}
	
	public string GetTacticDescribe()
	{
		string tmp = string.Empty;

		// When ReGameDataController.Instance.Version equals Version.CheckVersion, a fixed
		// unlocalized literal replaces the localized describe text. The upgrade line then follows
		// on its own line.
		tmp += LTLocalization.GetText(name) + " (" +LTLocalization.GetText("等级") + lv.ToString() + ")\n" + (ReGameDataController.Instance.Version == Version.CheckVersion?"战术卡":LTLocalization.GetText(describe)) + "\n" + LTLocalization.GetText("升级方法") + ": " + LTLocalization.GetText(upgrade);
		tmp += tacticSkill.GetSkillDescribe();
		return tmp;
	}
}
