/// <summary>
/// Gamepad controls: the left stick (Left*), the right stick (Right*), face buttons and shoulders.
/// </summary>
public enum PlatformButton
{
	LeftUp,
	LeftDown,
	LeftLeft,
	LeftRight,
	RightUp,
	RightDown,
	RightLeft,
	RightRight,
	A,
	B,
	X,
	L1,
	R1,
	L2,
	R2
}
