/*
 * Picks the login flow for the running platform and initializes it with the slot setting before
 * returning it. PS4 and Xbox One get their own flows, and every other platform gets the file-based
 * default.
 */
using UnityEngine;


public static class LoginFlow
{
    public static BaseLoginFlow CreateLoginFlow(bool enableSlot = false)
    {
        BaseLoginFlow loginFlow;
        switch (Application.platform)
        {
            case RuntimePlatform.PS4: loginFlow = new PS4LoginFlow(); break;
            case RuntimePlatform.XboxOne: loginFlow = new XBoxLoginFlow(); break;
            default: loginFlow = new DefaultLoginFlow(); break;
        }
        if (loginFlow != null) loginFlow.Init(enableSlot);
        return loginFlow;
    }
}
