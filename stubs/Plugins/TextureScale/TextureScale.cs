// Stand-in for TextureScale (community script that resizes a Texture2D in place).
using UnityEngine;

/// <summary>Resizes a texture's pixels in place (Point: nearest pixel; Bilinear: blend of the four nearest) and applies them.</summary>
public static class TextureScale
{
	public static void Point(Texture2D tex, int newWidth, int newHeight) => Scale(tex, newWidth, newHeight, false);

	public static void Bilinear(Texture2D tex, int newWidth, int newHeight) => Scale(tex, newWidth, newHeight, true);

	static void Scale(Texture2D tex, int newWidth, int newHeight, bool bilinear)
	{
		int w = tex.width, h = tex.height;
		Color[] src = tex.GetPixels();
		var dst = new Color[newWidth * newHeight];
		float ratioX = (float)w / newWidth, ratioY = (float)h / newHeight;
		for (int y = 0; y < newHeight; y++)
		{
			for (int x = 0; x < newWidth; x++)
			{
				if (!bilinear)
				{
					dst[y * newWidth + x] = src[(int)(y * ratioY) * w + (int)(x * ratioX)];
					continue;
				}
				// Sample centres map back to source coordinates; edges clamp.
				float sx = Mathf.Clamp((x + 0.5f) * ratioX - 0.5f, 0, w - 1), sy = Mathf.Clamp((y + 0.5f) * ratioY - 0.5f, 0, h - 1);
				int x0 = (int)sx, y0 = (int)sy, x1 = Mathf.Min(x0 + 1, w - 1), y1 = Mathf.Min(y0 + 1, h - 1);
				float fx = sx - x0, fy = sy - y0;
				Color bottom = Color.Lerp(src[y0 * w + x0], src[y0 * w + x1], fx);
				Color top = Color.Lerp(src[y1 * w + x0], src[y1 * w + x1], fx);
				dst[y * newWidth + x] = Color.Lerp(bottom, top, fy);
			}
		}
		tex.Resize(newWidth, newHeight);
		tex.SetPixels(dst);
		tex.Apply();
	}
}
