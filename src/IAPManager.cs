using System.Collections.Generic;
using UnityEngine;
public class IAPManager
{
    public static void InitIAp(string goName, string publicKey = "")
    {
        Debug.Log("InitIAp:" + goName);
        IOSStore.Init(goName);
    }

    public static bool IAPEnabeld()
    {
        return IOSStore.CanMakePayments();
    }

    public static void RequstProducts(List<string> productIds)
    {
        Debug.Log("RequstProducts:" + string.Join(",", productIds.ToArray()));
        IOSStore.RequestProducts(productIds);
    }

    public static void SendBuyProduct(string productId)
    {
        Debug.Log("SendBuyProduct:" + productId);
        IOSStore.BuyProduct(productId);
    }

    public static void RestoreProduct()
    {
        Debug.Log("Restore:");
        IOSStore.Restore();
    }
}
