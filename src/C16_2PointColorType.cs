/// <summary>
/// Beam colours of the C16_2 puzzle; C16_2Chromatronix handles exactly these three.
/// </summary>
public enum C16_2PointColorType
{
	White,
	Green,
	Red
}
