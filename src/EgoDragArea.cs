using UnityEngine;

/// <summary>
/// A drag surface with a bounding rectangle in world units, placed relative to this object's
/// position. A rectangle with no width or height restricts nothing.
/// </summary>
public class EgoDragArea : EgoDragInput
{
	/// <summary>
	/// x/y are the lower-left corner as an offset from transform.position.
	/// </summary>
	public Rect restrictRect;

	/// <summary>
	/// Clamps a world point into the rectangle in place.
	/// </summary>
	protected void RestricInRect(ref Vector2 pos)
	{
		if (restrictRect.width <= 0 || restrictRect.height <= 0)
		{
			return;
		}
		Vector2 origin = transform.position;
		float xMin = origin.x + restrictRect.xMin;
		float yMin = origin.y + restrictRect.yMin;
		pos.x = Mathf.Clamp(pos.x, xMin, xMin + restrictRect.width);
		pos.y = Mathf.Clamp(pos.y, yMin, yMin + restrictRect.height);
	}
}
