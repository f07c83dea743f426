// Stand-in for UnityEngine.UI.CanvasScaler and the layout groups (headless engine stub; settings kept as data).
using System;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class CanvasScaler : UIBehaviour
	{
		[SerializeField] Vector2 m_ReferenceResolution = new Vector2(800f, 600f);
		[SerializeField] float m_MatchWidthOrHeight;

		public Vector2 referenceResolution { get { return m_ReferenceResolution; } set { m_ReferenceResolution = value; } }
		public float matchWidthOrHeight { get { return m_MatchWidthOrHeight; } set { m_MatchWidthOrHeight = value; } }
	}

	/// <summary>
	/// Unlike Unity's layout groups, these are empty and never place or size children.
	/// </summary>
	public abstract class LayoutGroup : UIBehaviour { }

	public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup { }

	public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup { }

	public class GridLayoutGroup : LayoutGroup
	{
		[SerializeField] protected Vector2 m_CellSize = new Vector2(100f, 100f);
		public Vector2 cellSize { get { return m_CellSize; } set { m_CellSize = value; } }
	}
}
