/*
 * Turns a drag into per-frame vertical deltas and signals when the press ends.
 */
using UnityEngine;

public class NumberRollInput: TouchInput
{
    public FlostEvent OnDragChangeAction;
    public UnityEngine.Events.UnityEvent OnDragUpAction;

    Vector2 lastPosition;

	protected override void OnDrag(Vector2 vector2)
	{
		base.OnDrag(vector2);
        
	    // The delta equals current y minus last y; moving from 2.0 to 2.5 sends +0.5.
	    OnDragChangeAction.Invoke(-(lastPosition - vector2).y);

        lastPosition = vector2;
	}

    public override void OnPointerUp(UnityEngine.EventSystems.PointerEventData eventData)
    {
        base.OnPointerUp(eventData);

        OnDragUpAction.Invoke();
    }

    protected override void OnDragStart(Vector2 vector2)
	{
		base.OnDragStart(vector2);

	    // Seeding the position here means the first delta is measured from where the drag began.
	    lastPosition = vector2;
	}
}
