/*
 * Defines the base for in-app purchase back ends: the public entry points each forward to a
 * protected virtual hook whose base body is empty. A subclass overrides the hooks and reports
 * outcomes through the protected helpers, which pass them to the PayControll stored by Init. Init
 * must run first, because every helper uses that stored object.
 */
using System.Collections.Generic;
using UnityEngine;

public class BaseIAP
{
    protected PayControll iapObject;

    public void Init(PayControll iapObject)
    {
        this.iapObject = iapObject;
        // The object is stored before the hook runs, so an override may already report results
        // from inside OnInitHandle.
        OnInitHandle();
    }

    public void Purchase(string pId)
    {
        OnPurchaseHandle(pId);
    }

    public void RequestProductInfo(string[] productIds)
    {
        OnRequestProductInfoHandle(productIds);
    }

    public void ProductInfoRecieve(SKProduct info)
    {
        OnProductInfoRecieve(info);
    }

    protected virtual void OnInitHandle()
    {

    }
    protected virtual void OnPurchaseHandle(string pId)
    {

    }
    protected virtual void OnRequestProductInfoHandle(string[] productIds)
    {

    }
    protected virtual void OnProductInfoRecieve(SKProduct info)
    {

    }

    protected void ProductBuyComplete(string pId)
    {
        iapObject.ProductBuyComplete(pId);
    }

    protected void BuyProductFail(string pId, string message)
    {
        iapObject.BuyProductFail(pId, message);
    }

    protected void ProductBuyCancled(string pId)
    {
        iapObject.ProductBuyCancled(pId);
    }

    protected void GetProductFinish(List<SKProduct> products)
    {
        iapObject.GetProductFinish(products);
    }

    protected void RequstProductFail(string message)
    {
        iapObject.RequstProductInfoFail(message);
    }

}
