/*
 * Purchase and product-info handling that completes at once from config data, without calling any
 * store.
 */
using System.Collections.Generic;

public class IAPForEditor : BaseIAP
{
    private List<SKProduct> cacheShopDatas = new List<SKProduct>();

    protected override void OnPurchaseHandle(string pId)
    {
        base.OnPurchaseHandle(pId);

        var product = ConfigManager.GetProductConfig(pId);
        // Reports success immediately, using the config's ActiveProductId.
        ProductBuyComplete(product.ActiveProductId);
    }

    protected override void OnRequestProductInfoHandle(string[] productIds)
    {
        base.OnRequestProductInfoHandle(productIds);
        // Reuses the cache when it holds at least as many entries as were requested; only the
        // counts are compared, not the ids.
        if (cacheShopDatas.Count >= productIds.Length)
        {
            GetProductFinish(cacheShopDatas);
            return;
        }

        cacheShopDatas.Clear();
        for (int i = 0, length = productIds.Length; i < length; i++)
        {
            var productId = productIds[i];
            var product = ConfigManager.GetProductConfig(productId);
            var p = new SKProduct();
            p.productId = productId;
            // The formatted price is built from the config price (6 becomes "￥6"), and productId
            // stays the config id.
            p.formatPrirce = "￥" + product.price;
            cacheShopDatas.Add(p);
        }

        GetProductFinish(cacheShopDatas);
    }
}
