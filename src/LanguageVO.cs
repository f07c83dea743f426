/// <summary>
/// One row of Config/language.csv: file names the dialog table under Config/ and name is shown
/// in the options screen.
/// </summary>
public struct LanguageVO
{
    public bool inited;
    public string id;
    public string file;
    public LanguageId languageId;
    public string name;
}
