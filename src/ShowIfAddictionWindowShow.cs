/*
 * Keeps the dark overlay active only while an anti-addiction register or warning window is open,
 * checking once at Start and again on every window change.
 */
using UnityEngine;

public class ShowIfAddictionWindowShow : MonoBehaviour
{
    public GameObject dark;
    void Start()
    {
        GUIControl.On_WindowChangeHandle += OnWindowChanged;
        OnWindowChanged();
    }

    void OnDestroy()
    {
        GUIControl.On_WindowChangeHandle -= OnWindowChanged;
    }

    void OnWindowChanged()
    {
        if (GUIControl.IsWindowShow(ScreenName.AntiAddictionRegister) || GUIControl.IsWindowShow(ScreenName.AntiAddictionWarningWindow))
        {
            dark.SetActive(true);
        }
        else
        {
            dark.SetActive(false);
        }
    }

}
