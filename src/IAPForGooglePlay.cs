/*
 * Reuses the iOS flow unchanged, except that it supplies its own public key to store
 * initialization.
 */
using UnityEngine;
using Game.Scripts.IAP.data;

public class IAPForGooglePlay : IAPForIOS
{
    protected override string PublicKey
    {
        get
        {
            return "YOUR_GOOGLE_PLAY_PUBLIC_KEY";
        }
    }
}
