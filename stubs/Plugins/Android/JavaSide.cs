// Stand-in for the Java side of the Android build: the player activity's store calls and the TapTap licence SDK class.
using System.Runtime.CompilerServices;
using UnityEngine;

/// <summary>
/// Registered with the Android bridge when the plug-ins load. The store answers every purchase unpaid
/// (ProductBuyFailed) and knows no products; the licence check always refuses (onLicenseSuccess is never sent)
/// and a DLC query or purchase is answered as not purchased. Answers go back as Unity messages, as
/// UnityPlayer.UnitySendMessage does.
/// </summary>
static class JavaSide
{
	/// <summary>DLC result code sent for a DLC that is not purchased.</summary>
	const int DlcNotPurchased = 0;

	static string storeListener;

	[ModuleInitializer]
	internal static void Register()
	{
		AndroidBridge.Register("com.unity3d.player.UnityPlayer", (member, args) =>
			member == "get:currentActivity" ? "com.unity3d.player.UnityPlayerActivity" : null);
		AndroidBridge.Register("com.unity3d.player.UnityPlayerActivity", Activity);
		AndroidBridge.Register("com.taptap.pay.sdk.library.TapTapLicenseUnity", License);
	}

	static object Activity(string member, object[] args)
	{
		switch (member)
		{
			case "Init":
				storeListener = (string)args[0];
				return null;
			case "IsIAPSupported":
				return true;
			case "BuyProduct":
				Send(storeListener, "ProductBuyFailed", args[0] + "\tunpaid");
				return null;
			case "RequstProduct":
				Debug.Log("Activity store stand-in: no product info for " + args[0]);
				return null;
		}
		Debug.Log("Activity stand-in: " + member + " not available");
		return null;
	}

	static object License(string member, object[] args)
	{
		switch (member)
		{
			case "check":
				Debug.Log("TapTap licence stand-in: not licensed");
				return null;
			case "queryDLC":
			case "purchaseDLC":
				Send("TapUnityIab", "onDLCCallback", "{\"sku\":\"" + args[0] + "\",\"code\":" + DlcNotPurchased + "}");
				return null;
		}
		return null;
	}

	// UnitySendMessage: the method on the named object, if it is there (the iOS store stand-in answers through it too).
	internal static void Send(string objectName, string method, string message)
	{
		GameObject go = string.IsNullOrEmpty(objectName) ? null : GameObject.Find(objectName);
		if (go != null)
		{
			go.SendMessage(method, message, SendMessageOptions.DontRequireReceiver);
		}
	}
}
