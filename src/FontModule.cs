/*
 * Picks the font for the current language and applies it to UI Text and TextMesh labels. On init
 * the module registers itself as the static instance and builds a language-to-font map from
 * otherFontDatas. Any unmapped language falls back to defaultFontData. The VerifyFont helpers do
 * nothing until init has run, and LocalizationLabel calls them whenever it sets or refreshes text.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FontModule : EgoModule
{
    [Serializable]
    public class FontData
    {
        public LanguageId languageId;
        public Font font;
    }

    public FontData defaultFontData;

    public FontData[] otherFontDatas;

    private Dictionary<LanguageId, FontData> fontDatas = new Dictionary<LanguageId, FontData>();

    private static FontModule instance;

    public static FontModule Instance { get { return instance; } }

    protected override void OnInitHandle()
    {
        base.OnInitHandle();
        instance = this;
        InitFontData();
    } 

    private void InitFontData()
    {
        int length = otherFontDatas.Length;
        for (int i = 0; i < length; i++)
        {
            FontData data = otherFontDatas[i];
            // Duplicate language entries are logged and skipped, so the first entry for a language
            // wins.
            if (!fontDatas.ContainsKey(data.languageId))
            {
                fontDatas.Add(data.languageId, data);
            }
            else
            {
                Debug.LogError("Font重复!");
            }
        }
    }

    public static Font GetFont()
    {
        // Unlike VerifyFont, this does not check instance, so init must have run first.
        return instance.GetFontByLanguage(UserData.CurrentLanguage);
    }

    /// <summary>
    /// 根据语言版本，替换相应字体
    /// </summary>
    public static void VerifyFont(Text label)
    {
        // A null font also returns early, so a label keeps its current font when neither the map
        // nor the default supplies one.
        if (instance == null)
            return;
        Font font = instance.GetFontByLanguage(UserData.CurrentLanguage);
        if (font == null)
            return;
        if (label.font != font)
            label.font = font;
        // English and both Chinese variants get 0.9 line spacing. The other listed languages keep
        // the label's existing spacing, and any language value not listed throws.
        switch (UserData.CurrentLanguage)
        {
            case LanguageId.English:
                label.lineSpacing = 0.9f;
                break;
            case LanguageId.Chinese:
            case LanguageId.Traditional:
                label.lineSpacing = 0.9f;
                break;
            case LanguageId.None:
            case LanguageId.French:
            case LanguageId.Japanese:
            case LanguageId.Portuguese:
            case LanguageId.German:
            case LanguageId.Spanish:
            case LanguageId.Russian:
            case LanguageId.Korean:
                break;
            default:
                throw new ArgumentOutOfRangeException();
        }
    }

    public static void VerifyFont(TextMesh label)
    {
        if (instance == null)
            return;
        Font font = instance.GetFontByLanguage(UserData.CurrentLanguage);
        if (font == null)
            return;
        if (label.font != font)
        {
            label.font = font;
            // The renderer's materials are replaced with the font's material, and only when the
            // font actually changes, so the glyphs render with the new font's texture.
            MeshRenderer mr = label.GetComponent<MeshRenderer>();
            if (mr != null)
                mr.materials = new[] { font.material };
        }
    }

    public Font GetFontByLanguage(LanguageId languageId)
    {
        FontData data = GetFontData(languageId);
        if (data != null)
            return data.font;
        else
            return null;
    }

    public FontData GetFontData(LanguageId languageId)
    {
        // Returns defaultFontData rather than null for languages without their own entry.
        if (fontDatas.ContainsKey(languageId))
            return fontDatas[languageId];
        else
            return defaultFontData;
    }
}
