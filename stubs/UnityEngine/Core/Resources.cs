// Stand-in for UnityEngine.Resources, ScriptableObject and TextAsset (headless engine stub): assets are files
// under the resources root (text, JSON prefabs and .asset files, PNG/JPG images, WAV sounds; materials and fonts
// are blank placeholders: .mat, .ttf/.otf).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine.Headless;

namespace UnityEngine
{
	public class ScriptableObject : Object
	{
		public static ScriptableObject CreateInstance(Type type)
		{
			ScriptableObject so = (ScriptableObject)SerializedData.New(type);
			SendCreated(so);
			return so;
		}
		public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }
		internal static void SendCreated(ScriptableObject so) { Messages.Send(so, "Awake"); Messages.Send(so, "OnEnable"); }
	}

	public class TextAsset : Object
	{
		readonly byte[] m_Bytes;
		string m_Text;
		public TextAsset() : this("") { }
		public TextAsset(string text) { m_Text = text ?? ""; m_Bytes = Encoding.UTF8.GetBytes(m_Text); }
		internal TextAsset(byte[] bytes) { m_Bytes = bytes; }
		public string text
		{
			get
			{
				if (m_Text == null)
				{
					int skip = m_Bytes.Length >= 3 && m_Bytes[0] == 0xEF && m_Bytes[1] == 0xBB && m_Bytes[2] == 0xBF ? 3 : 0;
					m_Text = Encoding.UTF8.GetString(m_Bytes, skip, m_Bytes.Length - skip);
				}
				return m_Text;
			}
		}
		public byte[] bytes { get { return m_Bytes; } }
		public override string ToString() { return text; }
	}

	public sealed class Resources
	{
		static string s_Root;
		static readonly Dictionary<string, Object> s_Cache = new Dictionary<string, Object>();
		static readonly string[] s_TextExt = { ".txt", ".csv", ".json", ".bytes", ".xml" };

		Resources() { }

		internal static void SetRoot(string root) { s_Root = root; s_Cache.Clear(); }
		static string Root { get { return s_Root ?? (s_Root = Environment.GetEnvironmentVariable("UNITY_RESOURCES_PATH") is string e && e.Length > 0 ? e : Path.Combine(AppContext.BaseDirectory, "Resources")); } }

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
		public static Object Load(string path, Type systemTypeInstance)
		{
			if (string.IsNullOrEmpty(path)) return null;
			string full = Path.Combine(Root, path.Replace('\\', '/').Trim('/'));
			string dir = Path.GetDirectoryName(full), file = Path.GetFileName(full);
			if (!Directory.Exists(dir)) return null;
			List<string> matches = new List<string>();
			foreach (string f in Directory.GetFiles(dir))
				if (string.Equals(Path.GetFileNameWithoutExtension(f), file, StringComparison.OrdinalIgnoreCase)) matches.Add(f);
			matches.Sort((a, b) => (Path.GetFileNameWithoutExtension(b) == file).CompareTo(Path.GetFileNameWithoutExtension(a) == file));
			foreach (string f in matches)
			{
				Object o = LoadFile(f, systemTypeInstance ?? typeof(Object));
				if (o != null) return o;
			}
			return null;
		}

		public static T[] LoadAll<T>(string path) where T : Object
		{
			List<T> result = new List<T>();
			string dir = Path.Combine(Root, (path ?? "").Replace('\\', '/').Trim('/'));
			// This stub searches only a directory, so a path that names a single asset file gives
			// an empty array. Unity's LoadAll returns that one asset.
			if (!Directory.Exists(dir)) return result.ToArray();
			string[] files = Directory.GetFiles(dir, "*", SearchOption.AllDirectories);
			Array.Sort(files, StringComparer.Ordinal);
			foreach (string f in files)
				if (LoadFile(f, typeof(T)) is T o && !result.Contains(o)) result.Add(o);
			return result.ToArray();
		}

		// One asset per file (and per kind for images: the Texture2D and its Sprite), cached.
		static Object LoadFile(string file, Type type)
		{
			string ext = Path.GetExtension(file).ToLowerInvariant(), name = Path.GetFileNameWithoutExtension(file);
			Object asset;
			if (Array.IndexOf(s_TextExt, ext) >= 0)
			{
				if (!type.IsAssignableFrom(typeof(TextAsset))) return null;
				asset = Cached(file, () => new TextAsset(File.ReadAllBytes(file)) { name = name });
			}
			else if (ext == ".prefab")
			{
				if (!type.IsAssignableFrom(typeof(GameObject)) && !typeof(Component).IsAssignableFrom(type)) return null;
				GameObject go = (GameObject)Cached(file, () => Prefabs.Load(File.ReadAllText(file), name, g => s_Cache[file] = g));
				if (go != null && !type.IsInstanceOfType(go) && typeof(Component).IsAssignableFrom(type)) return go.GetComponent(type);
				asset = go;
			}
			else if (ext == ".asset")
			{
				if (!type.IsAssignableFrom(typeof(ScriptableObject)) && !typeof(ScriptableObject).IsAssignableFrom(type)) return null;
				asset = Cached(file, () => Prefabs.LoadAsset(File.ReadAllText(file), name));
			}
			else if (ext == ".png" || ext == ".jpg" || ext == ".jpeg")
			{
				if (type != typeof(Sprite) && !type.IsAssignableFrom(typeof(Texture2D))) return null;
				Texture2D tex = (Texture2D)Cached(file, () =>
				{
					Texture2D t = new Texture2D(2, 2);
					t.LoadImage(File.ReadAllBytes(file));
					t.name = name;
					return t;
				});
				if (type == typeof(Sprite))
					asset = Cached(file + "|Sprite", () =>
					{
						Sprite s = Sprite.Create(tex, new Rect(0f, 0f, tex.width, tex.height), new Vector2(0.5f, 0.5f));
						s.name = name;
						return s;
					});
				else asset = tex;
			}
			else if (ext == ".wav" && type.IsAssignableFrom(typeof(AudioClip))) asset = Cached(file, () => LoadWav(file, name));
			else if (ext == ".mat" && type.IsAssignableFrom(typeof(Material))) asset = Cached(file, () => new Material((Shader)null) { name = name });
			else if ((ext == ".ttf" || ext == ".otf") && type.IsAssignableFrom(typeof(Font))) asset = Cached(file, () => new Font(name));
			else return null;
			return asset != null && type.IsInstanceOfType(asset) ? asset : null;
		}

		static Object Cached(string key, Func<Object> load)
		{
			if (s_Cache.TryGetValue(key, out Object o) && Object.IsAlive(o)) return o;
			try { o = load(); }
			catch (Exception e) { Debug.LogError("Resources: cannot load '" + key + "': " + e.Message); o = null; }
			s_Cache[key] = o;
			return o;
		}

		static AudioClip LoadWav(string file, string name)
		{
			byte[] b = File.ReadAllBytes(file);
			int channels = 1, frequency = 44100, bits = 16, dataSize = 0;
			for (int p = 12; p + 8 <= b.Length;)
			{
				string id = Encoding.ASCII.GetString(b, p, 4);
				int size = BitConverter.ToInt32(b, p + 4);
				if (id == "fmt " && p + 24 <= b.Length)
				{
					channels = Math.Max(1, (int)BitConverter.ToInt16(b, p + 10));
					frequency = Math.Max(1, BitConverter.ToInt32(b, p + 12));
					bits = Math.Max(8, (int)BitConverter.ToInt16(b, p + 22));
				}
				else if (id == "data") { dataSize = Math.Min(Math.Max(0, size), b.Length - p - 8); break; }
				if (size < 0) break;
				p += 8 + size + (size & 1);
			}
			int samples = Math.Max(1, dataSize / (channels * (bits / 8)));
			// This stub reads only the header values: the clip gets its length, channel count and
			// frequency from the file, but nothing fills it from the data chunk. Unity imports the
			// audio samples themselves.
			AudioClip clip = AudioClip.Create(name, samples, channels, frequency, false);
			clip.name = name;
			return clip;
		}
	}
}
