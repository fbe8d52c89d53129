/*
 * Persists coins, weapon levels, barricade counts and powerup counts in PlayerPrefs, with no
 * cached copy: each getter reads storage and each setter writes it. The helpers read, change and
 * write back, so a change lasts only once the whole array goes through the setter.
 */
using UnityEngine;

public static class StoreData
{
	#region coins
	public static int Coins
	{
		get
		{
			return (PlayerPrefs.GetInt("COINS_AMOUNT", 0));
		}
		set
		{
			PlayerPrefs.SetInt("COINS_AMOUNT", value);
		}
	}
	#endregion
	
	#region guns
	public static int[] GunLevels
	{
		get
		{
			return PlayerPrefsX.GetIntArray("GUNS_LEVELS", 0, 5);
		}
		set
		{
			PlayerPrefsX.SetIntArray("GUNS_LEVELS", value);
		}
	}

	public static void AddToGunLevel(int gunIndex) {
		// Assigning back through GunLevels is what saves the increment.
		int[] all = GunLevels;
		all[gunIndex]++;
		GunLevels = all;
	}
	#endregion
	
	#region barricades
	// indexes: barricade
	public static int[] BarricadesAmounts
	{
		get
		{
			return PlayerPrefsX.GetIntArray("BARRICADES_AMOUNTS", 0, 5);
		}
		set
		{
			PlayerPrefsX.SetIntArray("BARRICADES_AMOUNTS", value);
		}
	}
	
	public static void AddOneToBarricade(int index)
	{
		int[] temp = BarricadesAmounts;
		temp[index]++;
		BarricadesAmounts = temp;
	}
	
	public static void RemoveOneFromBarricade(int index)
	{
		int[] temp = BarricadesAmounts;
		temp[index]--;
		BarricadesAmounts = temp;
	}
	#endregion
	
	#region powerups
	// indexes: powerups
	public static int[] PowerUpsAmounts
	{
		get
		{
			return PlayerPrefsX.GetIntArray("POWERUPS_AMOUNTS", 0, 1);
		}
		set
		{
			PlayerPrefsX.SetIntArray("POWERUPS_AMOUNTS", value);
		}
	}
	
	public static void SetPowerUpAmount(int index, int amount)
	{
		int[] temp = PowerUpsAmounts;
		
		int[] newTemp;
		// Grows the array when index is past its end; a stored length of 1 with index 2 gives
		// [old0, 0, amount].
		if(temp.Length <= index)
		{
			newTemp = new int[index + 1];
			for(int i = 0; i < newTemp.Length; i++)
			{
				if(i < temp.Length)
				{
					newTemp[i] = temp[i];
				}
				else
				{
					newTemp[i] = 0;
				}
			}
			
			newTemp[index] = amount;
		}
		else
		{
			newTemp = temp;
			newTemp[index] = amount;
		}

		PowerUpsAmounts = newTemp;
	}

	public static void AddOneToPowerUp(int index)
	{
		int[] temp = PowerUpsAmounts;
		
		if(temp.Length > index)
		{
			SetPowerUpAmount(index, temp[index] + 1);
		}
		else
		{
			SetPowerUpAmount(index, 1);
		}
	}
	
	/// <summary>
	/// Never stores below zero. An index past the end stores 0, which also grows the array through
	/// SetPowerUpAmount.
	/// </summary>
	public static void RemoveOneFromPowerUp(int index)
	{
		int[] temp = PowerUpsAmounts;
		
		if(temp.Length > index)
		{
			int currentAmount = temp[index];
			if(currentAmount > 0)
			{
				SetPowerUpAmount(index, currentAmount - 1);
			}
			else
			{
				SetPowerUpAmount(index, 0);
			}
		}
		else
		{
			SetPowerUpAmount(index, 0);
		}
	}
	#endregion
}
