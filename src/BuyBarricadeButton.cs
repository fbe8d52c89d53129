/*
 * Store buy button. When StoreData holds at least amount coins, it deducts them and refreshes the
 * coin display. It then adds one unit of the parent item to barricade or power-up stock according
 * to the item's type, refreshes that item's visual, and reports the purchase to analytics. With
 * too few coins while the store is active, it moves the get-more-coins button instead.
 */
using UnityEngine;

public class BuyBarricadeButton : MonoBehaviour 
{
    public int amount;
    public StoreItemScript parentScript;

    void OnClick()
    {
        if (StoreData.Coins >= amount)
        {
            StoreData.Coins -= amount;
            Store.instance.SetCoinsVisual();

            if (Store.instance.storeItems[parentScript.index].storeItemType == StoreItemType.BARRICADE)
            {
                StoreData.AddOneToBarricade(parentScript.barricadeIndex);
                Store.instance.SetBarricadeItemVisual(parentScript);
            
            }
            else if (Store.instance.storeItems[parentScript.index].storeItemType == StoreItemType.POWERUP)
            {
                // Power-up items reuse the parent's barricadeIndex as their power-up index.
                StoreData.AddOneToPowerUp(parentScript.barricadeIndex);
                Store.instance.SetPowerupItemVisual(parentScript);
            
            }
			
			EasyAnalytics.Instance.sendEventWith("Player Actions", "Purchase", "Bought " + Store.instance.storeItems[parentScript.index].itemName, amount);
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
