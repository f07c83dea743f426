// Stand-in for UnityEngine.UI.VertexHelper, BaseMeshEffect and Shadow (headless engine stub; real vertex lists, no drawing).
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class VertexHelper : IDisposable
	{
		readonly List<UIVertex> m_Verts = new List<UIVertex>();
		readonly List<int> m_Indices = new List<int>();

		public int currentVertCount { get { return m_Verts.Count; } }
		public void Clear() { m_Verts.Clear(); m_Indices.Clear(); }
		public void AddVert(UIVertex v) { m_Verts.Add(v); }
		public void AddTriangle(int idx0, int idx1, int idx2) { m_Indices.Add(idx0); m_Indices.Add(idx1); m_Indices.Add(idx2); }
		public void PopulateUIVertex(ref UIVertex vertex, int i) { vertex = m_Verts[i]; }

		// One vertex per triangle corner, in index order.
		public void GetUIVertexStream(List<UIVertex> stream)
		{
			stream.Clear();
			foreach (int i in m_Indices) stream.Add(m_Verts[i]);
		}

		public void AddUIVertexTriangleStream(List<UIVertex> verts)
		{
			if (verts == null) return;
			foreach (var v in verts) { m_Indices.Add(m_Verts.Count); m_Verts.Add(v); }
		}

		public void Dispose() { Clear(); }
	}

	/// <summary>
	/// Unlike Unity, enabling or disabling this effect does not mark the graphic's vertices dirty
	/// in this stub.
	/// </summary>
	public abstract class BaseMeshEffect : UIBehaviour
	{
		protected Graphic graphic { get { return GetComponent<Graphic>(); } }
		public abstract void ModifyMesh(VertexHelper vh);
	}

	public class Shadow : BaseMeshEffect
	{
		[SerializeField] Color m_EffectColor = new Color(0f, 0f, 0f, 0.5f);
		[SerializeField] Vector2 m_EffectDistance = new Vector2(1f, -1f);
		[SerializeField] bool m_UseGraphicAlpha = true;

		protected Shadow() { }

		public Color effectColor { get { return m_EffectColor; } set { m_EffectColor = value; } }
		/// <summary>
		/// Unity clamps each axis of effectDistance to ±600 and marks the vertices dirty on change;
		/// this stub stores it as given.
		/// </summary>
		public Vector2 effectDistance { get { return m_EffectDistance; } set { m_EffectDistance = value; } }
		public bool useGraphicAlpha { get { return m_UseGraphicAlpha; } set { m_UseGraphicAlpha = value; } }

		// Appends an unchanged copy of verts[start..end) and turns the originals into the shadow:
		// moved by (x, y) and tinted (alpha scaled by the vertex's own when useGraphicAlpha).
		protected void ApplyShadowZeroAlloc(List<UIVertex> verts, Color32 color, int start, int end, float x, float y)
		{
			int needed = verts.Count + end - start;
			if (verts.Capacity < needed) verts.Capacity = needed;
			for (int i = start; i < end; i++)
			{
				var v = verts[i];
				verts.Add(v);
				var p = v.position;
				p.x += x; p.y += y;
				v.position = p;
				var c = color;
				if (m_UseGraphicAlpha) c.a = (byte)(c.a * verts[i].color.a / 255);
				v.color = c;
				verts[i] = v;
			}
		}

		public override void ModifyMesh(VertexHelper vh)
		{
			if (!IsActive()) return;
			var output = new List<UIVertex>();
			vh.GetUIVertexStream(output);
			ApplyShadowZeroAlloc(output, effectColor, 0, output.Count, effectDistance.x, effectDistance.y);
			vh.Clear();
			vh.AddUIVertexTriangleStream(output);
		}
	}
}
