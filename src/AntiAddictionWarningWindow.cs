/*
 * Shows a modal anti-addiction notice whose text is chosen from the AntiSetting templates by a
 * WarningType, and acts when it closes. Open refuses to stack a second copy and passes a Property
 * object to GUIControl, which delivers it as the first argument of OnShowIng. OnShowIng stores it
 * in _currentProperty and calls UpdateContent to fill contentText. When the window closes,
 * OnClosed reads the same _currentProperty to pick the follow-up: a registration check after a
 * plain warning, or quitting the application after a time-end or time-window notice.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 防沉迷提示窗口
/// </summary>
public class AntiAddictionWarningWindow : EgoWindow
{
    /// 窗口标识
    public const ScreenName WINDOW_NAME = ScreenName.AntiAddictionWarningWindow;

    /// 标题文本
    public Text headerText;

    /// 内容文本
    public Text contentText;
    
    /// 滚动条组件
    public ScrollRect scrollRect;

    //当前窗口数据
    private Property _currentProperty;

    /// <summary>
	/// 打开防沉迷提示窗口
	/// </summary>
	public static bool Open(WarningType warningType)
    {
        // Only one warning window can be open at a time, so a second request is dropped and the
        // false result tells the caller its warning was not shown.
        if (GUIControl.IsWindowShow(ScreenName.AntiAddictionWarningWindow))
        {
            return false;
        }
        Property property = new Property();
        property.warningType = warningType;
        GUIControl.OpenWindow(ScreenName.AntiAddictionWarningWindow, false, property);
        return true;
    }

    /// <summary>
    /// 窗口显示时初始化
    /// </summary>
    protected override void OnShowIng(params object[] arg)
    {
        base.OnShowIng(arg);

        // With no argument, the field keeps whatever property an earlier show left in it, and only
        // a still-null field falls back to a plain warning.
        if (arg.Length > 0)
        {
            _currentProperty = (Property)arg[0];
        }
        if (_currentProperty == null)
        {
            _currentProperty = new Property();
            _currentProperty.warningType = WarningType.warning;
        }
        UpdateContent();
    }
    

    protected override void OnBackScreenHandle()
    {

        ClickClose();
    }

    /// <summary>
    /// 点击关闭按钮
    /// </summary>
    public void ClickClose()
    {
        GUIControl.CloseWindow(ScreenName.AntiAddictionWarningWindow);
    }

    void UpdateContent()
    {
        AntiSetting setting = AntiSetting.Instance;

        // Starts empty, so a type with no matching case leaves the content blank, and so does a
        // pay limit with no range configured.
        string text = "";
        switch(_currentProperty.warningType)
        {
            case WarningType.warning:
                if(setting.hasPayContent)
                {
                    text = setting.warningText;
                }
                else
                {
                    //无内购
                    text = setting.warningText_NoPay;
                }
                break;
            case WarningType.guestWarning:
                // The guest and time-end templates take one placeholder, the allowed minutes from
                // AntiAddictionSystem, while the time-window template takes the start and end
                // hours, 22 and 8 by default.
                text = string.Format(setting.guestWarningText, AntiAddictionSystem.Instance.AllowPlayMinutes);
                break;
            case WarningType.limitTime:
                text = string.Format(setting.limitHourText, setting.limitHourMin, setting.limitHourMax);
                break;
            case WarningType.timeEnd:
                text = string.Format(setting.timeEndText, AntiAddictionSystem.Instance.AllowPlayMinutes);
                break;
            case WarningType.underAgeWarning://未成年人时间到提示
                
                // Filled with the daily window hours and with the workday and holiday allowances,
                // which AntiUtil converts from minutes to hours.
                text = string.Format(setting.registerSuccessText_UnderAge,
                    setting.limitHourMin,
                    setting.limitHourMax,
                    AntiUtil.MinutesToHour(setting.workdayLimitMinutes),
                    AntiUtil.MinutesToHour(setting.holidayLimitMinutes));

                break;
            case WarningType.limitPayOnce:
            case WarningType.limitPayMonth:

                string body = "为保护未成年人身心健康成长，根据相关政策要求，{0}";

                var payRange = AntiAddictionSystem.Instance.GetLimitPaySetting();
                // Without a matching pay range nothing is written, and the content stays empty.
                if(payRange != null)
                {
                    string orderDesc = _currentProperty.warningType == WarningType.limitPayOnce ? "单次" : "每月";
                    string timeDesc = _currentProperty.warningType == WarningType.limitPayOnce ? "" : "累计";

                    int limitMoney = _currentProperty.warningType == WarningType.limitPayOnce ? payRange.limitMoneyOnce : payRange.limitMoneyMonth;
                    // Integer division drops fractions of a yuan, so a limit of 5050 cents shows
                    // as 50.
                    limitMoney /= 100;//分转元
                    string desc = "";
                    string playDesc = GetPlayerDesc(payRange.minAge, payRange.maxAge);
                    // A limit of zero or less means the age band may not pay at all, so the amount
                    // sentence is replaced by an outright ban.
                    if(limitMoney <= 0)
                    {
                        desc = string.Format("{0}不得提供游戏充值服务。", playDesc);
                    }
                    else
                    {
                        desc = string.Format("{0}，{1}充值金额{2}不得超过{3}元人民币。", playDesc, orderDesc, timeDesc, limitMoney);
                    }

                    text = string.Format(body, desc);
                }

                break;
        }


        this.contentText.text = text;
    }

    string GetPlayerDesc(int minAge, int maxAge)
    {
        // A non-positive lower age means the band has no lower bound. For example, (0, 8) reads as
        // under 8, while (8, 16) reads as from 8 up to under 16.
        if(minAge <= 0)
        {
            return string.Format("未满{0}周岁的用户", maxAge);
        }
        else
        {
            return string.Format("{0}周岁以上未满{1}周岁的用户", minAge, maxAge);
        }
    }

    protected override void OnClosed()
    {
        base.OnClosed();
        // Only three types trigger follow-up work, and the rest simply close. Application.Quit has
        // no effect in the editor, so there the quit path shows only through the log line.
        switch(_currentProperty.warningType)
        {
            case WarningType.warning:
                AntiAddictionSystem.Instance.CheckRegister();
                break;
            case WarningType.timeEnd:
            case WarningType.limitTime:

                Application.Quit();
                Debug.Log("关闭游戏");

                break;
        }
    }

    /// <summary>
    /// 窗口数据
    /// </summary>
    private class Property
    {
        //窗口类型
        public WarningType warningType;
    }

    public enum WarningType
    {
        //游玩小于1小时，需要提示
        warning,
        //游玩时间到
        timeEnd,
        //每日限制时段
        limitTime,
        //未成年人注册成功
        underAgeWarning,

        //单次储值不超过
        limitPayOnce,
        //月储值不超过
        limitPayMonth,

        //游客模式提示
        guestWarning,
    }
}
