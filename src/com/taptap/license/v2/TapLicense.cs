/*
 * Wraps the Java-side TapTap license and DLC calls behind one shared instance. checkLicense must
 * run first: it sets inited, creates the TapListener receiver object and starts the Java check.
 * Until then, the DLC methods throw ArgumentException. Results arrive as messages on TapListener,
 * which forwards them to onLicenseSuccess and onDLCCallback here. Those two methods then call the
 * handlers stored by checkLicense and initDLCManager.
 */
using UnityEngine;

namespace com.taptap.license.v2
{
  public class TapLicense
  {
    private static TapLicense singleton;
    private static System.Object syncRoot = new System.Object();
    private volatile bool inited = false;
    public static TapLicense INSTANCE{

      get {
        // The lock keeps two threads that read INSTANCE together from each creating an instance.
        lock(syncRoot){
          if(singleton==null){
            singleton=new TapLicense();
          }
        }
        return singleton;
      } 
    }

    public delegate void DLCEventHandler(DLCResult result);
    public delegate void LicenseEventHandler(); 
    private LicenseEventHandler licenseHandler;
    private DLCEventHandler dlcHandler;

    public void checkLicense(){
      // Only the first checkLicense call, of either overload, does anything; later calls return
      // without calling Java.
      if(!inited){
        inited=true;
        TapListener.init();
        AndroidJavaClass licenseClass = new AndroidJavaClass("com.taptap.pay.sdk.library.TapTapLicenseUnity");
                licenseClass.CallStatic("check");
      }
    }

    public void checkLicense(LicenseEventHandler handler){
      // If the overload without a handler ran first, this one returns without storing the handler,
      // so onLicenseSuccess finds none.
      if(!inited){
        inited=true;
        TapListener.init();
        licenseHandler=handler;
        AndroidJavaClass licenseClass = new AndroidJavaClass("com.taptap.pay.sdk.library.TapTapLicenseUnity");
                licenseClass.CallStatic("check");
      }
    }

    public void initDLCManager(DLCEventHandler handler){
      if(!inited){
          throw new System.ArgumentException("TapTap call checkLicense first");
      }
      // Each call replaces the previous DLC handler, and that one handler serves both queries and
      // purchases.
      dlcHandler=handler;
      AndroidJavaClass licenseClass = new AndroidJavaClass("com.taptap.pay.sdk.library.TapTapLicenseUnity");
            licenseClass.CallStatic("initDLCManager");
    }

    public void initDLCManager(DLCEventHandler handler,bool checkOnce,string publicKey){
      if(!inited){
          throw new System.ArgumentException("TapTap call checkLicense first");
      }
      dlcHandler=handler;
      AndroidJavaClass licenseClass = new AndroidJavaClass("com.taptap.pay.sdk.library.TapTapLicenseUnity");
            licenseClass.CallStatic("initDLCManager",checkOnce,publicKey);
    }

    public void queryDLC(string sku){
      if(!inited){
          throw new System.ArgumentException("TapTap call checkLicense first");
      }
      AndroidJavaClass licenseClass = new AndroidJavaClass("com.taptap.pay.sdk.library.TapTapLicenseUnity");
            licenseClass.CallStatic("queryDLC",sku);
    }

    public void purchaseDLC(string sku){
      if(!inited){
          throw new System.ArgumentException("TapTap call checkLicense first");
      }
      AndroidJavaClass licenseClass = new AndroidJavaClass("com.taptap.pay.sdk.library.TapTapLicenseUnity");
            licenseClass.CallStatic("purchaseDLC",sku);
    }
    public void onLicenseSuccess(){
      // With no handler stored, the result is dropped.
      if (licenseHandler!=null)
      {
        licenseHandler();
      }
    }

    public void onDLCCallback(DLCResult result){
      if (dlcHandler!=null)
      {
        dlcHandler(result);
      }
    }
  }
}
