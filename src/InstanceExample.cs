/*
 * Resolves where a dropped ship lands. The grid index under its position picks a slot, and the
 * ship moves in only if the index is inside the grid and the slot accepts it; otherwise it returns
 * to its start.
 */
using UnityEngine;

public class InstanceExample : BaseObject
{

    public ShipInstaceList shipInstanceList;

    public void OnDragEnd(ShipItemExample shipItem)
    {
        EgoPoint2 index = shipInstanceList.GetIndexByPosition(shipItem.transform.position);
        Debug.Log("当前触发索引：" + index);
        if (shipInstanceList.CheckOutSide(index))
        {
            shipItem.ResetPos();
            return;
        }
        DragAreaSample area = shipInstanceList.GetGameObject(index);
        if (area != null && area.IsAllowIn())
        {
            area.MoveIn(shipItem);
        }
        else
        {
            shipItem.ResetPos();
        }
    }

}
