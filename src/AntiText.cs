/*
 * Replaces the font of the Text component on the same object with the font set in AntiSetting, if
 * one is set, on Start or from the context menu.
 */
using UnityEngine;
using UnityEngine.UI;

public class AntiText : MonoBehaviour
{
    void Start()
    {
        UpdateFont();
    }

    [ContextMenu("UpdateFont")]
    void UpdateFont()
    {
        var rawText = GetComponent<Text>();
        if (rawText != null && AntiSetting.Instance.textFont != null)
        {
            var font = AntiSetting.Instance.textFont;
            if (rawText.font != font)
            {
                rawText.font = font;
            }
        }
    }
}
