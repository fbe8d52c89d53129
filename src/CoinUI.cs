/*
 * Singleton label that mirrors Global.currentPoints with thousands separators, rewriting its text
 * only when the value changes.
 */
using UnityEngine;

public class CoinUI : MonoBehaviour
{
    public static CoinUI instance = null;

    [HideInInspector]
    public UILabel cachedLabel;

    private int lastCoins;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
            cachedLabel = GetComponent<UILabel>();
        }
    }

    void Update()
    {
		// lastCoins starts at 0, so a score of 0 is not written until the score first changes.
		if(lastCoins != Global.currentPoints)
		{
        	cachedLabel.text = ConvertToDelimitedNumber(Global.currentPoints);
            lastCoins = Global.currentPoints;
		}
    }

    string ConvertToDelimitedNumber(int number)
    {
        return string.Format("{0:#,##0}", number);
    }
}
