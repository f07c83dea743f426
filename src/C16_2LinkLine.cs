/*
 * Draws one connection with a LineRenderer. Each frame it rebuilds the positions from the current
 * grid cells of its points, scaled by the shared grid spacing, so the line follows moved points.
 */
using System.Collections.Generic;
using UnityEngine;

public class C16_2LinkLine : BaseObject
{
    public LineRenderer lineRenderer;
    public List<C16_2Point> linkPoints = new List<C16_2Point>();

    [SerializeField] float a;

    public void SetData(List<C16_2Point> linkPoints)
    {
        this.linkPoints = linkPoints;
    }

    private void Update()
    {
        List<Vector3> points = new List<Vector3>();

        foreach (var item in linkPoints)
        {
            points.Add(new Vector2(item.point.x * C16_2Chromatronix.Spacing.x, item.point.y * C16_2Chromatronix.Spacing.y));
        }

        lineRenderer.positionCount = points.Count;
        lineRenderer.SetPositions(points.ToArray());

        // Alpha pulses between 0.5 and 1.0 while the colour channels stay as they were set.
        a = Mathf.Cos(Time.time * 20) * 0.25f + 0.75f;
        var color = lineRenderer.endColor;
        SetColor(new Color(color.r, color.g, color.b, a));
    }

    public void SetColor(Color color)
    {
        lineRenderer.endColor = color;
        lineRenderer.startColor = color;
    }
}
