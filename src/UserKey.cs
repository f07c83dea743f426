/// <summary>
/// Save keys of UserData; the member names (ToString) are the keys.
/// </summary>
public enum UserKey
{
    CurrentLanguage,
    CurrentLevel,
    HasData,
    RandomSeed,
}
