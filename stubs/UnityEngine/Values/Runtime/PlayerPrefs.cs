// Stand-in for UnityEngine.PlayerPrefs (headless engine stub): a JSON file under Application.persistentDataPath.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Kept in &lt;persistentDataPath&gt;/PlayerPrefs.json as one JSON object (ints as integers, floats as
	/// numbers with a fraction, strings). Loaded on first use (again when persistentDataPath changes) and
	/// written on Save, on every Set and on every delete. A key read as another type gives the default.
	/// </summary>
	public class PlayerPrefs
	{
		static readonly object gate = new object();
		static Dictionary<string, object> values;
		static string loadedFrom;

		static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");

		static Dictionary<string, object> Values()
		{
			string file = FilePath;
			if (values != null && loadedFrom == file) return values;
			values = new Dictionary<string, object>();
			loadedFrom = file;
			if (File.Exists(file))
			{
				try
				{
					foreach (var kv in JObject.Parse(File.ReadAllText(file)))
					{
						JToken t = kv.Value;
						if (t.Type == JTokenType.Integer) values[kv.Key] = t.Value<int>();
						else if (t.Type == JTokenType.Float) values[kv.Key] = t.Value<float>();
						else if (t.Type == JTokenType.String) values[kv.Key] = t.Value<string>();
					}
				}
				catch (Exception e)
				{
					Debug.LogWarning("PlayerPrefs: unreadable " + file + " (" + e.Message + ")");
				}
			}
			return values;
		}

		static void Write()
		{
			JObject o = new JObject();
			foreach (var kv in Values())
			{
				if (kv.Value is float f) o[kv.Key] = new JValue(float.IsFinite(f) ? (double)(decimal)f : (double)f);
				else o[kv.Key] = JToken.FromObject(kv.Value);
			}
			string tmp = loadedFrom + ".tmp";
			File.WriteAllText(tmp, o.ToString(Formatting.Indented));
			File.Move(tmp, loadedFrom, true);
		}

		static void Set(string key, object value) { lock (gate) { Values()[key] = value; Write(); } }

		static T Get<T>(string key, T defaultValue)
		{
			lock (gate) return Values().TryGetValue(key, out object v) && v is T t ? t : defaultValue;
		}

		public static void SetInt(string key, int value) => Set(key, value);
		public static void SetFloat(string key, float value) => Set(key, value);
		public static void SetString(string key, string value) => Set(key, value ?? "");
		public static int GetInt(string key, int defaultValue) => Get(key, defaultValue);
		public static int GetInt(string key) => Get(key, 0);
		public static float GetFloat(string key, float defaultValue) => Get(key, defaultValue);
		public static float GetFloat(string key) => Get(key, 0f);
		public static string GetString(string key, string defaultValue) => Get(key, defaultValue);
		public static string GetString(string key) => Get(key, "");
		public static bool HasKey(string key) { lock (gate) return Values().ContainsKey(key); }
		public static void DeleteKey(string key) { lock (gate) { if (Values().Remove(key)) Write(); } }
		public static void DeleteAll() { lock (gate) { Values().Clear(); Write(); } }
		public static void Save() { lock (gate) Write(); }
	}
}
