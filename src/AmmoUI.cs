/*
 * Singleton ammo gauge. SetAmmoPercentage sets the sprite's fill and blends its colour from red at
 * 0 to green at 1, with both colours at alpha 200/255.
 */
using UnityEngine;

public class AmmoUI : MonoBehaviour 
{
    public static AmmoUI instance = null;

    private Color initialColor;
    private Color noAmmoColor;

	void Awake()
    {
        if(instance == null)
        {
            instance = this;
            initialColor = new Color(0f, 1f, 0f, 200 / 255f);
            noAmmoColor = new Color(1f, 0f, 0f, 200 / 255f);

        }
	}

    public void SetAmmoPercentage(float percentage)
    {
        GetComponent<UISprite>().fillAmount = percentage;
        GetComponent<UISprite>().color = Color.Lerp(noAmmoColor, initialColor, percentage);
    }
}
