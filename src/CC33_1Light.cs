/*
 * Runs a tile-rotation puzzle on a grid of CC33_1LightItem tiles. Each tile reports a click with
 * its own grid point, and the six neighbours around that point rotate one step clockwise, each
 * tile tweening to the next neighbour's point. After every rotation the cc331Answers list is
 * checked. NextCondition is called once each answer point holds a tile of the answer's type. The
 * grid layout lives in the tiles' Point fields, not in this class.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One required tile type at one grid point.
/// </summary>
[System.Serializable]
public class CC33_1Answer
{
    public CC33_1LightItemType type;
    public Vector2 point;
}

public class CC33_1Light : DynamicObject
{
    public List<CC33_1LightItem> items;
    public List<CC33_1Answer> cc331Answers;

    /// <summary>
    /// Routes every tile's click to OnClick; only tiles already in the serialized items list at
    /// start get the callback.
    /// </summary>
    protected override void OnStart()
    {
        base.OnStart();
        foreach (var item in items)
        {
            item.onClick = OnClick;
        }
    }

    /// <summary>
    /// Editor menu action: rebuilds items from the active child tiles and snaps each one to the
    /// scene position of its grid point.
    /// </summary>
    [ContextMenu("UpdateAllItemPosition")]
    public void UpdateAllItemPosition()
    {
        items.Clear();
        var _items = GetComponentsInChildren<CC33_1LightItem>();
        for (int i = 0; i < _items.Length; i++)
        {
            var item = _items[i];
            items.Add(item);
            UpdatePointPosition(item);
        }
    }

    private void OnClick(Vector2 point)
    {
        // Find returns null for a point with no tile, so a click on a tile at the grid's edge
        // rotates nothing.
        var items = GetAdjacentItems(point);
        if (items.IndexOf(null) != -1)
        {
            return;
        }

        GameController.PlayEffectAudio("020b");
        // All target points are read before any tile moves, because TweenToPoint changes Point at
        // once and later lookups would see moved values. Neighbour i takes neighbour i+1's point,
        // so the upper-left tile goes to upper-right and the left tile wraps round to upper-left.
        var points = new List<Vector2>();
        for (int i = 0; i < items.Count; i++)
        {
            points.Add(items[(i + 1) % items.Count].Point);
        }
        for (int i = 0; i < items.Count; i++)
        {
            items[i].TweenToPoint(points[i]);
        }
        // Runs right after the tweens start; Point is already updated, so the check sees the new
        // layout while tiles are still animating.
        CheckUnlockGame();
    }

    /// <summary>
    /// Returns at the first answer whose point holds a different type; with an empty answer list it
    /// unlocks at once.
    /// </summary>
    void CheckUnlockGame()
    {
        foreach (var item in cc331Answers)
        {
            var itemByPoint = GetItemByPoint(item.point);
            Debug.Log(item.type + ":" + itemByPoint.lightItemType);
            if (itemByPoint.lightItemType != item.type)
            {
                return;
            }
        }
        UnLockGame();
    }

    void UnLockGame()
    {
        NextCondition();
    }

    /// <summary>
    /// Lists the six neighbours clockwise from the upper-left; same-row neighbours are two apart in
    /// x and diagonal ones one apart. Around (0,0) the list is (-1,1), (1,1), (2,0), (1,-1),
    /// (-1,-1), (-2,0). This order sets the rotation direction in OnClick.
    /// </summary>
    List<CC33_1LightItem> GetAdjacentItems(Vector2 point)
    {
        var list = new List<CC33_1LightItem>
        {
            GetItemByPoint(point + new Vector2(-1, 1)),
            GetItemByPoint(point + new Vector2(1, 1)),
            GetItemByPoint(point + new Vector2(2, 0)),
            GetItemByPoint(point + new Vector2(1, -1)),
            GetItemByPoint(point + new Vector2(-1, -1)),
            GetItemByPoint(point + new Vector2(-2, 0))
        };
        return list;
    }

    /// <summary>
    /// Uses exact Vector2 equality, so points must be whole grid coordinates; returns null when no
    /// tile sits there.
    /// </summary>
    CC33_1LightItem GetItemByPoint(Vector2 point)
    {
        return items.Find(item => item.Point == point);
    }

    private static void UpdatePointPosition(CC33_1LightItem cc331LightItem)
    {
        cc331LightItem.UpdatePosition();
    }

    /// <summary>
    /// Recursively appends currentPoint once for each step from index up to length and returns the
    /// same list; for example, length 3 from index 0 adds three copies.
    /// </summary>
    public List<Vector2> GetStructurePoint(List<Vector2> pointsData, int length, Vector2 currentPoint, int index = 0)
    {
        if (index == length)
        {
            return pointsData;
        }

        pointsData.Add(currentPoint);
        return GetStructurePoint(pointsData, length, currentPoint, index + 1);
    }
}
