/*
 * Real-name registration window. The typed name and ID number are first checked locally, then sent
 * as URL query parameters to the configured verification service in a coroutine. The JSON reply
 * decides between full registration, guest mode or an error message. While the request runs, a
 * loading indicator is shown and the canvas group blocks input. Cancelling quits the application,
 * and the guest button skips verification and enters guest mode directly.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class AntiAddictionRegisterWindow : EgoWindow
{
	public const ScreenName WINDOW_NAME = ScreenName.AntiAddictionRegister;

    public InputField nameInputField;
    public InputField idInputField;
    public Button confirmBtn;
    public Button cancelBtn;
    public Button guestBtn;
    public Text errorText;

    public GameObject loading;

    public CanvasGroup canvasGroup;

    public static void Open()
    {
        GUIControl.OpenWindow(ScreenName.AntiAddictionRegister);
    }

    public static bool IsOpen()
    {
        return GUIControl.IsWindowShow(ScreenName.AntiAddictionRegister);
    }

    protected override void OnAwake()
    {
        base.OnAwake();
        confirmBtn.onClick.AddListener(ClickConfirmBtn);
        cancelBtn.onClick.AddListener(ClickCancelBtn);
        guestBtn.onClick.AddListener(ClickGuestBtn);
        CloseError();
    }

    protected override void OnShowIng(params object[] arg)
    {
        base.OnShowIng(arg);
        SetLoading(false);
    }

    /// <summary>
    /// Left empty so the base back handling never runs; the window is left only through its buttons
    /// or a reply from the service.
    /// </summary>
    protected override void OnBackScreenHandle()
    {
    }

    void ClickConfirmBtn()
    {
        string cardName = nameInputField.text;
        if (!AntiUtil.IsChineseName(cardName))
        {
            ShowError("请输入正确的身份证姓名");
            return;
        }
        string cardNum = idInputField.text;
        // Checked before CheckIDCard so an empty field is rejected without calling it; both
        // failures show the same message.
        if (string.IsNullOrEmpty(cardNum))
        {
            ShowError("请输入正确的身份证号码");
            return;
        }
        if (!AntiUtil.CheckIDCard(cardNum))
        {
            ShowError("请输入正确的身份证号码");
            return;
        }
        StartRequestRegister(cardName, cardNum, cardNum);

    }

    #region steam相关


    public static void Internal_RequestRegister(string cardName, string cardNum, string ai)
    {
    }


    #endregion
    void StartRequestRegister(string cardName, string cardNum, string ai)
    {
        StartCoroutine(RequestId(cardName, cardNum, ai));
    }

    IEnumerator RequestId(string cardName, string cardNum, string ai)
    {
        // With no connection the coroutine stops before SetLoading, so the window stays
        // interactive and the user can retry.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            AntiMessageBoard.ShowMessage("无网络连接", AntiMessageBoard.MessageBoardType.Error);
            yield break;
        }
        SetLoading(true);

        string url = string.Format("{0}?cardNo={1}&realName={2}&projectName={3}&ai={4}", AntiSetting.Instance.isRealIdUrl, WWW.EscapeURL(cardNum), WWW.EscapeURL(cardName), WWW.EscapeURL(AntiSetting.Instance.projectName), WWW.EscapeURL(ai));
        Debug.Log("请求实名制：" + url);
        WWW www = new WWW(url);
        yield return www;
        SetLoading(false);

        string text = www.text;

        Debug.Log("实名制请求返回的信息：" + text);
        // A transport error and an empty body are both reported as no connection.
        if (!string.IsNullOrEmpty(www.error) || string.IsNullOrEmpty(text))
        {
            AntiMessageBoard.ShowMessage("无网络连接", AntiMessageBoard.MessageBoardType.Error);
        }
        else
        {
            RealNameResult realResult = JsonUtility.FromJson<RealNameResult>(text);
            string result = realResult.result;
            // Result "1" with isok registers using the idcard returned by the service, and result
            // "3" means guest. Any other reply, including one with no result field, keeps the
            // window open and shows an error.
            if (result == "1" && realResult.isok)
            {
                AntiAddictionSystem.Instance.Internal_RegisterSuccess(realResult.idcard);

                CloseScreen();
            }
            else if (result == "3")
            {
                //游客
                CloseScreen();
                AntiAddictionSystem.Instance.Internal_RegisterGuestSuccess();
            }
            else
            {
                AntiMessageBoard.ShowMessage("身份证错误或身份证姓名不匹配！请重新认证！", AntiMessageBoard.MessageBoardType.Error);
            }
        }
        www.Dispose();
    }


    void SetLoading(bool show)
    {
        loading.SetActive(show);
        canvasGroup.interactable = !show;
    }

    void ClickCancelBtn()
    {
        Debug.Log("关闭游戏");
        GUIControl.CloseWindow(ScreenName.AntiAddictionRegister);
        Application.Quit();

    }

    void ClickGuestBtn()
    {
        CloseScreen();
        AntiAddictionSystem.Instance.Internal_RegisterGuestSuccess(false);
    }

    void ShowError(string content)
    {

		errorText.text = content;
        // Restarting the timer keeps each message up for a full two seconds: errors at 0 s and 1.5
        // s clear at 3.5 s.
        CancelInvoke("CloseError");
        Invoke("CloseError", 2);
    }

    void CloseError()
    {
        errorText.text = "";
    }


	#region Nested type : RealNameResult

	/// <summary>
	/// Shape of the JSON reply; JsonUtility fills fields by name, and a field absent from the reply
	/// keeps its null or false default.
	/// </summary>
	public class RealNameResult
	{
		public string result = null;
		public string realname = null;
		public string idcard = null;
		public string error_code=null;
		public string reason=null;
		public bool isok=false;
	}
	#endregion
}
