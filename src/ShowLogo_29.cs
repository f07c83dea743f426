/*
 * Shows the cn object when the user language is Chinese and the other object otherwise, so exactly
 * one of the two is active at start.
 */
using UnityEngine;

public class ShowLogo_29 : BaseObject
{
    public GameObject cn, other;

    protected override void OnStart()
    {
        base.OnStart();
        cn.SetActive(UserData.CurrentLanguage == LanguageId.Chinese);
        other.SetActive(UserData.CurrentLanguage != LanguageId.Chinese);
    }
}
