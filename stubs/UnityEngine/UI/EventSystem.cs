// Stand-in for UnityEngine.EventSystems.UIBehaviour and EventSystem (headless engine stub).
using System;
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
	public abstract class UIBehaviour : MonoBehaviour
	{
		protected virtual void Awake() { }
		protected virtual void OnEnable() { }
		protected virtual void Start() { }
		protected virtual void OnDisable() { }
		protected virtual void OnDestroy() { }
		public virtual bool IsActive() { return isActiveAndEnabled; }
	}

	// Each frame the current EventSystem lets its input module turn the pointer into IPointer*/I*Drag calls.
	// With no module on its object (or no EventSystem at all) the same processing runs on Input directly.
	// Unity runs the event system before the other scripts (its default execution order).
	[DefaultExecutionOrder(-1000)]
	public class EventSystem : UIBehaviour
	{
		static readonly List<EventSystem> s_Systems = new List<EventSystem>();
		static readonly PointerProcessor s_Fallback = new PointerProcessor();

		[SerializeField] int m_DragThreshold = 10;
		[NonSerialized] GameObject m_CurrentSelected;
		[NonSerialized] bool m_SelectionGuard;

		public static EventSystem current
		{
			get
			{
				// Drops destroyed systems and those left from before a Player.Boot (no longer known to the player loop).
				s_Systems.RemoveAll(s => s == null || !UnityEngine.Headless.Runtime.s_Behaviours.Contains(s));
				return s_Systems.Count > 0 ? s_Systems[0] : null;
			}
			set
			{
				if (value == null) return;
				s_Systems.Remove(value);
				s_Systems.Insert(0, value);
			}
		}

		public int pixelDragThreshold { get { return m_DragThreshold; } set { m_DragThreshold = value; } }
		public GameObject currentSelectedGameObject { get { return m_CurrentSelected; } }
		public bool alreadySelecting { get { return m_SelectionGuard; } }

		public void SetSelectedGameObject(GameObject selected) { SetSelectedGameObject(selected, new BaseEventData(this)); }

		public void SetSelectedGameObject(GameObject selected, BaseEventData pointer)
		{
			if (m_SelectionGuard || selected == m_CurrentSelected) return;
			m_SelectionGuard = true;
			ExecuteEvents.Execute(m_CurrentSelected, pointer, ExecuteEvents.deselectHandler);
			m_CurrentSelected = selected;
			ExecuteEvents.Execute(m_CurrentSelected, pointer, ExecuteEvents.selectHandler);
			m_SelectionGuard = false;
		}

		// UI graphics under the pointer first (topmost first), then 2D colliders.
		public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
		{
			PointerProcessor.RaycastAll(eventData.position, raycastResults);
		}

		public bool IsPointerOverGameObject() { return IsPointerOverGameObject(PointerInputModule.kMouseLeftId); }

		public bool IsPointerOverGameObject(int pointerId)
		{
			var m = FindModule();
			return m != null ? m.IsPointerOverGameObject(pointerId) : s_Fallback.IsOver(pointerId);
		}

		protected override void OnEnable()
		{
			base.OnEnable();
			if (!s_Systems.Contains(this)) s_Systems.Add(this);
		}

		protected override void OnDisable()
		{
			s_Systems.Remove(this);
			base.OnDisable();
		}

		BaseInputModule FindModule()
		{
			foreach (var m in GetComponents<BaseInputModule>())
				if (m != null && m.isActiveAndEnabled) return m;
			return null;
		}

		protected virtual void Update()
		{
			if (current != this) return;
			var module = FindModule();
			if (module != null) module.Process();
			else s_Fallback.Process(this, null);
		}

		// Called by Input at each frame start: without any EventSystem the pointer is still processed.
		internal static void Internal_ProcessWithoutEventSystem()
		{
			if (current == null) s_Fallback.Process(null, null);
		}

		internal static void Internal_Reset()
		{
			s_Fallback.Clear();
			foreach (var es in s_Systems.ToArray())
			{
				if (es == null) continue;
				foreach (var m in es.GetComponents<PointerInputModule>()) if (m != null) m.m_Processor.Clear();
				es.m_CurrentSelected = null;
			}
		}
	}
}
