/*
 * Receives store results as single strings, splits tab-separated fields, and passes them to
 * virtual hooks that subclasses override.
 */
using UnityEngine;

public class IAPBase : MonoBehaviour {
    //商品信息接收回调
    void RecieveProductInfo(string s)
    {
        if (string.IsNullOrEmpty(s))
            return;
        // Expects five tab-separated fields: title, description, price, product id and formatted
        // price, for example "Coins\tPack\t0.99\tcoins_1\t0.99". Fewer fields throw
        // IndexOutOfRangeException; an unparsable price leaves price at 0.
        var pStrs = s.Split(new[] { "\t"[0] });
        var product = new SKProduct();
        product.title = pStrs[0];
        product.desc = pStrs[1];
        float.TryParse(pStrs[2], out product.price);
        product.productId = pStrs[3];
        product.formatPrirce = pStrs[4];
        Debug.Log("unity接收到商品信息:" + product.ToString());
        ProductInfoRecieve(product);
    }

    protected virtual void ProductInfoRecieve(SKProduct info)
    {

    }

    //消操作
    protected virtual void ProvideContent(string s)
    {
    }

    void ProductBuyFailed(string info)
    {
        // Expects "productId\terror": the first field is the id and the second is the error text.
        var pStr = info.Split(new[] { "\t"[0] });
        var productId = pStr[0];
        var error = pStr[1];
        BuyProductFail(productId, error);
    }

    void RestoreComplete(string s)
    {
        // The received string is ignored; only completion is reported.
        RestoreCompleted();
    }

    public virtual void ProductBuyComplete(string productId)
    {
        Debug.Log("[IAPBase]" + productId);
    }

    public virtual void ProductBuyCancled(string productId)
    {

    }

    public virtual void BuyProductFail(string productId, string error)
    {

    }

    protected virtual void RestoreCompleted()
    {
        Debug.Log("Restore Complete");
    }
}
