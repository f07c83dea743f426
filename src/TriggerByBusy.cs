/*
 * Each turn on checks a BusyTrigger and invokes afterHandles if it is busy, meaning its last
 * completed handler was a turn on, or beforeHandles otherwise.
 */
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// 一个按照忙逻辑触发的触发器
/// </summary>
public class TriggerByBusy : TriggerObject {
    [Header("属性")]
	public BusyTrigger busyTrigger;
    public UnityEvent beforeHandles;
    public UnityEvent afterHandles;

    protected override void OnAwake() {
        base.OnAwake();
        multiTurnOn = true;
    }

    protected override void TurnOnHandle()
    {
        base.TurnOnHandle();
        if (busyTrigger.IsBusy)
        {
            afterHandles.Invoke();
        }
        else
        {
            beforeHandles.Invoke();
        }
    }
}
