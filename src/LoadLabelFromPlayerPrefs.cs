/*
 * Each time the object is enabled, reads the integer stored under playerPrefIntValueName (0 if
 * missing) and writes it to the UILabel after prefix. shouldAddCommas wins over isTime when both
 * are set, so 1234 shows as 1,234 with commas or as 20:34 as a time.
 */
using UnityEngine;

public class LoadLabelFromPlayerPrefs : MonoBehaviour
{
    public bool shouldAddCommas;
    public bool isTime;
    public string prefix = string.Empty;
    public string playerPrefIntValueName = string.Empty;
    
    void OnEnable()
    {

        if(shouldAddCommas)
        {
            GetComponent<UILabel>().text = prefix + ConvertToDelimitedNumber(PlayerPrefs.GetInt(playerPrefIntValueName, 0));
        }
        else if(isTime)
        {
            GetComponent<UILabel>().text = prefix + GameTimeUI.GetTimeFromInt(PlayerPrefs.GetInt(playerPrefIntValueName, 0));
        }
        else
        {
            GetComponent<UILabel>().text = prefix + PlayerPrefs.GetInt(playerPrefIntValueName, 0).ToString();
        }
    }

    string ConvertToDelimitedNumber(int number)
    {
        return string.Format("{0:#,##0}", number);
    }
}
