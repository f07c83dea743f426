/*
 * Photograph window that plays an opening tween once shown and, 0.2 seconds later, raises
 * OnPhotographStart. It then captures the main camera to a PNG named after the current level under
 * the persistent data path and displays the result. OnPhotographEnd follows 0.1 seconds later.
 * Closing plays a tween and waits 0.8 seconds before the screen closes.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using static GameUtils;

public class PhotographWindow : EgoWindow
{
    public Texture2D screenShot;

    public RawImage image;

    public EgoPlayTween effectTween;
    public EgoPlayTween closeEffect;

    public static string RootURL
    {
        get
        {
            //默认存储路径
            return Application.persistentDataPath + "/";
        }
    }

    public static event Action OnPhotographStart;
    public static event Action OnPhotographEnd;

    protected override void OnShowed()
    {
        base.OnShowed();

        // The close tween is reset first, so a window reopened after closing starts from its
        // initial look.
        closeEffect.ResetToBeginning();
        effectTween.PlayForward();

        // The image stays hidden until the new capture is assigned, so no previous texture shows
        // in the meantime.
        image.enabled = false;
        // Invoke looks the method up by name, so renaming OnShow or ShowEnd stops these delayed
        // calls.
        Invoke("OnShow", 0.2f);
    }

    public static int Height
    {
        get
        {
            return Screen.height;
        }
    }

    public static int Width
    {
        get
        {
            return Screen.width;
        }
    }

    private void  OnShow()
    {
        if (OnPhotographStart != null)
            OnPhotographStart();

        //自动生成截图并且保存
        screenShot = IO.SaveCaptureImageAsyn(Camera.main, RootURL + GameController.GetLevel() + ".png", "", data => { }, 0.7f);

        image.texture = screenShot;//大小RawImage 和Texture尺寸相同
        image.enabled = true;

        Invoke("ShowEnd", 0.1f);
        return;
    }

    protected override void OnClosing()
    {
        base.OnClosing();
    }

    private void ShowEnd()
    {
        if(OnPhotographEnd!=null)
            OnPhotographEnd();
    }

    public void ClickClose()
    {
        closeEffect.PlayForward();
        Invoke("CloseScreen", 0.8f);
    }

    public static void Photograph()
    {
        GUIControl.OpenWindow(ScreenName.Photograph, true);
    }
}
