/*
 * Holds a job's name, texts, sex type and skills. It joins the short-description keys into one
 * localized line and deep-copies itself through binary serialization.
 */
using System;
using System.Collections.Generic;
using LitJson;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

[System.Serializable]
public class JobData : ICloneable
{
	public string name = null;
	public string describe;
	public List<string> quickDescribe = null;
	
	public string id;
	public string skinID;
    public JobSexType sexType;

    public bool hide;

	public SkillData leaderSkill = new SkillData();
	public List<TalentData> talent = new List<TalentData>();
	public List<SkillData> skill = new List<SkillData>();
	public List<SkillData> skillPerlevel = new List<SkillData>();

	/// <summary>
	/// Localizes each key in quickDescribe and joins the results with single spaces, so keys a and
	/// b give "A B" and an empty list gives an empty string. quickDescribe starts as null and must
	/// be set before this is called.
	/// </summary>
	public string GetQuickDescribe()
	{
		string tmp = string.Empty;

		for (int i = 0; i < quickDescribe.Count; i++)
		{
			if (tmp != string.Empty)
			{
				tmp += " ";
			}
			tmp += LTLocalization.GetText(quickDescribe [i]);
		}

		return tmp;
	}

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
}
