// Stand-in for UnityEngine.Texture, Texture2D, Sprite, Material, Shader and Font (headless engine stub).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}

	/// <summary>
	/// A texture whose pixels live in memory (Color32, row 0 at the bottom as in Unity). New textures are
	/// transparent black. ReadPixels reads the blank screen: nothing is rendered headless, so it gives the
	/// main camera's background colour.
	/// </summary>
	public sealed class Texture2D : Texture
	{
		int w, h;
		Color32[] pixels;

		public TextureFormat format { get; private set; }

		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }

		public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
		{
			format = textureFormat;
			Allocate(width, height);
		}

		void Allocate(int width, int height)
		{
			w = Math.Max(0, width);
			h = Math.Max(0, height);
			pixels = new Color32[w * h];
			if (format == TextureFormat.RGB24) for (int i = 0; i < pixels.Length; i++) pixels[i].a = 255;
		}

		public override int width { get => w; set => throw new NotSupportedException("Texture2D.width is read-only"); }
		public override int height { get => h; set => throw new NotSupportedException("Texture2D.height is read-only"); }

		Color32 Fix(Color32 c) { if (format == TextureFormat.RGB24) c.a = 255; return c; }

		public Color GetPixel(int x, int y)
		{
			if (w == 0 || h == 0) return Color.clear;
			// Coordinates outside the texture are always clamped to the edge here. In Unity,
			// out-of-range coordinates are clamped or repeated depending on the texture's
			// wrapMode.
			return pixels[Mathf.Clamp(y, 0, h - 1) * w + Mathf.Clamp(x, 0, w - 1)];
		}

		public void SetPixel(int x, int y, Color color)
		{
			if (x >= 0 && y >= 0 && x < w && y < h) pixels[y * w + x] = Fix(color);
		}

		public Color[] GetPixels()
		{
			Color[] r = new Color[pixels.Length];
			for (int i = 0; i < r.Length; i++) r[i] = pixels[i];
			return r;
		}

		public void SetPixels(Color[] colors)
		{
			if (colors == null || colors.Length != pixels.Length)
				throw new ArgumentException("Texture2D.SetPixels: array size does not match the texture size");
			for (int i = 0; i < colors.Length; i++) pixels[i] = Fix(colors[i]);
		}

		public Color32[] GetPixels32() => (Color32[])pixels.Clone();

		public void SetPixels32(Color32[] colors)
		{
			if (colors == null || colors.Length != pixels.Length)
				throw new ArgumentException("Texture2D.SetPixels32: array size does not match the texture size");
			for (int i = 0; i < colors.Length; i++) pixels[i] = Fix(colors[i]);
		}

		/// <summary>Uploads to the GPU in Unity; here the pixels are already current.</summary>
		public void Apply() { }
		public void Apply(bool updateMipmaps) { }

		/// <summary>Changes the size; the content becomes blank (undefined in Unity).</summary>
		public bool Resize(int width, int height)
		{
			Allocate(width, height);
			return true;
		}

		public bool Resize(int width, int height, TextureFormat textureFormat, bool hasMipMap)
		{
			format = textureFormat;
			return Resize(width, height);
		}

		public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps)
		{
			Camera cam = Camera.main;
			Color32 bg = cam != null ? (Color32)cam.backgroundColor : new Color32(0, 0, 0, 255);
			int sw = (int)source.width, sh = (int)source.height;
			for (int y = 0; y < sh; y++)
				for (int x = 0; x < sw; x++)
					SetPixel(destX + x, destY + y, bg);
		}

		public void ReadPixels(Rect source, int destX, int destY) => ReadPixels(source, destX, destY, true);

		internal Color32[] RawPixels => pixels;

		internal void Replace(int width, int height, Color32[] data, TextureFormat fmt)
		{
			w = width; h = height; format = fmt; pixels = data;
		}
	}

	public sealed class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }
		public Rect textureRect => rect;
		/// <summary>Pivot in pixels from the rect's bottom-left corner.</summary>
		public Vector2 pivot { get; private set; }
		public float pixelsPerUnit { get; private set; }

		/// <summary>Local-space box of the sprite in world units, around the pivot.</summary>
		public Bounds bounds
		{
			get
			{
				Vector2 size = new Vector2(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit);
				Vector2 c = new Vector2((rect.width / 2f - pivot.x) / pixelsPerUnit, (rect.height / 2f - pivot.y) / pixelsPerUnit);
				return new Bounds(c, new Vector3(size.x, size.y, 0f));
			}
		}

		/// <summary>pivot is normalised (0..1) over rect, as in Unity's Sprite.Create.</summary>
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f)
		{
			if (texture == null) throw new ArgumentNullException(nameof(texture));
			return new Sprite
			{
				texture = texture, rect = rect, pixelsPerUnit = pixelsPerUnit <= 0f ? 100f : pixelsPerUnit,
				pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height), name = texture.name
			};
		}
	}

	public sealed class Shader : Object
	{
		static readonly Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();

		/// <summary>The same Shader object for the same name, so shaders compare by name.</summary>
		public static Shader Find(string name)
		{
			if (name == null) return null;
			// Any name, known or not, gets a shader here, so Find never returns null for a
			// non-null name; Unity returns null when no shader of that name exists.
			if (!shaders.TryGetValue(name, out Shader s) || s == null)
				shaders[name] = s = new Shader { name = name };
			return s;
		}
	}

	public class Material : Object
	{
		readonly Dictionary<string, float> floats = new Dictionary<string, float>();
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		[SerializeField] Shader m_Shader;
		[SerializeField] Texture m_MainTexture;

		public Material(Shader shader) { m_Shader = shader; name = shader != null ? shader.name : ""; }

		public Material(Material source)
		{
			if (source == null) return;
			name = source.name;
			m_Shader = source.m_Shader;
			m_MainTexture = source.m_MainTexture;
			foreach (var kv in source.floats) floats[kv.Key] = kv.Value;
			foreach (var kv in source.colors) colors[kv.Key] = kv.Value;
		}

		public Shader shader { get => m_Shader; set => m_Shader = value; }
		public Texture mainTexture { get => m_MainTexture; set => m_MainTexture = value; }
		public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }

		public void SetFloat(string name, float value) => floats[name] = value;
		/// <summary>
		/// Values come only from earlier Set calls, so a property never set reads as 0 (as white
		/// for _Color and clear for other colours), and HasProperty is true only after a Set. Unity
		/// answers both from the shader's declared properties and their defaults.
		/// </summary>
		public float GetFloat(string name) => floats.TryGetValue(name, out float v) ? v : 0f;
		public void SetColor(string name, Color value) => colors[name] = value;
		public Color GetColor(string name) => colors.TryGetValue(name, out Color c) ? c : (name == "_Color" ? Color.white : Color.clear);
		public bool HasProperty(string name) => floats.ContainsKey(name) || colors.ContainsKey(name);
	}

	public sealed class Font : Object
	{
		Material m_Material;

		public Font() { }
		public Font(string name) { this.name = name; }

		/// <summary>The font's texture material (made on first use).</summary>
		public Material material
		{
			get => m_Material ?? (m_Material = new Material(Shader.Find("GUI/Text Shader")) { name = "Font Material" });
			set => m_Material = value;
		}
	}
}
