/*
 * Base for login flows. Init runs once and records whether save slots are enabled. StartLogin
 * stores the success and fail callbacks and calls the subclass's OnLoginHandle. The subclass
 * reports back through LoginSuccessHandle or LoginFailHandle, and each of these clears the busy
 * flag before invoking the matching stored callback.
 */
using UnityEngine;

public abstract class BaseLoginFlow
{
    public delegate void SuccessHandle();
    public delegate void FailHandle(string reason);

    SuccessHandle successHnadle;
    FailHandle failHandle;

    bool isBusy;
    bool isInit;
    bool isEnableSlot;
    public bool IsEnableSlot
    {
        get
        {
            return isEnableSlot;
        }
    }

    public void Init(bool enableSlot)
    {
        // Repeat calls are ignored, so the slot setting from the first call stays.
        if (isInit)
        {
            return;
        }
        isInit = true;
        isEnableSlot = enableSlot;
        OnInitHandle();
    }

    public void Destroy()
    {
        OnDestroyHandle();
    }

    public void StartLogin(SuccessHandle successHnadle, FailHandle failHandle)
    {
        // While a login is pending, further calls are dropped and their callbacks never run.
        if (isBusy)
        {
            return;
        }
        this.successHnadle = successHnadle;
        this.failHandle = failHandle;
        isBusy = true;
        OnLoginHandle();
    }

    #region interface for child

    protected void LoginSuccessHandle()
    {
        // Busy is cleared before the callback runs, so the callback may start another login.
        isBusy = false;
        if (successHnadle != null)
        {
            successHnadle();
        }
    }

    protected void LoginFailHandle(string reason)
    {
        isBusy = false;
        if (failHandle != null)
        {
            failHandle(reason);
        }
    }

    #endregion

    protected virtual void OnInitHandle()
    {
    }

    protected abstract void OnLoginHandle();

    protected virtual void OnDestroyHandle()
    {
    }
}
