using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// Keys and values in the manner of PlayerPrefs, but held in a serializable dictionary so that
/// they travel inside RePlayerPrefData. Every value is stored as text, so a key set as one type
/// can be read as another; a missing or unreadable key reads as 0 or an empty string.
/// </summary>
[System.Serializable]
public class PlayerPrefDictionary
{
	private Dictionary<string, string> prefs;

	public PlayerPrefDictionary()
	{
		prefs = new Dictionary<string, string>();
	}

	public void SetKey(string key, string value)
	{
		prefs[key] = value;
	}

	public void SetKey(string key, int value)
	{
		prefs[key] = value.ToString(CultureInfo.InvariantCulture);
	}

	public void SetKey(string key, float value)
	{
		prefs[key] = value.ToString(CultureInfo.InvariantCulture);
	}

	public bool ContainsKey(string key)
	{
		return prefs.ContainsKey(key);
	}

	public void RemoveKey(string key)
	{
		prefs.Remove(key);
	}

	public void Clear()
	{
		prefs.Clear();
	}

	public string GetString(string key)
	{
		string value;
		return prefs.TryGetValue(key, out value) ? value : string.Empty;
	}

	/// <summary>
	/// A value stored as a float is truncated, as (int) would.
	/// </summary>
	public int GetInt(string key)
	{
		string value = GetString(key);
		int intValue;
		if (int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out intValue))
		{
			return intValue;
		}
		float floatValue;
		if (float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out floatValue))
		{
			return (int)floatValue;
		}
		return 0;
	}

	public float GetFloat(string key)
	{
		float floatValue;
		if (float.TryParse(GetString(key), NumberStyles.Float, CultureInfo.InvariantCulture, out floatValue))
		{
			return floatValue;
		}
		return 0f;
	}
}
