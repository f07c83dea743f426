// Stand-in for UnityEngine.Events (UnityAction, UnityEvent, persistent calls) (headless engine stub).
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);
	/// <summary>
	/// Unity also has UnityAction with three and four arguments and UnityEvent with two to four;
	/// this stub stops at one event argument.
	/// </summary>
	public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

	// One call set up in data (a prefab): a method by name on target, with a fixed argument or the event's own.
	[Serializable]
	public class PersistentCall
	{
		public UnityEngine.Object target;
		public string method;
		public string stringArg;
		public float floatArg;
		public int intArg;
		public bool boolArg;
		public UnityEngine.Object objectArg;
		public string argType;

		const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		internal void Invoke(object eventArg, bool hasEventArg)
		{
			if (target == null || string.IsNullOrEmpty(method)) return;
			object[] args;
			switch (argType)
			{
				case "string": args = new object[] { stringArg }; break;
				case "float": args = new object[] { floatArg }; break;
				case "int": args = new object[] { intArg }; break;
				case "bool": args = new object[] { boolArg }; break;
				case "object": args = new object[] { objectArg == null ? null : objectArg }; break;
				default: args = hasEventArg ? new object[] { eventArg } : new object[0]; break;
			}
			object receiver = target;
			MethodInfo m = Find(target.GetType(), args);
			if (m == null && string.IsNullOrEmpty(argType) && hasEventArg) { args = new object[0]; m = Find(target.GetType(), args); }
			// Unity calls persistent methods only on the target object itself; this stub falls
			// back to the first component of a GameObject target that has the method.
			if (m == null && target is GameObject)
			{
				// A call set on a GameObject reaches the first of its components that has the method.
				foreach (var c in ((GameObject)target).GetComponents<Component>())
				{
					if (c == null) continue;
					m = Find(c.GetType(), args);
					if (m != null) { receiver = c; break; }
				}
			}
			if (m == null)
			{
				Debug.LogError("UnityEvent: no method " + method + " with " + args.Length + " argument(s) on " + target.name);
				return;
			}
			try { m.Invoke(receiver, args); }
			catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
		}

		MethodInfo Find(Type t, object[] args)
		{
			for (; t != null; t = t.BaseType)
			{
				foreach (var m in t.GetMethods(Flags))
				{
					if (m.Name != method || m.ContainsGenericParameters) continue;
					var ps = m.GetParameters();
					if (ps.Length != args.Length) continue;
					if (ps.Length == 1 && !(args[0] == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(args[0]))) continue;
					return m;
				}
			}
			return null;
		}
	}

	[Serializable]
	public abstract class UnityEventBase
	{
		[SerializeField] internal List<PersistentCall> m_Calls = new List<PersistentCall>();
		[NonSerialized] List<Delegate> m_Listeners;

		protected void AddCall(Delegate call)
		{
			if (call == null) return;
			if (m_Listeners == null) m_Listeners = new List<Delegate>();
			m_Listeners.Add(call);
		}

		protected void RemoveCall(Delegate call)
		{
			if (m_Listeners != null) m_Listeners.RemoveAll(d => d.Equals(call));
		}

		public void RemoveAllListeners()
		{
			if (m_Listeners != null) m_Listeners.Clear();
		}

		// Persistent calls run first, then the listeners added in code (as in Unity).
		protected Delegate[] Prepare(object arg, bool hasArg)
		{
			if (m_Calls != null)
				foreach (var c in m_Calls.ToArray())
					if (c != null) c.Invoke(arg, hasArg);
			return m_Listeners == null ? new Delegate[0] : m_Listeners.ToArray();
		}
	}

	[Serializable]
	public class UnityEvent : UnityEventBase
	{
		public void AddListener(UnityAction call) { AddCall(call); }
		public void RemoveListener(UnityAction call) { RemoveCall(call); }
		public void Invoke()
		{
			foreach (var d in Prepare(null, false)) ((UnityAction)d)();
		}
	}

	[Serializable]
	public abstract class UnityEvent<T0> : UnityEventBase
	{
		public void AddListener(UnityAction<T0> call) { AddCall(call); }
		public void RemoveListener(UnityAction<T0> call) { RemoveCall(call); }
		public void Invoke(T0 arg0)
		{
			foreach (var d in Prepare(arg0, true)) ((UnityAction<T0>)d)(arg0);
		}
	}
}
