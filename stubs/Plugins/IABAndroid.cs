// Stands in for the Google Play in-app billing plugin (IABAndroid): init and purchases are recorded,
// and every purchase answers unpaid. The game listens to no purchase result (no events are
// subscribed, iStoreKitEventListener is empty), so the answer is only recorded.
using UnityEngine;

public static class IABAndroid
{
	public static void init(string publicKey)
	{
		Engine.Log.Add("billing: init " + publicKey);
	}

	public static void purchaseProduct(string productId)
	{
		Engine.Log.Add("billing: purchase " + productId + ": unpaid");
	}
}
