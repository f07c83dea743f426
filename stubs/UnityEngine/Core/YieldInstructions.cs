// Stand-in for UnityEngine's yield instructions (headless engine stub): Coroutine, WaitFor*, AsyncOperation.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Headless;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour m_Owner;
		internal IEnumerator m_Root;
		internal string m_MethodName;
		internal readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
		internal object m_Wait;
		internal int m_WaitFrame;
		internal double m_WaitUntil;
		internal bool m_Done;
		internal List<Coroutine> m_Waiters;
		internal Coroutine() { }
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float m_Seconds;
		public WaitForSeconds(float seconds) { m_Seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public sealed class WaitForFixedUpdate : YieldInstruction { }

	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current { get { return null; } }
		public bool MoveNext() { return keepWaiting; }
		public virtual void Reset() { }
	}

	public class WaitForSecondsRealtime : CustomYieldInstruction
	{
		readonly float m_Seconds;
		double m_Until = -1;
		public WaitForSecondsRealtime(float time) { m_Seconds = time; }
		public float waitTime { get { return m_Seconds; } }
		public override bool keepWaiting
		{
			get
			{
				// The wait is counted in simulated unscaled time, which steps 1/60 s per frame,
				// rather than the wall clock that Unity's version reads.
				if (m_Until < 0) m_Until = Time.s_Unscaled + m_Seconds;
				if (Time.s_Unscaled < m_Until) return true;
				m_Until = -1;
				return false;
			}
		}
	}

	public class AsyncOperation : YieldInstruction
	{
		internal bool m_IsDone;
		internal float m_Progress;
		Action<AsyncOperation> m_Completed;

		public bool isDone { get { return m_IsDone; } }
		public float progress { get { return m_Progress; } }
		public bool allowSceneActivation { get; set; } = true;
		public event Action<AsyncOperation> completed
		{
			add { if (m_IsDone) value?.Invoke(this); else m_Completed += value; }
			remove { m_Completed -= value; }
		}
		internal void Complete()
		{
			m_IsDone = true;
			m_Progress = 1f;
			Action<AsyncOperation> c = m_Completed;
			m_Completed = null;
			if (c != null) try { c(this); } catch (Exception e) { Debug.LogException(e); }
		}
	}
}
