/*
 * Login flow that reports success as soon as it is started.
 */
using Prinebex;
using UnityEngine;

public class PS4LoginFlow : BaseLoginFlow
{
    protected override void OnLoginHandle()
    {
        LoginSuccessHandle();
    }
}
