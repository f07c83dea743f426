/*
 * Drags an EgoWrapView by the finger along one axis. At drag start it stores the finger's world
 * position and the view's local position. Each move sets the view to that start position plus the
 * finger's total world offset, with the other axis zeroed. Subclasses can react through the two
 * virtual hooks.
 */
using UnityEngine;

public class EgoWrapDragArea : EgoDragInput
{
	public enum Movement
	{
		Horizontal = 0,
		Vertical = 1,
	}

	public Movement movement;
	public EgoWrapView wrapView;

	private Vector3 cacheDragPos;
	private Vector3 cacheWrapPos;

	protected override void OnDragBeginHandle(Vector2 fingerPos, Vector2 startPos)
	{
		base.OnDragBeginHandle(fingerPos, startPos);

		cacheDragPos = GetWorldPos(fingerPos);
		if(wrapView != null)
		{
			cacheWrapPos = wrapView.LocalPosition;
		}
		WrapDragBegin();
	}

	protected override void OnDragMoveHandle (Vector2 fingerPos, Vector2 delta)
	{
		base.OnDragMoveHandle (fingerPos, delta);

		// The offset is measured from the drag start, not per frame, so rounding does not build up
		// over a long drag.
		Vector3 offset = GetWorldPos(fingerPos) - cacheDragPos;
		switch(movement)
		{
		case Movement.Horizontal: 
			offset.y = 0;
			break;
		case Movement.Vertical:
			offset.x = 0;
			break;
		}

		if(wrapView != null)
		{
			// Setting LocalPosition also updates the view's clip offset, which re-wraps attached
			// content.
			wrapView.LocalPosition = cacheWrapPos + offset;
		}

		// The offset is passed as a Vector2, so its z is dropped.
		WrapDragMove(offset);
	}

	protected virtual void WrapDragBegin()
	{

	}

	protected virtual void WrapDragMove(Vector2 movePos)
	{

	}
}
