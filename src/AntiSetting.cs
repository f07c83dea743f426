/*
 * Holds the project-wide anti-addiction configuration as a ScriptableObject asset: feature
 * switches, service addresses, play-time allowances, the daily time window, pay limits per age
 * band, notice templates and the UI font. Instance loads the asset named AntiSetting from
 * Resources on first use and caches it. The context-menu commands in the Editor Func region drive
 * AntiAddictionSystem, the registration and warning windows, and AntiSaveSystem directly for
 * manual testing.
 */
using UnityEngine;

/// <summary>
/// 防沉迷系统配置
/// </summary>
[CreateAssetMenu(fileName = "AntiSetting", menuName = "Ego/Anti Setting")]
public class AntiSetting : ScriptableObject
{
    //支持防沉迷系统
    [Tooltip("开启防沉迷系统")]
    public bool supportAntiAddictionSystem = true;

    //是否显示隐私政策
    [Tooltip("是否显示隐私协议")]
    public bool showPrivacy = true;

    //访问是否节假日API URL
    [Header("请求访问是否节假日接口地址")]
    public string isHolidayUrl = "http://api.studio.example:3000/isHoliday";

    [Header("实名制对应项目名")]
    public string projectName = "";
    //实名制API URL
    [Header("实名制接口地址")]
    public string isRealIdUrl = "http://api.studio.example:3000/VerifyIdcard";

    //是否有内购的内容
    [Header("是否有付费内容")]
    public bool hasPayContent = false;

    //工作日限制时间（分钟）
    [Header("工作日限制时间(分钟)")]
    public int workdayLimitMinutes = 90;

    //节假日限制时间（分钟）
    [Header("节假日限制时间(分钟)")]
    public int holidayLimitMinutes = 180;

    //游客限制时间（分钟）
    [Header("游客模式限制时间(分钟)")]
    public int guestLimitMinutes = 60;

    //每日限制时间
    [Header("每日限制时间")]
    public int limitHourMin = 22;
    //次日限制时间
    [Header("次日限制时间")]
    public int limitHourMax = 8;

    //适龄内容
    [Header("适龄内容")]
    public AgeTipType aboveAge = AgeTipType.None;

    [Multiline()]
    public string ageTipContent = "";

    [Header("温馨提示文本(有内购)")]
    [Multiline()]
    public string warningText = "";

    [Header("温馨提示文本(无内购)")]
    [Multiline()]
    public string warningText_NoPay = "";

    [Header("温馨提示文本(游客模式)")]
    [Multiline()]
    public string guestWarningText = "";


    [Header("游玩时间结束提示文本")]
    [Multiline()]
    public string timeEndText = "";

    /// <summary>
    /// Receives limitHourMin as {0} and limitHourMax as {1}, which are 22 and 8 by default.
    /// </summary>
    [Header("每天限制时间提示文本")]
    [Multiline()]
    public string limitHourText = "";

    /// <summary>
    /// Receives four values: the window start and end hours, then the workday and holiday
    /// allowances in hours, which are 90 and 180 minutes by default.
    /// </summary>
    [Header("未成年人认证成功文本")]
    [Multiline()]
    public string registerSuccessText_UnderAge = "";

    /// <summary>
    /// Receives played minutes as {0} and allowed minutes as {1}, and AntiTimeUI caps {0} at {1}.
    /// </summary>
    [Header("已游玩时间文本")]
    [Multiline()]
    public string playTimeText = "";

    [Header("认证成功文本")]
    [Multiline()]
    public string registerSuccessText = "恭喜您，提交的实名信息认证成功。";

    [Header("游客模式认证成功文本")]
    [Multiline()]
    public string guestRegisterSuccessText = "身份证认证中，当前为游客模式登录，请24小时后重新认证。";

    [Header("游客模式登录文本")]
    [Multiline()]
    public string guestLoginText = "游客模式登录，请尽快实名认证。";

    [Header("内购设置")]
    public AntiPaySetting paySetting;

    [Header("文本字体文件")]
    public Font textFont;

    [System.Serializable]
	public class AntiPaySetting
    {
        public System.Collections.Generic.List<AntiPayRange> limitSettings;
    }

    /// <summary>
    /// Money limits are in cents. A limit of 0 or less is shown as a full ban on paying for that
    /// band, and a minAge of 0 or less is shown as a band with no lower bound.
    /// </summary>
    [System.Serializable]
    public class AntiPayRange
    {
        public int minAge;

        public int maxAge;

        //每次限制金额
        [Tooltip("每次限制充值(分)")]
        public int limitMoneyOnce;

        //每月限制金额
        [Tooltip("每月限制充值(分)")]
        public int limitMoneyMonth;
    }

	private static AntiSetting instance;

    /// <summary>
    /// While the asset is missing, each access retries the load, logs an error and returns null.
    /// </summary>
    public static AntiSetting Instance
    {
        get
        {
            if(instance == null)
            {
                instance = Resources.Load<AntiSetting>("AntiSetting");
            }
            if (instance == null)
            {
                Debug.LogError("项目未设置AntiSetting");
            }
            return instance;
        }
    }

    public ScreenName MainSceneName
    {
        get { return EgoManager.Current.mainScene; }
    }

    public bool IsLandscape
    {
        get { return true; }
    }
    #region Editor Func

    [ContextMenu("开启防沉迷系统")]
    void StartAntiSystem()
    {
        AntiAddictionSystem.Instance.StartSystem();
    }

    [ContextMenu("清除游玩信息")]
    void CleanPlayInfo()
    {
        //清除本地档次
        AntiSaveSystem.CleanPlayInfo();
    }

    [ContextMenu("清除实名制信息")]
    void CleanRegisterInfo()
    {
        if (Application.isPlaying)
        {
            AntiAddictionSystem.Instance.CleanRegisterInfo();
        }
    }

    [ContextMenu("设置游玩结束")]
    void SetPlayEnd()
    {
        // Sets played time to the holiday allowance, which is 180 × 60 = 10800 seconds by default
        // and so also past the 90-minute workday allowance. Only the end-of-time check is limited
        // to play mode.
        AntiAddictionSystem.Instance.PlayedSeconds = holidayLimitMinutes * 60;
        if (Application.isPlaying)
        {
            AntiAddictionSystem.Instance.CheckTimeEnd();
        }
    }

    [ContextMenu("设置游客模式")]
    void SetGuest()
    {
        if (Application.isPlaying)
        {
            AntiAddictionSystem.Instance.Internal_RegisterGuestSuccess(true);
        }
    }


    [ContextMenu("请求认证中")]
    void FakeRequestInAuthentication()
    {
        if (Application.isPlaying)
        {
            //姓名、实名认证后的token、实名认证id
            AntiAddictionRegisterWindow.Internal_RequestRegister("某二一", "110000190201010009", "200000000000000001");
        }
    }

    [ContextMenu("请求认证成功")]
    void FakeRequestAuthentication()
    {
        if (Application.isPlaying)
        {
            //姓名、实名认证后的token、实名认证id
            AntiAddictionRegisterWindow.Internal_RequestRegister("某一一", "110000190101010001", "100000000000000001");
        }
    }

    [ContextMenu("设置成年人")]
    void SetAdult()
    {
        if (Application.isPlaying)
        {
            // Registers directly with a fixed identity number, bypassing both the registration
            // window and its request.
            AntiAddictionSystem.Instance.Internal_RegisterSuccess("110000199101010010");
        }
    }

    [ContextMenu("设置未成年人")]
    void SetNoAdult()
    {
        if (Application.isPlaying)
        {
            AntiAddictionSystem.Instance.Internal_RegisterSuccess("110000200901010014");
        }
    }

    [ContextMenu("打开实名制窗口")]
    void OpenRegisterWindow()
    {
        if (Application.isPlaying)
        {
            AntiAddictionRegisterWindow.Open();
        }
    }

    [ContextMenu("打开每日限时窗口")]
    void OpenLimitHourWindow()
    {
        if (Application.isPlaying)
        {
            AntiAddictionWarningWindow.Open(AntiAddictionWarningWindow.WarningType.limitTime);
        }
    }

    [ContextMenu("打开隐私政策")]
    void ShowPrivacy()
    {
        // Runs without the play-mode guard that the neighbouring commands use.
        AntiAddictionSystem.Instance.ShowPrivacy();
    }


    [ContextMenu("测试充值1元")]
    void TestPay1()
    {
        TestPayAmount(1);
    }

    [ContextMenu("测试充值10元")]
    void TestPay10()
    {
        TestPayAmount(10);
    }

    [ContextMenu("测试充值50元")]
    void TestPay50()
    {
        TestPayAmount(50);
    }

    [ContextMenu("测试充值60元")]
    void TestPay60()
    {
        TestPayAmount(60);
    }

    [ContextMenu("测试充值100元")]
    void TestPay100()
    {
        TestPayAmount(100);
    }

    [ContextMenu("测试充值110元")]
    void TestPay110()
    {
        TestPayAmount(110);
    }

    void TestPayAmount(int amount)
    {
        // Amounts are given in yuan and converted to cents, so 50 becomes 5000. Only amounts that
        // CheckPayAvailable accepts are passed on to RecordPayAmount.
        amount *= 100;
        if(Application.isPlaying && AntiAddictionSystem.Instance.CheckPayAvailable(amount))
        {
            AntiAddictionSystem.Instance.RecordPayAmount(amount);
        }
    }

    [ContextMenu("清空充值信息")]
    void CleanPayInfo()
    {
        // Resets only the monthly total, and PayMonth keeps its value.
        if(Application.isPlaying)
        {
            AntiSaveSystem.PayAmount = 0;
        }
    }
    #endregion
}
