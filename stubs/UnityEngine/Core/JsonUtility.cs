// Stand-in for UnityEngine.JsonUtility (headless engine stub): Newtonsoft.Json with Unity's serialization rules.
using System;
using System.Collections.Generic;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using UnityEngine.Headless;

namespace UnityEngine
{
	public static class JsonUtility
	{
		// Only public fields and [SerializeField] fields of serializable types; no properties; no Object references.
		sealed class UnityFieldsResolver : DefaultContractResolver
		{
			static bool Serializable(Type t)
			{
				if (typeof(Object).IsAssignableFrom(t) || typeof(Delegate).IsAssignableFrom(t)) return false;
				if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal)) return true;
				if (t.IsArray) return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
				if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
				if (t.IsAbstract || t.IsInterface) return false;
				// This stub counts every struct as serializable, unlike Unity, which serializes a
				// user-defined struct only when it carries [Serializable]. Such fields can appear
				// in this stub's JSON but not in Unity's.
				return t.IsValueType || SerializedData.HasSerializableAttr(t) || t.Assembly == typeof(Object).Assembly;
			}

			protected override List<MemberInfo> GetSerializableMembers(Type objectType)
			{
				List<MemberInfo> members = new List<MemberInfo>();
				List<Type> chain = new List<Type>();
				for (Type k = objectType; k != null && k != typeof(object) && k != typeof(ValueType) && k != typeof(Object); k = k.BaseType) chain.Insert(0, k);
				foreach (Type k in chain)
					foreach (FieldInfo f in k.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
						if (SerializedData.UnityRule(f) && Serializable(f.FieldType)) members.Add(f);
				return members;
			}

			protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
			{
				JsonProperty p = base.CreateProperty(member, memberSerialization);
				p.Readable = p.Writable = true;
				p.Ignored = false;
				return p;
			}

			protected override JsonObjectContract CreateObjectContract(Type objectType)
			{
				JsonObjectContract c = base.CreateObjectContract(objectType);
				if (typeof(ISerializationCallbackReceiver).IsAssignableFrom(objectType))
				{
					c.OnSerializingCallbacks.Add((o, ctx) => ((ISerializationCallbackReceiver)o).OnBeforeSerialize());
					c.OnDeserializedCallbacks.Add((o, ctx) => ((ISerializationCallbackReceiver)o).OnAfterDeserialize());
				}
				return c;
			}
		}

		static readonly JsonSerializerSettings s_Settings = new JsonSerializerSettings
		{
			ContractResolver = new UnityFieldsResolver(),
			ObjectCreationHandling = ObjectCreationHandling.Replace,
			MissingMemberHandling = MissingMemberHandling.Ignore,
			ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
		};

		public static string ToJson(object obj) { return ToJson(obj, false); }
		public static string ToJson(object obj, bool prettyPrint)
		{
			if (obj == null) return "";
			return JsonConvert.SerializeObject(obj, prettyPrint ? Formatting.Indented : Formatting.None, s_Settings);
		}

		public static T FromJson<T>(string json) { return (T)FromJson(json, typeof(T)); }
		public static object FromJson(string json, Type type)
		{
			if (string.IsNullOrWhiteSpace(json)) return type.IsValueType ? Activator.CreateInstance(type) : null;
			// Like Unity's deserializer, serialized strings, lists and [Serializable] objects come back non-null.
			object result = JsonConvert.DeserializeObject(json, type, s_Settings);
			if (result != null && !type.IsValueType) SerializedData.FillNulls(result, 0);
			return result;
		}
	}
}
