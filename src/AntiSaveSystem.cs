/*
 * Wraps PlayerPrefs to keep the anti-addiction state: last play day, birth date, played seconds
 * for registered and guest play, the monthly pay total and its month tag, and the guest and
 * privacy-consent flags. Every key passes through ExchangeKey, which adds the AntiAddiction_
 * prefix, so PlayDay is stored as AntiAddiction_PlayDay and stays apart from the game's own keys.
 * SaveNow flushes the values to disk without waiting for the application to quit.
 */
using UnityEngine;
using System.Text;

public class AntiSaveSystem
{
    //最后游戏日期
    public static string PlayDay
    {
        get { return GetString("PlayDay"); }
        set { SetString("PlayDay", value); }
    }

    //出生日期
    public static string BirthDay
    {
        get { return GetString("BirthDay"); }
        set { SetString("BirthDay", value); }
    }



    //记录已游玩秒数
    public static int PlaySeconds
    {
        // Unset keys read as 0, so a fresh install starts with no played time.
        get { return GetInt("PlaySeconds"); }
        set { SetInt("PlaySeconds", value); }
    }

    //游客模式记录已游玩秒数
    public static int GuestPlaySeconds
    {
        get { return GetInt("GuestPlaySeconds"); }
        set { SetInt("GuestPlaySeconds", value); }
    }

    //充值对应月份标识
    public static int PayMonth
    {
        get { return GetInt("PayMonth"); }
        set { SetInt("PayMonth", value); }
    }

    //月开始充值金额（单位:分)
    public static int PayAmount
    {
        // Held in cents, so a 50-yuan payment adds 5000. As an int it can hold totals up to about
        // 21 million yuan.
        get { return GetInt("PayAmount"); }
        set { SetInt("PayAmount", value); }
    }

    //是否是游客模式
    public static bool IsGuest
    {
        // Booleans are stored as 1 or 0, and a missing key reads as 0, so both flags default to
        // false.
        get { return GetInt("IsGuest") == 1; }
        set { SetInt("IsGuest", value ? 1 : 0); }
    }

    //是否已同意隐私政策
    public static bool HasAgreePrivacy
    {
        get { return GetInt("HasAgreePrivacy") == 1; }
        set { SetInt("HasAgreePrivacy", value ? 1 : 0); }
    }
    #region Public Method

    //立即保存数据
    public static void SaveNow()
    {
        PlayerPrefs.Save();
    }

    //清除游戏游玩信息
    public static void CleanPlayInfo()
    {
        // Resets play time, guest state and privacy consent, but leaves BirthDay, PayMonth and
        // PayAmount as they are and does not call SaveNow.
        PlayDay = "";
        PlaySeconds = 0;
        GuestPlaySeconds = 0;
        IsGuest = false;
        HasAgreePrivacy = false;
    }

    #endregion

    #region 内部方法
    

    /// <summary>
    /// 保存String值
    /// </summary>
    /// <param name="key">键名</param>
    /// <param name="value">要保存的值</param>
    static void SetString(string key, string value)
    {
        key = ExchangeKey(key);
        PlayerPrefs.SetString(key, value);
    }

    /// <summary>
    /// 获取String值
    /// </summary>
    /// <param name="key">键名</param>
    /// <param name="defaultValue">默认值</param>
    static string GetString(string key, string defaultValue = "")
    {
        key = ExchangeKey(key);
        return PlayerPrefs.GetString(key, defaultValue);
    }

    /// <summary>
    /// 保存Float值
    /// </summary>
    /// <param name="key">键名</param>
    /// <param name="value">要保存的值</param>
    static void SetFloat(string key, float value)
    {
        key = ExchangeKey(key);
        PlayerPrefs.SetFloat(key, value);
    }

    /// <summary>
    /// 获取Float值
    /// </summary>
    /// <param name="key">键名</param>
    /// <param name="defaultValue">默认值</param>
    static float GetFloat(string key, float defaultValue = 0)
    {
        key = ExchangeKey(key);
        return PlayerPrefs.GetFloat(key, defaultValue);
    }

    /// <summary>
    /// 保存Int值
    /// </summary>
    /// <param name="key">键名</param>
    /// <param name="value">要保存的值</param>
    static void SetInt(string key, int value)
    {
        key = ExchangeKey(key);
        PlayerPrefs.SetInt(key, value);
    }

    /// <summary>
    /// 获取Int值
    /// </summary>
    /// <param name="key">键名</param>
    /// <param name="defaultValue">默认值</param>
    static int GetInt(string key, int defaultValue = 0)
    {
        key = ExchangeKey(key);
        return PlayerPrefs.GetInt(key, defaultValue);
    }

    static string ExchangeKey(string key)
    {
        return "AntiAddiction_" + key;
    }
    #endregion
}
