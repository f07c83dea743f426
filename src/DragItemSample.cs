/*
 * Draggable item that remembers where a drag began; on drop it moves into an accepting
 * DragAreaSample or returns to that start point.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class DragItemSample : EgoDragAndDrop 
{
    private Vector3 cachePos;
    private DragAreaSample owner;

    protected override void DragBegin(GameObject from)
    {
        base.DragBegin(from);
        cachePos = transform.position;
    }

    protected override void DragEnd(GameObject from, GameObject to)
    {
        base.DragEnd(from, to);
        if(to != null)
        {
            DragAreaSample area = to.GetComponent<DragAreaSample>();
            if(area != null && area.IsAllowIn())
            {
                area.MoveIn(this);
            }
            else
            {
                ResetPos();
            }
        }
        else
        {
            ResetPos();
        }
    }

    public void ResetPos()
    {
        transform.position = cachePos;
    }

    public void SetOwner(DragAreaSample area)
    {
        owner = area;
        // The position goes through Vector2, so z becomes 0. The anchor is used when set,
        // otherwise the area's own position.
        Vector2 pos = area.putAnchor != null ? area.putAnchor.position : area.transform.position;
        transform.position = pos;
    }

    public void MoveOut()
    {
        // Clears only this side. The area's MoveOut calls this, so it must not call back into the
        // area.
        owner = null;
    }

    public void OwnerMoveOut()
    {
        if(owner != null)
        {
            owner.MoveOut();
            owner = null;
        }
    }

}
