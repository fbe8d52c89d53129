// Stand-in for Google Play billing (GoogleIAB and its event listener): billing counts as supported
// once initialised; a purchase is logged and answered unpaid, so nothing is ever credited.
using UnityEngine;

public static class GoogleIAB
{
	public static void init(string publicKey) { GoogleIABEventListener.canMakePurchases = true; }

	public static void enableLogging(bool shouldEnable) { }

	public static void purchaseProduct(string sku)
	{
		Debug.Log("Billing: purchase of " + sku + " asked");
		Debug.Log("Billing: " + sku + " not paid");
	}
}

public class GoogleIABEventListener : MonoBehaviour
{
	public static bool canMakePurchases;
}
