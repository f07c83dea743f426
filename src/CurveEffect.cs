using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Bends a UI graphic or text along curve: each vertex moves up by strength times the curve's value
/// at its horizontal place, where the left edge maps to the first key's time and the right edge to
/// the last key's. The mesh is rebuilt every frame because the curve may be animated.
/// </summary>
public class CurveEffect : BaseMeshEffect
{
	public AnimationCurve curve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 0));
	public float strength = 10f;

	private readonly List<UIVertex> verts = new List<UIVertex>();

	void Update()
	{
		if (graphic != null)
		{
			graphic.SetVerticesDirty();
		}
	}

	public override void ModifyMesh(VertexHelper vh)
	{
		if (!IsActive() || curve == null || curve.length == 0)
		{
			return;
		}
		verts.Clear();
		vh.GetUIVertexStream(verts);
		if (verts.Count == 0)
		{
			return;
		}
		float minX = float.MaxValue;
		float maxX = float.MinValue;
		foreach (UIVertex v in verts)
		{
			minX = Mathf.Min(minX, v.position.x);
			maxX = Mathf.Max(maxX, v.position.x);
		}
		float startTime = curve[0].time;
		float endTime = curve[curve.length - 1].time;
		for (int i = 0; i < verts.Count; i++)
		{
			UIVertex v = verts[i];
			float t = maxX > minX ? (v.position.x - minX) / (maxX - minX) : 0f;
			v.position.y += curve.Evaluate(Mathf.Lerp(startTime, endTime, t)) * strength;
			verts[i] = v;
		}
		vh.Clear();
		vh.AddUIVertexTriangleStream(verts);
	}
}
