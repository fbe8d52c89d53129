/*
 * Holds game-wide static state: a pause flag, stage timing, score counters and four settings flags
 * saved in PlayerPrefs as 0 or 1. The sound helpers find the scene's SoundManager on each call and
 * match clips by name through one shared predicate that reads a static search name. It also caps
 * how many ragdolls stay alive and grants coins through StoreData.
 */
using UnityEngine;
using System.Collections.Generic;

public static class Global
{
	public static bool isPaused = false;

	//Specifically for Juice
	public static int maxStage = 100;
	public static int stage = 1;
	public static float timeBetweenStages = 2;
	public static float timeBetweenZombies = 2.520f;
	public static float timeBetweenZombiesDifficultyIncrease = 0.020f;

	public static int stageTotalKills = 0;

	public static int currentPoints = 0;

	//For Sounds
	private static string _clipSearchName;
	/// <summary>
	/// Built once; it takes no name argument, so each lookup first writes _clipSearchName.
	/// </summary>
	private static System.Predicate<AudioClip> pred = new System.Predicate<AudioClip>(ClipSearch);

	/// <summary>
	/// A stored 1 means true; a missing key reads as 0, so the default is false. The three flags
	/// below follow the same pattern with their own keys.
	/// </summary>
	public static bool isMuted
	{
		get{
			if(PlayerPrefs.GetInt("MUTED",0) == 1)
			{
				return true;
			}
			return false;
		}

		set{
			if(value)
			{
				PlayerPrefs.SetInt("MUTED", 1);
			}
			else
			{
				PlayerPrefs.SetInt("MUTED", 0);
			}
		}
	}

	public static bool isMusicMuted
	{
		get{
			if(PlayerPrefs.GetInt("MUSIC_MUTED",0) == 1)
			{
				return true;
			}
			return false;
		}
		
		set{
			if(value)
			{
				PlayerPrefs.SetInt("MUSIC_MUTED", 1);
			}
			else
			{
				PlayerPrefs.SetInt("MUSIC_MUTED", 0);
			}
		}
	}

	public static bool isGraphicsLow
	{
		get{
			if(PlayerPrefs.GetInt("GRAPHICS_LOW",0) == 1)
			{
				return true;
			}
			return false;
		}
		
		set{
			if(value)
			{
				PlayerPrefs.SetInt("GRAPHICS_LOW", 1);
			}
			else
			{
				PlayerPrefs.SetInt("GRAPHICS_LOW", 0);
			}
		}
	}
	
	public static bool isShadowsOff
	{
		get{
			if(PlayerPrefs.GetInt("SHADOWS_OFF",0) == 1)
			{
				return true;
			}
			return false;
		}
		
		set{
			if(value)
			{
				PlayerPrefs.SetInt("SHADOWS_OFF", 1);
			}
			else
			{
				PlayerPrefs.SetInt("SHADOWS_OFF", 0);
			}
		}
	}

	public static float ClampFloat(float current, float max)
	{
		//Gets the value 0-1 depending on current and max

		float returnValue = current / max;
		// The ratio has no bounds applied: 30 and 120 give 0.25, so ClampFloatInverse gives 0.75.
		return returnValue;
	}
	
	public static float ClampFloatInverse(float current, float max)
	{
		//Base formula is clampFloat

		return 1 - ClampFloat(current, max); //Calling the ClampFloat bit
	}

	public static void PlaySound(string name)
	{
		SoundManager soundManager = UnityEngine.Object.FindObjectOfType(typeof(SoundManager)) as SoundManager;
		if(!isMuted)
		{

			// Set before Find, since pred compares each clip's name with this field.
			_clipSearchName = name;

			// A null clip counts as false here; the clip is searched again to play it.
			if(soundManager.clips.Find(pred))
			{
				soundManager.audio.PlayOneShot(soundManager.clips.Find(pred));
			}
			else{
				Debug.Log("Couldnt find sound");
			}
		}
	}
	
	/// <summary>
	/// The delayed and positional overloads hand a found clip to SoundManager and ignore a missing
	/// one without logging.
	/// </summary>
	public static void PlaySound(string name, float delay)
	{
		SoundManager soundManager = UnityEngine.Object.FindObjectOfType(typeof(SoundManager)) as SoundManager;
		if(!isMuted)
		{
			_clipSearchName = name;
			
			if(soundManager.clips.Find(pred))
			{
				soundManager.PlaySound(name, delay);
			}
		}
	}

	public static void PlaySound(string name, Vector3 position)
	{
		SoundManager soundManager = UnityEngine.Object.FindObjectOfType(typeof(SoundManager)) as SoundManager;
		if(!isMuted)
		{
			_clipSearchName = name;

			if(soundManager.clips.Find(pred))
			{
				soundManager.PlaySoundEmitter(name, position);
			}
		}
	}

	/// <summary>
	/// Ignores the mute flag and returns the first exact name match, or null.
	/// </summary>
	public static AudioClip FindSound(string name)
	{
		SoundManager soundManager = UnityEngine.Object.FindObjectOfType(typeof(SoundManager)) as SoundManager;

		_clipSearchName = name;
		
		if(soundManager.clips.Find(pred))
		{
			return soundManager.clips.Find(pred);
		}

		return null;
	}

	private static bool ClipSearch(AudioClip clip)
	{
		if(clip.name == _clipSearchName)
		{
			return true;
		}
		return false;
	}

	//Cleanup Script
	static List<GameObject> _activeRagdolls;
	/// <summary>
	/// Keeps at most six ragdolls, pruning destroyed entries before adding the new one.
	/// </summary>
	public static void ManageRagdolls(GameObject ragdoll)
	{
		if(_activeRagdolls == null)
		{
			_activeRagdolls = new List<GameObject>();
		}

		//Check if any ragdolls are null - Remove them
		for(int i = 0; i < _activeRagdolls.Count; i++)
		{
			// Destroyed objects compare equal to null; the i-- stops the element shifted into slot
			// i from being skipped.
			if(_activeRagdolls[i] == null)
			{
				_activeRagdolls.RemoveAt(i);
				i--;
			}
		}

		//If too many ragdolls - remove the oldest one
		if(_activeRagdolls.Count >= 6)
		{
			// With six tracked, the new one is added, then the oldest at index 0 is destroyed and
			// dropped, leaving six.
			_activeRagdolls.Add(ragdoll);
			GameObject.Destroy(_activeRagdolls[0]);
			_activeRagdolls.RemoveAt(0);
		}
		else
		{
			_activeRagdolls.Add(ragdoll);
		}
	}

	/// <summary>
	/// Adds 50 coins and logs the new total.
	/// </summary>
	public static void AddFuckingCoins()
	{
		StoreData.Coins += 50;
		Debug.Log("Fucking Coins: " + StoreData.Coins);
	}
}
