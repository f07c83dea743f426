/*
 * Shows the privacy policy text in a scrollable window. Each time the window is shown, a coroutine
 * fetches the text from a fixed web address. If that fails, it falls back to the Privacy_CN text
 * asset in Resources, and if that asset is also absent it shows an error message that includes the
 * request error.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class AntiPrivacyDetailWindow : EgoWindow
{
    private const string URL = "http://www.studio.example/Privacy/Privacy_CN.txt";

    public const ScreenName WINDOW_NAME = ScreenName.AntiAddictionPrivacyDetailWindow;

    public Button closeBtn;

    public ScrollRect scrollRect;

    public Text descText;


    protected override void OnAwake()
    {
        base.OnAwake();

        closeBtn.onClick.AddListener(OnClickClose);
    }

    void OnClickClose()
    {
        CloseScreen();
    }

    protected override void OnShowIng(params object[] arg)
    {
        base.OnShowIng(arg);

        StartCoroutine(LoadPrivacyContent());
    }



    IEnumerator LoadPrivacyContent()
    {
        ChangeDesc("正在读取隐私政策内容，请稍候...");
        WWW www = new WWW(URL);
        yield return www;
        if(string.IsNullOrEmpty(www.error))
        {
            ChangeDesc(www.text);
        }
        else
        {
            Debug.Log("隐私协议读取失败:" + www.error);
            TextAsset asset = Resources.Load<TextAsset>("Privacy_CN");
            if(asset != null)
            {
                ChangeDesc(asset.text);
            }
            else
            {
                ChangeDesc("隐私私政策内容读取失败，请重试:" + www.error);
            }
        }
        www.Dispose();

        //滚动到顶部
        yield return new WaitForEndOfFrame();
        // Runs after the frame has ended, so the scroll view has the new text's size before it is
        // reset to the top, where 1 is the top in normalized position.
        scrollRect.verticalNormalizedPosition = 1;
    }

    void ChangeDesc(string content)
    {
        descText.text = content;
    }

    public static void Open()
    {
        GUIControl.OpenWindow(ScreenName.AntiAddictionPrivacyDetailWindow, false);
    }
}
