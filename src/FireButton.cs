/*
 * Drives the Shooter from touch and the Space key. A press or key-down fires once and sets
 * _isFiring, and Update then calls FireAuto every frame until release. After a touch press fires,
 * if the current weapon has no reserve and no loaded rounds, the last selected weapon button is
 * disabled.
 */
using UnityEngine;

public class FireButton : MonoBehaviour
{
    public UISprite fireSprite;

    private Shooter _shooter;
    private bool _isFiring;

    void Start()
    {
        _shooter = (Shooter)FindObjectOfType(typeof(Shooter));
    }

	void Update()
    {
        if(_isFiring)
        {
            _shooter.FireAuto();
        }

        if(Input.GetKeyDown(KeyCode.Space))
        {
            _shooter.Fire();
            _isFiring = true;
        }

        if(Input.GetKeyUp(KeyCode.Space))
        {
            _isFiring = false;
        }
    }

    void OnClick()
    {
    }

    void OnPress(bool isDown)
    {
        if(isDown)
        {
            fireSprite.enabled = true;
            _isFiring = true;
            _shooter.Fire();
            if (Shooter.instance.weapons[Shooter.instance.currentWeapon].data.totalAmmo == 0 && Shooter.instance.weapons[Shooter.instance.currentWeapon].data.currentAmmo <= 0)
            {
                ChangeWeaponButton.lastClickedButton.DisableWeapon();

            }
        }
        else
        {
            fireSprite.enabled = false;
            _isFiring = false;
        }
    }
}
