/*
 * Loads CSV tables from Unity Resources into static lookups for languages, dialog text, mini games
 * and products, and answers typed queries over them. Init reads the language, mini-game and
 * product tables once. Dialog text is read separately by ChangeLanguage from the file named in the
 * language row, so Init must run before it. Each table goes through ReadCSV, which loads a
 * TextAsset and hands a CSV to a row-parsing callback. Dialog and language lookups are keyed by
 * the enum's numeric value as a string, and a missing key yields a default struct instead of
 * throwing.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using NewAnti;

public class MiniGameDataVO
{
    public string Id;
}

public static class ConfigManager
{
    public delegate void InitCfgHandle(CSV csv);
    public static event LanguageChanged On_LanguageChanged;
    public delegate void LanguageChanged();

    public static CSVData<MiniGameDataVO> miniGameData = new CSVData<MiniGameDataVO>();
    public static CSVData<ProductVO> productList = new CSVData<ProductVO>();
    static Dictionary<string, DialogVO> dialogList;
    static Dictionary<string, LanguageVO> languageList;
    public static List<string> AllArtists = new List<string>();

    static bool inited = false;
    private static List<string> photos = new List<string>() { "cc3", "cc5", "cc6", "cc12", "cc14", "cc15", "cc16", "cc17", "cc19", "cc22" };

    public static void Init()
    {
        if (inited)
        {
            return;
        }
        ReadCSV("Config/language", InitLanguageCfg);
        ReadCSV("Config/miniGame", InitMiniGameCfg);
        ReadCSV("Config/product", InitProductCfg);
        inited = true;
    }

    public static CSVData<MiniGameDataVO> ReadMiniGameData()
    {
        // Rereads the mini-game file when the table is empty, for example when this is called
        // before Init.
        if (miniGameData.ItemList.Count == 0)
        {
            ReadCSV("Config/miniGame", InitMiniGameCfg);
        }
        return miniGameData;
    }

    static void InitMiniGameCfg(CSV csv)
    {
        miniGameData.InitCSV(csv, (CSVLine data, out string key) =>
        {
            MiniGameDataVO vo = new MiniGameDataVO();
            vo.Id = data.GetString("Id");
            key = vo.Id;
            return vo;
        });
    }

    public static void ChangeLanguage(LanguageId id)
    {
        LanguageVO vo = GetLanguageConfig(id);
        // The whole dialog table is replaced before On_LanguageChanged is raised, so handlers that
        // read text see the new language.
        ReadCSV("Config/" + vo.file, InitDialogCfg);
        if (On_LanguageChanged != null)
        {
            On_LanguageChanged();
        }
    }

    static void ReadCSV(string name, InitCfgHandle handle)
    {
        TextAsset ta = Resources.Load(name, typeof(TextAsset)) as TextAsset;
        if (ta == null)
        {
            Debug.LogError("csv文件不存在：" + name);
        }
        CSV csv = new CSV(ta);
        handle(csv);
    }

    static void InitDialogCfg(CSV csv)
    {
        if (dialogList == null)
        {
            dialogList = new Dictionary<string, DialogVO>();
        }
        else
        {
            // Reusing and clearing the dictionary drops every key of the previous language. Rows
            // with an empty id are skipped, and a repeated id keeps the last row.
            dialogList.Clear();
        }
        int count = csv.Count;
        for (int index = 0; index < count; index++)
        {
            DialogVO vo = ExchangeDialogVO(csv.GetDataByLine(index));
            string dialog = vo.dialog;
            // Turns [n] into a newline and full-width punctuation into ASCII plus a space, so
            // 'A，B。' becomes 'A, B. '.
            dialog = dialog.Replace("[n]", "\n");
            dialog = dialog.Replace("，", ", ");
            dialog = dialog.Replace("。", ". ");
            dialog = dialog.Replace("：", ": ");
            dialog = dialog.Replace("？", "? ");
            dialog = dialog.Replace("！", "! ");
            vo.dialog = dialog;
            if (!string.IsNullOrEmpty(vo.id))
            {
                dialogList[vo.id] = vo;
            }
        }
    }

    static void InitLanguageCfg(CSV csv)
    {
        languageList = new Dictionary<string, LanguageVO>();
        int count = csv.Count;
        for (int index = 0; index < count; index++)
        {
            LanguageVO vo = ExchangeLanguageVO(csv.GetDataByLine(index));
            if (!string.IsNullOrEmpty(vo.id))
            {
                languageList[vo.id] = vo;
            }
        }
    }

    public static DialogVO ExchangeDialogVO(Dictionary<string, string> dic)
    {
        return new DialogVO()
        {
            inited = true,
            id = dic["id"],
            dialog = dic["dialog"]
        };
    }

    public static LanguageVO ExchangeLanguageVO(Dictionary<string, string> dic)
    {
        LanguageVO vo = new LanguageVO();
        vo.inited = true;
        vo.id = dic["id"];
        vo.file = dic["file"];
        // Enum.Parse accepts a name or a number, but GetLanguageConfig looks rows up by the
        // numeric value, so the id column must hold the number, e.g. "2", for the row to be found.
        vo.languageId = (LanguageId)Enum.Parse(typeof(LanguageId), vo.id.ToString());
        vo.name = dic["name"];
        return vo;
    }

    public static DialogId ExchangeDialogId(string id)
    {
        return (DialogId)Enum.Parse(typeof(DialogId), id);
    }

    static DialogVO GetDialogConfig(DialogId did)
    {
        return GetConfig(((int)did).ToString(), dialogList);
    }

    public static string GetDialogText(string id)
    {
        // Accepts a DialogId name or number, then looks up by the enum's numeric value; an unknown
        // name makes Enum.Parse throw.
        return GetDialogText((DialogId)Enum.Parse(typeof(DialogId), id));
    }

    public static string GetDialogTextById(string id)
    {
        // Uses the raw string as the key, so it must be the numeric id; a miss returns a default
        // DialogVO whose null text becomes "".
        DialogVO vo = GetConfig(id, dialogList);
        if(vo.dialog == null)
        {
            return "";
        }
        else
        {
            return vo.dialog;
        }
    }

    public static string GetDialogText(DialogId did)
    {
        string dialog = GetDialogConfig(did).dialog;
        if(dialog == null)
        {
            dialog = "";
        }
        return dialog;
    }

    public static Dictionary<string, LanguageVO> LanguageList
    {
        get { return languageList; }
    }

    public static LanguageVO GetLanguageConfig(LanguageId languageId)
    {
        return GetConfig(((int)languageId).ToString(), languageList);
    }

    /// <summary>
    /// A null table (before loading) and a missing key both give new T(), an all-default struct, so
    /// callers get null strings and must handle them.
    /// </summary>
    private static T GetConfig<T>(string id, Dictionary<string, T> list) where T : struct
    {
        if (list == null)
        {
            return new T();
        }
        if (!list.ContainsKey(id))
        {
            return new T();
        }
        return list[id];
    }

    public static ProductVO GetProductConfig(string id)
    {
        ProductVO vo = productList.GetDataBy(id);
        // A result with inited false was not set by any product row; the warning is logged and the
        // empty value is still returned.
        if (!vo.inited)
        {
            Debug.LogWarning("【提示未配置】请在hint.txt中配置:" + id);
        }
        return vo;
    }

    public static ProductVO GetProductVOByProductId(string productId)
    {
        // Linear scan that matches only androidId; the first match wins, and no match returns an
        // empty ProductVO.
        foreach (var item in productList.ItemList)
        {
            if (item.Value.androidId == productId)
            {
                return item.Value;
            }
        }

        return new ProductVO();
    }

    static void InitProductCfg(CSV csv)
    {
        productList.InitCSV(csv, (CSVLine data, out string key) =>
        {
            ProductVO vo = new ProductVO();
            vo.inited = true;
            vo.id = data.GetString("id");
            vo.count = data.GetInt("count");
            vo.price = data.GetInt("price");
            vo.tagType = (TagType)data.GetInt("tag");
            vo.iosId = data.GetString("iosId");
            vo.googleId = data.GetString("googleId");
            vo.androidId = data.GetString("androidId");
            // itemName and itemDesc must be DialogId names or numbers, because Enum.Parse throws
            // on anything else.
            vo.itemName = (DialogId)Enum.Parse(typeof(DialogId), data.GetString("itemName"));
            vo.itemDesc = (DialogId)Enum.Parse(typeof(DialogId), data.GetString("itemDesc"));
            key = vo.id;
            return vo;
        });
    }

    public static List<string> GetAllArtists()
    {
        var photos = Resources.LoadAll<Sprite>("Artist/");
        // Rebuilt from all sprites under Resources/Artist on each call. The same shared list is
        // cleared and returned, so earlier references change with it.
        AllArtists.Clear();
        foreach (var photo in photos)
        {
            AllArtists.Add(photo.name);
        }
        return AllArtists;
    }

    public static List<string> GetAllPhotos()
    {
        return photos;
    }

}
