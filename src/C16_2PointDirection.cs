/// <summary>
/// Grid directions of the C16_2 light puzzle (Donw is down).
/// </summary>
public enum C16_2PointDirection
{
	None,
	Up,
	Donw,
	Left,
	Right
}
