/// <summary>
/// Tile kind of the CC33_1 hex puzzle; an answer matches when each answer point holds a tile of its
/// kind.
/// </summary>
public enum CC33_1LightItemType
{
	None,
	Light,
	Dark
}
