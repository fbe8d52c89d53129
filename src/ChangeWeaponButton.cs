/*
 * A weapon-select button tied to slot weaponID in Shooter.instance.weapons. Weapon 0 is always
 * usable; any other weapon n is unlocked when StoreData.GunLevels[n - 1] is above zero, so
 * GunLevels is offset by one from the weapon ids. Update keeps the child Ammo label showing
 * reserve plus loaded rounds. A switch sets Shooter's current weapon, shows only the matching
 * entry of SpecialButton.weaponGraphics, records this button in lastClickedButton and refreshes
 * the AmmoUI gauge. When SpecialButton's menu is open, its OnClick is called on every path except
 * a locked weapon.
 */
using UnityEngine;

public class ChangeWeaponButton : MonoBehaviour 
{
    public string weaponName;
    /// <summary>
    /// Only ChangeToThisWeapon assigns this; FireButton calls DisableWeapon on it when the current
    /// weapon runs dry.
    /// </summary>
    public static ChangeWeaponButton lastClickedButton;
    public int weaponID = -1;

    /// <summary>
    /// Cached in Awake so that Update avoids a FindChild lookup every frame; Start and
    /// DisableWeapon still look the label up.
    /// </summary>
    UILabel ammoLabel;

    void Awake()
    {
        ammoLabel = transform.FindChild("Ammo").GetComponent<UILabel>();
    }

	// Use this for initialization
	void Start()
    {
        // Weapon 0 returns early and stays enabled. Weapon n needs GunLevels[n - 1] above zero
        // (weapon 2 checks GunLevels[1]). Falling through greys the button and switches off its
        // collider so it cannot be clicked.
        if(weaponID != 0)
        {
            if(StoreData.GunLevels[weaponID - 1] > 0)
            {
                return;
            }
        }
        else
        {
            return;
        }

        GetComponent<UIButtonColor>().enabled = false;
        GetComponent<UISprite>().color = Color.red;
        transform.FindChild("Ammo").GetComponent<UILabel>().enabled = false;
        transform.collider.enabled = false;
	}

    /// <summary>
    /// Per frame updates
    /// </summary>
    void Update()
    {
        if(Shooter.instance.weapons[weaponID].data.totalAmmo != -1)
        {
            // The figure shown is reserve plus magazine: totalAmmo 120 with currentAmmo 30 shows
            // 150. A totalAmmo of -1 hides the label instead.
            ammoLabel.text = ConvertToDelimitedNumber(Shooter.instance.weapons[weaponID].data.totalAmmo + Shooter.instance.weapons[weaponID].data.currentAmmo);
        }
        else
        {
            ammoLabel.enabled = false;
        }
    }

    public string ConvertToDelimitedNumber(int number)
    {
        // The #,##0 pattern groups thousands using the current culture, so 12345 becomes 12,345
        // with an English separator, and 0 still shows as 0.
        return string.Format("{0:#,##0}", number);
    }

    void OnClick()
    {
        ChangeToThisWeapon();
    }

    /// <summary>
    /// Switch to this weapon
    /// </summary>
    public void ChangeToThisWeapon()
    {
        // Weapons 1 and up go through the GunLevels check. Weapon 0 takes the next branch without
        // that check, and negative ids only call SpecialButton.OnClick when its menu is open.
        if(weaponID - 1 >= 0)
        {
            if(StoreData.GunLevels[weaponID - 1] > 0)
            {
                // Re-selecting the current weapon skips the switch but still calls
                // SpecialButton.OnClick when its menu is open.
                if(Shooter.instance.currentWeapon != weaponID)
                {

                    Shooter.instance.currentWeapon = weaponID;

                    // Every graphic is hidden, and only the one whose index equals weaponID is
                    // shown again, so weaponGraphics must be ordered like Shooter.weapons.
                    for(int index = 0; index < SpecialButton.instance.weaponGraphics.Length; index ++)
                    {
                        SpecialButton.instance.weaponGraphics[index].SetActive(false);    
                        
                        if(index == weaponID)
                        {
                            SpecialButton.instance.weaponGraphics[index].SetActive(true);
                    
                        }
                        
                    }

                    lastClickedButton = this;
                    SpecialButton.instance.ShowNoAmmo(false);

                    // The cast to float keeps the division fractional: 15 of 30 rounds gives 0.5,
                    // where integer division would give 0.
                    AmmoUI.instance.SetAmmoPercentage((float)Shooter.instance.weapons[Shooter.instance.currentWeapon].data.currentAmmo / Shooter.instance.weapons[Shooter.instance.currentWeapon].data.magazineCapacity);   
                
                    if(SpecialButton.instance.isMenuOpen)
                    {
                        SpecialButton.instance.OnClick();
                    }
                }
                else
                {
                    if(SpecialButton.instance.isMenuOpen)
                    {
                        SpecialButton.instance.OnClick();
                    }
                }
            }
        }
        else if(weaponID == 0)
        {
            // Weapon 0 switches even when it is already current, repeating the graphics and gauge
            // refresh.
            Shooter.instance.currentWeapon = weaponID;
                
            for(int index = 0; index < SpecialButton.instance.weaponGraphics.Length; index ++)
            {
                SpecialButton.instance.weaponGraphics[index].SetActive(false);    
                
                if(index == weaponID)
                {
                    SpecialButton.instance.weaponGraphics[index].SetActive(true);
                    
                }
                
            }

            lastClickedButton = this;
            SpecialButton.instance.ShowNoAmmo(false);

            AmmoUI.instance.SetAmmoPercentage((float)Shooter.instance.weapons[Shooter.instance.currentWeapon].data.currentAmmo / Shooter.instance.weapons[Shooter.instance.currentWeapon].data.magazineCapacity);   
                
            if(SpecialButton.instance.isMenuOpen)
            {
                SpecialButton.instance.OnClick();
            }

        }
        else
        {
            if(SpecialButton.instance.isMenuOpen)
            {
                SpecialButton.instance.OnClick();
            }
        }
    }

    /// <summary>
    /// Switch to another weapon
    /// </summary>
    /// <param name="id"></param>
    public static void ChangeWeaponTo(int id)
    {
        // Weapon 0 is always available and switches with no GunLevels check.
        if(id >= 0)
        {
            if(id == 0 || StoreData.GunLevels[id - 1] > 0)
            {
                if(Shooter.instance.currentWeapon != id)
                {

                    // Unlike ChangeToThisWeapon, this static switch leaves lastClickedButton, the
                    // no-ammo indicator and the AmmoUI gauge unchanged.
                    Shooter.instance.currentWeapon = id;

                    for(int index = 0; index < SpecialButton.instance.weaponGraphics.Length; index ++)
                    {
                        SpecialButton.instance.weaponGraphics[index].SetActive(false);    
                        
                        if(index == id)
                        {
                            SpecialButton.instance.weaponGraphics[index].SetActive(true);
                            
                        }   
                    }
                
                    if(SpecialButton.instance.isMenuOpen)
                    {
                        SpecialButton.instance.OnClick();
                    }
                }
                else
                {
                    if(SpecialButton.instance.isMenuOpen)
                    {
                        SpecialButton.instance.OnClick();
                    }
                }
            }
        }
        else
        {
            if(SpecialButton.instance.isMenuOpen)
            {
                SpecialButton.instance.OnClick();
            }
        }
    }

    /// <summary>
    /// FireButton calls this when the current weapon has no reserve and no loaded rounds. It shows
    /// SpecialButton's no-ammo state and disables this button the same way Start disables a locked
    /// weapon.
    /// </summary>
    public void DisableWeapon()
    {
        SpecialButton.instance.ShowNoAmmo(true);
        GetComponent<UIButtonColor>().enabled = false;
        GetComponent<UISprite>().color = Color.red;
        transform.FindChild("Ammo").GetComponent<UILabel>().enabled = false;
        transform.collider.enabled = false;
    }
}
