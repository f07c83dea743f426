/*
 * Turns pointer events into world-space drag and click hooks for subclasses. A press records the
 * start point, and each drag move reports only the vertical change since the previous point.
 * Clicks reach OnClick only while GameController.OpenSceneInput is set.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class TouchInput : EgoDragInput
{
    Vector2 lastPoint;
    public Vector2 LastPoint { get => lastPoint; set => lastPoint = value; }

    protected override void OnAwake()
    {
        base.OnAwake();

        NameToLayerUI(gameObject);
    }

    public static void NameToLayerUI(GameObject obj)
    {
        obj.layer = LayerMask.NameToLayer("UI");
    }

    public override void OnPointerDown(PointerEventData eventData)
    {
        base.OnPointerDown(eventData);
        OnDragStart(GetWorldPos(eventData.position));
    }

    public override void OnPointerUp(PointerEventData eventData)
    {
        base.OnPointerUp(eventData);
    }

    protected override void OnDragMoveHandle(Vector2 fingerPos, Vector2 delta)
    {
        base.OnDragMoveHandle(fingerPos, delta);
        OnDrag(GetWorldPos(fingerPos));
    }

    protected override void OnDragEndHandle(Vector2 fingerPos)
    {
        base.OnDragEndHandle(fingerPos);
        OnDragEnd(GetWorldPos(fingerPos));
    }

    public override void OnPointerClick(PointerEventData eventData)
    {
        base.OnPointerClick(eventData);

        if (GameController.OpenSceneInput)
        {
            // The click uses the world position of the press raycast, not the screen position.
            OnClick(GetWorldPos(eventData.pointerPressRaycast.worldPosition));
        }

    }

    protected virtual void OnDrag(Vector2 point)
    {
        // Only y is used: a move from y 2 to y 2.5 gives (0, 0.5). LastPoint must already have
        // been set by OnDragStart.
        Vector3 chagneSize = (point.y - LastPoint.y) * Vector3.up;
        OnDragChange(chagneSize);
        lastPoint = point;
    }

    protected virtual void OnDragStart(Vector2 point)
    {
        lastPoint = point;
    }

    protected virtual void OnDragEnd(Vector2 point)
    {

    }

    protected virtual void OnClick(Vector2 point)
    {

    }

    protected virtual void OnDragChange(Vector2 size)
    {

    }
}
