using UnityEngine;

/// <summary>
/// Drags this object with the finger in world space. On release the first 2D collider under the
/// finger that is not this object (or one of its children) is the drop target, or null.
/// </summary>
public class EgoDragAndDrop : EgoDragInput
{
	private Vector3 grabOffset;

	protected override void OnDragBeginHandle(Vector2 fingerPos, Vector2 startPos)
	{
		base.OnDragBeginHandle(fingerPos, startPos);
		// The grab point stays under the finger instead of the object jumping to its centre.
		grabOffset = transform.position - GetWorldPos(fingerPos);
		DragBegin(gameObject);
	}

	protected override void OnDragMoveHandle(Vector2 fingerPos, Vector2 delta)
	{
		base.OnDragMoveHandle(fingerPos, delta);
		Vector3 pos = GetWorldPos(fingerPos) + grabOffset;
		pos.z = transform.position.z;
		transform.position = pos;
	}

	protected override void OnDragEndHandle(Vector2 fingerPos)
	{
		base.OnDragEndHandle(fingerPos);
		GameObject to = null;
		foreach (GameObject pick in EgoTool.PickObjects2D(fingerPos))
		{
			if (!IsSelf(pick.transform))
			{
				to = pick;
				break;
			}
		}
		DragEnd(gameObject, to);
	}

	private bool IsSelf(Transform t)
	{
		while (t != null && t != transform)
		{
			t = t.parent;
		}
		return t != null;
	}

	protected virtual void DragBegin(GameObject from)
	{
	}

	/// <summary>
	/// to is null when the drop lands on nothing.
	/// </summary>
	protected virtual void DragEnd(GameObject from, GameObject to)
	{
	}
}
