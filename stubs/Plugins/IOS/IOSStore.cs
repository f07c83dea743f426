// Stand-in for the native side of the iOS store plug-in that IAPManager calls (App Store purchases; headless: no store, nothing paid).
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Every purchase is answered unpaid (ProductBuyFailed), a restore completes with nothing restored and no product
/// is known, so a product request gets no product info. Answers go back as Unity messages to the object named at
/// Init, as UnitySendMessage does. IAPManager calls it on every platform but Android.
/// </summary>
public static class IOSStore
{
	static string listener;

	public static void Init(string objectName)
	{
		listener = objectName;
	}

	public static bool CanMakePayments()
	{
		return true;
	}

	public static void RequestProducts(List<string> productIds)
	{
		Debug.Log("iOS store stand-in: no product info for " + string.Join(",", productIds));
	}

	public static void BuyProduct(string productId)
	{
		JavaSide.Send(listener, "ProductBuyFailed", productId + "\tunpaid");
	}

	public static void Restore()
	{
		JavaSide.Send(listener, "RestoreComplete", "");
	}
}
