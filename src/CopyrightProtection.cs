using UnityEngine;
using System;

/// <summary>
/// 版权保护脚本
/// </summary>
[ExecuteInEditMode]
public class CopyrightProtection : MonoBehaviour
{
    /// <summary>
    /// 版权保护模式
    /// </summary>
    [Tooltip("版权保护模式")]
    public bool protectionMode;

    /// <summary>
    /// 过期天数
    /// </summary>
    [Tooltip("过期天数")]
    public float expiredDay = 30;

    public Color copyrightColor = Color.red;

    public string copyright = "Copyright©prinebex(Beta version)";

    public string expireDesc = "Beta版本已过期~";
	
    /// <summary>
    /// 强制过期
    /// </summary>
    [Tooltip("是否强制过期")]
    public bool forceExpire;

    public bool isShowDesc;

    private bool isValid = true;

    [SerializeField]
    private string buildTime = "";
	
    void Start()
    {
        // The check runs only in play mode, because the component also executes in the editor.
        if (Application.isPlaying)
        {
            //检测是否过期
            isValid = CheckVaild();

            //如果过期则隐藏显示对象
            if (!IsValid)
            {
                GameObject go = GameObject.Find("MainObject/Canvas");
                if (go != null)
                {
                    go.SetActive(false);
                }
            }
        }
    }

    void OnGUI()
    {
        GUILayout.BeginArea(new Rect(5, 5, 1920f, 1080));

        if (protectionMode)
        {
            GUI.color = copyrightColor;
            string tips = copyright;
            if (IsValid)//还在过期日期之内
            {
                // With 30 expiry days and 27.4 days run, diff is 2.6 and the label gains "Expires
                // in 3 days~". With more than three days left, no countdown is added.
                float diff = expiredDay - RunDay;
                if (diff > 0 && diff <= 3)
                {
                    //剩余小于3天 显示3天内
                    tips += string.Format("\nExpires in {0} days~", Mathf.Ceil(diff));
                }
            }
            if (isShowDesc)
            {
                GUILayout.Label(tips);
            }
        }
        // The expiry message is drawn whatever protectionMode is, so forceExpire alone shows it.
        if (!IsValid)
        {
            GUI.color = Color.red;
            GUILayout.Label(expireDesc);
        }
        GUILayout.EndArea();
    }

    private bool CheckVaild()
    {
        bool showed = false;
        var p = Application.platform;
        if ((p == RuntimePlatform.WindowsPlayer) || (p == RuntimePlatform.Android))
        {
            showed = protectionMode;
        }

        if (showed)
        {
            //版权保护模式
            if (RunDay >= expiredDay)//已过期
                return false;
            else
                return true;
        }
        else
        {
            return true;
        }
    }

    /// <summary>
    /// 运行天数
    /// </summary>
    private float RunDay
    {
        get
        {
            // buildTime is parsed on every read, and OnGUI reads this each frame while protection
            // mode is on and the build is valid.
            DateTime build = DateTime.Parse(buildTime);
            return (float)(DateTime.Now - build).TotalDays;
        }
    }

    private bool IsValid
    {
        get
        {
            return isValid && !forceExpire;
        }
    }
}
