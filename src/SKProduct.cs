/*
 * Product info as a store reports it, with a ToString that lays the fields out tab-separated for
 * logging.
 */
using UnityEngine;

public struct SKProduct
{
    public string productId;
    public string title;
    public string desc;
    public float price;
    public string formatPrirce;

    public override string ToString()
    {
        var result = string.Format("[productId]:{0}\t[title]:{1}\t[desc]:{2}\t[price]:{3}\t[formatPrirce]:{4}", productId, title, desc, price, formatPrirce);
        return result;
    }
}
