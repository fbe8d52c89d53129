/*
 * Builds a scrollable store list at start-up and keeps its rows in step with the saved progress
 * read from StoreData. Start first shows the coin balance and then creates rows in a fixed order:
 * weapons, barricades, powerups, coins. Each section filters storeItems by type and instantiates a
 * prefab under storeItemParent. All the Create methods share startY and lower it by spaceY per
 * row, so the sections stack one below another. Prices and ammo come from the static tables below,
 * indexed by a row's saved level or its position within its type, and the Set...ItemVisual methods
 * reapply the same rules to an existing row.
 */
using UnityEngine;

public class Store : MonoBehaviour
{
	/// <summary>
	/// Inspector list of every item; a weapon's position here is also its row in GunLevels,
	/// WeaponsPrices and WeaponsAmmo.
	/// </summary>
	public StoreItem[] storeItems;
	
	public GameObject storeItemParent;
	public GameObject storeItemPrefab;
	public GameObject consumableStoreItemPrefab;
	public GameObject storeCoinItemPrefab;
	
	public UILabel coinsLabel;
	
	public bool isStoreActive;
	
	public string upgradeTierOnSpriteName = "ammo_icon2"; // on state of level bullet when upgrade is bought
	public string upgradeBackgroundOnSpriteName = "left_buy_bt_ON"; // on state of level background when upgrade is bought
	
	/// <summary>
	/// Local y of the next row, lowered after each row and never reset. With the defaults, rows sit
	/// at 170, -30, -230 and so on, and a second CreateStoreItems call continues below the last
	/// row.
	/// </summary>
	public int startY = 170;
	public int spaceY = 200;
	
	/// <summary>
	/// Set by the first Store to wake; later Store objects leave it pointing at the first.
	/// </summary>
	public static Store instance = null;
	
	/// <summary>
	/// One row per weapon and one column per upgrade level; each value goes into the matching level
	/// bullet's label, so weapon 1's bullets read 20, 60, 180, 260 and 500.
	/// </summary>
	public static int[][] WeaponsAmmo = new int[][]
	{
		new int[]{60, 120, 200, 400, 800},
		new int[]{20, 60, 180, 260, 500},
		new int[]{16, 64, 128, 256, 512},
		new int[]{32, 128, 256, 416, 608},
		new int[]{6, 12, 24, 36, 60}
	};

	/// <summary>
	/// Column n is the price for a weapon whose saved level is n, so weapon 0 at level 0 costs 60
	/// and weapon 4 at level 4 costs 50000. With five columns, level 5 has no price, which is why
	/// the maxed branch never reads this table.
	/// </summary>
	public static int[][] WeaponsPrices = new int[][]
	{
		new int[]{60, 200, 1000, 2000, 5000},
		new int[]{120, 500, 2000, 5000, 10000},
		new int[]{400, 1200, 5000, 7500, 12000},
		new int[]{1400, 5000, 12000, 20000, 30000},
		new int[]{4000, 6000, 14000, 24000,  50000}
	};

	/// <summary>
	/// Indexed by a barricade's position among BARRICADE entries, not by its storeItems index.
	/// </summary>
	public static int[] BarricadePrices = new int[]
	{
		200, 400, 600, 1000, 1600
	};

	/// <summary>
	/// Indexed by a powerup's position among POWERUP entries; it has one entry, so only the first
	/// powerup has a price here.
	/// </summary>
	public static int[] PowerupPrices = new int[]
	{
		2500
	};

	void Awake()
	{
		if(instance == null)
		{
			instance = this;
			
			// give userdata on first launch
			if(PlayerPrefs.GetInt("FIRST_LAUNCH", 0) <= 0)
			{
				StoreData.Coins += 2000;
				
				PlayerPrefs.SetInt("FIRST_LAUNCH", 1);
			}
		}
	}
	
	// Use this for initialization
	void Start ()
	{
		SetCoinsVisual();
		CreateStoreItems();
	}
	
	public void PrintGuns()
	{
		int[] gunLevels = StoreData.GunLevels;
		for(int i = 0; i < gunLevels.Length; i++)
		{
			Debug.Log("Gun " + i.ToString() + ", Active Level: " + gunLevels[i]);
		}
	}
	
	public void PrintBarricades()
	{
		int[] barricadesAmounts = StoreData.BarricadesAmounts;
		for(int i = 0; i < barricadesAmounts.Length; i++)
		{
			Debug.Log("Barricade " + i.ToString() + ", Amount: " + barricadesAmounts[i].ToString());
		}
	}
	
	public void PrintPowerups()
	{
		int[] powerupAmounts = StoreData.PowerUpsAmounts;
		for(int i = 0; i < powerupAmounts.Length; i++)
		{
			Debug.Log("Barricade " + i.ToString() + ", Amount: " + powerupAmounts[i].ToString());
		}
	}
	
	public void PrintCoins()
	{
		Debug.Log("Coins: " + StoreData.Coins.ToString());
	}
	
	/// <summary>
	/// Each section starts at the startY the previous one left, so this call order is the
	/// top-to-bottom order of the list.
	/// </summary>
	public void CreateStoreItems()
	{
		CreateWeaponItems();
		CreateBarricadeItems();
		CreatePowerupItems();
		CreateCoinItems();
	}
	
	public void CreateWeaponItems()
	{
		for(int i = 0; i < storeItems.Length; i++)
		{
			if(storeItems[i].storeItemType != StoreItemType.WEAPON) 
			{
				continue;
			}
			
			// The row keeps its storeItems index, and its upgrade button is linked back to the
			// row's script through parentScript.
			GameObject g = Instantiate(storeItemPrefab) as GameObject;
			g.GetComponent<StoreItemScript>().index = i;
			g.GetComponent<StoreItemScript>().upgradeButtonScript.parentScript = g.GetComponent<StoreItemScript>();
			
			g.transform.parent = storeItemParent.transform;
			g.transform.localScale = Vector3.one;
			g.transform.localPosition = new Vector3(0, startY, 0);
			
			g.GetComponent<StoreItemScript>().itemSprite.spriteName = storeItems[i].itemSpriteName;
			g.GetComponent<StoreItemScript>().itemSprite.MakePixelPerfect();
			
			// The drag target is the shared parent, so dragging any row moves the whole list.
			g.GetComponent<UIDragObject>().target = storeItemParent.transform;
			
			// Levels 1 to 4 show the upgrade wording and the next level's price; for example,
			// weapon 2 at level 3 shows 7,500 from WeaponsPrices[2][3].
			if(StoreData.GunLevels[i] > 0 && StoreData.GunLevels[i] < 5)
			{
				g.GetComponent<StoreItemScript>().itemBackgroundSprite.spriteName = upgradeBackgroundOnSpriteName;
				g.GetComponent<StoreItemScript>().buyLabel.text = "UPGRADE";
				
				g.GetComponent<StoreItemScript>().descriptionLabel.text = "UPGRADE " + storeItems[i].itemName + " AMMO";
				
				int price = WeaponsPrices[i][StoreData.GunLevels[i]];
				g.GetComponent<StoreItemScript>().currentTierPriceLabel.text = ConvertToDelimitedNumber(price);
				g.GetComponent<StoreItemScript>().upgradeButtonScript.amount = price;
			}
			else if(StoreData.GunLevels[i] == 5)
			{
				// weapon is max upgraded
				g.GetComponent<StoreItemScript>().itemBackgroundSprite.spriteName = upgradeBackgroundOnSpriteName;
				// At level 5 there is no next price, so the parents of the NOW label and of the
				// price label are hidden rather than indexing past the table.
				g.GetComponent<StoreItemScript>().nowLabel.transform.parent.gameObject.SetActive(false);
				g.GetComponent<StoreItemScript>().descriptionLabel.text = storeItems[i].itemName + " MAXED OUT";
				g.GetComponent<StoreItemScript>().currentTierPriceLabel.transform.parent.gameObject.SetActive(false);
			}
			else
			{
				// Covers level 0, an unowned weapon, which shows the first column's price: 60 for
				// weapon 0.
				int price = WeaponsPrices[i][StoreData.GunLevels[i]];
				g.GetComponent<StoreItemScript>().currentTierPriceLabel.text = ConvertToDelimitedNumber(price);
				g.GetComponent<StoreItemScript>().upgradeButtonScript.amount = price;
				
				// The article depends only on the first letter after lowercasing: a name starting
				// with a, e, i, o or u gets AN (for example, "Uzi" gives "BUY AN Uzi"), and any
				// other name gets A.
				if(storeItems[i].itemName.ToLower().StartsWith("a") || storeItems[i].itemName.ToLower().StartsWith("e") || storeItems[i].itemName.ToLower().StartsWith("i") || storeItems[i].itemName.ToLower().StartsWith("o") || storeItems[i].itemName.ToLower().StartsWith("u"))
				{
					g.GetComponent<StoreItemScript>().descriptionLabel.text = "BUY AN " + storeItems[i].itemName;
				}
				else
				{
					g.GetComponent<StoreItemScript>().descriptionLabel.text = "BUY A " + storeItems[i].itemName;
				}
			}
			
			// Lights one bullet per owned level and labels every bullet with its ammo; weapon 1 at
			// level 2 lights bullets 0 and 1 and labels them 20, 60, 180, 260, 500. WeaponsAmmo
			// rows have five entries, so the prefab's bullet count must not exceed five.
			for(int j = 0; j < g.GetComponent<StoreItemScript>().upgradeLevelSprites.Length; j++)
			{
				if(j < StoreData.GunLevels[i])
				{
					g.GetComponent<StoreItemScript>().upgradeLevelSprites[j].GetComponent<UISprite>().spriteName = upgradeTierOnSpriteName;
				}
				
				g.GetComponent<StoreItemScript>().upgradeLevelSprites[j].transform.GetChild(0).GetComponent<UILabel>().text = WeaponsAmmo[i][j].ToString();
			}
			
			// Moves the next row down one spacing; the later sections continue from here.
			startY -= spaceY;
		}
	}
	
	public void CreateBarricadeItems()
	{
		// Counts only barricade rows and indexes BarricadePrices and BarricadesAmounts; the third
		// barricade uses index 2 wherever it sits in storeItems.
		int barricadeIndex = 0;
		for(int i = 0; i < storeItems.Length; i++)
		{
			if(storeItems[i].storeItemType != StoreItemType.BARRICADE) 
			{
				continue;
			}
			
			GameObject g = Instantiate(consumableStoreItemPrefab) as GameObject;
			g.GetComponent<StoreItemScript>().index = i;
			g.GetComponent<StoreItemScript>().barricadeIndex = barricadeIndex;
			g.GetComponent<StoreItemScript>().buyBarricadeButton.parentScript = g.GetComponent<StoreItemScript>();
			
			g.transform.parent = storeItemParent.transform;
			g.transform.localScale = Vector3.one;
			g.transform.localPosition = new Vector3(0, startY, 0);
			
			g.GetComponent<StoreItemScript>().itemSprite.spriteName = storeItems[i].itemSpriteName;
			g.GetComponent<StoreItemScript>().itemSprite.MakePixelPerfect();
			
			g.GetComponent<UIDragObject>().target = storeItemParent.transform;
			
			// Owning at least one lights the background and the single bullet; the bullet's label
			// shows the owned count.
			if(StoreData.BarricadesAmounts[barricadeIndex] > 0)
			{
				g.GetComponent<StoreItemScript>().itemBackgroundSprite.spriteName = upgradeBackgroundOnSpriteName;
				
				g.GetComponent<StoreItemScript>().upgradeLevelSprites[0].GetComponent<UISprite>().spriteName = upgradeTierOnSpriteName;
			}
			
			int price = BarricadePrices[barricadeIndex];
			g.GetComponent<StoreItemScript>().currentTierPriceLabel.text = ConvertToDelimitedNumber(price);
			g.GetComponent<StoreItemScript>().buyBarricadeButton.amount = price;
			
			if(storeItems[i].itemName.ToLower().StartsWith("a") || storeItems[i].itemName.ToLower().StartsWith("e") || storeItems[i].itemName.ToLower().StartsWith("i") || storeItems[i].itemName.ToLower().StartsWith("o") || storeItems[i].itemName.ToLower().StartsWith("u"))
			{
				g.GetComponent<StoreItemScript>().descriptionLabel.text = "BUY AN " + storeItems[i].itemName;
			}
			else
			{
				g.GetComponent<StoreItemScript>().descriptionLabel.text = "BUY A " + storeItems[i].itemName;
			}
			
			g.GetComponent<StoreItemScript>().upgradeLevelSprites[0].transform.GetChild(0).GetComponent<UILabel>().text = StoreData.BarricadesAmounts[barricadeIndex].ToString();
			
			startY -= spaceY;
			barricadeIndex++;
		}
	}
	
	public void CreatePowerupItems()
	{
		int powerupIndex = 0;
		for(int i = 0; i < storeItems.Length; i++)
		{
			if(storeItems[i].storeItemType != StoreItemType.POWERUP) 
			{
				continue;
			}
			
			// Powerups reuse the consumable prefab, its barricadeIndex field and its
			// buyBarricadeButton, with powerupIndex as the index into PowerupPrices and
			// PowerUpsAmounts.
			GameObject g = Instantiate(consumableStoreItemPrefab) as GameObject;
			g.GetComponent<StoreItemScript>().index = i;
			g.GetComponent<StoreItemScript>().barricadeIndex = powerupIndex;
			g.GetComponent<StoreItemScript>().buyBarricadeButton.parentScript = g.GetComponent<StoreItemScript>();
			
			g.transform.parent = storeItemParent.transform;
			g.transform.localScale = Vector3.one;
			g.transform.localPosition = new Vector3(0, startY, 0);
			
			g.GetComponent<StoreItemScript>().itemSprite.spriteName = storeItems[i].itemSpriteName;
			g.GetComponent<StoreItemScript>().itemSprite.MakePixelPerfect();
			
			g.GetComponent<UIDragObject>().target = storeItemParent.transform;
			
			if(StoreData.PowerUpsAmounts[powerupIndex] > 0)
			{
				g.GetComponent<StoreItemScript>().itemBackgroundSprite.spriteName = upgradeBackgroundOnSpriteName;
				
				g.GetComponent<StoreItemScript>().upgradeLevelSprites[0].GetComponent<UISprite>().spriteName = upgradeTierOnSpriteName;
			}
			
			int price = PowerupPrices[powerupIndex];
			g.GetComponent<StoreItemScript>().currentTierPriceLabel.text = ConvertToDelimitedNumber(price);
			g.GetComponent<StoreItemScript>().buyBarricadeButton.amount = price;
			
			if(storeItems[i].itemName.ToLower().StartsWith("a") || storeItems[i].itemName.ToLower().StartsWith("e") || storeItems[i].itemName.ToLower().StartsWith("i") || storeItems[i].itemName.ToLower().StartsWith("o") || storeItems[i].itemName.ToLower().StartsWith("u"))
			{
				g.GetComponent<StoreItemScript>().descriptionLabel.text = "BUY AN " + storeItems[i].itemName;
			}
			else
			{
				g.GetComponent<StoreItemScript>().descriptionLabel.text = "BUY A " + storeItems[i].itemName;
			}
			
			g.GetComponent<StoreItemScript>().upgradeLevelSprites[0].transform.GetChild(0).GetComponent<UILabel>().text = StoreData.PowerUpsAmounts[powerupIndex].ToString();
			
			startY -= spaceY;
			powerupIndex++;
		}
	}

	public void CreateCoinItems()
	{
		int index = 0;
		for(int i = 0; i < storeItems.Length; i++)
		{
			if(storeItems[i].storeItemType != StoreItemType.COINS) 
			{
				continue;
			}
			
			// Coin packs store their position among COINS entries in barricadeIndex and link
			// buyCoinsButton instead of an upgrade button.
			GameObject g = Instantiate(storeCoinItemPrefab) as GameObject;
			g.GetComponent<StoreItemScript>().index = i;
			g.GetComponent<StoreItemScript>().barricadeIndex = index;
			g.GetComponent<StoreItemScript>().buyCoinsButton.parentScript = g.GetComponent<StoreItemScript>();
			
			g.transform.parent = storeItemParent.transform;
			g.transform.localScale = Vector3.one;
			g.transform.localPosition = new Vector3(0, startY, 0);
			
			g.GetComponent<StoreItemScript>().itemSprite.spriteName = storeItems[i].itemSpriteName;
			g.GetComponent<StoreItemScript>().itemSprite.MakePixelPerfect();
			
			g.GetComponent<UIDragObject>().target = storeItemParent.transform;
			
			// The coin amount goes into buyLabel with separators, so 10000 shows as 10,000.
			int amount = storeItems[i].coinsAmount;
			g.GetComponent<StoreItemScript>().buyLabel.text = ConvertToDelimitedNumber(amount);
			
			float price = storeItems[i].coinsPrice;
			// The price uses the float's own string form rather than ConvertToDelimitedNumber, so
			// its decimals are kept instead of rounded away.
			g.GetComponent<StoreItemScript>().currentTierPriceLabel.text = "$" + price;
			g.GetComponent<StoreItemScript>().buyCoinsButton.itemPriceInDollars = price;
			
			startY -= spaceY;
			index++;
		}
	}
	
	/// <summary>
	/// Reapplies CreateWeaponItems' three cases to an existing row through its stored index, so the
	/// row shows the current GunLevels value.
	/// </summary>
	public void SetWeaponItemVisual(StoreItemScript weaponItem)
	{
		if(StoreData.GunLevels[weaponItem.index] > 0 && StoreData.GunLevels[weaponItem.index] < 5)
		{
			weaponItem.itemBackgroundSprite.spriteName = upgradeBackgroundOnSpriteName;
			weaponItem.buyLabel.text = "UPGRADE";
			
			weaponItem.descriptionLabel.text = "UPGRADE " + storeItems[weaponItem.index].itemName + " AMMO";
			
			weaponItem.currentTierPriceLabel.text = WeaponsPrices[weaponItem.index][StoreData.GunLevels[weaponItem.index]].ToString();
			
			int price = WeaponsPrices[weaponItem.index][StoreData.GunLevels[weaponItem.index]];
			weaponItem.currentTierPriceLabel.text = ConvertToDelimitedNumber(price);
			weaponItem.upgradeButtonScript.amount = price;
		}
		else if(StoreData.GunLevels[weaponItem.index] == 5)
		{
			// weapon is max upgraded
			weaponItem.itemBackgroundSprite.spriteName = upgradeBackgroundOnSpriteName;
			weaponItem.nowLabel.transform.parent.gameObject.SetActive(false);
			weaponItem.descriptionLabel.text = storeItems[weaponItem.index].itemName + " MAXED OUT";
			weaponItem.currentTierPriceLabel.transform.parent.gameObject.SetActive(false);
		}
		else
		{
			int price = WeaponsPrices[weaponItem.index][StoreData.GunLevels[weaponItem.index]];
			weaponItem.currentTierPriceLabel.text = ConvertToDelimitedNumber(price);
			weaponItem.upgradeButtonScript.amount = price;
			
			if(storeItems[weaponItem.index].itemName.ToLower().StartsWith("a") || storeItems[weaponItem.index].itemName.ToLower().StartsWith("e") || storeItems[weaponItem.index].itemName.ToLower().StartsWith("i") || storeItems[weaponItem.index].itemName.ToLower().StartsWith("o") || storeItems[weaponItem.index].itemName.ToLower().StartsWith("u"))
			{
				weaponItem.descriptionLabel.text = "BUY AN " + storeItems[weaponItem.index].itemName;
			}
			else
			{
				weaponItem.descriptionLabel.text = "BUY A " + storeItems[weaponItem.index].itemName;
			}
		}
		
		// Only bullets below the level are switched on; bullets at or above it keep whatever
		// sprite they already have.
		for(int j = 0; j < weaponItem.upgradeLevelSprites.Length; j++)
		{
			if(j < StoreData.GunLevels[weaponItem.index])
			{
				weaponItem.upgradeLevelSprites[j].GetComponent<UISprite>().spriteName = upgradeTierOnSpriteName;
			}
			
			weaponItem.upgradeLevelSprites[j].transform.GetChild(0).GetComponent<UILabel>().text = WeaponsAmmo[weaponItem.index][j].ToString();
		}
	}

	/// <summary>
	/// Refreshes a barricade row from BarricadesAmounts through its barricadeIndex, using the same
	/// rules as CreateBarricadeItems.
	/// </summary>
	public void SetBarricadeItemVisual(StoreItemScript barricadeItem)
	{
		if(StoreData.BarricadesAmounts[barricadeItem.barricadeIndex] > 0)
		{
			barricadeItem.itemBackgroundSprite.spriteName = upgradeBackgroundOnSpriteName;
			
			barricadeItem.upgradeLevelSprites[0].GetComponent<UISprite>().spriteName = upgradeTierOnSpriteName;
		}

		int price = BarricadePrices[barricadeItem.barricadeIndex];
		barricadeItem.currentTierPriceLabel.text = ConvertToDelimitedNumber(price);
		barricadeItem.buyBarricadeButton.amount = price;
		
		if(storeItems[barricadeItem.index].itemName.ToLower().StartsWith("a") || storeItems[barricadeItem.index].itemName.ToLower().StartsWith("e") || storeItems[barricadeItem.index].itemName.ToLower().StartsWith("i") || storeItems[barricadeItem.index].itemName.ToLower().StartsWith("o") || storeItems[barricadeItem.index].itemName.ToLower().StartsWith("u"))
		{
			barricadeItem.descriptionLabel.text = "BUY AN " + storeItems[barricadeItem.index].itemName;
		}
		else
		{
			barricadeItem.descriptionLabel.text = "BUY A " + storeItems[barricadeItem.index].itemName;
		}
		
		barricadeItem.upgradeLevelSprites[0].transform.GetChild(0).GetComponent<UILabel>().text = StoreData.BarricadesAmounts[barricadeItem.barricadeIndex].ToString();
	}

	/// <summary>
	/// Same refresh for a powerup row, where barricadeIndex holds the powerup's position.
	/// </summary>
	public void SetPowerupItemVisual(StoreItemScript powerupItem)
	{
		if(StoreData.PowerUpsAmounts[powerupItem.barricadeIndex] > 0)
		{
			powerupItem.itemBackgroundSprite.spriteName = upgradeBackgroundOnSpriteName;
			
			powerupItem.upgradeLevelSprites[0].GetComponent<UISprite>().spriteName = upgradeTierOnSpriteName;
		}

		int price = PowerupPrices[powerupItem.barricadeIndex];
		powerupItem.currentTierPriceLabel.text = ConvertToDelimitedNumber(price);
		powerupItem.buyBarricadeButton.amount = price;
		
		if(storeItems[powerupItem.index].itemName.ToLower().StartsWith("a") || storeItems[powerupItem.index].itemName.ToLower().StartsWith("e") || storeItems[powerupItem.index].itemName.ToLower().StartsWith("i") || storeItems[powerupItem.index].itemName.ToLower().StartsWith("o") || storeItems[powerupItem.index].itemName.ToLower().StartsWith("u"))
		{
			powerupItem.descriptionLabel.text = "BUY AN " + storeItems[powerupItem.index].itemName;
		}
		else
		{
			powerupItem.descriptionLabel.text = "BUY A " + storeItems[powerupItem.index].itemName;
		}
		
		powerupItem.upgradeLevelSprites[0].transform.GetChild(0).GetComponent<UILabel>().text = StoreData.PowerUpsAmounts[powerupItem.barricadeIndex].ToString();
	}

	/// <summary>
	/// Reads the saved balance on each call, so calling it after StoreData.Coins changes updates
	/// the label.
	/// </summary>
	public void SetCoinsVisual()
	{
		coinsLabel.text = ConvertToDelimitedNumber(StoreData.Coins);
	}
	
	/// <summary>
	/// Groups thousands with the current culture's separator and always shows at least one digit: 0
	/// gives "0" and 1234567 gives "1,234,567".
	/// </summary>
	public string ConvertToDelimitedNumber(int number)
	{
		return string.Format("{0:#,##0}", number);
	}

	/// <summary>
	/// The pattern has no decimal places, so floats are rounded, for example 1234.6 gives "1,235".
	/// </summary>
	public string ConvertToDelimitedNumber(float number)
	{
		return string.Format("{0:#,##0}", number);
	}
}

/// <summary>
/// Serializable so Unity can edit and save the storeItems array in the Inspector.
/// </summary>
[System.Serializable]
public class StoreItem
{
	public string itemName = string.Empty;
	public string itemSpriteName = string.Empty;
	/// <summary>
	/// Chooses which Create method builds the row; entries left unset default to WEAPON.
	/// </summary>
	public StoreItemType storeItemType = StoreItemType.WEAPON;
	
	// coins
	public int coinsAmount = 0;
	/// <summary>
	/// Like coinsAmount, read only for COINS entries: shown after a $ and passed to buyCoinsButton.
	/// </summary>
	public float coinsPrice = 0;
}
