// Stand-in for UnityEngine.GameObject (headless engine stub): components, activation, Find, SendMessage.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Headless;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_Components = new List<Component>();
		internal Transform m_Transform;
		internal bool m_ActiveSelf = true;
		internal bool isPrefabAsset;
		internal SceneData m_Scene;
		string m_Tag = "Untagged";

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, true) { }
		public GameObject(string name, params Type[] components) : this(name, true)
		{
			if (components != null) foreach (Type t in components) AddComponent(t);
		}
		internal GameObject(string name, bool live)
		{
			this.name = name;
			m_Transform = new Transform();
			m_Transform.m_GameObject = this;
			m_Components.Add(m_Transform);
			if (live) Scenes.AddRoot(this, Scenes.Active);
		}

		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return m_Transform; } }
		/// <summary>
		/// This stub keeps any int as the layer, unlike Unity, which accepts only 0 to 31 and logs
		/// an error for other values.
		/// </summary>
		public int layer { get; set; }
		public string tag { get { return m_Tag; } set { m_Tag = value ?? "Untagged"; } }
		/// <summary>
		/// This is plain string equality, so a tag that is not defined just gives false here,
		/// unlike Unity, which logs an error for it.
		/// </summary>
		public bool CompareTag(string tag) { return m_Tag == tag; }
		public bool activeSelf { get { return m_ActiveSelf; } }
		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = m_Transform; t != null; t = t.m_Parent)
					if (!t.m_GameObject.m_ActiveSelf) return false;
				return true;
			}
		}
		public Scene scene { get { return new Scene(Root.m_Scene); } }

		internal GameObject Root { get { Transform t = m_Transform; while (t.m_Parent != null) t = t.m_Parent; return t.m_GameObject; } }
		// A live object belongs to a loaded scene (not a prefab asset, not destroyed, not detached).
		internal bool IsLive { get { if (m_Destroyed || isPrefabAsset) return false; SceneData s = Root.m_Scene; return s != null && s.loaded; } }
		internal bool ActiveLive { get { return IsLive && activeInHierarchy; } }

		public void SetActive(bool value)
		{
			if (m_ActiveSelf == value) return;
			bool was = ActiveLive;
			m_ActiveSelf = value;
			Runtime.ActiveChanged(this, was);
		}

		public Component AddComponent(Type componentType)
		{
			if (componentType == null || !typeof(Component).IsAssignableFrom(componentType) || componentType.IsAbstract)
			{
				Debug.LogError("AddComponent: '" + componentType + "' is not a component type.");
				return null;
			}
			if (componentType == typeof(Transform)) return m_Transform;
			if (componentType == typeof(RectTransform))
			{
				if (!(m_Transform is RectTransform)) ReplaceTransform(new RectTransform());
				return m_Transform;
			}
			foreach (Attribute a in componentType.GetCustomAttributes(true))
			{
				if (a.GetType().Name != "RequireComponent") continue;
				foreach (FieldInfo f in a.GetType().GetFields())
					if (f.FieldType == typeof(Type) && f.GetValue(a) is Type req && GetComponent(req) == null) AddComponent(req);
				foreach (PropertyInfo p in a.GetType().GetProperties())
					if (p.PropertyType == typeof(Type) && p.CanRead && p.GetValue(a) is Type req && GetComponent(req) == null) AddComponent(req);
			}
			Component c = (Component)Activator.CreateInstance(componentType, true);
			c.m_GameObject = this;
			m_Components.Add(c);
			if (c is MonoBehaviour) SerializedData.FillNulls(c, 0);
			if (c is MonoBehaviour mb && ActiveLive) Runtime.AwakeAndEnable(mb);
			return c;
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		internal void ReplaceTransform(RectTransform rt)
		{
			Transform old = m_Transform;
			Vector3 lp = old.localPosition;
			rt.m_GameObject = this;
			rt.m_LocalRotation = old.m_LocalRotation;
			rt.m_LocalScale = old.m_LocalScale;
			rt.m_Parent = old.m_Parent;
			if (old.m_Parent != null) old.m_Parent.m_Children[old.m_Parent.m_Children.IndexOf(old)] = rt;
			rt.m_Children.AddRange(old.m_Children);
			foreach (Transform c in rt.m_Children) c.m_Parent = rt;
			m_Components[m_Components.IndexOf(old)] = rt;
			m_Transform = rt;
			old.m_Destroyed = true;
			rt.localPosition = lp;
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in m_Components) if (type.IsInstanceOfType(c)) return c;
			return null;
		}
		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component[] GetComponents(Type type) { return Collect(type, false, false, false).ToArray(); }
		public T[] GetComponents<T>() { return Cast<T>(Collect(typeof(T), false, false, false)); }

		public Component GetComponentInChildren(Type type) { return GetComponentInChildren(type, false); }
		public Component GetComponentInChildren(Type type, bool includeInactive) { return First(Collect(type, true, false, includeInactive)); }
		public T GetComponentInChildren<T>() { return (T)(object)GetComponentInChildren(typeof(T), false); }
		public T GetComponentInChildren<T>(bool includeInactive) { return (T)(object)GetComponentInChildren(typeof(T), includeInactive); }
		public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) { return Collect(type, true, false, includeInactive).ToArray(); }
		public T[] GetComponentsInChildren<T>() { return Cast<T>(Collect(typeof(T), true, false, false)); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return Cast<T>(Collect(typeof(T), true, false, includeInactive)); }

		public Component GetComponentInParent(Type type) { return First(Collect(type, false, true, false)); }
		public T GetComponentInParent<T>() { return (T)(object)GetComponentInParent(typeof(T)); }
		public T[] GetComponentsInParent<T>(bool includeInactive = false) { return Cast<T>(Collect(typeof(T), false, true, includeInactive)); }

		static Component First(List<Component> l) { return l.Count > 0 ? l[0] : null; }
		static T[] Cast<T>(List<Component> l)
		{
			T[] r = new T[l.Count];
			for (int i = 0; i < r.Length; i++) r[i] = (T)(object)l[i];
			return r;
		}
		List<Component> Collect(Type type, bool children, bool parents, bool includeInactive)
		{
			List<Component> result = new List<Component>();
			if (parents)
			{
				for (Transform t = m_Transform; t != null; t = t.m_Parent)
					if (includeInactive || t.m_GameObject.activeInHierarchy) t.m_GameObject.AddOwn(type, result);
			}
			else if (children) AddTree(type, includeInactive, result);
			else AddOwn(type, result);
			return result;
		}
		void AddOwn(Type type, List<Component> result)
		{
			foreach (Component c in m_Components) if (type.IsInstanceOfType(c)) result.Add(c);
		}
		void AddTree(Type type, bool includeInactive, List<Component> result)
		{
			if (!includeInactive && !activeInHierarchy) return;
			AddOwn(type, result);
			foreach (Transform t in m_Transform.m_Children) t.m_GameObject.AddTree(type, includeInactive, result);
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool received = false;
			if (activeInHierarchy)
				foreach (Component c in m_Components.ToArray())
					if (c is MonoBehaviour mb && Object.IsAlive(mb)) received |= Messages.SendWithArg(mb, methodName, value);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public static GameObject Find(string name)
		{
			if (string.IsNullOrEmpty(name)) return null;
			bool rooted = name[0] == '/';
			string[] parts = name.Trim('/').Split('/');
			foreach (GameObject go in Runtime.LiveObjects(true))
			{
				if (go.name != parts[0] || (rooted && go.m_Transform.m_Parent != null)) continue;
				Transform t = go.m_Transform;
				for (int i = 1; i < parts.Length && t != null; i++) t = t.FindChild(parts[i], true);
				if (t != null) return t.m_GameObject;
			}
			return null;
		}
	}
}
