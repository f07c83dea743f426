/*
 * Raises the down and up UnityEvents on pointer press and release, each after the base TouchInput
 * handler.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
public class HitInput : TouchInput
{

    public UnityEvent down;
    public UnityEvent up;
    public override void OnPointerDown(PointerEventData eventData)
    {
        base.OnPointerDown(eventData);
        down.Invoke();
    }

    public override void OnPointerUp(PointerEventData eventData)
    {
        base.OnPointerUp(eventData);
        up.Invoke();
    }


}
