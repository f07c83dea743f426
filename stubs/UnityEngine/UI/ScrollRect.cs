// Stand-in for UnityEngine.UI.ScrollRect (headless engine stub; positions the content, follows drags).
using System;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	/// <summary>
	/// Unlike Unity, this ScrollRect raises no onValueChanged, drives no scrollbars and ignores the
	/// mouse wheel.
	/// </summary>
	public class ScrollRect : UIBehaviour, IDragHandler
	{
		[SerializeField] RectTransform m_Content;
		[SerializeField] RectTransform m_Viewport;
		[SerializeField] bool m_Horizontal = true;
		[SerializeField] bool m_Vertical = true;

		public RectTransform content { get { return m_Content; } set { m_Content = value; } }
		public RectTransform viewport { get { return m_Viewport; } set { m_Viewport = value; } }
		public bool horizontal { get { return m_Horizontal; } set { m_Horizontal = value; } }
		public bool vertical { get { return m_Vertical; } set { m_Vertical = value; } }

		public Vector2 normalizedPosition
		{
			get { return new Vector2(GetNormalized(0), GetNormalized(1)); }
			set { SetNormalized(value.x, 0); SetNormalized(value.y, 1); }
		}
		// 0 = content's left/bottom edge at the viewport's; 1 = right/top edge at the viewport's.
		public float horizontalNormalizedPosition { get { return GetNormalized(0); } set { SetNormalized(value, 0); } }
		public float verticalNormalizedPosition { get { return GetNormalized(1); } set { SetNormalized(value, 1); } }

		RectTransform viewRect { get { return m_Viewport != null ? m_Viewport : transform as RectTransform; } }

		static void Extent(RectTransform rt, int axis, out float min, out float max)
		{
			var c = new Vector3[4];
			rt.GetWorldCorners(c);
			min = float.MaxValue; max = float.MinValue;
			foreach (var p in c) { float v = axis == 0 ? p.x : p.y; min = Math.Min(min, v); max = Math.Max(max, v); }
		}

		float GetNormalized(int axis)
		{
			if (m_Content == null || viewRect == null) return 0f;
			float cMin, cMax, vMin, vMax;
			Extent(m_Content, axis, out cMin, out cMax);
			Extent(viewRect, axis, out vMin, out vMax);
			float hidden = (cMax - cMin) - (vMax - vMin);
			if (hidden <= 0f) return vMin > cMin + 0.001f ? 1f : 0f;
			return (vMin - cMin) / hidden;
		}

		void SetNormalized(float value, int axis)
		{
			if (m_Content == null || viewRect == null) return;
			float cMin, cMax, vMin, vMax;
			Extent(m_Content, axis, out cMin, out cMax);
			Extent(viewRect, axis, out vMin, out vMax);
			float hidden = (cMax - cMin) - (vMax - vMin);
			float d = (vMin - value * hidden) - cMin;
			if (Math.Abs(d) < 0.001f) return;
			var p = m_Content.position;
			if (axis == 0) p.x += d; else p.y += d;
			m_Content.position = p;
		}

		// Dragging moves the content with the pointer along the enabled axes, kept within its range.
		public virtual void OnDrag(PointerEventData eventData)
		{
			if (eventData.button != PointerEventData.InputButton.Left || !IsActive() || m_Content == null) return;
			var p = m_Content.position;
			if (m_Horizontal) p.x += eventData.delta.x;
			if (m_Vertical) p.y += eventData.delta.y;
			m_Content.position = p;
			// Unity's default Elastic movement lets content overshoot and spring back, with
			// inertia after release; this stub clamps it into range at once.
			for (int axis = 0; axis < 2; axis++)
			{
				if (!(axis == 0 ? m_Horizontal : m_Vertical)) continue;
				float n = GetNormalized(axis);
				if (n < 0f || n > 1f) SetNormalized(Mathf.Clamp01(n), axis);
			}
		}
	}
}
