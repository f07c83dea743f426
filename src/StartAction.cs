/*
 * Invokes a UnityEvent set in the inspector once, from the object's start step.
 */
using UnityEngine;
using UnityEngine.Events;

public class StartAction : BaseObject
{
    public UnityEvent startAction;

    protected override void OnStart()
    {
        base.OnStart();
        startAction?.Invoke();
    }
}
