/*
 * Loads CSV text into lookup tables. Each constructor gets UTF-8 text from a TextAsset, a string
 * or bytes, then Init strips any byte-order mark and parses it with ParseCSV. The first row
 * becomes the headers. Every later data row becomes a column-to-cell map, kept both in file order
 * and by its first cell. The query methods read those two tables only.
 */
using System;
using System.Text;
using System.Collections.Generic;
using UnityEngine;

public class CSV
{
    private string content;
    private string assetName;
    /// <summary>
    /// Rows keyed by their first cell. A later row with the same first cell replaces the earlier
    /// one here, but both stay in csvLineDatas.
    /// </summary>
    private Dictionary<string, Dictionary<string, string>> csvDatas = new Dictionary<string, Dictionary<string, string>>();
    private List<Dictionary<string, string>> csvLineDatas = new List<Dictionary<string, string>>();
    private string[] headers;
    private string[] comments;

    public CSV(TextAsset asset)
    {
        assetName = asset.name;
        content = asset.text;
        Init(asset);
    }

    public CSV(string assetName, string content)
    {
        this.assetName = assetName;
        this.content = content;
        Init(content);
    }

    public CSV(string assetName, byte[] buffer)
    {
        this.assetName = assetName;
        // Bytes are decoded as UTF-8, so any byte-order mark is checked for again in Init.
        content = Encoding.UTF8.GetString(buffer);
        Init(content);
    }

    void Init(TextAsset asset)
    {
        Init(asset.text);
    }

    void Init(string text)
    {
        // The text is turned back into UTF-8 bytes so its first three bytes can be compared with
        // the UTF-8 byte-order mark.
        var buffer = Encoding.UTF8.GetBytes(text);
        var head = new byte[] { 0xEF, 0xBB, 0xBF };
        // With fewer than three bytes, an error is logged and the tables stay empty.
        if (buffer.Length < 3)
        {
            Debug.LogError("【CSV信息】表结构错误:" + assetName);
            return;
        }
        if (buffer[0] == head[0] &&
            buffer[1] == head[1] &&
            buffer[2] == head[2])
        {
            // The mark is cut off and the rest is decoded again, so the first header cell does not
            // carry it.
            List<byte> tmp = new List<byte>(buffer);
            tmp.RemoveRange(0, head.Length);
            buffer = tmp.ToArray();
            text = Encoding.UTF8.GetString(buffer);
            Debug.Log(string.Format("【CSV信息】文件{0}含有BOM文件头，已自动去除！", assetName));
        }
        List<string[]> lines = ParseCSV(text);
        headers = lines.Count > 0 ? lines[0] : new string[0];                 //第1行为表头
        // With no rows or fewer than two columns, an error is logged and the row tables stay empty.
        if (headers.Length < 2)             //至少定义ID和DES
        {
            Debug.LogError(string.Format("【CSV错误】{0}不是正确的csv文件！CSV文件必须包含至少两列！", assetName));
            return;
        }
        // Fresh tables are made only after the header check passes, so a bad file leaves the empty
        // tables from construction.
        csvDatas = new Dictionary<string, Dictionary<string, string>>();
        csvLineDatas = new List<Dictionary<string, string>>();
        // Starts at 1 to skip the header row.
        for (int i = 1, imax = lines.Count; i < imax; i++)
        {
            string[] line = lines[i];
            if (line == null || line.Length == 0) break;      //行无内容，表示CSV读取已结束
            // A row holding one empty field, such as a line with only an empty quoted value, is
            // skipped.
            if (line.Length == 1 && string.IsNullOrEmpty(line[0])) //检测CSV读取是否已经结束，下一行是否无内容
            {
                continue;
            }
            // A row whose first cell starts with # is treated as a comment and kept out of both
            // tables.
            if (line.Length >= 1 && line[0].StartsWith("#"))      // 跳过注释行
            {
                continue;
            }
            Dictionary<string, string> lineMap = new Dictionary<string, string>();
            // Columns whose header starts with # are left out of the map, and cells missing at the
            // end of a short row become empty strings. Example: headers [ID, #note, Name] and row
            // [7, x] give {ID: "7", Name: ""}.
            for (int n = 0; n < headers.Length; n++)
            {
                string header = headers[n];
                if (!header.StartsWith("#"))                // 跳过头的所有注释
                {
                    string value = "";
                    if (n <= line.Length - 1)
                    {
                        value = line[n];
                    }
                    lineMap[header] = value;
                }
            }
            // The key is the row's own first cell even when the first header is a # column.
            csvDatas[line[0]] = lineMap;
            csvLineDatas.Add(lineMap);
        }
    }

    /// <summary>
    /// 解析csv文件内容
    /// 这个csv文件解析方法是采取读取一整段数据文本再进行解析的方式，
    /// 不同于解析单行数据文本的方式，单次解析读取一行，通常是在递归读取中用于读取某一行数据文本，需要具体情况具体分析
    /// </summary>
    /// <param name="text">CSV文本数据</param>
    /// <param name="separator">分隔符</param>
    /// <returns></returns>
    public static List<string[]> ParseCSV(string text, char separator = ',')
    {
        // A single pass with one flag for being inside quotes. Inside quotes, \" or "" adds a
        // quote and \n adds a newline. A closing quote ends the field and swallows one following
        // separator. Outside quotes, a separator ends the field, CR or LF ends the row, and a
        // quote enters quoted mode anywhere in a field.
        var lines = new List<string[]>();                               //results:解析后的二维数组
        var items = new List<string>();                                 //fields:单行解析的临时数组 
        var stringBuilder = new System.Text.StringBuilder();                //field:单项数据
        var isInQuotes = false;
        for (var i = 0; i < text.Length; i++)
        {
            if (isInQuotes)
            {
                if ((text[i] == '\\' && i + 1 < text.Length && text[i + 1] == '"') ||
                    (text[i] == '"' && i + 1 < text.Length && text[i + 1] == '"'))
                {
                    stringBuilder.Append('"');
                    i++;
                }
                else if (text[i] == '\\' && i + 1 < text.Length && text[i + 1] == 'n')
                {
                    stringBuilder.Append('\n');
                    i++;
                }
                else if (text[i] == '"')
                {
                    items.Add(stringBuilder.ToString());
                    stringBuilder = new System.Text.StringBuilder();
                    isInQuotes = false;
                    if (i + 1 < text.Length && text[i + 1] == separator)
                    {
                        i++;
                    }
                }
                else
                {
                    stringBuilder.Append(text[i]);
                }
            }
            else if (text[i] == '\r' || text[i] == '\n')
            {
                // Only a non-empty field is flushed at a line break, so a trailing empty cell is
                // dropped. For example, "a,b,\n" gives [a, b], and "a,,b" still gives [a, "", b].
                if (stringBuilder.Length > 0)
                {
                    items.Add(stringBuilder.ToString());
                    stringBuilder = new System.Text.StringBuilder();
                }
                // An empty item list adds no row, so CRLF pairs and blank lines produce no empty
                // rows.
                if (items.Count > 0)
                {
                    lines.Add(items.ToArray());
                    items.Clear();
                }
            }
            else if (text[i] == separator)
            {
                items.Add(stringBuilder.ToString());
                stringBuilder = new System.Text.StringBuilder();
            }
            else if (text[i] == '"')
            {
                isInQuotes = true;
            }
            else
            {
                stringBuilder.Append(text[i]);
            }
        }

        // Flushes the last field and row when the text doesn't end with a line break.
        if (stringBuilder.Length > 0)
        {
            items.Add(stringBuilder.ToString());
        }
        if (items.Count > 0)
        {
            lines.Add(items.ToArray());
        }
        return lines;
    }

    public string GetValueByIdAndName(string id, string name)
    {
        var map = GetDataById(id);
        if (map != null)
        {
            // An unknown id returns "", but an unknown column name throws KeyNotFoundException
            // from the dictionary indexer.
            return map[name];
        }
        return "";
    }

    public Dictionary<string, string> GetDataById(string id)
    {
        // Returns null for an id with no row.
        if (!csvDatas.ContainsKey(id)) return null;
        return csvDatas[id];
    }

    public string GetValueByIdAndName(int id, string name)
    {
        // The int is matched as its decimal text, so 7 finds "7" but not "07".
        return GetValueByIdAndName(id.ToString(), name);
    }

    public Dictionary<string, string> GetDataById(int id)
    {
        return GetDataById(id.ToString());
    }

    public Dictionary<string, string> GetDataByLine(int index)
    {
        // Index counts kept data rows only, not the header, comment or blank rows. Out of range
        // throws ArgumentOutOfRangeException.
        return csvLineDatas[index];
    }

    public Dictionary<string, string> GetDataByNameAndValue(string name, string value)
    {
        return GetDataByNameAndValue(new string[] { name }, new string[] { value });
    }

    /// <summary>
    /// Returns the first row in file order whose named columns all equal the paired values. Names
    /// and values are paired by index. An empty names array never matches, because correct stays
    /// false, and an unknown column throws.
    /// </summary>
    public Dictionary<string, string> GetDataByNameAndValue(string[] names, string[] values)
    {
        foreach (var map in csvLineDatas)
        {
            var len = names.Length;
            bool correct = false;
            for (int i = 0; i < len; i++)
            {
                var name = names[i];
                var value = values[i];
                if (map[name] != value)
                {
                    correct = false;
                    break;
                }
                correct = true;
            }
            if (correct) return map;
        }
        return null;
    }

    public List<Dictionary<string, string>> LineDatas
    {
        // Returns the internal list itself, so changes by callers affect later lookups.
        get
        {
            return csvLineDatas;
        }
    }

    public Dictionary<string, Dictionary<string, string>> Datas
    {
        get
        {
            return csvDatas;
        }
    }

    // 表长度
    public int Count
    {
        // Number of kept data rows, which excludes the header and skipped rows.
        get
        {
            return LineDatas.Count;
        }
    }

    // 表头
    public string[] Headers
    {
        // Includes # columns. Stays null when the text was under three bytes.
        get
        {
            return headers;
        }
    }

    // 注释行
    public string[] Comments
    {
        get
        {
            return comments;
        }
    }

    // 原始文本
    public string Content
    {
        get
        {
            return content;
        }
    }

    public string AssetName
    {
        get
        {
            return assetName;
        }
    }
}
