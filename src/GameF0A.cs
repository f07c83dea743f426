/*
 * Runs a path-drawing grid puzzle. DragAreaF0A turns pointer and drag input into world positions
 * and forwards them to GameF0A. GameF0A builds the grid from the Cfg chosen by gameIndex and
 * starts the path at the grid's full head cell. Pressing or dragging over an empty cell next to
 * the path's end, horizontally or vertically, fills that cell and extends the path; touching a
 * cell already on the path trims the path back to it. After each change the line is redrawn
 * through the cells in path order.
 */
using System.Collections.Generic;
using UnityEngine;

public class DragAreaF0A : EgoDragArea
{
    public GameF0A game;

    protected override void OnDragBeginHandle(Vector2 fingerPos, Vector2 startPos)
    {
        base.OnDragBeginHandle(fingerPos, startPos);
        Vector2 pos = GetWorldPos(fingerPos);
        // Begin and move positions are clamped into the area's rect; the end position is passed on
        // unclamped.
        RestricInRect(ref pos);
        game.DragBegin(pos);
    }

    protected override void OnDragMoveHandle(Vector2 fingerPos, Vector2 delta)
    {
        base.OnDragMoveHandle(fingerPos, delta);
        Vector2 pos = GetWorldPos(fingerPos);
        RestricInRect(ref pos);
        game.DragMove(pos);
    }

    protected override void OnDragEndHandle(Vector2 fingerPos)
    {
        base.OnDragEndHandle(fingerPos);
        game.DragEnd(GetWorldPos(fingerPos));
    }

    public override void OnPointerDown(UnityEngine.EventSystems.PointerEventData eventData)
    {
        base.OnPointerDown(eventData);
        if (IsLeftMouse(eventData))
        {
            game.OnPress(GetWorldPos(eventData.position));
        }
    }

}

public class GameF0A : BaseObject
{
    [System.Serializable]
    public class Cfg
    {
        public StateF0A.ItemType[] itemTypes;
    }

    public Cfg[] cfgs;
    public DrawLine drawLine;
    public ItemListF0A itemList;
    public DragAreaF0A dragArea;
    public int gameIndex = 0;
    
    private Cfg selectCfg;

    List<StateF0A> currentItems = new List<StateF0A>();
    bool isDraging;

    protected override void OnStart()
    {
        base.OnStart();
        selectCfg = cfgs[gameIndex];
        UpdateCfg(selectCfg);
    }

    void UpdateCfg(Cfg cfg)
    {
        currentItems.Clear();
        itemList.itemTypes = cfg.itemTypes;
        itemList.ReCreat();
        currentItems.Add(itemList.HeadItem);
    }

    void UpdateLine(List<StateF0A> items)
    {
        if (items == null)
        {
            return;
        }
        drawLine.Clean();
        var pointList = new List<DrawLineVO>();
        // Starts at 1 so each segment joins a cell to its predecessor: n cells give n-1 segments,
        // and a single cell gives none.
        for(int i=1; i<items.Count; i++)
        {
            StateF0A pre = items[i - 1];
            var item = items[i];
            var vo = new DrawLineVO();
            vo.from = pre.child.transform.position;
            vo.to = item.child.transform.position;
            vo.color = Color.white;
            pointList.Add(vo);
        }
        drawLine.DrawByPoints(pointList);
    }

    [ContextMenu("UpdateCfg")]
    public void UpdateCfg()
    {
        UpdateCfg(cfgs[gameIndex]);
    }

    public void OnPress(Vector3 pos)
    {
        CheckAndAddItem(pos);
    }

    public void DragBegin(Vector3 pos)
    {
        
    }

    public void DragMove(Vector3 pos)
    {
        CheckAndAddItem(pos);
    }

    public void DragEnd(Vector3 pos)
    {
        
    }

    void CheckAndAddItem(Vector3 pos)
    {
        if(currentItems.Count == 0)
        {
            return;
        }
        EgoPoint2 index = itemList.GetIndexByPosition(pos, true);
        StateF0A item = itemList.GetSelctItem(index);
        if (item == null)
        {
            return;
        }
        // Touching a cell already on the path, including its current end, trims the path and never
        // extends it.
        if (currentItems.IndexOf(item) != -1)
        {
            BackTo(ref currentItems, item);
            return;
        }
        // Only orthogonal neighbours of the last cell pass. From (2,3), the cell (3,3) gives xDis
        // 1 and yDis 0 and is taken; (3,4) is diagonal and (4,3) is two away, so both are
        // rejected.
        EgoPoint2 lastIndex = currentItems[currentItems.Count - 1].currentIndex;
        int xDis = Mathf.Abs(index.IntX - lastIndex.IntX);
        int yDis = Mathf.Abs(index.IntY - lastIndex.IntY);
        if (xDis == 1 && yDis == 1)
        {
            return;
        }
        if(xDis > 1 || yDis > 1)
        {
            return;
        }
        // Disabled cells, and full cells that are not on the path, are refused.
        if(item.itemType != StateF0A.ItemType.empty)
        {
            return;
        }
        item.ChangeType(StateF0A.ItemType.full, true);
        currentItems.Add(item);
        UpdateLine(currentItems);
    }

    void BackTo(ref List<StateF0A> itemList, StateF0A item)
    {
        if(itemList.Count == 0)
        {
            return;
        }
        if(item == itemList[itemList.Count - 1])
        {
            return;
        }
        // Pops cells off the end, emptying each one, until the touched cell is last; the touched
        // cell stays on the path. For a path A,B,C,D touched at B, only A,B remain. The loop ends
        // because the caller checked that the cell is in the list.
        while (true)
        {
            StateF0A last = itemList[itemList.Count - 1];
            if (last == item)
            {
                break;
            }
            last.ChangeType(StateF0A.ItemType.empty);
            currentItems.Remove(last);
        }
        UpdateLine(currentItems);
    }

}
