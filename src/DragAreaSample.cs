/*
 * Drop slot that holds at most one DragItemSample. Forbidden slots reject every item, and AirPort
 * slots accept one only while they are empty.
 */
using UnityEngine;

public class DragAreaSample : BaseObject
{
    public enum AreaType
    {
        AirPort,
        Forbidden
    }
    public AreaType areaType;
    public TextMesh textMesh;
    public Transform putAnchor;
    private DragItemSample inItem;

    public void UpdateProperty()
    {
        textMesh.text = areaType == AreaType.AirPort ? "飞机场" : "禁停区";
    }

    public bool IsAllowIn()
    {
        if(areaType == AreaType.Forbidden)
        {
            return false;
        }
        if(!IsEmpty())
        {
            return false;
        }
        return true;
    }

    public void MoveIn(DragItemSample item)
    {
        if(!IsAllowIn())
        {
            return;
        }
        // Detaches the item from its previous slot first, so that slot is emptied before this one
        // takes the item and snaps it to its anchor.
        item.OwnerMoveOut();
        inItem = item;
        inItem.SetOwner(this);
    }

    public void MoveOut()
    {
        if(inItem != null)
        {
            inItem.MoveOut();
            inItem = null;
        }
    }

    public bool IsEmpty()
    {
        if(inItem != null)
        {
            return false;
        }
        return true;
    }

}
