/*
 * Grid point with a colour and the directions it opens toward. GetPointDirections returns a new
 * list, so callers can change it without touching the configured one.
 */
using System.Collections.Generic;
using UnityEngine;

//連接點
public class C16_2LinkPoint : C16_2Point
{
    public C16_2PointColorType colorType;
    public List<C16_2PointDirection> linkPoints;

    public List<C16_2PointDirection> GetPointDirections()
    {
        var p = new List<C16_2PointDirection>();
        p.AddRange(linkPoints);
        return p;
    }
}
