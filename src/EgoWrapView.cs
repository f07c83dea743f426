/*
 * Describes a clipping rectangle in this transform's local space and notifies listeners when it
 * moves. Moving the view through LocalPosition sets the clip offset to the negated position. Any
 * offset change larger than 0.001 on either axis fires onClipMove. WorldCorners turns offset,
 * centre and size into four world-space corners.
 */
using UnityEngine;

public class EgoWrapView: BaseObject
{
	public delegate void OnClippingMoved (EgoWrapView view);

	public Vector2 clipOffset = Vector2.zero;
	public Vector2 clipCenter = Vector2.zero;
	public Vector2 clipSize = new Vector2(2f, 2f);

	/// <summary>
	/// Static, so every view fills this same array. A returned array is overwritten by the next
	/// WorldCorners read on any view.
	/// </summary>
	private static Vector3[] mCorners = new Vector3[4];

	public OnClippingMoved onClipMove;

	/// <summary>
	/// Current offset of the panel that's moving the content.
	/// </summary>

	public Vector2 ClipOffset
	{
		get
		{
			return clipOffset;
		}
		set
		{
			// Changes of 0.001 or less on both axes are ignored and fire no callback.
			if(Mathf.Abs(clipOffset.x - value.x) > 0.001f ||
			   Mathf.Abs(clipOffset.y - value.y) > 0.001f)
			{
				clipOffset = value;
				if(onClipMove != null)
				{
					onClipMove(this);
				}
			}
		}
	}

	/// <summary>
	/// Bounds of the clipped area, in world space.
	/// </summary>
	
	public Vector3[] WorldCorners
	{
		get
		{
			// Example: offset and centre at zero with size (2, 2) give corners from (-1, -1) to
			// (1, 1). They are ordered bottom-left, top-left, top-right, bottom-right.
			float x0 = clipOffset.x + clipCenter.x - 0.5f * clipSize.x;
			float y0 = clipOffset.y + clipCenter.y - 0.5f * clipSize.y;
			float x1 = x0 + clipSize.x;
			float y1 = y0 + clipSize.y;

			Transform wt = transform;
			mCorners[0] = wt.TransformPoint(x0, y0, 0f);
			mCorners[1] = wt.TransformPoint(x0, y1, 0f);
			mCorners[2] = wt.TransformPoint(x1, y1, 0f);
			mCorners[3] = wt.TransformPoint(x1, y0, 0f);
			return mCorners;
		}
	}

	public Vector3 LocalPosition
	{
		get {
			return transform.localPosition;
		}
		set {
			if(transform.localPosition != value) 
			{
				transform.localPosition = value;
				// The offset mirrors the position, so moving the view +1 on x gives a clip offset
				// of -1.
				ClipOffset = -transform.localPosition;
			}
		}
	}
}
