/*
 * Persists lifetime stats as PlayerPrefs integers: the kill and barricade counters go up by one
 * per call, and end-of-game time keeps only its best value. Objective reads one of these keys by
 * name to compare with a target.
 */
using UnityEngine;

public class ObjectiveHelper {

	private const string ZOMBIE_KILLS_CATEGORY = "ZOMBIE_KILLS";
	private const string SURVIVAL_TIME = "SURVIVAL_TIME";
	private const string SURVIVAL_TIME_SECONDS = "SURVIVAL_TIME_SECONDS";
	/// <summary>
	/// The stored key is BARRICADES_BUILT, which an Objective category must use.
	/// </summary>
	private const string BARRICADE_BUILT = "BARRICADES_BUILT";
	private const string FIXED_BARRICADES = "FIXED_BARRICADES";
	
	public static void AddZombieKill()
	{
		int value = PlayerPrefs.GetInt(ZOMBIE_KILLS_CATEGORY, 0);
		value++;
		PlayerPrefs.SetInt(ZOMBIE_KILLS_CATEGORY, value);
	}

	public static void NotifyEndGameTime(int seconds)
	{
		int survivalTime = PlayerPrefs.GetInt(SURVIVAL_TIME, 0);
		// Minutes use integer division: 150 seconds store 2, but only if that beats the saved
		// best.
		if(seconds / 60 > survivalTime)
		{
			PlayerPrefs.SetInt(SURVIVAL_TIME, seconds / 60);
		}

		if(seconds > PlayerPrefs.GetInt(SURVIVAL_TIME_SECONDS, 0))
		{
			PlayerPrefs.SetInt(SURVIVAL_TIME_SECONDS, seconds);
		}
	}

	public static void AddBarricadeBuilt()
	{
		int value = PlayerPrefs.GetInt(BARRICADE_BUILT, 0);
		value++;
		PlayerPrefs.SetInt(BARRICADE_BUILT, value);
	}

	public static void AddFixedBarricades()
	{
		int value = PlayerPrefs.GetInt(FIXED_BARRICADES, 0);
		value++;
		PlayerPrefs.SetInt(FIXED_BARRICADES, value);
	}
}

[System.Serializable]
public class Objective
{
	public string category = string.Empty;
	public int objectiveValue;

	/// <summary>
	/// Reads the PlayerPrefs key named by category, or 0 if it is unset.
	/// </summary>
	public int categoryValue{
		get{
			return PlayerPrefs.GetInt(category, 0);
		}
	}
}
