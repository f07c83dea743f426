/*
 * Forwards pointer click, press and release events to three serialized handler lists. Each list
 * runs only when the event comes from the left mouse button, after the base input class has
 * handled the event.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections.Generic;

public class ClickArea : EgoUIInput
{
    [HideInInspector]
    public List<EventDelegate> clickHandles = new List<EventDelegate>();
    [HideInInspector]
    public List<EventDelegate> pressHandles = new List<EventDelegate>();
    [HideInInspector]
    public List<EventDelegate> releaseHandles = new List<EventDelegate>();

    public override void OnPointerClick(PointerEventData eventData)
    {
        // The base handler runs first, so base-class behaviour happens for every button. Only the
        // delegate lists are filtered to the left button.
        base.OnPointerClick(eventData);

        if (IsLeftMouse(eventData))
        {
            EventDelegate.Execute(clickHandles);
        }
    }

    public override void OnPointerDown(PointerEventData eventData)
    {
        base.OnPointerDown(eventData);
        if (IsLeftMouse(eventData))
        {
            EventDelegate.Execute(pressHandles);
        }
    }

    public override void OnPointerUp(PointerEventData eventData)
    {
        base.OnPointerUp(eventData);
        if (IsLeftMouse(eventData))
        {
            EventDelegate.Execute(releaseHandles);
        }
    }
}
