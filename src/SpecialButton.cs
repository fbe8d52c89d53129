using UnityEngine;

/// <summary>
/// Opens and closes the special menu of weapon, barricade and power-up buttons.
/// </summary>
public class SpecialButton : MonoBehaviour
{
	public static SpecialButton instance = null;

	public GameObject[] weaponGraphics;
	public GameObject menu;
	public GameObject noAmmoSign;

	[HideInInspector]
	public bool isMenuOpen;

	void Awake()
	{
		if (instance == null)
		{
			instance = this;
		}
	}

	public void OnClick()
	{
		isMenuOpen = !isMenuOpen;
		menu.SetActive(isMenuOpen);
	}

	public void ShowNoAmmo(bool state)
	{
		noAmmoSign.SetActive(state);
	}
}
