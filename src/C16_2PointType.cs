/// <summary>
/// What occupies a cell of the C16_2 grid; None is an empty cell.
/// </summary>
public enum C16_2PointType
{
	None,
	Line,
	Shoot,
	Lock,
	Horn
}
