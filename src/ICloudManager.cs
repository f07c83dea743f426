/// <summary>
/// Exposes static iCloud storage calls that do nothing: IcloudAllowd is always false, saving and
/// deleting are empty, HasDataFromICloud returns false and GetDataFromICloud returns an empty
/// string rather than the given default.
/// </summary>
public class ICloudManager
{
    public static bool IcloudAllowd
    {
        get
        {
            return false;
        }
    }

    public static void InitICloud(string goName, string changeHandle)
    {
    }

    public static void SaveDataToICloud(string key, string value)
    {
    }

    public static bool HasDataFromICloud(string key)
    {
        return false;
    }

    public static string GetDataFromICloud(string key, string defaultValue)
    {
        return "";
    }

    public static void DeleteDataFromICloud(string key)
    {
    }
}
