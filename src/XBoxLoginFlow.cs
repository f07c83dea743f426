/*
 * Login flow that reports success as soon as it is started.
 */
using UnityEngine;

public class XBoxLoginFlow : BaseLoginFlow
{
    protected override void OnLoginHandle()
    {
        LoginSuccessHandle();
    }
}
