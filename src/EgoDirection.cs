/// <summary>
/// The four navigation directions; none (the default) means no direction.
/// </summary>
public enum EgoDirection
{
	none = 0,
	left = 1,
	right = 2,
	up = 3,
	down = 4,
}
