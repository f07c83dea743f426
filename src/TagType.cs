/// <summary>
/// Shop tag of a product; the value is the "tag" column of Config/product.csv.
/// </summary>
public enum TagType
{
	None = 0
}
