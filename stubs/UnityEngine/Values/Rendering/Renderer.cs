// Stand-in for UnityEngine.Renderer, SpriteRenderer, LineRenderer, MeshRenderer and TextMesh (headless engine stub).
// Nothing is drawn; the components keep the state the game sets and reads. Prefab data sets the m_* fields.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Renderer : Component
	{
		[SerializeField] bool m_Enabled = true;
		[SerializeField] int m_SortingOrder;
		[SerializeField] string m_SortingLayerName = "Default";
		[SerializeField] Material[] m_Materials;
		bool instanced;

		public bool enabled { get => m_Enabled; set => m_Enabled = value; }
		/// <summary>
		/// Here this is true whenever the renderer is enabled and its object is active; Unity's
		/// isVisible is true only while some camera actually sees the renderer.
		/// </summary>
		public bool isVisible => m_Enabled && gameObject.activeInHierarchy;
		public int sortingOrder { get => m_SortingOrder; set => m_SortingOrder = value; }
		public string sortingLayerName { get => m_SortingLayerName ?? "Default"; set => m_SortingLayerName = string.IsNullOrEmpty(value) ? "Default" : value; }
		/// <summary>
		/// IDs here come from the name's string hash, not from the IDs Unity assigns to sorting
		/// layers in the project settings. Only "Default" (0) matches Unity. Any other name gets a
		/// non-negative ID whether or not such a layer is defined, and the value need not stay the
		/// same from one run to the next.
		/// </summary>
		public int sortingLayerID { get => sortingLayerName == "Default" ? 0 : sortingLayerName.GetHashCode() & 0x7fffffff; }

		public Material sharedMaterial
		{
			get => m_Materials != null && m_Materials.Length > 0 ? m_Materials[0] : null;
			set { m_Materials = new[] { value }; instanced = false; }
		}

		/// <summary>This renderer's own copy of its material (made on first use, as in Unity).</summary>
		public Material material
		{
			get
			{
				if (!instanced)
				{
					Material shared = sharedMaterial;
					Material own = shared != null ? new Material(shared) : new Material(Shader.Find(DefaultShader));
					if (shared != null) own.name = shared.name + " (Instance)";
					if (m_Materials == null || m_Materials.Length == 0) m_Materials = new Material[1];
					m_Materials[0] = own;
					instanced = true;
				}
				return m_Materials[0];
			}
			set { m_Materials = new[] { value }; instanced = true; }
		}

		public Material[] sharedMaterials { get => (Material[])(m_Materials ?? new Material[0]).Clone(); set => m_Materials = value == null ? null : (Material[])value.Clone(); }
		public Material[] materials { get => sharedMaterials; set { sharedMaterials = value; instanced = true; } }

		protected virtual string DefaultShader => "Standard";
	}

	public sealed class MeshRenderer : Renderer { }

	public sealed class SpriteRenderer : Renderer
	{
		[SerializeField] Sprite m_Sprite;
		[SerializeField] Color m_Color = Color.white;
		[SerializeField] bool m_FlipX;
		[SerializeField] bool m_FlipY;
		[SerializeField] SpriteMaskInteraction m_MaskInteraction;

		public Sprite sprite { get => m_Sprite; set => m_Sprite = value; }
		public Color color { get => m_Color; set => m_Color = value; }
		public bool flipX { get => m_FlipX; set => m_FlipX = value; }
		public bool flipY { get => m_FlipY; set => m_FlipY = value; }
		public SpriteMaskInteraction maskInteraction { get => m_MaskInteraction; set => m_MaskInteraction = value; }
		protected override string DefaultShader => "Sprites/Default";
	}

	public sealed class LineRenderer : Renderer
	{
		[SerializeField] Vector3[] m_Positions = { Vector3.zero, new Vector3(0f, 0f, 1f) };
		[SerializeField] bool m_UseWorldSpace = true;
		[SerializeField] float m_StartWidth = 1f;
		[SerializeField] float m_EndWidth = 1f;
		[SerializeField] Color m_StartColor = Color.white;
		[SerializeField] Color m_EndColor = Color.white;
		[SerializeField] bool m_Loop;

		Vector3[] Points => m_Positions ?? (m_Positions = new Vector3[0]);

		public int positionCount
		{
			get => Points.Length;
			set { Vector3[] p = Points; Array.Resize(ref p, Math.Max(0, value)); m_Positions = p; }
		}

		public void SetPosition(int index, Vector3 position)
		{
			if (index < 0 || index >= Points.Length) { Debug.LogError("LineRenderer.SetPosition index out of bounds!"); return; }
			Points[index] = position;
		}

		public Vector3 GetPosition(int index) => index >= 0 && index < Points.Length ? Points[index] : Vector3.zero;

		/// <summary>Sets the first positionCount positions from the array (Unity does not resize).</summary>
		public void SetPositions(Vector3[] positions)
		{
			Array.Copy(positions, Points, Math.Min(positions.Length, Points.Length));
		}

		public int GetPositions(Vector3[] positions)
		{
			int n = Math.Min(positions.Length, Points.Length);
			Array.Copy(Points, positions, n);
			return n;
		}

		public bool useWorldSpace { get => m_UseWorldSpace; set => m_UseWorldSpace = value; }
		public bool loop { get => m_Loop; set => m_Loop = value; }
		public float startWidth { get => m_StartWidth; set => m_StartWidth = value; }
		public float endWidth { get => m_EndWidth; set => m_EndWidth = value; }
		public Color startColor { get => m_StartColor; set => m_StartColor = value; }
		public Color endColor { get => m_EndColor; set => m_EndColor = value; }
		public void SetWidth(float start, float end) { m_StartWidth = start; m_EndWidth = end; }
		public void SetColors(Color start, Color end) { m_StartColor = start; m_EndColor = end; }
		protected override string DefaultShader => "Sprites/Default";
	}

	/// <summary>3D text drawn by the MeshRenderer on the same object.</summary>
	public sealed class TextMesh : Component
	{
		[SerializeField] string m_Text = "";
		[SerializeField] Font m_Font;
		[SerializeField] Color m_Color = Color.white;
		[SerializeField] int m_FontSize;

		public string text { get => m_Text; set => m_Text = value; }
		public Font font { get => m_Font; set => m_Font = value; }
		public Color color { get => m_Color; set => m_Color = value; }
		public int fontSize { get => m_FontSize; set => m_FontSize = value; }
	}
}
