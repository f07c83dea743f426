// Stand-in for the Unity engine's native object lifecycle (headless engine stub): messages, activation,
// destruction, Invoke timers and coroutine scheduling.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.Headless
{
	internal static class Messages
	{
		static readonly Dictionary<(Type, string, int), MethodInfo> s_Cache = new Dictionary<(Type, string, int), MethodInfo>();

		// The most-derived declaration of a message method (any visibility) on the script's own classes.
		internal static MethodInfo Find(Type type, string name, int argc)
		{
			var key = (type, name, argc);
			if (s_Cache.TryGetValue(key, out MethodInfo found)) return found;
			for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour) && t != typeof(ScriptableObject) && t != typeof(Object); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length == argc) { found = m; break; }
			return s_Cache[key] = found;
		}

		internal static object Call(MethodInfo m, object target, params object[] args)
		{
			if (m == null) return null;
			try { return m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args == null || args.Length == 0 ? null : args, null); }
			catch (Exception e) { Debug.LogException(e); return null; }
		}

		internal static bool Send(object target, string name) { MethodInfo m = Find(target.GetType(), name, 0); Call(m, target); return m != null; }

		internal static bool SendWithArg(object target, string name, object value)
		{
			MethodInfo m = Find(target.GetType(), name, 1);
			if (m != null)
			{
				Type p = m.GetParameters()[0].ParameterType;
				if (value == null ? !p.IsValueType : p.IsInstanceOfType(value)) { Call(m, target, value); return true; }
			}
			return Send(target, name);
		}
	}

	internal sealed class MessageSet
	{
		static readonly Dictionary<Type, MessageSet> s_Sets = new Dictionary<Type, MessageSet>();
		internal MethodInfo Awake, OnEnable, OnDisable, Start, Update, LateUpdate, FixedUpdate, OnDestroy, OnApplicationFocus, OnApplicationQuit, OnGUI;

		internal static MessageSet For(Type t)
		{
			if (s_Sets.TryGetValue(t, out MessageSet s)) return s;
			s = new MessageSet
			{
				Awake = Messages.Find(t, "Awake", 0), OnEnable = Messages.Find(t, "OnEnable", 0), OnDisable = Messages.Find(t, "OnDisable", 0),
				Start = Messages.Find(t, "Start", 0), Update = Messages.Find(t, "Update", 0), LateUpdate = Messages.Find(t, "LateUpdate", 0),
				FixedUpdate = Messages.Find(t, "FixedUpdate", 0), OnDestroy = Messages.Find(t, "OnDestroy", 0),
				OnApplicationFocus = Messages.Find(t, "OnApplicationFocus", 1), OnApplicationQuit = Messages.Find(t, "OnApplicationQuit", 0),
				OnGUI = Messages.Find(t, "OnGUI", 0),
			};
			return s_Sets[t] = s;
		}
	}

	internal static class Runtime
	{
		sealed class InvokeEntry { internal MonoBehaviour target; internal string method; internal double due; internal float repeat; internal bool dead; }

		// Behaviours that got Awake, in Awake order: the order of Start/Update/LateUpdate.
		internal static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
		static readonly List<KeyValuePair<Object, double>> s_DestroyQueue = new List<KeyValuePair<Object, double>>();
		static readonly List<InvokeEntry> s_Invokes = new List<InvokeEntry>();

		internal static void Reset() { s_Behaviours.Clear(); s_DestroyQueue.Clear(); s_Invokes.Clear(); Coroutines.Reset(); }

		static bool Alive(Object o) { return Object.IsAlive(o); }

		// ---- activation ----
		internal static void ActiveChanged(GameObject go, bool was)
		{
			bool now = go.ActiveLive;
			if (!was && now) Activate(go);
			else if (was && !now) Deactivate(go);
		}

		internal static void Activate(GameObject go)
		{
			foreach (Component c in go.m_Components.ToArray())
				if (c is MonoBehaviour mb && Alive(mb) && go.ActiveLive) AwakeAndEnable(mb);
			foreach (Transform t in go.m_Transform.m_Children.ToArray())
				if (t.m_GameObject.m_ActiveSelf && t.m_GameObject.ActiveLive) Activate(t.m_GameObject);
		}

		internal static void AwakeAndEnable(MonoBehaviour mb)
		{
			if (!mb.m_Awoken)
			{
				mb.m_Awoken = true;
				// Awake order, except that a lower DefaultExecutionOrder runs first (the EventSystem's -1000).
				int order = Order(mb.GetType()), at = s_Behaviours.Count;
				while (at > 0 && Order(s_Behaviours[at - 1].GetType()) > order) at--;
				s_Behaviours.Insert(at, mb);
				Messages.Call(mb.Msgs.Awake, mb);
			}
			if (mb.m_Enabled && !mb.m_OnEnableCalled && Alive(mb) && mb.m_GameObject.ActiveLive)
			{
				mb.m_OnEnableCalled = true;
				Messages.Call(mb.Msgs.OnEnable, mb);
			}
		}

		static void Deactivate(GameObject go)
		{
			foreach (Component c in go.m_Components.ToArray())
				if (c is MonoBehaviour mb) { Disable(mb); Coroutines.Stop(mb, null); }
			foreach (Transform t in go.m_Transform.m_Children.ToArray())
				if (t.m_GameObject.m_ActiveSelf) Deactivate(t.m_GameObject);
		}

		static void Disable(MonoBehaviour mb)
		{
			if (!mb.m_OnEnableCalled) return;
			mb.m_OnEnableCalled = false;
			Messages.Call(mb.Msgs.OnDisable, mb);
		}

		internal static void EnabledChanged(MonoBehaviour mb)
		{
			if (!mb.m_Awoken || !mb.m_GameObject.ActiveLive) return;
			if (mb.m_Enabled && !mb.m_OnEnableCalled) { mb.m_OnEnableCalled = true; Messages.Call(mb.Msgs.OnEnable, mb); }
			else if (!mb.m_Enabled) Disable(mb);
		}

		// ---- destruction ----
		internal static void QueueDestroy(Object o, float t) { s_DestroyQueue.Add(new KeyValuePair<Object, double>(o, Time.s_Time + Math.Max(0f, t))); }

		internal static void ProcessDestroyQueue()
		{
			for (int guard = 0; guard < 100; guard++)
			{
				List<Object> due = new List<Object>();
				for (int i = s_DestroyQueue.Count - 1; i >= 0; i--)
					if (s_DestroyQueue[i].Value <= Time.s_Time) { due.Insert(0, s_DestroyQueue[i].Key); s_DestroyQueue.RemoveAt(i); }
				if (due.Count == 0) return;
				foreach (Object o in due) DestroyNow(o);
			}
		}

		internal static void DestroyNow(Object o)
		{
			if (!Alive(o)) return;
			// This stub destroys a GameObject flagged isPrefabAsset like a scene object: it calls
			// OnDestroy on its awoken behaviours and marks it destroyed. Unity refuses to destroy
			// an asset and logs an error instead.
			if (o is GameObject go)
			{
				if (go.ActiveLive) Deactivate(go);
				SendOnDestroy(go);
				if (!Alive(go)) return;
				go.m_Transform.Unlink();
				MarkDestroyed(go);
			}
			else if (o is Transform) Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
			else if (o is Component c)
			{
				if (c is MonoBehaviour mb)
				{
					Disable(mb);
					Coroutines.Stop(mb, null);
					CancelInvoke(mb, null);
					if (mb.m_Awoken) Messages.Call(mb.Msgs.OnDestroy, mb);
				}
				c.m_GameObject?.m_Components.Remove(c);
				c.m_Destroyed = true;
			}
			else o.m_Destroyed = true;
		}

		static void SendOnDestroy(GameObject go)
		{
			foreach (Component c in go.m_Components.ToArray())
				if (c is MonoBehaviour mb && Alive(mb))
				{
					Coroutines.Stop(mb, null);
					CancelInvoke(mb, null);
					if (mb.m_Awoken) Messages.Call(mb.Msgs.OnDestroy, mb);
				}
			foreach (Transform t in go.m_Transform.m_Children.ToArray()) if (Alive(t)) SendOnDestroy(t.m_GameObject);
		}

		static void MarkDestroyed(GameObject go)
		{
			go.m_Destroyed = true;
			foreach (Component c in go.m_Components) c.m_Destroyed = true;
			foreach (Transform t in go.m_Transform.m_Children) MarkDestroyed(t.m_GameObject);
		}

		// ---- frame messages ----
		static bool Runnable(MonoBehaviour mb) { return Alive(mb) && mb.m_Enabled && mb.m_GameObject.ActiveLive; }

		internal static void RunStarts()
		{
			for (int pass = 0; pass < 8; pass++)
			{
				bool any = false;
				foreach (MonoBehaviour mb in s_Behaviours.ToArray())
				{
					if (mb.m_Started || !Runnable(mb)) continue;
					mb.m_Started = true;
					any = true;
					if (Messages.Call(mb.Msgs.Start, mb) is IEnumerator routine) Coroutines.Start(mb, routine, null);
				}
				if (!any) return;
			}
		}

		internal static void RunMessage(Func<MessageSet, MethodInfo> pick)
		{
			foreach (MonoBehaviour mb in s_Behaviours.ToArray())
			{
				MethodInfo m = pick(mb.Msgs);
				if (m != null && mb.m_Started && Runnable(mb)) Messages.Call(m, mb);
			}
		}

		internal static void Broadcast(Func<MessageSet, MethodInfo> pick, bool needEnabled, params object[] args)
		{
			foreach (MonoBehaviour mb in s_Behaviours.ToArray())
			{
				MethodInfo m = pick(mb.Msgs);
				if (m != null && Alive(mb) && (!needEnabled || Runnable(mb))) Messages.Call(m, mb, args);
			}
		}

		static int Order(Type t)
		{
			DefaultExecutionOrder a = (DefaultExecutionOrder)Attribute.GetCustomAttribute(t, typeof(DefaultExecutionOrder), true);
			return a != null ? a.order : 0;
		}

		internal static void Compact() { s_Behaviours.RemoveAll(b => b.m_Destroyed); }

		// ---- Invoke ----
		internal static void AddInvoke(MonoBehaviour mb, string method, float time, float repeat)
		{
			s_Invokes.Add(new InvokeEntry { target = mb, method = method, due = Time.s_Time + Math.Max(0f, time), repeat = repeat });
		}
		internal static void CancelInvoke(MonoBehaviour mb, string method)
		{
			foreach (InvokeEntry e in s_Invokes) if (ReferenceEquals(e.target, mb) && (method == null || e.method == method)) e.dead = true;
			s_Invokes.RemoveAll(e => e.dead);
		}
		internal static bool IsInvoking(MonoBehaviour mb, string method)
		{
			foreach (InvokeEntry e in s_Invokes) if (!e.dead && ReferenceEquals(e.target, mb) && (method == null || e.method == method)) return true;
			return false;
		}
		internal static void RunInvokes()
		{
			foreach (InvokeEntry e in s_Invokes.ToArray())
			{
				if (e.dead) continue;
				if (!Alive(e.target)) { e.dead = true; continue; }
				if (Time.s_Time < e.due) continue;
				if (e.repeat > 0f) e.due += e.repeat; else e.dead = true;
				if (e.target.m_GameObject.ActiveLive) Messages.Call(Messages.Find(e.target.GetType(), e.method, 0), e.target);
			}
			s_Invokes.RemoveAll(e => e.dead);
		}

		// ---- queries over live objects ----
		internal static List<GameObject> LiveObjects(bool activeOnly)
		{
			List<GameObject> list = new List<GameObject>();
			foreach (SceneData s in Scenes.AllWithDontDestroy())
				foreach (GameObject root in s.roots) Walk(root, activeOnly, list);
			return list;
		}
		static void Walk(GameObject go, bool activeOnly, List<GameObject> list)
		{
			if (activeOnly && !go.m_ActiveSelf) return;
			list.Add(go);
			foreach (Transform t in go.m_Transform.m_Children) Walk(t.m_GameObject, activeOnly, list);
		}
		internal static List<Object> FindAll(Type type)
		{
			List<Object> result = new List<Object>();
			foreach (GameObject go in LiveObjects(true))
			{
				if (type.IsInstanceOfType(go)) result.Add(go);
				foreach (Component c in go.m_Components) if (type.IsInstanceOfType(c)) result.Add(c);
			}
			return result;
		}
	}

	internal static class Coroutines
	{
		static readonly List<Coroutine> s_All = new List<Coroutine>();
		internal const int Normal = 0, Fixed = 1, EndOfFrame = 2;

		internal static void Reset() { s_All.Clear(); }

		internal static Coroutine Start(MonoBehaviour mb, IEnumerator routine, string methodName)
		{
			if (routine == null) { Debug.LogError("StartCoroutine: the routine is null."); return null; }
			if (!mb.m_GameObject.ActiveLive)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine { m_Owner = mb, m_Root = routine, m_MethodName = methodName };
			c.m_Stack.Push(routine);
			s_All.Add(c);
			Resume(c);
			return c;
		}

		internal static void Stop(MonoBehaviour mb, Predicate<Coroutine> match)
		{
			foreach (Coroutine c in s_All) if (!c.m_Done && ReferenceEquals(c.m_Owner, mb) && (match == null || match(c))) c.m_Done = true;
		}

		static void Resume(Coroutine c)
		{
			while (!c.m_Done)
			{
				IEnumerator e = c.m_Stack.Peek();
				bool moved;
				try { moved = e.MoveNext(); }
				catch (Exception ex) { Debug.LogException(ex); c.m_Done = true; return; }
				if (c.m_Done) return;
				if (!moved)
				{
					c.m_Stack.Pop();
					if (c.m_Stack.Count > 0) continue;
					Finish(c);
					return;
				}
				object y = e.Current;
				if (y is Coroutine inner)
				{
					if (inner.m_Done) continue;
					(inner.m_Waiters ?? (inner.m_Waiters = new List<Coroutine>())).Add(c);
				}
				else if (y is IEnumerator nested) { c.m_Stack.Push(nested); continue; }
				c.m_Wait = y;
				c.m_WaitFrame = Time.s_Frame;
				if (y is WaitForSeconds w) c.m_WaitUntil = Time.s_Time + w.m_Seconds;
				return;
			}
		}

		static void Finish(Coroutine c)
		{
			c.m_Done = true;
			List<Coroutine> waiters = c.m_Waiters;
			c.m_Waiters = null;
			if (waiters != null)
				foreach (Coroutine w in waiters)
					if (!w.m_Done && ReferenceEquals(w.m_Wait, c) && Object.IsAlive(w.m_Owner)) { w.m_Wait = null; Resume(w); }
		}

		static bool Ready(Coroutine c, int phase)
		{
			object w = c.m_Wait;
			if (w is WaitForEndOfFrame) return phase == EndOfFrame;
			if (w is WaitForFixedUpdate) return phase == Fixed;
			if (phase != Normal) return false;
			if (w is Coroutine inner) return inner.m_Done;
			if (w is AsyncOperation op) return op.isDone;
			if (Time.s_Frame <= c.m_WaitFrame) return false;
			return !(w is WaitForSeconds) || Time.s_Time >= c.m_WaitUntil;
		}

		internal static void RunPhase(int phase)
		{
			foreach (Coroutine c in s_All.ToArray())
			{
				if (c.m_Done) continue;
				if (!Object.IsAlive(c.m_Owner)) { c.m_Done = true; continue; }
				if (Ready(c, phase)) Resume(c);
			}
			s_All.RemoveAll(c => c.m_Done);
		}
	}
}
