/*
 * Raises OnHitEvent on a click, or from code through Invoke.
 */
using UnityEngine;
using UnityEngine.Events;

public class HitDownEvent : TouchInput
{

    public UnityEvent OnHitEvent;
    protected override void OnClick(Vector2 point)
    {
        Invoke();
    }
    public void Invoke()
    {
        OnHitEvent.Invoke();
    }



}
