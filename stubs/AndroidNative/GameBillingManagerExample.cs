// Stand-in for the Android Native plug-in's in-app billing (GameBillingManagerExample). No store can be reached to pay:
// every purchase answers unpaid, nothing is bought and isConsumed stays false.
using UnityEngine;

public class GameBillingManagerExample
{
	public static bool isInited;
	public static bool isConsumed;

	public static void init() { isInited = true; }

	public static void purchase(string sku) { Debug.Log("purchase " + sku + ": unpaid"); }
}
