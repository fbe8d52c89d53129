using UnityEngine;

/// <summary>
/// UI references for one store entry; index and barricadeIndex stay -1 until assigned.
/// </summary>
public class StoreItemScript : MonoBehaviour {

	public UILabel buyLabel; //For good visuals
	public UILabel nowLabel;
	public UILabel descriptionLabel;
	public UISprite itemBackgroundSprite;
	public UISprite itemSprite;
	public UISprite[] upgradeLevelSprites;
	public UILabel currentTierPriceLabel;

	//Where to find access this item in Store.instance.storeItems[index]
	public int index = -1;
	
	//Upgrade Button
	public UpgradeWeaponButton upgradeButtonScript;

	public int barricadeIndex = -1;
	public BuyBarricadeButton buyBarricadeButton;

	//Get more Coins button
	public BuyCoinsButton buyCoinsButton;
}
