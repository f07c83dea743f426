/*
 * Draggable ship whose drop is resolved by InstanceExample instead of by DragItemSample's area
 * check.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ShipItemExample : DragItemSample
{
    public InstanceExample example;

    protected override void DragEnd(GameObject from, GameObject to)
    {
        if (example != null)
        {
            example.OnDragEnd(this);
        }
    }

}
