/*
 * Lazily created singleton that wraps the current Android activity and forwards init, the support
 * check, product requests and purchases to Java methods. Off Android every call returns early, and
 * IsIAPSupported gives false. The activity is looked up once, in the constructor, and reused by
 * all later calls.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PayAndroidGooglePlay
{
    /// <summary>
    /// Volatile, together with the lock below, for double-checked creation, so only one instance is
    /// built across threads.
    /// </summary>
    private static volatile PayAndroidGooglePlay _instance = null;
    private static readonly object lockHelper = new object();

    private AndroidJavaClass javaClass;
    private AndroidJavaObject javaObject;

    /// <summary>
    /// Separator used to join product ids into the single string the Java side receives.
    /// </summary>
    public String SPLIT_SYMBOL = "#ego#";

    private PayAndroidGooglePlay()
    {
        if (Application.platform != RuntimePlatform.Android)
        {
            return;
        }

        // Fetches UnityPlayer.currentActivity; if this throws, javaObject stays null.
        try
        {
            javaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            javaObject = javaClass.GetStatic<AndroidJavaObject>("currentActivity");
        }
        catch (Exception e)
        {
        }
    }

    public static PayAndroidGooglePlay getInstance()
    {
        // The outer check avoids locking once the instance exists. The inner check, inside the
        // lock, stops two threads that both saw null from each building an instance.
        if (_instance == null)
        {
            lock (lockHelper)
            {
                if (_instance == null)
                {
                    _instance = new PayAndroidGooglePlay();
                }
            }
        }

        return _instance;
    }

	/// <summary>
	/// 此方法用来初始化函数
	/// </summary>
	/// <param name="goName">接受回调监听的goName</param>
	/// <param name="publicKey">公钥</param>
	public void Init(String goName, String publicKey)
    {
        Debug.Log("GooglePlay Init：" + goName + "=====" + publicKey);
        if (Application.platform != RuntimePlatform.Android)
        {
            return;
        }

        // goName and publicKey are passed unchanged to the Java Init.
        javaObject.Call("Init", goName, publicKey);
    }


	/// <summary>
	/// 此方法用来查看app能否进行支付
	/// </summary>
	/// <returns>如果可以支付,返回true</returns>
	public bool IsIAPSupported()
    {
        if (Application.platform != RuntimePlatform.Android)
        {
            return false;
        }

        return javaObject.Call<bool>("IsIAPSupported");
    }


	/// <summary>
	/// 此方法用来获取商品信息id
	/// </summary>
	/// <param name="productIds">获取不同的商品,productIds用SPLIT_SYMBOL分割</param>
	public void RequstProducts(List<string> productIds)
    {
        // Ids a and b become "a" + SPLIT_SYMBOL + "b" and are sent as one string to the Java
        // method RequstProduct.
        String ids = String.Join(SPLIT_SYMBOL, productIds.ToArray());
        Debug.Log("GooglePlay RequstProduct：" + ids);
        if (Application.platform != RuntimePlatform.Android)
        {
            return;
        }

        javaObject.Call("RequstProduct", ids);
    }

	/// <summary>
	/// 此方法用来进行应用的购买操作
	/// </summary>
	/// <param name="productId">传入购买的商品id</param>
	public void BuyProduct(String productId)
    {
        Debug.Log("GooglePlay BuyProduct：" + productId);
        if (Application.platform != RuntimePlatform.Android)
        {
            return;
        }

        javaObject.Call("BuyProduct", productId);
    }
}
