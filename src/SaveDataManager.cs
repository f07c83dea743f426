/*
 * Routes save reads and writes to a lazily created default store, with a separate global store and
 * a disabled iCloud path. Every SetData, GetData, HasData, delete and save call goes through
 * Default, so the first such call creates the store. Assigning Default or Global disposes the
 * store being replaced and registers the new one with its dispatcher, defaultEvent or globalEvent.
 */
using System;
using UnityEngine;
using Prinebex;

public class SaveDataManager
{
    public static SaveEventDispatcher defaultEvent = new SaveEventDispatcher();
    public static SaveEventDispatcher globalEvent = new SaveEventDispatcher();

    private static BaseSaveData m_defalut;                  //默认的存档管理模块
    private static BaseSaveData m_icloud;                   //iCloud存档管理模块
    private static BaseSaveData m_global;                   //全局存档管理(游戏通关存档，跨版本存档等放置在这个存档模块)

    #region 功能

    public static BaseSaveData Default
    {
        get
        {
            if (m_defalut == null)
            {
                // Created lazily on first read, and registered with defaultEvent as the setter does.
                m_defalut = new SaveDataForPlayerPres("", null);
                defaultEvent.Internal_Register(m_defalut);
            }
            return m_defalut;
        }
        set
        {
            if (m_defalut != null)
            {
                m_defalut.Dispose();
            }
            m_defalut = value;

            // A null value is still passed to Internal_Register, and the next read of Default then
            // creates a new store.
            defaultEvent.Internal_Register(value);
        }
    }

    public static BaseSaveData Global
    {
        get
        {
            if (m_global == null)
            {
                // With no global store assigned, Global is the default store, so global data lands
                // there; this fallback is not registered with globalEvent.
                return Default;
            }

            return m_global;
        }
        set
        {
            if (m_global != null)
            {
                m_global.Dispose();
            }
            m_global = value;

            globalEvent.Internal_Register(value);
        }
    }

    [Obsolete("iCloud功能已弃用")]
    public static BaseSaveData iCloud
    {
        get
        {
            // ICloudManager.IcloudAllowd always returns false, so every read takes the else
            // branch, disposing any earlier iCloud store and returning Default.
            if (ICloudManager.IcloudAllowd)
            {
                if (m_icloud == null)
                {
                    m_icloud = new SaveDataForICloud("");
                }

                return m_icloud;
            }
            else
            {
                if (m_icloud != null)
                {
                    m_icloud.Dispose();
                    m_icloud = null;
                }

                return Default;
            }
        }
    }

    public static void SetData(string key, Enum value)
    {
        Default.SetEnum(key, value);
    }

    public static void SetData(string key, int value)
    {
        Default.SetInt(key, value);
    }

    public static void SetData(string key, float value)
    {
        Default.SetFloat(key, value);
    }

    public static void SetData(string key, bool value)
    {
        Default.SetBool(key, value);
    }

    public static void SetData(string key, string value)
    {
        Default.SetString(key, value);
    }

    /// <summary>
    /// Returns int, so callers cast the result back to their enum type.
    /// </summary>
    public static int GetData(string key, Enum defaultValue)
    {
        return Default.GetEnum(key, defaultValue);
    }

    public static int GetData(string key, int defaultValue)
    {
        return Default.GetInt(key, defaultValue);
    }

    public static float GetData(string key, float defaultValue)
    {
        return Default.GetFloat(key, defaultValue);
    }

    public static bool GetData(string key, bool defaultValue)
    {
        return Default.GetBool(key, defaultValue);
    }

    public static string GetData(string key, string defaultValue)
    {
        return Default.GetString(key, defaultValue);
    }

    public static bool HasData(string key)
    {
        return Default.HasKey(key);
    }

    public static void DeleteData(string key)
    {
        Default.DeleteKey(key);
    }

    public static void DeleteAllData()
    {
        Default.DeleteAll();
    }


    /// <summary>
    /// Writing to storage is requested explicitly here through SaveDataNow.
    /// </summary>
    public static void Save()
    {
        Default.SaveDataNow();
    }

    public static void DeleteSaveFile()
    {
        Default.DeleteSaveFile();
    }
    #endregion
}
