using System.Collections.Generic;
using UnityEngine;
public class IAPManager
{
    public static void InitIAp(string goName, string publicKey = "")
    {
        Debug.Log("InitIAp:" + goName);
        PayAndroidGooglePlay.getInstance().Init(goName, publicKey);
    }

    public static bool IAPEnabeld()
    {
        return PayAndroidGooglePlay.getInstance().IsIAPSupported();
    }

    public static void RequstProducts(List<string> productIds)
    {
        Debug.Log("RequstProducts:" + string.Join(",", productIds.ToArray()));
        PayAndroidGooglePlay.getInstance().RequstProducts(productIds);
    }

    public static void SendBuyProduct(string productId)
    {
        Debug.Log("SendBuyProduct:" + productId);
        PayAndroidGooglePlay.getInstance().BuyProduct(productId);
    }

    public static void RestoreProduct()
    {
        Debug.Log("Restore:");
    }
}
