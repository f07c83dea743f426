using System.Collections.Generic;
using UnityEngine;
public class IAPManager
{
    public static void InitIAp(string goName, string publicKey = "")
    {
        Debug.Log("InitIAp:" + goName);
    }

    public static bool IAPEnabeld()
    {
        return false;
    }

    public static void RequstProducts(List<string> productIds)
    {
        Debug.Log("RequstProducts:" + string.Join(",", productIds.ToArray()));
    }

    public static void SendBuyProduct(string productId)
    {
        Debug.Log("SendBuyProduct:" + productId);
    }

    public static void RestoreProduct()
    {
        Debug.Log("Restore:");
    }
}
