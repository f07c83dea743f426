// Stand-in for UnityEngine.MonoBehaviour (headless engine stub): message state, Invoke and coroutines.
using System;
using System.Collections;
using System.Reflection;
using UnityEngine.Headless;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool m_Awoken, m_OnEnableCalled, m_Started;
		MessageSet m_Messages;
		internal MessageSet Msgs { get { return m_Messages ?? (m_Messages = MessageSet.For(GetType())); } }

		public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, 0f); }
		/// <summary>
		/// A repeatRate of 0 or less gives a single call in this stub, and Invoke relies on that.
		/// Unity's InvokeRepeating throws when the repeat rate is not above a small positive
		/// minimum.
		/// </summary>
		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			if (Messages.Find(GetType(), methodName, 0) == null)
			{
				Debug.LogError("Trying to Invoke method: " + GetType().Name + "." + methodName + " couldn't be called.");
				return;
			}
			Runtime.AddInvoke(this, methodName, time, repeatRate);
		}
		public void CancelInvoke() { Runtime.CancelInvoke(this, null); }
		public void CancelInvoke(string methodName) { Runtime.CancelInvoke(this, methodName); }
		public bool IsInvoking() { return Runtime.IsInvoking(this, null); }
		public bool IsInvoking(string methodName) { return Runtime.IsInvoking(this, methodName); }

		public Coroutine StartCoroutine(IEnumerator routine) { return Coroutines.Start(this, routine, null); }
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
		public Coroutine StartCoroutine(string methodName, object value)
		{
			MethodInfo m = Messages.Find(GetType(), methodName, value == null ? 0 : 1) ?? Messages.Find(GetType(), methodName, value == null ? 1 : 0);
			if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			object[] args = m.GetParameters().Length == 1 ? new object[] { value } : null;
			return Coroutines.Start(this, (IEnumerator)m.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null), methodName);
		}
		public void StopCoroutine(IEnumerator routine) { Coroutines.Stop(this, c => ReferenceEquals(c.m_Root, routine)); }
		public void StopCoroutine(Coroutine routine) { Coroutines.Stop(this, c => ReferenceEquals(c, routine)); }
		public void StopCoroutine(string methodName) { Coroutines.Stop(this, c => c.m_MethodName == methodName); }
		public void StopAllCoroutines() { Coroutines.Stop(this, c => true); }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class DefaultExecutionOrder : Attribute
	{
		public int order;
		public DefaultExecutionOrder(int order) { this.order = order; }
	}
}
