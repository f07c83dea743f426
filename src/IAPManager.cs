/*
 * Static front for the native store: each call goes to PayAndroidGooglePlay on Android and to
 * IOSStore on every other platform.
 */
using System.Collections.Generic;
using UnityEngine;
public class IAPManager
{
    public static void InitIAp(string goName, string publicKey = "")
    {
        Debug.Log("InitIAp:" + goName);
        // goName is the GameObject the native side reports back to; publicKey is only passed on
        // Android.
        if (Application.platform == RuntimePlatform.Android)
            PayAndroidGooglePlay.getInstance().Init(goName, publicKey);
        else
            IOSStore.Init(goName);
    }

    public static bool IAPEnabeld()
    {
        // Reports whether the device can pay through the native store for its platform.
        if (Application.platform == RuntimePlatform.Android)
            return PayAndroidGooglePlay.getInstance().IsIAPSupported();
        return IOSStore.CanMakePayments();
    }

    public static void RequstProducts(List<string> productIds)
    {
        // The comma-joined ids are only for the log; each native side receives the list itself.
        Debug.Log("RequstProducts:" + string.Join(",", productIds.ToArray()));
        if (Application.platform == RuntimePlatform.Android)
            PayAndroidGooglePlay.getInstance().RequstProducts(productIds);
        else
            IOSStore.RequestProducts(productIds);
    }

    public static void SendBuyProduct(string productId)
    {
        Debug.Log("SendBuyProduct:" + productId);
        if (Application.platform == RuntimePlatform.Android)
            PayAndroidGooglePlay.getInstance().BuyProduct(productId);
        else
            IOSStore.BuyProduct(productId);
    }

    public static void RestoreProduct()
    {
        Debug.Log("Restore:");
        // Restore goes to IOSStore on every platform, Android included.
        IOSStore.Restore();
    }
}
