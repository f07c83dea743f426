/*
 * Turns drags into roll input. Drag size changes go to the RollObject, releasing the pointer tells
 * it the roll ended, and its Last and Next events are re-raised as the lastAction and nextAction
 * UnityEvents. It subscribes in OnStart and unsubscribes in OnDestroy.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;

public class DragRollObject_22_1:TouchInput {
    public UnityEvent nextAction;
    public UnityEvent lastAction;
    public RollObject rollObject;
    DynamicObject dynamicObject;
    protected override void OnStart () {
        base.OnStart ();
        rollObject.OnRollObjectEvent += RollObject_OnRollObjectEvent;
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        rollObject.OnRollObjectEvent -= RollObject_OnRollObjectEvent;
    }

    void RollObject_OnRollObjectEvent (RollObject.RollObjectEventType eventType) {
        // Event types other than Last and Next are ignored.
        switch (eventType){
            case RollObject.RollObjectEventType.Last:
                lastAction.Invoke();
                break;
            case RollObject.RollObjectEventType.Next:
                nextAction.Invoke();
                break;
        }
    }

    protected override void OnDragChange (Vector2 size) {
        base.OnDragChange (size);
        rollObject.AddSize(size);
    }
    public override void OnPointerUp (PointerEventData eventData) {
        base.OnPointerUp (eventData);
        rollObject.OnEnd();
    }
    protected override void OnAwake () {
        base.OnAwake ();
        dynamicObject = GetComponent<DynamicObject> ();
    }
}
