// Stands in for PlayerPrefsX, a community PlayerPrefs utility: int arrays kept in PlayerPrefs as a comma-joined string.
using System;
using UnityEngine;

public static class PlayerPrefsX
{
	public static int[] GetIntArray(string key)
	{
		string s = PlayerPrefs.GetString(key, "");
		return s.Length == 0 ? new int[0] : Array.ConvertAll(s.Split(','), int.Parse);
	}

	public static void SetIntArray(string key, int[] values)
	{
		PlayerPrefs.SetString(key, string.Join(",", values));
	}
}
