/*
 * Static hub for in-app purchases. InitPayControll creates a GameObject carrying this component;
 * its Awake creates the platform store object (iOS, Google Play or none) and initializes it with
 * this instance. BuyProduct checks the pay limit, raises BuyReady, shows a paying dialog and
 * starts the purchase. Store callbacks arriving through IAPBase end in BuyComplete, BuyFail or
 * BuyCancle, each of which calls BuyFinish to close the dialog. RequestProductInfo stores the
 * callbacks and ids that GetProductFinish later uses to build ShopItemData.
 */
using System.Collections.Generic;
using Game.Scripts.IAP.data;
using UnityEngine;
using System;

public class PayControll : IAPBase
{

    public delegate void InfoRecieptHandle(SKProduct product);

    /// <summary>
    /// State of the latest product-info request; a new request overwrites the callbacks and ids of
    /// any earlier one.
    /// </summary>
    static System.Action<List<ShopItemData>> requstProductsuccess;
    static System.Action requstProductFail;
    static string[] _productIds;
    /// <summary>
    /// One list reused across replies: it is cleared and refilled each time, so a caller that keeps
    /// it sees later results.
    /// </summary>
    static List<ShopItemData> _cacheShopDatas = null;

    /// <summary>
    /// Shared by all static calls. It stays null unless InitPlatformIAP ran on iOS or Android;
    /// while null, BuyProduct only logs and RequestProductInfo sends nothing.
    /// </summary>
    static BaseIAP _activeIap;

    public static event InfoRecieptHandle On_ProductInfoReciept;

    /// <summary>
    /// Set only after a platform store was created and initialized.
    /// </summary>
    public static bool isInit;

    /// <summary>
    /// Same config-id to store-id mapping as GetProductId, usable from static code.
    /// </summary>
    static string ProductID(string pId)
    {
        return ConfigManager.GetProductConfig(pId).ActiveProductId;
    }

    public static void InitPayControll()
    {
        var temp = new GameObject("IAPControll");
        // The new object is placed beside the camera adaption object, under that object's parent.
        temp.AddComponent<PayControll>().transform.parent =
            EgoManager.Current.cameraAdaption.gameObject.transform.parent;
    }
    private void Awake()
    {
        InitPlatformIAP();
    }

    public void InitPlatformIAP()
    {
        // IPhonePlayer gets IAPForIOS and Android gets IAPForGooglePlay; any other platform, the
        // editor included, leaves it null.
        _activeIap = Application.platform == RuntimePlatform.IPhonePlayer ? new IAPForIOS()
            : Application.platform == RuntimePlatform.Android ? new IAPForGooglePlay() : (BaseIAP)null;
        if (_activeIap != null)
        {
            _activeIap.Init(this);
            isInit = true;
        }
    }

    public delegate void BuyReadyHandle(string productId);

    public delegate void BuyCompleteHandle(ProductVO item);

    public delegate void BuyFailHandle(string productId, string error);

    public delegate void BuyCancleHandle(string productId);

    public delegate void BuyFinishHandle(string productId);

    public static event BuyReadyHandle On_ProductBuyReady;
    public static event BuyCompleteHandle On_ProductBuyComplete;
    public static event BuyFailHandle On_ProductBuyFail;
    public static event BuyCancleHandle On_ProductBuyCancle;
    public static event BuyFinishHandle On_ProductBuyFinish;

    public static void BuyProduct(string pId)
    {
        if (_activeIap == null)
        {
            Debug.Log("【提醒】支付功能未启用");
            return;
        }

        ProductVO item = ConfigManager.GetProductConfig(pId);
        // The config price is multiplied by 100 before the anti-addiction check, so a price of 6
        // is checked as 600; BuyComplete records with the same scaling.
        if (AntiAddictionSystem.Instance.CheckPayAvailable(item.price * 100))
        {
            // BuyReady listeners get the store id, while Purchase below receives the config id
            // pId.
            BuyReady(ProductID(pId));
            ShowSystemDialog();

            if (_activeIap != null)
            {
                _activeIap.Purchase(pId);
            }
            return;
        }

        // When the limit check fails, listeners get BuyFail and then BuyFinish with the config id
        // and a limit message.
        BuyFail(pId, "超过防沉迷支付限额");
    }

    public static void RequestProductInfo(string[] productIds, Action<List<ShopItemData>> successHandle,
        Action failHandle)
    {
        requstProductsuccess = successHandle;
        requstProductFail = failHandle;
        _productIds = productIds;

        if (_activeIap != null)
        {
            _activeIap.RequestProductInfo(_productIds);
        }
    }

    public void GetProductFinish(List<SKProduct> products)
    {
        Debug.Log("GetProductFinish: " + products.Count);
        if (products == null)
            return;
        if (_productIds == null)
            return;
        if (_cacheShopDatas == null)
        {
            _cacheShopDatas = new List<ShopItemData>();
        }
        else
        {
            _cacheShopDatas.Clear();
        }
        // Builds one ShopItemData per requested id, in request order; an id with no matching
        // product keeps the default formatPrice. Matching uses each product's productId, which
        // IAPForIOS has already turned back into a config id.
        for (int i = 0, length = _productIds.Length; i < length; i++)
        {
            var item = new ShopItemData();
            item.productId = _productIds[i];
            foreach (var sp in products)
            {
                if (item.productId == sp.productId)
                {
                    item.formatPrice = sp.formatPrirce;
                }
            }

            Debug.Log("Product: " + item.productId + " price: " + item.formatPrice);
            _cacheShopDatas.Add(item);
        }

        if (requstProductsuccess != null)
        {
            // The success callback receives the shared cached list, not a copy.
            requstProductsuccess(_cacheShopDatas);
        }
    }
    static void BuyReady(string productId)
    {
        if (On_ProductBuyReady != null)
        {
            On_ProductBuyReady(productId);
        }
    }
    static void BuyFail(string productId, string error)
    {
        if (On_ProductBuyFail != null)
            On_ProductBuyFail(productId, error);
        BuyFinish(productId);
        Debug.Log("[buy fail:]" + error);
    }

    static void BuyCancle(string productId)
    {
        if (On_ProductBuyCancle != null)
            On_ProductBuyCancle(productId);
        BuyFinish(productId);
        Debug.Log("[buy cancle:]" + productId);
    }
    static void BuyComplete(string productId)
    {
        Debug.Log("[buy complete:]" + productId);
        // Looks the product up by store id and records price × 100 toward the anti-addiction total
        // before notifying listeners.
        ProductVO item = ConfigManager.GetProductVOByProductId(productId);
        AntiAddictionSystem.Instance.RecordPayAmount(item.price * 100);
        if (On_ProductBuyComplete != null)
            On_ProductBuyComplete(item);
        BuyFinish(productId);
    }

    static void BuyFinish(string productId)
    {
        // Closes the paying dialog opened in BuyProduct; the complete, fail and cancel paths all
        // end here.
        CloseSystemDialog();
        if (On_ProductBuyFinish != null)
        {
            On_ProductBuyFinish(productId);
        }
    }

    protected override void ProductInfoRecieve(SKProduct info)
    {
        base.ProductInfoRecieve(info);
        if (On_ProductInfoReciept != null)
            On_ProductInfoReciept(info);
        // After listeners see the info, it is passed to the active store object so that it can
        // collect replies.
        if (_activeIap != null)
            _activeIap.ProductInfoRecieve(info);
        Debug.Log("[product info]:" + info.ToString());
    }

    public void RequstProductInfoFail(string message)
    {
        // The message text is not passed on; the fail callback takes no arguments.
        if (requstProductFail != null)
        {
            requstProductFail();
        }
    }

    public override void ProductBuyComplete(string productId)
    {
        base.ProductBuyComplete(productId);
        // Store completion is routed to BuyComplete, which adds the anti-addiction record and
        // raises the events.
        BuyComplete(productId);
    }

    public override void BuyProductFail(string productId, string error)
    {
        base.BuyProductFail(productId, error);
        BuyFail(productId, error);
    }

    public override void ProductBuyCancled(string productId)
    {
        base.ProductBuyCancled(productId);
        BuyCancle(productId);
    }

    /// <summary>
    /// Maps a store id back to its config id; GetProductId below goes the other way, through
    /// ActiveProductId.
    /// </summary>
    public string GetCfgId(string productId)
    {
        var vo = ConfigManager.GetProductVOByProductId(productId);
        return vo.id;
    }

    public string GetProductId(string pId)
    {
        return ConfigManager.GetProductConfig(pId).ActiveProductId;
    }

    static void ShowSystemDialog()
    {
        // Dialog title and body come from the configured paying dialog texts.
        var text = ConfigManager.GetDialogText(DialogId.payingTitle);
        var details = ConfigManager.GetDialogText(DialogId.payingContent);
        AppUtil.ShowDialog(text, details);
    }

    static void CloseSystemDialog()
    {
        AppUtil.CloseDialog();
    }
}
