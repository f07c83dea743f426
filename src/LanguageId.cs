/// <summary>
/// Game languages. None (0) is what an empty save reads and means "detect from the device". The
/// ten languages are 1001-1010 in the order the options screen cycles through them; the numbers
/// are the ids of the rows of Resources/Config/language.csv.
/// </summary>
public enum LanguageId
{
    None = 0,
    English = 1001,
    Chinese = 1002,
    French = 1003,
    Japanese = 1004,
    Portuguese = 1005,
    German = 1006,
    Traditional = 1007,
    Spanish = 1008,
    Russian = 1009,
    Korean = 1010,
}
