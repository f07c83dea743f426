/*
 * Options window that binds two sliders to the stored music and sound volumes and cycles the
 * current language through a configured list. Slider listeners write each change straight to
 * SerializeManager. The language name label is refreshed whenever the window is enabled or the
 * language changes.
 */
using UnityEngine.UI;
using UnityEngine.Events;
using System;

public class ExampleOptionWindow : EgoWindow
{
    public Slider musicSlider;
    public Slider audioSlider;
    /// <summary>
    /// 语言切换
    /// </summary>
    public Text languageText;
    public LanguageId[] languageIds;//对应语言

    private int curIndex;

    protected override void OnAwake()
    {
        base.OnAwake();
        musicSlider.value = SerializeManager.MusicVolume;
        musicSlider.onValueChanged.AddListener(MusicValueChange);
        audioSlider.value = SerializeManager.SoundVolume;
        audioSlider.onValueChanged.AddListener(AudioValueChange);

        // If the current language is missing from languageIds, cycling starts from index 0. The
        // first click then selects index 1, or index 0 again when the list has one entry.
        curIndex = Array.IndexOf(languageIds, UserData.CurrentLanguage);
        if (curIndex == -1)
        {
            curIndex = 0;
        }
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        UpdateLanguageTitle();
    }

    public void ClickDone()
    {
        CloseScreen();
    }

    public void OnClickLanguage()
    {
        curIndex++;
        // Past the last entry the index wraps to 0, so with three languages the clicks go 0, 1, 2,
        // 0.
        if (curIndex > languageIds.Length - 1)
        {
            curIndex = 0;
        }
        UserData.CurrentLanguage = languageIds[curIndex];
        UpdateLanguageTitle();
    }

    private void UpdateLanguageTitle()
    {
        string languageName = ConfigManager.GetLanguageConfig(UserData.CurrentLanguage).name;
        languageText.text = languageName;
    }

    private void MusicValueChange(float value)
    {
        SerializeManager.MusicVolume = value;
    }

    private void AudioValueChange(float value)
    {
        SerializeManager.SoundVolume = value;
    }
}
