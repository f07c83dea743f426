using UnityEngine;

/// <summary>
/// One line for DrawLine.DrawByPoints: world-space end points and colour.
/// </summary>
public class DrawLineVO
{
	public Vector3 from;
	public Vector3 to;
	public Color color;
}
