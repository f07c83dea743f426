/*
 * Swipe input that fires up or down once per press when the finger moves more than three units
 * above or below the object, and re-arms on release.
 */
using UnityEngine;
using DG.Tweening;
using System;

[Serializable]
public class FlostEvent : UnityEngine.Events.UnityEvent<float> { }

public class Input_15_2 : TouchInput
{
    public UnityEngine.Events.UnityEvent up, down;
    public UnityEngine.Events.UnityEvent resetEvent;
    /// <summary>
    /// True while armed; cleared after the first up or down, so later drags in the same press do
    /// nothing and skip base.OnDrag.
    /// </summary>
    bool reset = true;

    protected override void OnDrag(Vector2 posi)
    {
        if (!reset)
        {
            return;
        }
        base.OnDrag(posi);
        float offset = 3;
        // With the object at y 0, y 3.5 fires up, y -3.5 fires down, and anything within ±3 fires
        // nothing.
        if (posi.y > this.transform.position.y + offset)
        {
            up.Invoke();
            reset = false;
            Debug.Log("up");
        }
        else if (posi.y < this.transform.position.y - offset)
        {
            down.Invoke();
            reset = false;
            Debug.Log("down");
        }
    }

    public override void OnPointerUp(UnityEngine.EventSystems.PointerEventData eventData)
    {
        base.OnPointerUp(eventData);
        reset = true;
        resetEvent.Invoke();
    }
}
