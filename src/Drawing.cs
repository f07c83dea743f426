using UnityEngine;

/// <summary>
/// Round brush that paints into a texture's pixels (positions in pixels, row 0 at the bottom). The
/// caller calls Apply. Color.clear erases.
/// </summary>
public static class Drawing
{
	/// <summary>
	/// One dab of the brush at pos.
	/// </summary>
	public static Texture2D Paint(Vector2 pos, float rad, Color col, float hardness, Texture2D tex)
	{
		return PaintLine(pos, pos, rad, col, hardness, tex);
	}

	/// <summary>
	/// Paints every pixel within rad of the segment from..to. The brush is solid in the middle and
	/// fades at the rim: strength = (rad - distance) / rad * hardness, clamped to 0..1, so a large
	/// hardness gives a hard edge. Each pixel moves towards col by that strength.
	/// </summary>
	public static Texture2D PaintLine(Vector2 from, Vector2 to, float rad, Color col, float hardness, Texture2D tex)
	{
		if (tex == null || rad <= 0f)
		{
			return tex;
		}
		int xMin = Mathf.Max(0, Mathf.FloorToInt(Mathf.Min(from.x, to.x) - rad));
		int xMax = Mathf.Min(tex.width - 1, Mathf.CeilToInt(Mathf.Max(from.x, to.x) + rad));
		int yMin = Mathf.Max(0, Mathf.FloorToInt(Mathf.Min(from.y, to.y) - rad));
		int yMax = Mathf.Min(tex.height - 1, Mathf.CeilToInt(Mathf.Max(from.y, to.y) + rad));
		float lineX = to.x - from.x;
		float lineY = to.y - from.y;
		float lengthSqr = lineX * lineX + lineY * lineY;
		for (int y = yMin; y <= yMax; y++)
		{
			for (int x = xMin; x <= xMax; x++)
			{
				// Distance from the pixel to the nearest point of the segment.
				float t = lengthSqr > 0f ? Mathf.Clamp01(((x - from.x) * lineX + (y - from.y) * lineY) / lengthSqr) : 0f;
				float dx = x - (from.x + lineX * t);
				float dy = y - (from.y + lineY * t);
				float distance = Mathf.Sqrt(dx * dx + dy * dy);
				if (distance > rad)
				{
					continue;
				}
				float strength = Mathf.Clamp01((rad - distance) / rad * hardness);
				tex.SetPixel(x, y, Color.Lerp(tex.GetPixel(x, y), col, strength));
			}
		}
		return tex;
	}
}
