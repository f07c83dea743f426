/*
 * Drives a native store through IAPManager. Purchases are translated from config id to store id
 * before sending. Product-info requests go out as store ids; replies are collected, renamed back
 * to config ids, and the list goes to GetProductFinish once every requested id has answered.
 */
using System.Collections.Generic;

public class IAPForIOS : BaseIAP
{
    /// <summary>
    /// Store ids of the request in progress; replies whose id is not in this list are dropped.
    /// </summary>
    private List<string> cacheProductIds = new List<string>();
    private List<SKProduct> cacheProducts = new List<SKProduct>();

    protected virtual string PublicKey => "";

    protected override void OnInitHandle()
    {
        base.OnInitHandle();
        // The GameObject name and PublicKey are handed to the native side together.
        IAPManager.InitIAp(iapObject.gameObject.name, PublicKey);
    }

    //购买道具
    protected override void OnPurchaseHandle(string pId)
    {
        base.OnPurchaseHandle(pId);
        IAPManager.SendBuyProduct(GetProductId(pId));
    }

    /// <summary>
    /// 请求道具信息
    /// </summary>
    protected override void OnRequestProductInfoHandle(string[] productIds)
    {
        base.OnRequestProductInfoHandle(productIds);
        // Returns the cached list without asking the store when it already holds at least as many
        // products as were requested.
        if (cacheProducts.Count >= productIds.Length)
        {
            GetProductFinish(cacheProducts);
            return;
        }

        cacheProductIds.Clear();
        cacheProducts.Clear();
        foreach (var pId in productIds)
        {
            var productId = GetProductId(pId);
            cacheProductIds.Add(productId);
        }

        IAPManager.RequstProducts(cacheProductIds);
    }

    protected override void OnProductInfoRecieve(SKProduct info)
    {
        base.OnProductInfoRecieve(info);
        var productId = info.productId;
        if (cacheProductIds.Contains(productId))
        {
            // Renaming to the config id lets GetProductFinish match replies against the config ids
            // it was asked for.
            info.productId = GetCfgId(productId);
            cacheProducts.Add(info);
        }

        // With two ids requested, the first reply leaves the count at 1 < 2 and waits; the second
        // reaches 2 and finishes.
        if (cacheProducts.Count >= cacheProductIds.Count)
            GetProductFinish(cacheProducts);
    }

    string GetCfgId(string productId)
    {
        return iapObject.GetCfgId(productId);
    }

    string GetProductId(string pId)
    {
        return iapObject.GetProductId(pId);
    }
}
