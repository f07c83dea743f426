using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Base of pointer input on one object: click, press and release hooks for subclasses, plus the
/// left-button test and the screen-to-world conversion they share.
/// </summary>
public class EgoUIInput : BaseObject, IPointerClickHandler, IPointerDownHandler, IPointerUpHandler
{
	public virtual void OnPointerClick(PointerEventData eventData)
	{
	}

	public virtual void OnPointerDown(PointerEventData eventData)
	{
	}

	public virtual void OnPointerUp(PointerEventData eventData)
	{
	}

	/// <summary>
	/// Touches report the left button too.
	/// </summary>
	protected bool IsLeftMouse(PointerEventData eventData)
	{
		return eventData.button == PointerEventData.InputButton.Left;
	}

	/// <summary>
	/// The point on the plane z = 0 under a screen position, seen by the main camera.
	/// </summary>
	protected Vector3 GetWorldPos(Vector2 screenPos)
	{
		return EgoTool.ScreenToWorldPos(screenPos);
	}
}
