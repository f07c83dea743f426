/*
 * Keeps a UI Text or TextMesh label in the current language. On start and enable it loads the text
 * for its dialogId, or, with no id, only reapplies the language font. It can also rerun that on
 * every language-change event. ChangeText rewrites some markup tokens before assigning the text,
 * then lets FontModule swap the font. A UI Text component on the same object is preferred over a
 * TextMesh.
 */
using UnityEngine;
using UnityEngine.UI;

public class LocalizationLabel : BaseObject
{
    [Header("属性")]
    [EnumData(typeof(DialogId))]//字段翻译的显示
    public DialogId dialogId;

    public bool useOn_LanguageChangedHandle = true;//较多页面临时使用/使用默认值 / UI 使用/静态对象

    private Text label;

    private TextMesh text3d;

    /// <summary>
    /// The component is fetched lazily and cached; while it is missing, each access looks it up
    /// again.
    /// </summary>
    private Text UGUILabel
    {
        get
        {
            if (label == null)
                label = GetComponent<Text>();
            return label;
        }
    }

    private TextMesh Text3D
    {
        get
        {
            if (text3d == null)
                text3d = GetComponent<TextMesh>();
            return text3d;
        }
    }


    protected override void OnStart()//脚本初始化（启动后）
    {
        base.OnStart();
        UpdateLanguage();
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        // OnDisable unsubscribes only under the same flag, so the flag must not change while the
        // component is enabled.
        if (useOn_LanguageChangedHandle)
        {
            ConfigManager.On_LanguageChanged += OnLanguageChanged;
        }
        UpdateLanguage();
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        if (useOn_LanguageChangedHandle)
        {
            ConfigManager.On_LanguageChanged -= OnLanguageChanged;
        }
    }

    private void OnLanguageChanged()
    {
        UpdateLanguage();
    }

    /// <summary>
    /// 重新加载本语言库
    /// </summary>
    private void UpdateLanguage()
    {
        // With no dialog id the existing text stays and only the font is refreshed.
        if (dialogId.Equals(DialogId.none))
        {
            if (UGUILabel != null)//label还在场景
            {
                FontModule.VerifyFont(UGUILabel);
            }
            else if (Text3D != null)
            {
                FontModule.VerifyFont(Text3D);
            }
            return;
        }
        ChangeText(ConfigManager.GetDialogText(dialogId));
    }

    /// <summary>
    /// 切换到指定对白
    /// </summary>
    public void ChangeDialog(DialogId id)
    {
        dialogId = id;
        UpdateLanguage();
    }

    public void ChangeDialog(string id)
    {
        ChangeText(ConfigManager.GetDialogText(id));
    }

    public void ChangeText(string text)
    {
        // Converts the [ffff00]…[-] markup to rich-text color tags, so "[ffff00]Go[-]" becomes
        // "<color=#ff0>Go</color>". It also fills any {0} placeholder with 1.
        text = text.Replace("[ffff00]", "<color=#ff0>");
        text = text.Replace("[-]", "</color>");

        text = text.Replace("{0}", "1");
        if (UGUILabel != null)
        {
            UGUILabel.text = text;
            FontModule.VerifyFont(UGUILabel);
        }
        else if (Text3D != null)
        {
            Text3D.text = text;
            FontModule.VerifyFont(Text3D);
        }
    }

    public string CurrentText
    {
        get
        {
            if (UGUILabel != null)
                return UGUILabel.text;
            else if (Text3D != null)
                return Text3D.text;
            // Returns an empty string when neither text component is present.
            return "";
        }
    }
}
