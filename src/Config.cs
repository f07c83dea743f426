/// <summary>
/// Holds app constants: the version, the first level id, and hint support, which is always off.
/// </summary>
public class Config
{
    public const string version = "1.0.0";
    public const string FIRST_LEVEL = "1-00";
    public static bool SupportHint
    {
        get {
            return false;
        }
    }
}
