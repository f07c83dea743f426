/*
 * Login flow that reports success as soon as it is started.
 */
using Steamworks;
using UnityEngine;

public class SteamLoginFlow : BaseLoginFlow
{
    protected override void OnLoginHandle()
    {
        LoginSuccessHandle();
    }
}
