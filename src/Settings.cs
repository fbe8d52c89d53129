/*
 * Maps the two flags to a quality level: neither set gives 3, shadows off 2, low graphics 1, both
 * 0, applying expensive changes.
 */
using UnityEngine;

public class Settings {

	public static void SetGraphicsSettings()
	{
		if(!Global.isShadowsOff && !Global.isGraphicsLow)
		{
			QualitySettings.SetQualityLevel(3, true);
		}
		else if(!Global.isShadowsOff && Global.isGraphicsLow)
		{
			QualitySettings.SetQualityLevel(1, true);
		}
		else if(Global.isShadowsOff && !Global.isGraphicsLow)
		{
			QualitySettings.SetQualityLevel(2, true);
		}
		else if(Global.isShadowsOff && Global.isGraphicsLow)
		{
			QualitySettings.SetQualityLevel(0, true);
		}		
	}
}
