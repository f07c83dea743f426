/*
 * DLCResult is the JSON shape of a DLC reply; TapListener is the receiver object whose callbacks
 * forward license and DLC results to TapLicense.INSTANCE.
 */
using System;
using UnityEngine;
namespace com.taptap.license.v2
{
   [System.Serializable]
  public class DLCResult{
    public string sku;
    public int code;
  }
  public class TapListener : MonoBehaviour
  {
    public static volatile bool inited=false;
    public static void init()
        {
          // The first call creates one persistent GameObject named TapUnityIab; later calls do
          // nothing.
          if(!inited){
            inited=true;
            GameObject gameObject = new GameObject ();
            gameObject.name = "TapUnityIab";

            gameObject.AddComponent < TapListener > ();
            DontDestroyOnLoad (gameObject);

          }
        }
    void Start()
    {   
      
    }
    void Update()
    {
    }
    void onLicenseSuccess(){
      TapLicense.INSTANCE.onLicenseSuccess();
    }
    void onDLCCallback(string result){
      // JsonUtility matches the sku and code fields by name, and fields missing from the JSON keep
      // their default values.
      DLCResult dlc_result = JsonUtility.FromJson<DLCResult>(result);
      TapLicense.INSTANCE.onDLCCallback(dlc_result);
    }
  }
}
