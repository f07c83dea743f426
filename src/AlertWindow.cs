/*
 * Shows a modal message window: Show opens the Alert screen with a message and an optional
 * callback, OnShowIng picks which panel to show from them, and OnClickOk closes the window and
 * then runs the callback.
 */
using System;

/// <summary>
/// 提示窗口
/// </summary>
public class AlertWindow : EgoWindow
{
    private Action okCall;//回调

    public LocalizationLabel messageText;

    public UnityEngine.GameObject tips;
    public UnityEngine.GameObject alert;

    protected override void OnShowIng(params object[] arg)
    {
        base.OnShowIng(arg);
        // arg[0] must be the message string and arg[1] an Action or null, in the order Show passes
        // them.
        messageText.ChangeText((string)arg[0]);
        okCall = (Action)arg[1];
        alert.SetActive(okCall != null);
        tips.SetActive(okCall == null);
    }

    public void OnClickOk()
    {
        CloseScreen();
        if (okCall != null)
        {
            okCall();
        }
    }

    public static void Show(string message, Action okCall = null)
    {
        GUIControl.OpenWindow(ScreenName.Alert, false, message, okCall);
    }
}
