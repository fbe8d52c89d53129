/*
 * Formats a count of seconds as minutes:seconds for a survival timer. SetTime stores the count in
 * gameSeconds and writes it to the cached label after survivalTimerPrefix. The static
 * GetTimeFromInt applies the same rules without a prefix, for labels such as
 * LoadLabelFromPlayerPrefs.
 */
using UnityEngine;

public class GameTimeUI : MonoBehaviour
{
    public static GameTimeUI instance = null;

    [HideInInspector]
    public UILabel cachedLabel;

    [HideInInspector]
    public int gameSeconds = 0;

    public string survivalTimerPrefix = string.Empty;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }

        // Every instance shows its own label from 0:00.
        cachedLabel = GetComponent<UILabel>();
        SetTime(0);
    }

    public void SetTime(int totalSeconds)
    {
        gameSeconds = totalSeconds;
        // Minutes are not wrapped into hours: 3725 seconds gives 62 minutes and 5 seconds, shown
        // as 62:05.
        int minutes = totalSeconds / 60;
        int seconds = totalSeconds % 60;
        // The branches pad seconds to two digits: 120 gives 2:00, 5 gives 0:05, 45 gives 0:45 and
        // 75 gives 1:15, while 65 falls to the last branch as 1:05.
        if(seconds == 0 && minutes >= 0)
        {
            cachedLabel.text = survivalTimerPrefix + minutes.ToString() + ":00";
        }
        else if (seconds < 10 && minutes == 0)
        {
            cachedLabel.text = survivalTimerPrefix + "0:0" + seconds.ToString();
        }
        else if (seconds < 60 && minutes == 0)
        {
            cachedLabel.text = survivalTimerPrefix + "0:" + seconds.ToString();
        }
        else if (seconds < 60 && seconds >= 10 && minutes > 0)
        {
            cachedLabel.text = survivalTimerPrefix + minutes.ToString() + ":" + seconds.ToString();
        }
        else
        {

            cachedLabel.text = survivalTimerPrefix + minutes.ToString() + ":0" + seconds.ToString();
        }
    }

    /// <summary>
    /// Static, so labels can format stored times without a GameTimeUI in the scene.
    /// </summary>
    public static string GetTimeFromInt(int totalSeconds)
    {
        int minutes = totalSeconds / 60;
        int seconds = totalSeconds % 60;
        if (seconds == 0 && minutes >= 0)
        {
            return minutes.ToString() + ":00";
        }
        else if (seconds < 10 && minutes == 0)
        {
            return "0:0" + seconds.ToString();
        }
        else if (seconds < 60 && minutes == 0)
        {
            return  "0:" + seconds.ToString();
        }
        else if (seconds < 60 && seconds >= 10 && minutes > 0)
        {
            return minutes.ToString() + ":" + seconds.ToString();
        }
        else
        {

            return minutes.ToString() + ":0" + seconds.ToString();
        }
    }
}
