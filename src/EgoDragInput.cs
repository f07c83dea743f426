using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Turns the drag events into begin/move/end hooks with screen positions; subclasses convert
/// them with GetWorldPos.
/// </summary>
public class EgoDragInput : EgoUIInput, IBeginDragHandler, IDragHandler, IEndDragHandler
{
	public virtual void OnBeginDrag(PointerEventData eventData)
	{
		OnDragBeginHandle(eventData.position, eventData.pressPosition);
	}

	public virtual void OnDrag(PointerEventData eventData)
	{
		OnDragMoveHandle(eventData.position, eventData.delta);
	}

	public virtual void OnEndDrag(PointerEventData eventData)
	{
		OnDragEndHandle(eventData.position);
	}

	/// <summary>
	/// fingerPos is where the drag was recognised, startPos where the press began.
	/// </summary>
	protected virtual void OnDragBeginHandle(Vector2 fingerPos, Vector2 startPos)
	{
	}

	/// <summary>
	/// delta is the screen movement since the previous drag event.
	/// </summary>
	protected virtual void OnDragMoveHandle(Vector2 fingerPos, Vector2 delta)
	{
	}

	protected virtual void OnDragEndHandle(Vector2 fingerPos)
	{
	}
}
