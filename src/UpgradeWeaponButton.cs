/*
 * Buys one upgrade level for the store item at parentScript.index when coins cover amount (an
 * equal balance is enough), refreshes the coin display and item visuals, and logs an analytics
 * event. Otherwise it moves the get-more-coins button if the store is active.
 */
using UnityEngine;

public class UpgradeWeaponButton : MonoBehaviour {

	public int amount = 0;
	public StoreItemScript parentScript;

	void OnClick()
	{
		if(StoreData.Coins >= amount)
		{
			StoreData.Coins -= amount;
			Store.instance.SetCoinsVisual();

			StoreData.AddToGunLevel(parentScript.index);

			EasyAnalytics.Instance.sendEventWith("Player Actions", "Purchase", "Upgraded " + Store.instance.storeItems[parentScript.index].itemName, amount);

			//Add button to new states accordingly
			Store.instance.SetWeaponItemVisual(parentScript);
		}
		else
		{
			if(Store.instance.isStoreActive)
			{
				GetMoreCoinsButton.instance.Move();
			}
		}
	}
}
