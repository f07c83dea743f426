/*
 * Raises the OnHitEvent UnityEvent whenever the touch click handler runs.
 */
using UnityEngine;
using UnityEngine.Events;

public class HitUpEvent : TouchInput
{

    public UnityEvent OnHitEvent;

    protected override void OnClick(Vector2 point)
    {
        OnHitEvent.Invoke();
    }

}
