/*
 * Grid of StateF0A cells that applies itemTypes in creation order, tracking the full head cell and
 * the count of non-disabled cells.
 */
using UnityEngine;

public class ItemListF0A : EgoInstanceList<StateF0A>
{
    public StateF0A.ItemType[] itemTypes;
    public StateF0A HeadItem
    {
        get
        {
            return headItem;
        }
    }
    public int EmptyCount
    {
        get
        {
            return emptyCount;
        }
    }

    private StateF0A headItem;
    private int index;
    private int emptyCount;

    protected override void ReadyCreat()
    {
        base.ReadyCreat();
        // The counters reset before each rebuild, so the type array is applied from its first
        // entry again.
        index = 0;
        emptyCount = 0;
        headItem = null;
    }

    protected override void CreatComplete()
    {
        base.CreatComplete();
    }

    public override void SetGameObject(GameObject obj, int x, int y)
    {
        base.SetGameObject(obj, x, y);
        StateF0A item = obj.GetComponent<StateF0A>();
        item.child.name = x + "_" + y + "(" + index + ")";
        item.currentIndex = new EgoPoint2(x, y);
        // index counts SetGameObject calls. Cells past the end of itemTypes keep their prefab
        // state, and if several cells are full the last one becomes the head. emptyCount includes
        // full cells.
        if (index <= itemTypes.Length - 1)
        {
            StateF0A.ItemType type = itemTypes[index];
            if(type == StateF0A.ItemType.full)
            {
                headItem = item;
            }
            if(type != StateF0A.ItemType.disable)
            {
                emptyCount++;
            }
            item.ChangeType(type);
        }
        index++;
    }

    public StateF0A GetSelctItem(EgoPoint2 index)
    {
        return GetGameObject(index.x, index.y);
    }

    public StateF0A GetSelctItem(int x, int y)
    {
        return GetGameObject(x, y);
    }

}
