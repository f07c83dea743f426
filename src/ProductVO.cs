/// <summary>
/// Product configuration record holding per-store ids, price, count, tag and display text ids;
/// ActiveProductId returns androidId.
/// </summary>
public struct ProductVO
{
    public bool inited;
    public string id;
    public int count;
    public int price;
    public DialogId itemName;
    public DialogId itemDesc;
    public string iosId;
    public string googleId;
    public string androidId;
    public TagType tagType;

    public string ActiveProductId
    {
        get
        {
            return androidId;
        }
    }
}
