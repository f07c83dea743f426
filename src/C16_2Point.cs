/*
 * Base grid object that stores its cell and reports a cell type, None by default.
 */
using UnityEngine;

public class C16_2Point : BaseObject
{
    public Vector2 point;

    /// <summary>
    /// Rounds the local position to the nearest cell as GetPointByLocalPosition does, then stores
    /// and returns it.
    /// </summary>
    public Vector2 InitPoint(Vector2 spacing)
    {
        var x = transform.localPosition.x;
        var y = transform.localPosition.y;

        var px = x / spacing.x;
        var py = y / spacing.y;

        x = px + 0.5f;
        y = py + 0.5f;

        x = (int)x;
        y = (int)y;

        point = new Vector2(x, y);

        return point;
    }

    public virtual C16_2PointType GetPointType()
    {
        return C16_2PointType.None;
    }
}
