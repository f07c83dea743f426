/// <summary>
/// One row of a dialog table. inited is false only for the default value of a missing row.
/// </summary>
public struct DialogVO
{
    public bool inited;
    public string id;
    public string dialog;
}
