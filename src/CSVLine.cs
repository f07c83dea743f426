using System.Collections.Generic;

/// <summary>
/// One row of a CSV table. A missing column or an empty cell reads as "" or 0.
/// </summary>
public class CSVLine
{
    private Dictionary<string, string> data;

    public CSVLine(Dictionary<string, string> data)
    {
        this.data = data;
    }

    public string GetString(string name)
    {
        string value;
        if (data != null && data.TryGetValue(name, out value) && value != null)
        {
            return value;
        }
        return "";
    }

    public int GetInt(string name)
    {
        int value;
        if (int.TryParse(GetString(name).Trim(), out value))
        {
            return value;
        }
        return 0;
    }
}
