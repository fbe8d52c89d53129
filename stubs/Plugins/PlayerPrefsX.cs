// Stand-in for PlayerPrefsX (int arrays in PlayerPrefs): an array is kept as its numbers joined by commas.
using System;
using System.Linq;
using UnityEngine;

public static class PlayerPrefsX
{
	/// <summary>The saved array, or defaultSize copies of defaultValue when none is saved.</summary>
	public static int[] GetIntArray(string key, int defaultValue, int defaultSize)
	{
		if(!PlayerPrefs.HasKey(key))
			return Enumerable.Repeat(defaultValue, defaultSize).ToArray();
		string saved = PlayerPrefs.GetString(key);
		return saved.Length == 0 ? new int[0] : saved.Split(',').Select(int.Parse).ToArray();
	}

	public static bool SetIntArray(string key, int[] intArray)
	{
		PlayerPrefs.SetString(key, string.Join(",", intArray));
		return true;
	}
}
