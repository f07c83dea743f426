/*
 * Shows played against allowed minutes in a small overlay. Create instantiates the AntiTimeUI
 * prefab under the given parent. While enabled, the component listens to two static
 * AntiAddictionSystem events: play-time changes refresh the text, and UI-state changes fade child
 * in or out according to IsCanShowTimeUI.
 */
using UnityEngine;
using UnityEngine.UI;

public class AntiTimeUI : MonoBehaviour
{
    public Text contentText;

    public Transform child;

    bool _isShow = true;
    public static void Create(Transform parent)
    {
        Object o = Resources.Load("AntiTimeUI");
        if (o != null)
        {
            GameObject go = Object.Instantiate(o) as GameObject;
            RectTransform rectTrans = (RectTransform)go.transform;
            rectTrans.SetParent(parent, false);

            rectTrans.anchoredPosition = Vector3.zero;
            rectTrans.localScale = Vector3.one;
        }
    }

    void OnEnable()
    {
        AntiAddictionSystem.OnPlayTimeChanged += OnTimeChanged;
        AntiAddictionSystem.OnTimeUIStateChanged += OnTimeUIStateChanged;

        UpdateTime();
        // _isShow starts true, so on enable a hidden state deactivates child at once, while a
        // visible state leaves child as it is.
        UpdateUIState(false);
    }

    void OnDisable()
    {
        // Unsubscribing mirrors OnEnable, so a disabled or destroyed instance no longer receives
        // the static events.
        AntiAddictionSystem.OnPlayTimeChanged -= OnTimeChanged;
        AntiAddictionSystem.OnTimeUIStateChanged -= OnTimeUIStateChanged;
    }

    void OnTimeUIStateChanged()
    {
        UpdateUIState(true);
        UpdateTime();
    }

    void UpdateUIState(bool useTween)
    {
        ShowUI(AntiAddictionSystem.Instance.IsCanShowTimeUI, useTween);
    }

    void ShowUI(bool isShow, bool useTween)
    {
        if(_isShow == isShow)
        {
            return;
        }
        _isShow = isShow;
        if(useTween)
        {
            if(isShow)
            {
                child.gameObject.SetActive(true);
                TweenAlpha.Begin(child.gameObject, 0.3f, 1);
            }
            else
            {
                
                // When fading out, child stays active and only its alpha goes to 0.
                child.gameObject.SetActive(true);
                TweenAlpha.Begin(child.gameObject, 0.3f, 0);
            }
        }
        else
        {
            child.gameObject.SetActive(isShow);
        }
    }

    void OnTimeChanged()
    {
        UpdateTime();
    }

    void UpdateTime()
    {
        ChangeTime(AntiAddictionSystem.Instance.PlayedMinutes, AntiAddictionSystem.Instance.AllowPlayMinutes);
    }

    void ChangeTime(int current, int total)
    {
        // Caps the shown time at the allowance, so 95 played of 90 allowed shows as 90 of 90.
        if (current > total)
        {
            current = total;
        }
        contentText.text = string.Format(AntiSetting.Instance.playTimeText, current, total);
    }
}
