/*
 * Runs the base drag handling, then forwards each drag event to OnDragHandle when one is set.
 */
using System;
using UnityEngine.EventSystems;

public class C16_2ChromatronixTouchInput : TouchInput
{
    public Action<PointerEventData> OnDragHandle;

    public override void OnDrag(PointerEventData eventData)
    {
        base.OnDrag(eventData);
        OnDragHandle?.Invoke(eventData);
    }
}
