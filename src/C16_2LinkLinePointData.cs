/*
 * Serializable data for one link-line point: its position, colour type and the directions that
 * pass through it.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

[Serializable]
public class C16_2LinkLinePointData
{
    public Vector2 point;
    public C16_2PointColorType colorType;
    public List<C16_2PointDirection> passPoints = new List<C16_2PointDirection>();
}
