// Stand-in for Unity's native serialization (headless engine stub): serialized fields, the Instantiate cloner
// and the prefab / .asset JSON loader.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
	public interface ISerializationCallbackReceiver
	{
		void OnBeforeSerialize();
		void OnAfterDeserialize();
	}
}

namespace UnityEngine.Headless
{
	internal static class SerializedData
	{
		internal static readonly object Skip = new object();
		static readonly Assembly s_Engine = typeof(Object).Assembly;
		static readonly Dictionary<Type, FieldInfo[]> s_Fields = new Dictionary<Type, FieldInfo[]>();
		static readonly Dictionary<Type, bool> s_Plain = new Dictionary<Type, bool>();
		const BindingFlags Declared = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		static bool IsCore(Type t)
		{
			return t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour)
				|| t == typeof(ScriptableObject) || t == typeof(Transform) || t == typeof(RectTransform) || t == typeof(GameObject);
		}
		internal static bool HasSerializableAttr(Type t) { return t.IsDefined(typeof(SerializableAttribute), false); }

		// Unity's rule: public non-readonly fields and [SerializeField] fields, never [NonSerialized] or delegates.
		internal static bool UnityRule(FieldInfo f)
		{
			// Only the field's attributes and modifiers are checked, not its type. A public
			// Dictionary, an interface or another type Unity cannot serialize still passes this
			// test, while Unity skips such fields.
			return !f.IsStatic && !f.IsDefined(typeof(NonSerializedAttribute), false) && !typeof(Delegate).IsAssignableFrom(f.FieldType)
				&& ((f.IsPublic && !f.IsInitOnly) || f.IsDefined(typeof(SerializeField), true));
		}

		// Fields Instantiate copies. Engine-native types (this assembly: components, and classes not marked
		// [Serializable]) keep all their state like Unity's native objects; script types follow Unity's rule.
		internal static FieldInfo[] CopyFields(Type type)
		{
			if (s_Fields.TryGetValue(type, out FieldInfo[] r)) return r;
			List<FieldInfo> list = new List<FieldInfo>();
			for (Type k = type; k != null && k != typeof(object) && k != typeof(ValueType) && !IsCore(k); k = k.BaseType)
			{
				bool all = k.Assembly == s_Engine && (typeof(Component).IsAssignableFrom(k) || !HasSerializableAttr(k));
				foreach (FieldInfo f in k.GetFields(Declared))
					if (all ? !f.IsDefined(typeof(NonSerializedAttribute), false) && !typeof(Delegate).IsAssignableFrom(f.FieldType) : UnityRule(f)) list.Add(f);
			}
			return s_Fields[type] = list.ToArray();
		}

		internal static object New(Type t)
		{
			try { return Activator.CreateInstance(t, true); }
			catch (MissingMethodException) { return RuntimeHelpers.GetUninitializedObject(t); }
		}

		static bool IsPlain(Type t)
		{
			if (t.IsPrimitive || t.IsEnum) return true;
			if (!t.IsValueType) return false;
			if (s_Plain.TryGetValue(t, out bool p)) return p;
			s_Plain[t] = false;
			p = true;
			foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)) p &= IsPlain(f.FieldType);
			return s_Plain[t] = p;
		}

		internal static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
		{
			if (v == null) return null;
			if (v is Object o) return map != null && map.TryGetValue(o, out Object m) ? m : o;
			Type t = v.GetType();
			if (v is string || v is Delegate || IsPlain(t)) return v;
			if (depth > 10) return Skip;
			if (v is Array a)
			{
				if (a.Rank != 1) return Skip;
				Array copy = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) { object e = CopyValue(a.GetValue(i), map, depth + 1); if (e != Skip) copy.SetValue(e, i); }
				return copy;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList list = (IList)Activator.CreateInstance(t);
				foreach (object e in (IList)v) { object c = CopyValue(e, map, depth + 1); if (c != Skip) list.Add(c); }
				return list;
			}
			if (t.IsValueType)
			{
				object box = RuntimeHelpers.GetObjectValue(v);
				CopyInto(v, box, map, depth + 1);
				return box;
			}
			if (HasSerializableAttr(t) || t.Assembly == s_Engine)
			{
				// The copy takes the value's runtime type, so a subclass held in a field of its
				// base class stays a subclass. Without [SerializeReference], Unity's serializer
				// writes such a field by its declared type, and the clone gets a base-class
				// instance.
				object copy = New(t);
				CopyInto(v, copy, map, depth + 1);
				return copy;
			}
			return Skip;
		}

		// What Unity's deserializer leaves in a script's serialized fields that the data does not set: empty strings,
		// arrays and lists, and new [Serializable] objects (UnityEvents, curves, data classes), never null.
		internal static void FillNulls(object target, int depth)
		{
			if (depth > 7) return;
			for (Type k = target.GetType(); k != null && k != typeof(object) && !IsCore(k); k = k.BaseType)
				foreach (FieldInfo f in k.GetFields(Declared))
				{
					if (!UnityRule(f) || f.FieldType.IsValueType || typeof(Object).IsAssignableFrom(f.FieldType) || f.GetValue(target) != null) continue;
					Type t = f.FieldType;
					object v = t == typeof(string) ? "" : t.IsArray ? Array.CreateInstance(t.GetElementType(), 0)
						: t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) ? Activator.CreateInstance(t)
						: !t.IsAbstract && !t.IsInterface && !t.IsGenericTypeDefinition && (HasSerializableAttr(t) || t == typeof(AnimationCurve)) ? New(t) : null;
					if (v == null) continue;
					f.SetValue(target, v);
					if (HasSerializableAttr(t) && t.Assembly != s_Engine) FillNulls(v, depth + 1);
				}
		}

		internal static void CopyInto(object src, object dst, Dictionary<Object, Object> map, int depth)
		{
			if (src is ISerializationCallbackReceiver before) try { before.OnBeforeSerialize(); } catch (Exception e) { Debug.LogException(e); }
			foreach (FieldInfo f in CopyFields(src.GetType()))
			{
				object c = CopyValue(f.GetValue(src), map, depth);
				if (c != Skip) f.SetValue(dst, c);
			}
			if (dst is ISerializationCallbackReceiver after) try { after.OnAfterDeserialize(); } catch (Exception e) { Debug.LogException(e); }
		}
	}

	internal static class Cloner
	{
		internal static Object Instantiate(Object original, Transform parent, bool worldStays, Vector3? pos, Quaternion? rot)
		{
			if (!Object.IsAlive(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			if (!Object.IsAlive(parent)) parent = null;
			GameObject src = original as GameObject ?? (original as Component)?.m_GameObject;
			if (src == null)
			{
				Object copy = (Object)SerializedData.New(original.GetType());
				SerializedData.CopyInto(original, copy, null, 0);
				copy.name = original.name + "(Clone)";
				if (copy is ScriptableObject so) ScriptableObject.SendCreated(so);
				return copy;
			}
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject root = CloneTree(src, map);
			foreach (KeyValuePair<Object, Object> kv in map)
				if (kv.Key is Component c && !(c is Transform)) SerializedData.CopyInto(c, kv.Value, map, 0);
			root.name = src.name + "(Clone)";
			Transform t = root.m_Transform, st = src.m_Transform;
			SceneData scene = parent == null ? Scenes.Active : null;
			if (pos.HasValue)
			{
				t.Link(parent, scene);
				t.position = pos.Value;
				t.rotation = rot.Value;
			}
			else if (parent != null && !worldStays) t.Link(parent, null);
			else
			{
				Vector3 wp = st.position, ws = st.lossyScale;
				Quaternion wr = st.rotation;
				t.Link(parent, scene);
				t.position = wp;
				t.rotation = wr;
				t.m_LocalScale = parent == null ? ws : Transform.Div(ws, parent.lossyScale);
			}
			if (root.ActiveLive) Runtime.Activate(root);
			return map[original];
		}

		static GameObject CloneTree(GameObject s, Dictionary<Object, Object> map)
		{
			GameObject g = new GameObject(s.name, false);
			Transform st = s.m_Transform;
			if (st is RectTransform srt)
			{
				RectTransform rt = new RectTransform();
				g.ReplaceTransform(rt);
				rt.m_AnchorMin = srt.m_AnchorMin; rt.m_AnchorMax = srt.m_AnchorMax; rt.m_Pivot = srt.m_Pivot;
				rt.m_SizeDelta = srt.m_SizeDelta; rt.m_AnchoredPosition = srt.m_AnchoredPosition; rt.m_PosZ = srt.m_PosZ;
			}
			else g.m_Transform.m_LocalPosition = st.m_LocalPosition;
			Transform t = g.m_Transform;
			t.m_LocalRotation = st.m_LocalRotation;
			t.m_LocalScale = st.m_LocalScale;
			g.m_ActiveSelf = s.m_ActiveSelf;
			g.tag = s.tag;
			g.layer = s.layer;
			map[s] = g;
			map[st] = t;
			foreach (Component c in s.m_Components)
			{
				if (c is Transform) continue;
				Component nc = (Component)SerializedData.New(c.GetType());
				nc.m_GameObject = g;
				if (c is Behaviour b) ((Behaviour)nc).m_Enabled = b.m_Enabled;
				g.m_Components.Add(nc);
				map[c] = nc;
			}
			foreach (Transform ch in st.m_Children)
			{
				GameObject cg = CloneTree(ch.m_GameObject, map);
				cg.m_Transform.m_Parent = t;
				t.m_Children.Add(cg.m_Transform);
			}
			return g;
		}
	}

	internal static class TypeResolver
	{
		static readonly Dictionary<string, Type> s_Cache = new Dictionary<string, Type>();
		static List<Assembly> s_Assemblies;

		static List<Assembly> Assemblies()
		{
			if (s_Assemblies != null) return s_Assemblies;
			foreach (string n in new[] { "Assembly-CSharp", "Plugins" }) try { Assembly.Load(n); } catch (Exception) { }
			List<Assembly> all = new List<Assembly>(AppDomain.CurrentDomain.GetAssemblies());
			int Rank(Assembly a) { string n = a.GetName().Name; return n == "Assembly-CSharp" ? 0 : n == "UnityEngine" ? 1 : n == "Plugins" ? 2 : 3; }
			all.Sort((a, b) => Rank(a).CompareTo(Rank(b)));
			return s_Assemblies = all;
		}

		// By full name first, then by simple name (script assembly first, components preferred).
		internal static Type Resolve(string name)
		{
			if (string.IsNullOrEmpty(name)) return null;
			if (s_Cache.TryGetValue(name, out Type found)) return found;
			foreach (Assembly a in Assemblies()) if ((found = a.GetType(name, false)) != null) break;
			if (found == null)
				foreach (Assembly a in Assemblies())
				{
					Type[] types;
					try { types = a.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types; }
					foreach (Type t in types)
						if (t != null && t.Name == name && (found == null || (!typeof(Object).IsAssignableFrom(found) && typeof(Object).IsAssignableFrom(t)))) found = t;
					if (found != null) break;
				}
			return s_Cache[name] = found;
		}
	}

	internal static class Prefabs
	{
		sealed class Ctx { internal string asset; internal GameObject root; }

		internal static GameObject Load(string json, string assetName, Action<GameObject> onBuilt)
		{
			JObject j = JObject.Parse(json);
			Ctx ctx = new Ctx { asset = assetName };
			List<KeyValuePair<object, JObject>> pending = new List<KeyValuePair<object, JObject>>();
			GameObject root = Build(j, null, pending, ctx);
			if (j["name"] == null) root.name = assetName;
			ctx.root = root;
			onBuilt?.Invoke(root);
			foreach (KeyValuePair<object, JObject> p in pending) Populate(p.Key, p.Value, ctx);
			return root;
		}

		internal static ScriptableObject LoadAsset(string json, string assetName)
		{
			JObject j = JObject.Parse(json);
			Type t = TypeResolver.Resolve((string)j["type"]);
			if (t == null || !typeof(ScriptableObject).IsAssignableFrom(t) || t.IsAbstract)
			{
				Debug.LogError("Asset '" + assetName + "': unknown ScriptableObject type '" + j["type"] + "'.");
				return null;
			}
			ScriptableObject so = (ScriptableObject)SerializedData.New(t);
			so.name = assetName;
			SerializedData.FillNulls(so, 0);
			if (j["fields"] is JObject f) Populate(so, f, new Ctx { asset = assetName });
			ScriptableObject.SendCreated(so);
			return so;
		}

		static Vector3 V3(JToken tok) { float[] f = Floats(tok, "xyz", 0f); return new Vector3(f[0], f[1], f[2]); }
		static Vector2 V2(JToken tok) { float[] f = Floats(tok, "xy", 0f); return new Vector2(f[0], f[1]); }
		static float[] Floats(JToken tok, string keys, float last)
		{
			float[] f = new float[keys.Length];
			for (int i = 0; i < f.Length; i++)
			{
				JToken v = tok is JArray a ? (i < a.Count ? a[i] : null) : tok[keys[i].ToString()];
				f[i] = v != null && v.Type != JTokenType.Null ? v.Value<float>() : (i == f.Length - 1 ? last : 0f);
			}
			return f;
		}

		static GameObject Build(JObject j, Transform parent, List<KeyValuePair<object, JObject>> pending, Ctx ctx)
		{
			GameObject go = new GameObject((string)j["name"] ?? "GameObject", false) { isPrefabAsset = true };
			JObject rect = j["rect"] as JObject;
			if (rect != null) go.ReplaceTransform(new RectTransform());
			Transform t = go.m_Transform;
			if (parent != null) t.Link(parent, null);
			go.m_ActiveSelf = (bool?)j["active"] ?? true;
			go.tag = (string)j["tag"] ?? "Untagged";
			go.layer = (int?)j["layer"] ?? 0;
			if (j["position"] != null) t.localPosition = V3(j["position"]);
			if (j["rotation"] != null) t.m_LocalRotation = Quaternion.Euler(V3(j["rotation"]));
			if (j["scale"] != null) t.m_LocalScale = V3(j["scale"]);
			if (rect != null)
			{
				RectTransform rt = (RectTransform)t;
				if (rect["anchorMin"] != null) rt.m_AnchorMin = V2(rect["anchorMin"]);
				if (rect["anchorMax"] != null) rt.m_AnchorMax = V2(rect["anchorMax"]);
				if (rect["pivot"] != null) rt.m_Pivot = V2(rect["pivot"]);
				if (rect["sizeDelta"] != null) rt.m_SizeDelta = V2(rect["sizeDelta"]);
				if (rect["anchoredPosition"] != null) rt.m_AnchoredPosition = V2(rect["anchoredPosition"]);
			}
			List<Component> claimed = new List<Component>();
			if (j["components"] is JArray comps)
				foreach (JObject c in comps)
				{
					Type type = TypeResolver.Resolve((string)c["type"]);
					if (type == null || !typeof(Component).IsAssignableFrom(type))
					{
						Debug.LogError("Prefab '" + ctx.asset + "': unknown component type '" + c["type"] + "'.");
						continue;
					}
					Component comp = null;
					if (typeof(Transform).IsAssignableFrom(type)) comp = t;
					else
					{
						foreach (Component e in go.m_Components) if (e.GetType() == type && !claimed.Contains(e)) { comp = e; break; }
						comp = comp ?? go.AddComponent(type);
					}
					if (comp == null) continue;
					claimed.Add(comp);
					if (comp is Behaviour b && c["enabled"] != null) b.m_Enabled = (bool)c["enabled"];
					if (c["fields"] is JObject f) pending.Add(new KeyValuePair<object, JObject>(comp, f));
				}
			if (j["children"] is JArray children)
				foreach (JObject ch in children) Build(ch, t, pending, ctx);
			return go;
		}

		static void Populate(object target, JObject fields, Ctx ctx)
		{
			Type type = target.GetType();
			foreach (JProperty p in fields.Properties())
			{
				FieldInfo f = null;
				// Any instance field with the JSON name is set, including private fields without
				// [SerializeField] and [NonSerialized] fields. Unity's deserializer fills only the
				// fields its serialization rule accepts.
				for (Type k = type; f == null && k != null; k = k.BaseType) f = k.GetField(p.Name, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if (f != null)
				{
					object v = Convert(p.Value, f.FieldType, f.GetValue(target), ctx);
					if (v != SerializedData.Skip) f.SetValue(target, v);
					continue;
				}
				PropertyInfo prop = null;
				for (Type k = type; prop == null && k != null; k = k.BaseType) prop = k.GetProperty(p.Name, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				// A JSON key with no matching field falls through to a property of that name, so
				// that property's setter runs during the load. Unity's deserializer writes
				// serialized fields only and runs no property code.
				if (prop != null && prop.GetIndexParameters().Length == 0)
				{
					object cur = prop.CanRead ? prop.GetValue(target) : null;
					if (prop.CanWrite)
					{
						object v = Convert(p.Value, prop.PropertyType, cur, ctx);
						if (v != SerializedData.Skip) prop.SetValue(target, v);
						continue;
					}
					// A get-only property of a class type (e.g. Button.onClick) is filled in place.
					if (cur != null && !cur.GetType().IsValueType && p.Value is JObject inPlace) { Populate(cur, inPlace, ctx); continue; }
				}
				Debug.LogError("Prefab '" + ctx.asset + "': unknown field '" + p.Name + "' on " + type.Name + ".");
			}
			if (target is ISerializationCallbackReceiver r) r.OnAfterDeserialize();
		}

		static object Convert(JToken tok, Type type, object current, Ctx ctx)
		{
			if (tok.Type == JTokenType.Null) return type.IsValueType ? Activator.CreateInstance(type) : null;
			if (typeof(Object).IsAssignableFrom(type)) return ObjectRef(tok, type, ctx);
			if (type == typeof(string)) return tok.Type == JTokenType.String ? (string)tok : tok.ToString(Newtonsoft.Json.Formatting.None);
			if (type.IsEnum) return tok.Type == JTokenType.String ? Enum.Parse(type, (string)tok, true) : Enum.ToObject(type, tok.Value<long>());
			if (type.IsPrimitive || type == typeof(decimal)) return tok.ToObject(type);
			if (type == typeof(Vector2)) return V2(tok);
			if (type == typeof(Vector3)) return V3(tok);
			if (type == typeof(Color)) { float[] c = Floats(tok, "rgba", 1f); return new Color(c[0], c[1], c[2], c[3]); }
			if (tok is JArray arr)
			{
				Type elem = type.IsArray ? type.GetElementType() : type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>) ? type.GetGenericArguments()[0] : null;
				if (elem != null)
				{
					IList list = type.IsArray ? (IList)Array.CreateInstance(elem, arr.Count) : (IList)Activator.CreateInstance(type);
					for (int i = 0; i < arr.Count; i++)
					{
						object e = Convert(arr[i], elem, null, ctx);
						if (e == SerializedData.Skip) e = elem.IsValueType ? Activator.CreateInstance(elem) : null;
						if (type.IsArray) list[i] = e; else list.Add(e);
					}
					return list;
				}
			}
			if (tok is JObject obj && !type.IsAbstract && !type.IsInterface)
			{
				object inst = current ?? SerializedData.New(type);
				Populate(inst, obj, ctx);
				return inst;
			}
			Debug.LogError("Prefab '" + ctx.asset + "': cannot read " + tok.Type + " as " + type.Name + ".");
			return SerializedData.Skip;
		}

		static object ObjectRef(JToken tok, Type type, Ctx ctx)
		{
			JObject jo = tok as JObject;
			if (jo != null && jo["ref"] != null && ctx.root != null)
			{
				GameObject go = Find(ctx.root, (string)jo["ref"]);
				if (go == null) { Debug.LogError("Prefab '" + ctx.asset + "': no object at ref '" + jo["ref"] + "'."); return null; }
				Object result;
				if (jo["type"] != null)
				{
					Type ct = TypeResolver.Resolve((string)jo["type"]);
					result = ct == null ? null : go.GetComponent(ct);
				}
				else if (type.IsInstanceOfType(go)) result = go;
				else if (type.IsInstanceOfType(go.m_Transform)) result = go.m_Transform;
				else result = go.GetComponent(type);
				if (result == null || !type.IsInstanceOfType(result))
				{
					Debug.LogError("Prefab '" + ctx.asset + "': ref '" + jo["ref"] + "' has no " + type.Name + ".");
					return null;
				}
				return result;
			}
			if (jo != null && jo["asset"] != null) return Resources.Load((string)jo["asset"], type);
			Debug.LogError("Prefab '" + ctx.asset + "': cannot read " + tok + " as a " + type.Name + " reference.");
			return null;
		}

		static GameObject Find(GameObject root, string path)
		{
			if (string.IsNullOrEmpty(path) || path == ".") return root;
			string[] parts = path.Trim('/').Split('/');
			for (int start = 0; start < 2; start++)
			{
				if (start == 1 && parts[0] != root.name) break;
				Transform t = root.m_Transform;
				for (int i = start; i < parts.Length && t != null; i++) t = t.FindChild(parts[i], false);
				if (t != null) return t.m_GameObject;
			}
			return null;
		}
	}
}
