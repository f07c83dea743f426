// Stand-in for UnityEngine.AndroidJavaObject, AndroidJavaClass and AndroidJavaProxy (headless engine stub):
// calls go to Java-side stand-ins registered by class name in AndroidBridge.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Registry of Java-side stand-ins. A handler gets (member, args) for every call on its class name:
	/// instance and static method calls by method name, "&lt;init&gt;" for a constructed object, and
	/// "get:field" / "set:field" for field access. A result of type string given where an
	/// AndroidJavaObject is asked for names the class of the returned object. With no handler registered a
	/// call is logged and gives default(T) (an unregistered AndroidJavaObject stand-in when an
	/// AndroidJavaObject is asked for, so chained calls also just log).
	/// </summary>
	public static class AndroidBridge
	{
		static readonly Dictionary<string, Func<string, object[], object>> handlers = new Dictionary<string, Func<string, object[], object>>();

		// The plug-ins' Java-side stand-ins register themselves from their module initializer.
		static AndroidBridge()
		{
			try { System.Runtime.CompilerServices.RuntimeHelpers.RunModuleConstructor(Assembly.Load("Plugins").ManifestModule.ModuleHandle); }
			catch (Exception) { }
		}

		public static void Register(string className, Func<string, object[], object> handler) { lock (handlers) handlers[className] = handler; }
		public static void Unregister(string className) { lock (handlers) handlers.Remove(className); }
		public static bool IsRegistered(string className) { lock (handlers) return handlers.ContainsKey(className); }

		internal static object Dispatch(string className, string member, object[] args)
		{
			Func<string, object[], object> h;
			lock (handlers) handlers.TryGetValue(className, out h);
			if (h == null)
			{
				Debug.Log("AndroidJava: no stand-in for " + className + " (" + member + ")");
				return null;
			}
			return h(member, args ?? new object[0]);
		}

		internal static T Convert<T>(string className, string member, object result)
		{
			if (result is T t) return t;
			if (typeof(T) == typeof(AndroidJavaObject))
				return (T)(object)new AndroidJavaObject(result as string ?? className + "#" + member, true);
			if (result == null) return default(T);
			return (T)System.Convert.ChangeType(result, typeof(T));
		}
	}

	public class AndroidJavaObject : IDisposable
	{
		readonly string className;

		public AndroidJavaObject(string className, params object[] args)
		{
			this.className = className;
			AndroidBridge.Dispatch(className, "<init>", args);
		}

		internal AndroidJavaObject(string className, bool wrapOnly) { this.className = className; }

		public string ClassName => className;

		public void Call(string methodName, params object[] args) => AndroidBridge.Dispatch(className, methodName, args);
		public ReturnType Call<ReturnType>(string methodName, params object[] args) =>
			AndroidBridge.Convert<ReturnType>(className, methodName, AndroidBridge.Dispatch(className, methodName, args));
		public void CallStatic(string methodName, params object[] args) => AndroidBridge.Dispatch(className, methodName, args);
		public ReturnType CallStatic<ReturnType>(string methodName, params object[] args) =>
			AndroidBridge.Convert<ReturnType>(className, methodName, AndroidBridge.Dispatch(className, methodName, args));
		public FieldType Get<FieldType>(string fieldName) =>
			AndroidBridge.Convert<FieldType>(className, fieldName, AndroidBridge.Dispatch(className, "get:" + fieldName, null));
		public FieldType GetStatic<FieldType>(string fieldName) => Get<FieldType>(fieldName);
		public void SetStatic<FieldType>(string fieldName, FieldType val) => AndroidBridge.Dispatch(className, "set:" + fieldName, new object[] { val });

		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className, true) { }
	}

	/// <summary>A C# object standing for a Java interface; the Java side calls Invoke.</summary>
	public class AndroidJavaProxy
	{
		public readonly AndroidJavaClass javaInterface;

		public AndroidJavaProxy(string javaInterface) { this.javaInterface = new AndroidJavaClass(javaInterface); }

		/// <summary>Calls the public or non-public instance method of that name and arity, as Unity does.</summary>
		public virtual AndroidJavaObject Invoke(string methodName, object[] args)
		{
			args = args ?? new object[0];
			foreach (MethodInfo m in GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
			{
				if (m.Name != methodName || m.GetParameters().Length != args.Length) continue;
				object r = m.Invoke(this, args);
				return r as AndroidJavaObject;
			}
			Debug.LogError("AndroidJavaProxy: no method " + methodName + " with " + args.Length + " argument(s) on " + GetType().Name);
			return null;
		}
	}
}
