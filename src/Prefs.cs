using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Typed values over PlayerPrefs: ints and bools are kept as ints, floats as floats, anything
/// else as its string. PlayerPrefs cannot list its keys, so Prefs keeps an index of the keys it
/// has set under KEY_INDEX.
/// </summary>
public static class Prefs
{
	const string KEY_INDEX = "Prefs.Keys";
	const char SEPARATOR = '\n';

	public static void Set(string key, object value)
	{
		if (value is int)
		{
			PlayerPrefs.SetInt(key, (int)value);
		}
		else if (value is bool)
		{
			PlayerPrefs.SetInt(key, (bool)value ? 1 : 0);
		}
		else if (value is float)
		{
			PlayerPrefs.SetFloat(key, (float)value);
		}
		else
		{
			PlayerPrefs.SetString(key, value.ToString());
		}

		List<string> keys = Keys();

		if (!keys.Contains(key))
		{
			keys.Add(key);
			PlayerPrefs.SetString(KEY_INDEX, string.Join(SEPARATOR.ToString(), keys.ToArray()));
		}
	}

	/// <summary>
	/// The value under key as the type of defaultValue (int, bool, float or string), or
	/// defaultValue when the key is unset.
	/// </summary>
	public static object Get(string key, object defaultValue)
	{
		if (defaultValue is int)
		{
			return PlayerPrefs.GetInt(key, (int)defaultValue);
		}

		if (defaultValue is bool)
		{
			return PlayerPrefs.GetInt(key, (bool)defaultValue ? 1 : 0) != 0;
		}

		if (defaultValue is float)
		{
			return PlayerPrefs.GetFloat(key, (float)defaultValue);
		}

		return PlayerPrefs.GetString(key, (string)defaultValue);
	}

	public static void SetBool(string key, bool value)
	{
		Set(key, value);
	}

	public static bool GetBool(string key, bool defaultValue)
	{
		return (bool)Get(key, defaultValue);
	}

	/// <summary>
	/// Every key set through Prefs that starts with prefix.
	/// </summary>
	public static List<string> GetAllKeys(string prefix)
	{
		return Keys().FindAll(key => key.StartsWith(prefix, StringComparison.Ordinal));
	}

	public static void SaveAll()
	{
		PlayerPrefs.Save();
	}

	static List<string> Keys()
	{
		string index = PlayerPrefs.GetString(KEY_INDEX, string.Empty);
		return new List<string>(index.Split(new char[] { SEPARATOR }, StringSplitOptions.RemoveEmptyEntries));
	}
}
