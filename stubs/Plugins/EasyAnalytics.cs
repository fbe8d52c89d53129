// Stand-in for the EasyAnalytics service: an event is logged, not sent.
using UnityEngine;

public class EasyAnalytics
{
	public static EasyAnalytics Instance = new EasyAnalytics();

	public void sendEventWith(string category, string action, string label, int value)
	{
		Debug.Log("Analytics: " + category + " / " + action + " / " + label + " / " + value);
	}
}
