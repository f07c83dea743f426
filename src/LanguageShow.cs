/*
 * Activates only the objects whose language matches UserData.CurrentLanguage. It updates once at
 * start and on each language-change event received while enabled. The handler is added in OnEnable
 * and removed in OnDisable.
 */
using System.Collections.Generic;
using UnityEngine;

public class LanguageShow : BaseObject
{
    public List<LanguageShowData> languageShowDatas;


    protected override void OnStart()
    {
        base.OnStart();
        UpdateShow();
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        ConfigManager.On_LanguageChanged += ConfigManagerOnOnLanguageChanged;
    }

    private void ConfigManagerOnOnLanguageChanged()
    {
        UpdateShow();
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        ConfigManager.On_LanguageChanged -= ConfigManagerOnOnLanguageChanged;
    }

    private void UpdateShow()
    {
        foreach (var item in languageShowDatas)
        {
            item.gameObject.SetActive(item.languageId == UserData.CurrentLanguage);
        }
    }
}
