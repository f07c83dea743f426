/*
 * Runs a 7 by 7 grid puzzle where the player drags shoot points one cell at a time so that beams
 * join link points of the same colour. Each accepted move updates the pointTypes occupancy table,
 * and then CheckLink rebuilds every connection from scratch. Each lock point looks outward along
 * its open directions, possibly through a reflector. The chains it finds become line cells,
 * linePointDatas entries and coloured lines. When the chain count equals the shoot point count
 * while the condition index is 0, the object moves to condition 1. UpdatePoints is an editor menu
 * step that lays out the grid and fills the lists the lookups search.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class C16_2Chromatronix : DynamicObject
{
    /// <summary>
    /// World size of one grid cell on each axis; every conversion between cells and local positions
    /// here multiplies or divides by it.
    /// </summary>
    public Vector2 spacing = Vector2.one;
    /// <summary>
    /// Grid cell markers in row-major order at index y * 7 + x; UpdatePoints reads 49 of them.
    /// </summary>
    public List<GameObject> Points;
    public List<C16_2ChromatronixShootPoint> chromatronixShootPoints;
    public List<C16_2LockPoint> lockPoints;
    public List<C16_2HornPoint> hornPoints;
    /// <summary>
    /// Every placed object, searched by GetPointObjectByPoint to find what occupies a cell;
    /// UpdatePoints fills it.
    /// </summary>
    [HideInInspector] public List<C16_2Point> points;
    public C16_2LinkLines lines;
    /// <summary>
    /// Occupancy of each cell at index y * 7 + x. None means empty, Line means a beam crosses the
    /// cell, and any other value is the type of the object there. Needs 49 entries.
    /// </summary>
    public List<C16_2PointType> pointTypes;

    /// <summary>
    /// Cells a beam crosses, each with its colour and the two opposite directions the beam passes
    /// through; cleared and rebuilt on every CheckLink.
    /// </summary>
    [HideInInspector] public List<C16_2LinkLinePointData> linePointDatas = new List<C16_2LinkLinePointData>();

    private List<List<C16_2Point>> allLinkList = new List<List<C16_2Point>>(); //所有連接點已經連接的顏色數量
    private static C16_2Chromatronix This;

    /// <summary>
    /// Reads the spacing of the instance stored by OnAwake, so it is valid only after an instance
    /// has awoken; C16_2LinkLine reads it every frame.
    /// </summary>
    public static Vector2 Spacing => This.spacing;

    protected override void OnAwake()
    {
        base.OnAwake();
        This = this;
    }

    protected override void OnStart()
    {
        base.OnStart();
        foreach (var shootPoint in chromatronixShootPoints)
        {
            // Routes each shoot point's drags here so moves are checked against the shared grid.
            shootPoint.onShootPointDragHandle = OnShootPointDragHandle;
        }
    }

    /// <summary>
    /// Snaps each object to its cell and records its type there. An object at local (3, 2) with
    /// spacing (1, 1) is written to index 2 * 7 + 3 = 17.
    /// </summary>
    public void InitPoints<T>(List<T> points) where T : C16_2Point
    {
        foreach (var point in points)
        {
            var pointIndex = point.InitPoint(spacing);
            pointTypes[(int)((pointIndex.y * 7) + pointIndex.x)] = point.GetPointType();
        }
    }

    private void OnShootPointDragHandle(C16_2ChromatronixShootPoint point, PointerEventData eventdata)
    {
        // Converts the finger to a cell relative to the grid origin; that cell may be several
        // cells away from the dragged point.
        var fingerPos = EgoTool.ScreenToWorldPos(eventdata.position);
        var startPoint = fingerPos - transform.position;
        var nowPoint = GetPointByLocalPosition(startPoint);
        // Only the larger axis of the offset counts, and the step is clamped to one cell. A point
        // at (2, 3) dragged to cell (5, 4) has offset (3, 1) and moves to (3, 3). Equal axes
        // change nothing, including a finger still over the point's own cell.
        var dis = nowPoint - point.point;

        //排除對角線方向
        if (Mathf.Abs(dis.x) > Mathf.Abs(dis.y))
        {
            nowPoint = point.point + Vector2.right * Mathf.Clamp(dis.x, -1, 1);
        }
        else if (Mathf.Abs(dis.x) < Mathf.Abs(dis.y))
        {
            nowPoint = point.point + Vector2.up * Mathf.Clamp(dis.y, -1, 1);
        }
        else
            return;

        //是否超過範圍
        if (nowPoint.x < 0 || nowPoint.y < 0 || nowPoint.x >= 7 || nowPoint.y >= 7)
            return;

        //是否碰撞物件
        if (GetPointType(nowPoint) != C16_2PointType.None)
            return;

        // Line cells are not None, so a shoot point cannot move onto a cell an active beam
        // crosses. The table is updated before point.point changes, because clearing the source
        // needs the old cell.
        pointTypes[GetIndexByPoint(nowPoint)] = point.GetPointType();
        pointTypes[GetIndexByPoint(point.point)] = C16_2PointType.None;
        point.point = nowPoint;
        // Only sets the animation target; the shoot point glides there in its own Update.
        point.MoveToPoint(spacing);
        GameController.PlayEffectAudio("063b");
        // Every accepted move re-evaluates all connections.
        CheckLink();
    }

    private void CheckLink()
    {
        var linkDatas = new List<List<C16_2Point>>();
        var colors = new List<Color>();

        foreach (var lockPoint in lockPoints)
        {
            var linkPoints = GetLinkPoint(lockPoint);
            if (linkPoints.Count > 0)
            {
                // Each chain ends with the lock point, giving either [partner, lock] or [partner,
                // reflector, lock]. Each lock point adds at most one chain, so the chain count is
                // the number of lock points that found a partner.
                linkPoints.Add(lockPoint);
                linkDatas.Add(linkPoints);
            }
        }

        // Old beam cells are erased before redrawing, so beams from the previous layout neither
        // linger nor block moves.
        linePointDatas.Clear();
        for (var i = 0; i < pointTypes.Count; i++)
        {
            if (pointTypes[i] == C16_2PointType.Line)
                pointTypes[i] = C16_2PointType.None;
        }

        for (var i = 0; i < linkDatas.Count; i++)
        {
            var linkPoints = linkDatas[i];
            for (var j = 0; j < linkPoints.Count - 1; j++)
            {
                // The chain takes the colour of its first entry, the partner, which GetLinkPoint
                // already matched to the lock point's colour.
                BuildPointTypesLine(linkPoints[j], linkPoints[j + 1], ((C16_2LinkPoint)linkPoints[0]).colorType);
            }
        }

        allLinkList = linkDatas;
        foreach (var linkList in allLinkList)
        {
            // White, Green and Red map to Unity colours. Any other colour throws after pointTypes
            // has changed but before lines is updated.
            var colorType = ((C16_2LinkPoint)linkList[0]).colorType;
            switch (colorType)
            {
                case C16_2PointColorType.White:
                    colors.Add(Color.white);
                    break;
                case C16_2PointColorType.Green:
                    colors.Add(Color.green);
                    break;
                case C16_2PointColorType.Red:
                    colors.Add(Color.red);
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        // colors lines up index for index with allLinkList.
        lines.SetDatas(allLinkList);
        lines.SetColors(colors);
        CheckUnlock();
    }

    private void CheckUnlock()
    {
        // Acts only while still at condition 0, when there are as many chains as shoot points.
        if (ConditionIndex == 0 && chromatronixShootPoints.Count == allLinkList.Count)
            SetCondition(1);
    }

    /// <summary>
    /// Picks the step direction from the first coordinate that differs. Connections run along one
    /// row or column, so only one axis differs, and identical points draw nothing.
    /// </summary>
    private void BuildPointTypesLine(C16_2Point point1, C16_2Point point2, C16_2PointColorType color)
    {
        //line
        if (point1.point.x > point2.point.x)
        {
            BuildLine(C16_2PointDirection.Left, point1.point, point2.point, color);
        }
        else if (point1.point.y > point2.point.y)
        {
            BuildLine(C16_2PointDirection.Donw, point1.point, point2.point, color);
        }
        else if (point1.point.x < point2.point.x)
        {
            BuildLine(C16_2PointDirection.Right, point1.point, point2.point, color);
        }
        else if (point1.point.y < point2.point.y)
        {
            BuildLine(C16_2PointDirection.Up, point1.point, point2.point, color);
        }
    }

    /// <summary>
    /// Marks each cell strictly between the two points as Line, one step per recursive call, and
    /// records that the beam passes straight through it. From (1, 3) to (4, 3) moving Right it
    /// marks (2, 3) and (3, 3); adjacent points mark nothing. It relies on point2Point lying along
    /// direction from point1Point.
    /// </summary>
    private void BuildLine(C16_2PointDirection direction, Vector2 point1Point, Vector2 point2Point, C16_2PointColorType colorType)
    {
        var nextPoint = AddPointByDirection(direction, point1Point);
        //如果與終點相同return
        if (nextPoint == point2Point)
            return;

        pointTypes[GetIndexByPoint(nextPoint)] = C16_2PointType.Line;
        linePointDatas.Add(new C16_2LinkLinePointData
        {
            point = nextPoint,
            colorType = colorType,
            passPoints = new List<C16_2PointDirection>
            {
                direction,
                GetReverse(direction),
            },
        });
        BuildLine(direction, nextPoint, point2Point, colorType);
    }

    /// <summary>
    /// Moves one cell: Up raises y and Donw lowers it, matching the world axes. None returns the
    /// point unchanged.
    /// </summary>
    private static Vector2 AddPointByDirection(C16_2PointDirection direction, Vector2 point)
    {
        var lookat = point;
        switch (direction)
        {
            case C16_2PointDirection.Up:
                lookat += Vector2.up;
                break;
            case C16_2PointDirection.Donw:
                lookat += Vector2.down;
                break;
            case C16_2PointDirection.Left:
                lookat += Vector2.left;
                break;
            case C16_2PointDirection.Right:
                lookat += Vector2.right;
                break;
        }

        return lookat;
    }

    /// <summary>
    /// Looks along each direction this point opens and returns the first connection found, so one
    /// list never holds partners on two sides. A hit counts only if it is a same-coloured link
    /// point facing back, or a reflector that turns the beam into such a point. Returns an empty
    /// list when nothing connects.
    /// </summary>
    private List<C16_2Point> GetLinkPoint(C16_2LinkPoint value)
    {
        // Copy of the directions this lock point opens toward.
        var mePoints = value.GetPointDirections();

        var linkPoint = new List<C16_2Point>();

        foreach (var item in mePoints)
        {
            //SearchPoint
            var otherPoint = GetPoint(item, value.point);

            //if no linkPoint continue
            if (otherPoint == null)
                continue;

            // Shoot and lock points both match the first case because they derive from
            // C16_2LinkPoint. Any other object type ends this direction without a link. A failed
            // colour or facing check only leaves the switch, so the next direction is tried.
            switch (otherPoint)
            {
                case C16_2LinkPoint otherLinkPoint:
                {
                    if (IsCanLinkPoint(value, otherLinkPoint, item))
                    {
                        linkPoint.Add(otherLinkPoint);
                        return linkPoint;
                    }

                    break;
                }
                case C16_2HornPoint otherHorn:
                {
                    // The reflector must accept a beam travelling in direction item; otherwise
                    // this direction is abandoned.
                    var hornDirection = otherHorn.GetReflexDirection(item);
                    if (hornDirection == C16_2PointDirection.None)
                        continue;

                    var nextPoint = GetPoint(hornDirection, otherHorn.point);

                    //nextPoint沒有東西跳出
                    if (nextPoint == null)
                        continue;

                    // The object beyond the reflector must be a link point of the same colour that
                    // opens back toward the reflector.
                    if (!(nextPoint is C16_2LinkPoint lp) || lp.colorType != value.colorType ||
                        !lp.GetPointDirections().Contains(GetReverse(hornDirection)))
                        continue;

                    // Partner first and reflector second, so CheckLink draws partner to reflector
                    // to lock.
                    linkPoint.Add(lp);
                    linkPoint.Add(otherHorn);
                    return linkPoint;
                }
            }
        }

        return linkPoint;
    }

    private bool IsCanLinkPoint(C16_2LinkPoint shootPoint, C16_2LinkPoint linkPoint, C16_2PointDirection item)
    {
        // Links only if the colours match and the other point opens in the reverse of item, facing
        // back along the beam. For example, a point found by searching Left must list Right.
        var isCanLink = linkPoint.colorType == shootPoint.colorType;
        //是否有連接點
        var d = linkPoint.GetPointDirections();
        if (!d.Contains(GetReverse(item)))
            isCanLink = false;
        return isCanLink;
    }

    /// <summary>
    /// Returns the opposite direction; None and any other value give None.
    /// </summary>
    public C16_2PointDirection GetReverse(C16_2PointDirection inDirection)
    {
        switch (inDirection)
        {
            case C16_2PointDirection.Up:
                return C16_2PointDirection.Donw;
            case C16_2PointDirection.Donw:
                return C16_2PointDirection.Up;
            case C16_2PointDirection.Left:
                return C16_2PointDirection.Right;
            case C16_2PointDirection.Right:
                return C16_2PointDirection.Left;
            default:
                return C16_2PointDirection.None;
        }
    }

    /// <summary>
    /// Walks cell by cell along item until it finds an object, or returns null once it leaves the 7
    /// by 7 grid. Empty and line cells do not stop it, because it checks objects and not
    /// pointTypes. From (3, 3) going Left with an object at (0, 3), it checks (2, 3) and (1, 3),
    /// then returns that object.
    /// </summary>
    private C16_2Point GetPoint(C16_2PointDirection item, Vector2 valuePoint)
    {
        var nextPoint = AddPointByDirection(item, valuePoint);
        if (nextPoint.x >= 0 && nextPoint.x < 7 && nextPoint.y >= 0 && nextPoint.y < 7)
        {
            var otherPoint = GetPointObjectByPoint(nextPoint);
            if (otherPoint == null)
            {
                return GetPoint(item, nextPoint);
            }

            return otherPoint;
        }

        return null;
    }

    /// <summary>
    /// Linear search over points for an object on that cell; returns null when the cell holds none.
    /// </summary>
    private C16_2Point GetPointObjectByPoint(Vector2 point)
    {
        return points.Find(item => item.point == point);
    }

    private C16_2PointType GetPointType(Vector2 point)
    {
        return pointTypes[GetIndexByPoint(point)];
    }

    /// <summary>
    /// Row-major index with 7 columns, so (3, 2) gives 17. There is no bounds check, so callers
    /// test the range first.
    /// </summary>
    private static int GetIndexByPoint(Vector2 point)
    {
        return (int)(point.x + (point.y * 7));
    }

    public Vector2 GetPointByLocalPosition(Vector2 localPosition)
    {
        // Divides by spacing, adds half a cell, then truncates. With spacing (1, 1), a local
        // position of (2.6, 0.4) gives cell (3, 0).
        var px = localPosition.x / spacing.x;
        var py = localPosition.y / spacing.y;

        var x = px + 0.5f;
        var y = py + 0.5f;

        // The cast truncates toward zero, so a local x of -1.2 becomes -0.7 and then 0, not -1.
        x = (int)x;
        y = (int)y;

        var point = new Vector2(x, y);
        return point;
    }

    /// <summary>
    /// Editor menu step that places the 49 markers and names them "x,y". It then gathers every
    /// shoot, lock and reflector object in the scene, snaps each to its cell and appends them to
    /// points.
    /// </summary>
    [ContextMenu("UpdatePoint")]
    public void UpdatePoints()
    {
        //Init Points
        for (var x = 0; x < 7; x++)
        {
            for (var y = 0; y < 7; y++)
            {
                // The marker at column x and row y sits at (x * spacing.x, y * spacing.y).
                Points[y * 7 + x].transform.localPosition = new Vector3(x * spacing.x, y * spacing.y);
                Points[y * 7 + x].name = x + "," + y;
            }
        }

        chromatronixShootPoints.Clear();
        chromatronixShootPoints.AddRange(FindObjectsOfType<C16_2ChromatronixShootPoint>());

        lockPoints.Clear();
        lockPoints.AddRange(FindObjectsOfType<C16_2LockPoint>());

        hornPoints.Clear();
        hornPoints.AddRange(FindObjectsOfType<C16_2HornPoint>());

        // Writes each object's type into pointTypes, which needs 49 entries.
        InitPoints(chromatronixShootPoints);
        InitPoints(lockPoints);
        InitPoints(hornPoints);
        points.AddRange(chromatronixShootPoints);
        points.AddRange(lockPoints);
        points.AddRange(hornPoints);
    }
}
