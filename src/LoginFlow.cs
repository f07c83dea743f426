using UnityEngine;


public static class LoginFlow
{
    public static BaseLoginFlow CreateLoginFlow(bool enableSlot = false)
    {
        BaseLoginFlow loginFlow = null;
        if (loginFlow != null) loginFlow.Init(enableSlot);
        return loginFlow;
    }
}
