/*
 * Singleton that enforces play-time, curfew and payment limits for guests and minors, keeping its
 * state in AntiSaveSystem. StartSystem must succeed first. One second later DelayCheck runs the
 * startup checks and the holiday request, and the holiday reply enables play-time counting in
 * Update. Each counted interval goes through TimeChanged, which raises OnPlayTimeChanged and
 * rechecks the time limit, the curfew and the monthly payment reset. Registration results arrive
 * through the two Internal_Register methods, and screen changes are re-raised as
 * OnTimeUIStateChanged.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// 防沉迷系统
/// </summary>
public class AntiAddictionSystem : MonoBehaviour
{
	#region Static
	static AntiAddictionSystem _instance;

	public static event SimpleHandle OnPlayTimeChanged;

	public static event SimpleHandle OnTimeUIStateChanged;

	public delegate void SimpleHandle();

    /// <summary>
    /// Created on first access as a new GameObject carrying this component, so any use of Instance
    /// brings the component to life.
    /// </summary>
    public static AntiAddictionSystem Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new GameObject("AntiAddictionSystem").AddComponent<AntiAddictionSystem>();
            }
            return _instance;
        }
    }

    void Awake()
    {
        DontDestroyOnLoad(this.gameObject);
    }

    void OnEnable()
    {
        // Screen changes are forwarded as OnTimeUIStateChanged; the subscription follows enable
        // and disable, so a disabled instance receives none.
        GUIControl.On_SceneChangeHandle += OnViewChanged;
    }

	/// <summary>
	/// Raises the disable event.
	/// </summary>
	void OnDisable()
	{
		GUIControl.On_SceneChangeHandle -= OnViewChanged;
	}
	#endregion

	public bool HasInit {
		get {
			return _hasInit;
		}
	}

	float lastTime = 0;
	/// <summary>
	/// 时间已经结束，需要强制关闭游戏
	/// </summary>
	bool isTimeEnd = false;
    /// <summary>
    /// 是节假日
    /// </summary>
    bool _isHoliday;
    /// <summary>
    /// 是否已经请求过节假日
    /// </summary>
    bool _hasRequestHoliday = false;

    bool _hasInit = false;
    /// <summary>
    /// Counts play time only after the holiday reply, and only for time-limited, registered players
    /// (guests included) whose time has not already ended. Time is added in steps of more than 15
    /// seconds and saved after each step. A gap of 15.7 s adds 15 s, and the leftover 0.7 s is
    /// dropped because lastTime moves to now.
    /// </summary>
    void Update()
    {
        if (_hasRequestHoliday && IsTimeLimit && !isTimeEnd && IsRegistered)
        {
            // The first qualifying frame only records the start time, so time spent before the
            // conditions held is not counted.
            if (lastTime <= 0)
            {
                lastTime = Time.time;
                return;
            }
            float distance = Time.time - lastTime;
            if (distance > 15)
            {
                lastTime = Time.time;
                // CheckDay runs before the addition so seconds played after midnight go into the
                // new day's counter.
                CheckDay();
                PlayedSeconds += (int)distance;
                AntiSaveSystem.SaveNow();
                TimeChanged();
            }
        }
    }

    void OnViewChanged(ScreenName oldScreenName, ScreenName newScreenName)
    {
        TimeUIStateChange();
    }

    void TimeUIStateChange()
    {
        if (OnTimeUIStateChanged != null)
        {
            OnTimeUIStateChanged();
        }
    }
	/// <summary>
	/// 玩家游玩时间改变
	/// </summary>
	void TimeChanged()
	{
		if(OnPlayTimeChanged != null)
		{
			OnPlayTimeChanged();
		}
		CheckTimeEnd();
		CheckLimitTime();
		CheckMonth();
	}

    /// <summary>
    /// 检查游玩时间是否结束
    /// </summary>
    public void CheckTimeEnd()
    {
        CheckDay();
        if (IsTimeLimit && RemainSeconds <= 0)
        {
            // While the registration window is open the check is skipped, and it runs again on the
            // next counted interval.
            if (AntiAddictionRegisterWindow.IsOpen())
            {
                return;
            }
            // isTimeEnd is set only when the warning window actually opened; once set, it stops
            // Update from counting further.
            if(AntiAddictionWarningWindow.Open(AntiAddictionWarningWindow.WarningType.timeEnd))
			{
				isTimeEnd = true;
			}
		}
    }

	/// <summary>
	/// 检查是否是宵禁
	/// </summary>
	/// <returns><c>true</c>, if limit time was checked, <c>false</c> otherwise.</returns>
    bool CheckLimitTime()
    {
        // Returns true only when a curfew warning was opened; an open registration window makes it
        // return false without opening one.
        if (!IsAdult && IsInLimitTime)
        {
            if (AntiAddictionRegisterWindow.IsOpen())
            {
                return false;
            }
            AntiAddictionWarningWindow.Open(AntiAddictionWarningWindow.WarningType.limitTime);
            return true;
        }
        return false;
    }

    /// <summary>
    /// 请求节日信息
    /// </summary>
    /// <returns>The holiday.</returns>
    IEnumerator RequestHoliday()
    {
        // Clearing the flag pauses Update's counting until this request finishes.
        _hasRequestHoliday = false;
        Debug.Log("开始请求节假日信息");
        string url = AntiSetting.Instance.isHolidayUrl;
        WWW www = new WWW(url);
        yield return www;
        // A failed request (no reply) counts as a workday; otherwise any body other than exactly
        // "0" sets the holiday flag.
        _isHoliday= string.IsNullOrEmpty(www.error) && www.text != "0";
        Debug.Log("今天是否是节假日：" + _isHoliday + "=====" + www.text);
        _hasRequestHoliday = true;
        // The allowed time depends on the holiday flag, so the time-end check and the timer UI run
        // only once the flag is known.
        CheckTimeEnd();
        CheckShowTime();
    }


	public static void StartSystemIfNecessary()
	{

		if(AntiSetting.Instance.supportAntiAddictionSystem && IsEnable)
		{
          
            Instance.StartSystem();
		}
	}
	/// <summary>
	/// 防沉迷系统是否生效
	/// </summary>
    public static bool IsEnable
    {
        get
        {
            // True only on mobile platforms or macOS and Windows standalone players, and only when
            // the system language is Chinese or Simplified Chinese.
            return IsPlatformEnable && IsLanguageEnable;
		}
	}

	/// <summary>
	/// 语言是否支持防沉迷系统
	/// </summary>
	public static bool IsLanguageEnable
	{
		get
		{
			if (Application.systemLanguage != SystemLanguage.ChineseSimplified
				&& Application.systemLanguage != SystemLanguage.Chinese)
			{
				return false;
			}
			return true;
		}
	}

	/// <summary>
	/// 平台是否支持防沉迷系统
	/// </summary>
	public static bool IsPlatformEnable
	{
		get
		{
			if (Application.isMobilePlatform ||
				Application.platform == RuntimePlatform.OSXPlayer ||
				Application.platform == RuntimePlatform.WindowsPlayer)
			{
				return true;
			}
			return false; 
		}
	}
	/// <summary>
	/// 开启防沉迷系统
	/// </summary>
    public void StartSystem()
    {
        Debug.Log("Start AntiAddictionSystem");
        // Repeat calls return early. A missing project name logs an error and leaves the system
        // uninitialized, so a later call can try again.
        if (_hasInit)
        {
            return;
        }
        if (string.IsNullOrEmpty(AntiSetting.Instance.projectName))
        {
            Debug.LogError("请填写项目名称AntiSetting.projectName(需要先在leanCloud后台注册)");
            return;
        }
        _hasInit = true;
		Invoke ("DelayCheck", 1);
    }

	public void ShowPrivacy()
	{
		AntiAddictionPrivacyWindow.Open ();
	}

	void CheckShowPrivacy()
	{
		if (AntiSetting.Instance.showPrivacy && !AntiSaveSystem.HasAgreePrivacy)
		{
			ShowPrivacy();
		}
	}
	

	/// <summary>
	/// Startup checks for players who are not adults: start the holiday request, then open the
	/// general warning unless a curfew warning was opened. Unregistered players always get the
	/// general warning because CheckLimitTime is not called for them. The privacy prompt is checked
	/// for everyone.
	/// </summary>
	void DelayCheck()
	{
		if(!IsAdult)
		{
			StartCoroutine(RequestHoliday());
			if(!IsRegistered || !CheckLimitTime())
			{
				AntiAddictionWarningWindow.Open(AntiAddictionWarningWindow.WarningType.warning);
			}
			CheckMonth();
		}
		CheckShowPrivacy ();
	}

    void CheckShowTime()
    {
        if (IsTimeLimit)
        {
            AntiTimeUI.Create(Instance.AntiUILayer);
        }
	}
    #region 信息重置
    /// <summary>
    /// 重置防沉迷系统保存的信息
    /// </summary>
    public void CleanAllInfo()
    {
        AntiSaveSystem.CleanPlayInfo();
        CleanRegisterInfo();
        CleanPayInfo();
    }

    public void CleanRegisterInfo()
    {
        // An empty BirthDay makes non-guests unregistered again, since IsRegistered depends on it.
        AntiSaveSystem.BirthDay = "";

        AntiSaveSystem.SaveNow();
    }

    public void CleanPayInfo()
    {
        AntiSaveSystem.PayAmount = 0;
        AntiSaveSystem.SaveNow();
    }

    public void CheckDay()
    {

        string day = AntiSaveSystem.PlayDay;

        // Starts a new day when no day is stored or the stored day differs from today; only the
        // registered-player counter is reset, and guest seconds are kept.
        if (string.IsNullOrEmpty(day) || DateTime.Parse(day).Date != DateTime.Now.Date)
        {
            string today = DateTime.Now.ToString("yyyy-MM-dd");
            Debug.Log("保存游玩天数：" + today);
            AntiSaveSystem.PlayDay = today;
            AntiSaveSystem.PlaySeconds = 0;
            AntiSaveSystem.SaveNow();
        }
    }
    #endregion
    #region 实名制
    public void CheckRegister()
    {
        if (!IsAdult)
        {
            if (!IsRegistered || IsGuest)
            {
                AntiAddictionRegisterWindow.Open();
            }
        }
    }
    #endregion

    #region 支付相关

    public enum PayLimitType
    {
        None = 0,
        Once = 1,
        Month = 2
    }
    /// <summary>
    /// Always allowed before StartSystem succeeds and for adults, and always refused for guests and
    /// unregistered players. Everyone else is checked against the per-purchase and monthly limits
    /// of their age range, where -1 means no limit. With limits of 10000 and 20000 and 15000
    /// already spent, 6000 passes the first check but fails the monthly one, since 21000 exceeds
    /// 20000.
    /// </summary>
    public bool CheckPayAvailable(int amount)
    {
        if (!_hasInit)
        {
            return true;
        }
        if (IsGuest)
        {
            return false;
        }
        if (IsAdult)
        {
            return true;
        }
        if (!IsRegistered)
        {
            return false;
        }

        if (CurrentLimitPayAmountOnce >= 0 && amount > CurrentLimitPayAmountOnce)
        {
            AntiAddictionWarningWindow.Open(AntiAddictionWarningWindow.WarningType.limitPayOnce);
            return false;
        }
        if (CurrentLimitPayAmountMonth >= 0 && AntiSaveSystem.PayAmount + amount > CurrentLimitPayAmountMonth)
        {
            AntiAddictionWarningWindow.Open(AntiAddictionWarningWindow.WarningType.limitPayMonth);
            return false;
        }
        return true;
    }

    /// <summary>
    /// Adults are not tracked; for everyone else the amount is added to the monthly total and saved
    /// at once.
    /// </summary>
    public void RecordPayAmount(int amount)
    {
        //支付就可以进行保存了
        if (IsAdult)
        {
            return;
        }
        AntiSaveSystem.PayAmount += amount;
        AntiSaveSystem.SaveNow();
        Debug.Log("当月充值金额：" + AntiSaveSystem.PayAmount);
    }

    public int RemainPayAmount
    {
        get
        {

            // -1 when the month is unlimited, otherwise the rest clamped at 0: a 20000 limit with
            // 25000 spent gives 0 rather than -5000.
            if (CurrentLimitPayAmountMonth < 0)
            {
                return -1;
            }
            return Mathf.Max(0, CurrentLimitPayAmountMonth - PayAmountMonth);
        }
    }

    /// <summary>
    /// 本月已经支付的金额
    /// </summary>
    public int PayAmountMonth
    {
        get
        {
            return AntiSaveSystem.PayAmount;
        }
    }

    /// <summary>
    /// 当前年龄段的单次冲值限额
    /// </summary>
    public int CurrentLimitPayAmountOnce
    {
        get
        {
            if (IsAdult)
            {
                return -1;
            }
            return GetLimitPayAmount(CurrentAge, PayLimitType.Once);
        }
    }

    /// <summary>
    /// 当前年龄段的月度充值限额
    /// </summary>
    public int CurrentLimitPayAmountMonth
    {
        get
        {
            if (IsAdult)
            {
                return -1;
            }
            return GetLimitPayAmount(CurrentAge, PayLimitType.Month);
        }
    }

    /// <summary>
    /// 当前年龄段充值限额
    /// </summary>
    public int GetLimitPayAmount(int age, PayLimitType type)
    {
        AntiSetting.AntiPayRange setting = GetLimitPaySetting(age);
        if (setting != null)
        {
            if (type == PayLimitType.Once)
            {
                return setting.limitMoneyOnce;
            }
            else
            {
                return setting.limitMoneyMonth;
            }
        }
        return -1;
    }

	public AntiSetting.AntiPayRange GetLimitPaySetting()
	{
		return GetLimitPaySetting (CurrentAge);
	}

	/// <summary>
	/// Returns the first configured range with minAge &lt;= age &lt; maxAge, so the upper bound is
	/// exclusive: with ranges 8–16 and 16–18, age 16 falls in the second. No match gives null,
	/// which GetLimitPayAmount turns into -1.
	/// </summary>
	public AntiSetting.AntiPayRange GetLimitPaySetting(int age)
	{
		List<AntiSetting.AntiPayRange> list = AntiSetting.Instance.paySetting.limitSettings;
		foreach(AntiSetting.AntiPayRange item in list)
		{
			if (age >= item.minAge && age < item.maxAge)
			{
				return item;
			}
		}
		return null;
	}

    /// <summary>
    /// 检查玩家支付信息是否需要重置
    /// </summary>
    void CheckMonth()
    {
        if (IsAdult)
        {
            return;
        }
        // Only the month number is stored and compared; when it differs, the monthly total is
        // reset to 0.
        int month = DateTime.Now.Month;
        if ( AntiSaveSystem.PayMonth != month)
        {
            AntiSaveSystem.PayMonth = month;
            AntiSaveSystem.PayAmount = 0;
            AntiSaveSystem.SaveNow();
            Debug.Log("充值金额清空:" + month + "月");
        }
    }
    #endregion
    #region 玩家认证 信息查询

    //身份证有效
	internal void Internal_RegisterSuccess(string id)
    {

        // Storing the birthday is what makes IsRegistered, IsAdult and CurrentAge use real data,
        // and the guest flag is cleared so they read it.
        string _bandDay = AntiUtil.GetBrithdayFromIdCard(id);
        AntiSaveSystem.IsGuest = false;
        AntiSaveSystem.BirthDay = _bandDay;
        AntiSaveSystem.SaveNow();
        Debug.Log(string.Format("实名认证成功,生日：{0} 是否成年：{1}", _bandDay, IsAdult));

        if (!IsAdult)
        {
            AntiAddictionWarningWindow.Open(AntiAddictionWarningWindow.WarningType.underAgeWarning);
        }
        AntiMessageBoard.ShowMessage(AntiSetting.Instance.registerSuccessText, AntiMessageBoard.MessageBoardType.Normal);
        TimeUIStateChange();
    }

    /// <summary>
    /// 游客登录结果
    /// </summary>
    internal void Internal_RegisterGuestSuccess(bool isRegister = true)
    {

        AntiSaveSystem.IsGuest = true;
        AntiSaveSystem.SaveNow();
        Debug.Log("当前为游客模式登录");
        // isRegister is true when the service answered guest and false when the guest button was
        // pressed; it only changes the message shown.
        AntiMessageBoard.ShowMessage(isRegister ? AntiSetting.Instance.guestRegisterSuccessText :AntiSetting.Instance.guestLoginText, AntiMessageBoard.MessageBoardType.Normal);
		// The time-end check runs first, so the guest warning is skipped when guest time is
		// already used up.
		CheckTimeEnd();
		if(!isTimeEnd)
		{
			AntiAddictionWarningWindow.Open(AntiAddictionWarningWindow.WarningType.guestWarning);
		}
        TimeUIStateChange();
    }
    /// <summary>
    /// 是否可以显示时间界面
    /// </summary>
    public bool IsCanShowTimeUI
    {
        get
        {
            // The timer UI is allowed only for registered non-adults (guests included) while the
            // current scene is the configured main scene.
            if (!IsRegistered)
            {
                return false;
            }
            if (IsAdult)
            {
                return false;
            }
            return GUIControl.currentScene == AntiSetting.Instance.MainSceneName;
        }
    }
    public Transform AntiUILayer
    {
        get
        {
            return EgoManager.Current.uiParent;
        }
    }
    /// <summary>
    /// 是否是在宵禁时间
    /// </summary>
    public bool IsInLimitTime
    {
        get
        {
            // Guests are never in curfew. For others, curfew is any hour at or after limitHourMin
            // or before limitHourMax: with 22 and 8, hours 23 and 7 are in curfew and 12 is not.
            if (IsGuest)
            {
                return false;
            }
            DateTime time = DateTime.Now;
            if (time.Hour >= AntiSetting.Instance.limitHourMin)
            {
                return true;
            }
            if (time.Hour < AntiSetting.Instance.limitHourMax)
            {
                return true;
            }
            return false;
        }
    }
    /// <summary>
    /// 是否是时间受限制的 （游客，或者未成年）
    /// </summary>
    public bool IsTimeLimit
    {
        get
        {
            if (IsGuest)
            {
                return true;
            }
            if (!IsAdult)
            {
                return true;
            }
            return false;
        }
    }
    /// <summary>
    /// 允许的游玩时间 (秒)
    /// </summary>
    public int AllowPlaySeconds
    {
        get
        {
            // Guests get the guest limit, other non-adults the holiday or workday limit, and
            // adults 0; until the holiday reply arrives IsHoliday is false, so the workday limit
            // applies.
            if (IsGuest)
            {
                return AntiSetting.Instance.guestLimitMinutes * 60;
            }
            if (!IsAdult)
            {
                return (IsHoliday ? AntiSetting.Instance.holidayLimitMinutes : AntiSetting.Instance.workdayLimitMinutes) * 60;
            }
            return 0;
        }
    }
	
	/// <summary>
	/// 允许的游玩时间 (向上取整)
	/// </summary>
	public int AllowPlayMinutes
	{
		get
		{
			// Rounds up, unlike PlayedMinutes which rounds down: 90 s allowed shows as 2 minutes,
			// and 89 s played as 1 minute.
			return Mathf.CeilToInt( AllowPlaySeconds / 60.0f);
		}
	}

	
	public int PlayedMinutes
	{
		get
		{
			return Mathf.FloorToInt( PlayedSeconds / 60.0f);
		}
	}

    public int PlayedSeconds
    {
        get
        {
            return IsGuest ? AntiSaveSystem.GuestPlaySeconds : AntiSaveSystem.PlaySeconds;
        }
        set
        {
            if (IsGuest)
            {
                AntiSaveSystem.GuestPlaySeconds = value;
                return;
            }
            AntiSaveSystem.PlaySeconds = value;
        }
    }

	/// <summary>
	/// 剩余游玩最小单位
	/// </summary>
	public int RemainMinutes
	{
		get
		{
			// Rounded up: with 3600 s allowed and 3500 s played, 100 s remain and show as 2
			// minutes.
			return Mathf.CeilToInt( RemainSeconds / 60.0f);
		}
	}

	/// <summary>
	/// 剩余游玩秒
	/// </summary>
	public int RemainSeconds
	{
		get
		{
			return Math.Max(0, AllowPlaySeconds - PlayedSeconds);
		}
	}

    /// <summary>
    /// 是否是节假日 ， 如果没有请求结束，会返回为false
    /// </summary>
    public bool IsHoliday
    {
        get
        {
            return _isHoliday;
        }
    }
    /// <summary>
    /// 是否是成年人
    /// </summary>
    public bool IsAdult
    {
        get
        {
            if (!IsRegistered)
            {
                return false;
            }
            string brithDay = AntiSaveSystem.BirthDay;

            // A guest counts as registered but may have no stored birthday; parsing an empty value
            // throws, and the catch returns false.
            try
            {
                return AntiUtil.IsBeyondAge(DateTime.Parse(brithDay), 18);
            }
            catch
            {
                return false;
            }
        }
    }

    public int CurrentAge
    {
        get
        {
            if (!IsRegistered)
            {
                return -1;
            }
            try
            {
                return AntiUtil.GetAge(DateTime.Parse(AntiSaveSystem.BirthDay));
            }
            catch
            {
                return -1;
            }
        }
    }

    public bool IsGuest
    {
        get
        {
            return AntiSaveSystem.IsGuest;
        }
    }

    /// <summary>
    /// 是否是实名认证成功了
    /// </summary>
    public bool IsRegistered
    {
        get
        {
            if (IsGuest)
            {
                return true;
            }
            return !string.IsNullOrEmpty(AntiSaveSystem.BirthDay);
        }
    }

    #endregion
}
