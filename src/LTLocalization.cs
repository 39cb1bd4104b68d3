using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Language table of the game's texts. The table at LANGUAGE_FILE_PATH has a header row of "Key"
/// and one column per language code (CN, TC, EN, JP); each row holds a key, which is the text as
/// the code writes it, and its text in each language. The language in use is the code kept in the
/// player-pref "Language". A key with no text in that language, or no row, gives the key itself.
/// </summary>
public class LTLocalization
{
	public const string LANGUAGE_FILE_PATH = "ReData/ReLocalizationData";
	// The language used when no "Language" pref has been kept yet: the one the keys are written in.
	public const string DefaultLanguage = "CN";

	public static LTLocalization mInstance;

	private LTCSVLoader table = new LTCSVLoader();
	private Dictionary<string, int> keyRow = new Dictionary<string, int>();
	private int languageCol = -1;

	public static void Init()
	{
		mInstance = new LTLocalization();
		TextAsset textAsset = Resources.Load(LANGUAGE_FILE_PATH, typeof(TextAsset)) as TextAsset;
		if (textAsset != null)
		{
			mInstance.table.ReadMultiLine(textAsset.text);
		}
		// The first row holding a key wins.
		for (int y = 1; y < mInstance.table.GetRow(); y++)
		{
			string key = mInstance.table.GetValueAt(0, y);
			if (!mInstance.keyRow.ContainsKey(key))
			{
				mInstance.keyRow.Add(key, y);
			}
		}

		if (!ReGameDataController.playerPrefData.playerPrefData.ContainsKey("Language"))
		{
			ReGameDataController.playerPrefData.playerPrefData.SetKey("Language", DefaultLanguage);
		}
		mInstance.SetLanguage(ReGameDataController.playerPrefData.playerPrefData.GetString("Language"));
	}

	private void SetLanguage(string languageAB)
	{
		languageCol = -1;
		for (int x = 1; x < table.GetCol(); x++)
		{
			if (table.GetValueAt(x, 0) == languageAB)
			{
				languageCol = x;
				break;
			}
		}
	}

	public static string GetText(string key)
	{
		if (mInstance == null)
		{
			Init();
		}
		int row;
		if (key == null || mInstance.languageCol < 0 || !mInstance.keyRow.TryGetValue(key, out row))
		{
			return key;
		}
		string text = mInstance.table.GetValueAt(mInstance.languageCol, row);
		return text == string.Empty ? key : text;
	}

	/// <summary>
	/// Keeps the language in the "Language" pref (and in PlayerPrefs, which LanguageDifference
	/// reads) and shows texts in it from now on.
	/// </summary>
	public static void ManualSetLanguage(SystemLanguage language)
	{
		string languageAB = GetLanguageAB(language);
		ReGameDataController.playerPrefData.playerPrefData.SetKey("Language", languageAB);
		PlayerPrefs.SetString("Language", languageAB);
		if (mInstance == null)
		{
			Init();
		}
		else
		{
			mInstance.SetLanguage(languageAB);
		}
	}

	/// <summary>
	/// The code kept in the "Language" pref for a language; English for any language the game
	/// has no code for.
	/// </summary>
	public static string GetLanguageAB(SystemLanguage language)
	{
		switch (language)
		{
		case SystemLanguage.Chinese:
			return "CN";
		case SystemLanguage.ChineseTraditional:
			return "TC";
		case SystemLanguage.Japanese:
			return "JP";
		case SystemLanguage.Portuguese:
			return "PT";
		default:
			return "EN";
		}
	}
}
