/*
 * A build button for barricade type barricadeId, with its stock kept in
 * StoreData.BarricadesAmounts. Start shows the stock on the child Ammo label, or greys the button
 * red with its collider off. A click with stock asks GameManager to replace the barricade; only if
 * that succeeds does it spend one, refresh the label and record the build for objectives. It then
 * disables the button at zero and calls SpecialButton.OnClick.
 */
using UnityEngine;

public class CreateBarricadeButton : MonoBehaviour 
{
    public string barricadeName;
    public int barricadeId = -1;

    void Start()
    {
        if(StoreData.BarricadesAmounts[barricadeId] > 0)
        {
            transform.FindChild("Ammo").GetComponent<UILabel>().text = StoreData.BarricadesAmounts[barricadeId].ToString();   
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
        if(StoreData.BarricadesAmounts[barricadeId] > 0)
        {
            if(GameManager.instance.ReplaceBarricade(barricadeId))
            {
                StoreData.RemoveOneFromBarricade(barricadeId);

                transform.FindChild("Ammo").GetComponent<UILabel>().text = StoreData.BarricadesAmounts[barricadeId].ToString();
                ObjectiveHelper.AddBarricadeBuilt();
            }

            if (StoreData.BarricadesAmounts[barricadeId] <= 0)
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
