/*
 * Static store of player progress and settings kept in SaveDataManager, with a cached current
 * level and current language. Init loads the saved language, falling back to the device language
 * on first run, and has ConfigManager load that language's dialog, so ConfigManager.Init must run
 * first. SynchronizeUserData drops the cache, reloads, and raises On_UserDataChanged.
 * DeleteGameData clears the saved keys and then synchronizes.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

public class UserData
{

    public delegate void UserPropertyChanged();
    public static event UserPropertyChanged On_UserPropertyChanged;

    public delegate void UserDataChanged();
    public static event UserDataChanged On_UserDataChanged;

    static bool canPushNotification;
    static string currentLevel;
    static LanguageId currentLanguage;

    public static void Init()
    {
        ReloadData();
    }

    static void ReloadData()
    {
        int languageId = SaveDataManager.GetData(UserKey.CurrentLanguage.ToString(), 0);
        // The stored number parses to the LanguageId of that value. A None result means no choice
        // has been made yet, so the device language is mapped and saved. Unlisted languages,
        // including traditional Chinese, become English.
        LanguageId id = (LanguageId)Enum.Parse(typeof(LanguageId), languageId.ToString());
        if (id.Equals(LanguageId.None))
        {
            SystemLanguage systemLanguage = Application.systemLanguage;
            switch(systemLanguage)
            {
                case SystemLanguage.ChineseSimplified:
                case SystemLanguage.Chinese:
                    id = LanguageId.Chinese;
                    break;
                case SystemLanguage.Korean:
                    id = LanguageId.Korean;
                    break;
                case SystemLanguage.Japanese:
                    id = LanguageId.Japanese;
                    break;
                case SystemLanguage.German:
                    id = LanguageId.German;
                    break;
                case SystemLanguage.French:
                    id = LanguageId.French;
                    break;
                case SystemLanguage.Portuguese:
                    id = LanguageId.Portuguese;
                    break;
                case SystemLanguage.Spanish:
                    id = LanguageId.Spanish;
                    break;
                case SystemLanguage.Russian:
                    id = LanguageId.Russian;
                    break;
                default:
                    id = LanguageId.English;
                    break;
            }
            SaveDataManager.SetData(UserKey.CurrentLanguage.ToString(), (int)id);
        }
        currentLanguage = id;
        ConfigManager.ChangeLanguage(currentLanguage);
    }

    static void BasePropertyChanged()
    {
        if (On_UserPropertyChanged != null)
        {
            On_UserPropertyChanged();
        }
    }

    static void CleanCache()
    {
        // An empty value marks the level as unloaded, so the next CurrentLevel read goes back to
        // storage.
        currentLevel = "";
    }

    public static void SynchronizeUserData()
    {
        CleanCache();
        ReloadData();
        if (On_UserDataChanged != null)
        {
            On_UserDataChanged();
        }
    }

    public static void DeleteGameData()
    {
        // Only the CurrentLevel key is deleted; the language, HasData and RandomSeed are kept.
        foreach (var item in DeleteKeys)
        {
            SaveDataManager.DeleteData(item);
        }
        SynchronizeUserData();
    }

    public static string CurrentLevel
    {
        get
        {
            // Reads storage once and then caches the value; with no saved level the default is
            // Config.FIRST_LEVEL.
            if (string.IsNullOrEmpty(currentLevel))
            {
                currentLevel = SaveDataManager.GetData(UserKey.CurrentLevel.ToString(), Config.FIRST_LEVEL);
            }
            return currentLevel;
        }
        set
        {
            // Writes only when the value differs, so repeated sets make no storage calls.
            if (currentLevel != value)
            {
                currentLevel = value;
                SaveDataManager.SetData(UserKey.CurrentLevel.ToString(), value);
            }
        }
    }

    public static bool HasGameData
    {
        get { return SaveDataManager.GetData(UserKey.HasData.ToString(), false); }
        set
        {
            SaveDataManager.SetData(UserKey.HasData.ToString(), value);
        }
    }

    public static int RandomSeed
    {
        get
        {
            return SaveDataManager.GetData(UserKey.RandomSeed.ToString(), 0);
        }
        set
        {
            SaveDataManager.SetData(UserKey.RandomSeed.ToString(), value);
            Debug.Log("随机种子:" + value);
        }
    }

    static List<string> DeleteKeys
    {
        get
        {
            // A new list is built on each read, so callers cannot change the set of deleted keys.
            List<string> list = new List<string>();
            list.Add(UserKey.CurrentLevel.ToString());
            return list;
        }
    }

    public static LanguageId CurrentLanguage
    {
        get
        {
            // Falls back to English in memory only; nothing is saved.
            if (currentLanguage.Equals(LanguageId.None))
            {
                currentLanguage = LanguageId.English;
            }
            return currentLanguage;
        }
        set
        {
            if (!currentLanguage.Equals(value))
            {
                // Saves the choice, then reloads dialog text and raises
                // ConfigManager.On_LanguageChanged through ChangeLanguage. Setting the current
                // value does nothing.
                currentLanguage = value;
                SaveDataManager.SetData(UserKey.CurrentLanguage.ToString(), (int)value);
                ConfigManager.ChangeLanguage(currentLanguage);
                Debug.Log("Set 当前语言：" + currentLanguage);
            }
        }
    }

}
