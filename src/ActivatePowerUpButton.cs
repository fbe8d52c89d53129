/*
 * A power-up button that shows how many units of powerupId remain in StoreData.PowerUpsAmounts and
 * spends one per click. Start writes the count onto the child Ammo label, or greys the button red
 * and turns its collider off when none remain. OnClick acts only for the barricade-repair
 * power-up: it spends a unit only if GameManager reports the repair succeeded, then calls
 * SpecialButton.OnClick.
 */
using UnityEngine;

public class ActivatePowerUpButton : MonoBehaviour 
{
    public string powerupName;
    public int powerupId = -1;

    // Use this for initialization
    void Start()
    {
        if (StoreData.PowerUpsAmounts[powerupId] > 0)
        {
            transform.FindChild("Ammo").GetComponent<UILabel>().text = StoreData.PowerUpsAmounts[powerupId].ToString();
        }
        else
        {
            GetComponent<UIButtonColor>().enabled = false;
            GetComponent<UISprite>().color = Color.red;
            transform.FindChild("Ammo").GetComponent<UILabel>().enabled = false;
            transform.collider.enabled = false;
        }
    }

    void OnClick()
    {
        if (powerupId == (int)PowerUps.BarricadeFix && StoreData.PowerUpsAmounts[powerupId] > 0)
        {
            if (GameManager.instance.RepairAllBarricades())
            {
                StoreData.RemoveOneFromPowerUp(powerupId);

                transform.FindChild("Ammo").GetComponent<UILabel>().text = StoreData.PowerUpsAmounts[powerupId].ToString();
                ObjectiveHelper.AddFixedBarricades();
            }

            // This check also runs when the repair failed, so a button whose stock is already at
            // zero ends up disabled.
            if (StoreData.PowerUpsAmounts[powerupId] <= 0)
            {
                GetComponent<UIButtonColor>().enabled = false;
                GetComponent<UISprite>().color = Color.red;
                transform.FindChild("Ammo").GetComponent<UILabel>().enabled = false;
                transform.collider.enabled = false;
            }
            SpecialButton.instance.OnClick();
        }
    }
}
