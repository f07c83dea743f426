/*
 * Makes a shoot point draggable: drags from its touch input are relayed to the grid owner's
 * callback. After an accepted move, the point eases toward its new cell each frame.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class C16_2ChromatronixShootPoint : C16_2LinkPoint
{
    public OnShootPointDragAct onShootPointDragHandle;

    public C16_2ChromatronixTouchInput touchInput;

    private Vector2 targetPoint;

    protected override void OnAwake()
    {
        base.OnAwake();
        touchInput.OnDragHandle = OnDrag;
        // Starting the target at the current position keeps the point from jumping on its first
        // frame.
        targetPoint = transform.localPosition;
    }

    public void OnDrag(PointerEventData eventData)
    {
        onShootPointDragHandle?.Invoke(this, eventData);
    }

    public void MoveToPoint(Vector2 spacing)
    {
        // Converts the current grid cell to a local position; the movement itself happens in
        // Update.
        targetPoint = new Vector2(this.point.x * spacing.x, point.y * spacing.y);
    }

    public override C16_2PointType GetPointType()
    {
        return C16_2PointType.Shoot;
    }

    void Update()
    {
        // Covers a fraction of the remaining distance each frame, proportional to frame time, so
        // the motion slows as it arrives.
        transform.localPosition = Vector2.Lerp(transform.localPosition, targetPoint, Time.deltaTime * 20);
    }
}
