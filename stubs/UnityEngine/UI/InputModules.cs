// Stand-in for UnityEngine.EventSystems.BaseInput, BaseInputModule, PointerInputModule, StandaloneInputModule (headless engine stub).
using System;
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
	// What the input modules read; a project subclass on the module's object (or set as inputOverride) replaces the device (e.g. a virtual cursor).
	public class BaseInput : UIBehaviour
	{
		public virtual Vector2 mousePosition { get { return Input.mousePosition; } }
		public virtual bool GetMouseButton(int button) { return Input.GetMouseButton(button); }
		public virtual bool GetMouseButtonDown(int button) { return Input.GetMouseButtonDown(button); }
		public virtual bool GetMouseButtonUp(int button) { return Input.GetMouseButtonUp(button); }
		public virtual float GetAxisRaw(string axisName) { return Input.GetAxisRaw(axisName); }
		public virtual bool GetButtonDown(string buttonName) { return Input.GetButtonDown(buttonName); }
		public virtual int touchCount { get { return Input.touchCount; } }
		public virtual Touch GetTouch(int index) { return Input.GetTouch(index); }
	}

	public abstract class BaseInputModule : UIBehaviour
	{
		[NonSerialized] protected BaseInput m_InputOverride;
		[NonSerialized] BaseInput m_DefaultInput;

		public BaseInput inputOverride { get { return m_InputOverride; } set { m_InputOverride = value; } }

		public BaseInput input
		{
			get
			{
				if (m_InputOverride != null) return m_InputOverride;
				if (m_DefaultInput == null)
				{
					// Unity takes only an exact BaseInput component; this stub takes the first
					// subclass, else adds a new BaseInput even beside an existing plain one.
					foreach (var b in GetComponents<BaseInput>())
						if (b != null && b.GetType() != typeof(BaseInput)) { m_DefaultInput = b; break; }
					if (m_DefaultInput == null) m_DefaultInput = gameObject.AddComponent<BaseInput>();
				}
				return m_DefaultInput;
			}
		}

		protected EventSystem eventSystem { get { return GetComponent<EventSystem>(); } }
		public abstract void Process();
		public virtual bool IsPointerOverGameObject(int pointerId) { return false; }
	}

	public abstract class PointerInputModule : BaseInputModule
	{
		public const int kMouseLeftId = -1;
		public const int kMouseRightId = -2;
		public const int kMouseMiddleId = -3;
		[NonSerialized] internal readonly PointerProcessor m_Processor = new PointerProcessor();
		public override bool IsPointerOverGameObject(int pointerId) { return m_Processor.IsOver(pointerId); }
	}

	public class StandaloneInputModule : PointerInputModule
	{
		public override void Process()
		{
			// Unity's module also sends navigation, submit and cancel events here; this stub
			// handles pointers only.
			if (!IsActive()) return;
			m_Processor.Process(eventSystem, input);
		}
	}
}
