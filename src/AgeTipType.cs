/// <summary>
/// Age rating shown by the age-tip button. The value indexes AgeTipButton.icons, so the icons follow
/// this order.
/// </summary>
public enum AgeTipType
{
	None,
	Age8,
	Age12,
	Age16
}
