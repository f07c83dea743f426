using System.Collections.Generic;

/// <summary>
/// A CSV table turned into values of T, keyed by the key each row's handler gives. Rows with an
/// empty key are skipped; for a repeated key, the last row wins.
/// </summary>
public class CSVData<T>
{
    public delegate T InitHandle(CSVLine line, out string key);

    public Dictionary<string, T> ItemList = new Dictionary<string, T>();

    /// <summary>
    /// Replaces the table's content with the rows of csv, in file order.
    /// </summary>
    public void InitCSV(CSV csv, InitHandle handle)
    {
        ItemList.Clear();
        int count = csv.Count;
        for (int index = 0; index < count; index++)
        {
            string key;
            T value = handle(new CSVLine(csv.GetDataByLine(index)), out key);
            if (!string.IsNullOrEmpty(key))
            {
                ItemList[key] = value;
            }
        }
    }

    /// <summary>
    /// An absent key gives default(T).
    /// </summary>
    public T GetDataBy(string key)
    {
        T value;
        if (key != null && ItemList.TryGetValue(key, out value))
        {
            return value;
        }
        return default(T);
    }
}
