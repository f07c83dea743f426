// Stand-in for UnityEngine.UI.Selectable, Button, Toggle, Slider, Scrollbar and InputField (headless engine stub; widgets keep their state).
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class Selectable : UIBehaviour, IPointerDownHandler
	{
		[SerializeField] bool m_Interactable = true;

		public bool interactable
		{
			get { return m_Interactable; }
			set
			{
				if (m_Interactable == value) return;
				m_Interactable = value;
				var es = EventSystem.current;
				if (!value && es != null && es.currentSelectedGameObject == gameObject) es.SetSelectedGameObject(null);
			}
		}

		// Interactable unless switched off here or by a CanvasGroup above (up to one that ignores its parents).
		public virtual bool IsInteractable()
		{
			if (!m_Interactable) return false;
			for (var t = transform; t != null; t = t.parent)
				foreach (var g in t.GetComponents<CanvasGroup>())
				{
					if (g == null || !g.enabled) continue;
					if (!g.interactable) return false;
					if (g.ignoreParentGroups) return true;
				}
			return true;
		}

		public virtual void OnPointerDown(PointerEventData eventData)
		{
			var es = EventSystem.current;
			if (eventData.button == PointerEventData.InputButton.Left && IsInteractable() && es != null)
				es.SetSelectedGameObject(gameObject, eventData);
		}

		protected bool Clickable(PointerEventData eventData)
		{
			return eventData.button == PointerEventData.InputButton.Left && IsActive() && IsInteractable();
		}
	}

	/// <summary>
	/// Unlike Unity, submit events do not press this button.
	/// </summary>
	public class Button : Selectable, IPointerClickHandler
	{
		[Serializable] public class ButtonClickedEvent : UnityEvent { }

		[SerializeField] ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

		public ButtonClickedEvent onClick
		{
			get { return m_OnClick ?? (m_OnClick = new ButtonClickedEvent()); }
			set { m_OnClick = value; }
		}

		public virtual void OnPointerClick(PointerEventData eventData)
		{
			if (Clickable(eventData)) onClick.Invoke();
		}
	}

	/// <summary>
	/// Unlike Unity, this Toggle has no ToggleGroup and does not react to submit events.
	/// </summary>
	public class Toggle : Selectable, IPointerClickHandler
	{
		[Serializable] public class ToggleEvent : UnityEvent<bool> { }

		public ToggleEvent onValueChanged = new ToggleEvent();
		[SerializeField] bool m_IsOn;

		// Setting a new value raises onValueChanged; setting the same value does nothing.
		public bool isOn
		{
			get { return m_IsOn; }
			set
			{
				if (m_IsOn == value) return;
				m_IsOn = value;
				if (onValueChanged != null) onValueChanged.Invoke(value);
			}
		}

		public virtual void OnPointerClick(PointerEventData eventData)
		{
			if (Clickable(eventData)) isOn = !isOn;
		}
	}

	public class Slider : Selectable, IDragHandler, IInitializePotentialDragHandler
	{
		public enum Direction { LeftToRight, RightToLeft, BottomToTop, TopToBottom }
		[Serializable] public class SliderEvent : UnityEvent<float> { }

		[SerializeField] Direction m_Direction = Direction.LeftToRight;
		[SerializeField] float m_MinValue = 0f;
		[SerializeField] float m_MaxValue = 1f;
		[SerializeField] bool m_WholeNumbers;
		[SerializeField] protected float m_Value;
		[SerializeField] SliderEvent m_OnValueChanged = new SliderEvent();

		public Direction direction { get { return m_Direction; } set { m_Direction = value; } }
		public float minValue { get { return m_MinValue; } set { m_MinValue = value; Set(m_Value, true); } }
		public float maxValue { get { return m_MaxValue; } set { m_MaxValue = value; Set(m_Value, true); } }
		public bool wholeNumbers { get { return m_WholeNumbers; } set { m_WholeNumbers = value; Set(m_Value, true); } }
		public SliderEvent onValueChanged { get { return m_OnValueChanged ?? (m_OnValueChanged = new SliderEvent()); } set { m_OnValueChanged = value; } }

		public virtual float value
		{
			get { return m_WholeNumbers ? Mathf.Round(m_Value) : m_Value; }
			set { Set(value, true); }
		}

		public float normalizedValue
		{
			get { return Mathf.Approximately(m_MinValue, m_MaxValue) ? 0f : Mathf.InverseLerp(m_MinValue, m_MaxValue, value); }
			set { this.value = Mathf.Lerp(m_MinValue, m_MaxValue, value); }
		}

		protected virtual void Set(float input, bool sendCallback)
		{
			// Unity clamps with minValue and maxValue as given, so reversed bounds differ: min 1,
			// max 0, input 0.5 stays 0.5 here but becomes 1 in Unity.
			float v = Mathf.Clamp(input, Mathf.Min(m_MinValue, m_MaxValue), Mathf.Max(m_MinValue, m_MaxValue));
			if (m_WholeNumbers) v = Mathf.Round(v);
			if (m_Value == v) return;
			m_Value = v;
			if (sendCallback) onValueChanged.Invoke(v);
		}

		public override void OnPointerDown(PointerEventData eventData)
		{
			if (!Clickable(eventData)) return;
			base.OnPointerDown(eventData);
			UpdateDrag(eventData);
		}

		public virtual void OnDrag(PointerEventData eventData)
		{
			if (Clickable(eventData)) UpdateDrag(eventData);
		}

		public virtual void OnInitializePotentialDrag(PointerEventData eventData) { eventData.useDragThreshold = false; }

		// The value follows the pointer along the slider's own rect.
		void UpdateDrag(PointerEventData eventData)
		{
			// Unity measures along the handle or fill container, keeps the grab offset and maps
			// through the event camera; here the slider's own world corners serve as screen
			// coordinates.
			var rt = transform as RectTransform;
			if (rt == null) return;
			var c = new Vector3[4];
			rt.GetWorldCorners(c);
			bool vertical = m_Direction == Direction.BottomToTop || m_Direction == Direction.TopToBottom;
			float min = vertical ? c[0].y : c[0].x, max = vertical ? c[2].y : c[2].x;
			if (max - min <= 0f) return;
			float t = Mathf.Clamp01(((vertical ? eventData.position.y : eventData.position.x) - min) / (max - min));
			if (m_Direction == Direction.RightToLeft || m_Direction == Direction.TopToBottom) t = 1f - t;
			normalizedValue = t;
		}
	}

	/// <summary>
	/// Unlike Unity, this Scrollbar has no size, steps or dragging; only its value is kept.
	/// </summary>
	public class Scrollbar : Selectable
	{
		[Serializable] public class ScrollEvent : UnityEvent<float> { }

		[SerializeField] float m_Value;
		[SerializeField] ScrollEvent m_OnValueChanged = new ScrollEvent();

		public ScrollEvent onValueChanged { get { return m_OnValueChanged ?? (m_OnValueChanged = new ScrollEvent()); } set { m_OnValueChanged = value; } }

		public float value
		{
			get { return m_Value; }
			set
			{
				float v = Mathf.Clamp01(value);
				if (m_Value == v) return;
				m_Value = v;
				onValueChanged.Invoke(v);
			}
		}
	}

	public class InputField : Selectable
	{
		[Serializable] public class OnChangeEvent : UnityEvent<string> { }
		[Serializable] public class SubmitEvent : UnityEvent<string> { }

		[SerializeField] protected Text m_TextComponent;
		[SerializeField] protected string m_Text = string.Empty;
		[SerializeField] int m_CharacterLimit;
		[SerializeField] OnChangeEvent m_OnValueChanged = new OnChangeEvent();
		[SerializeField] SubmitEvent m_OnEndEdit = new SubmitEvent();

		public Text textComponent { get { return m_TextComponent; } set { m_TextComponent = value; } }
		public int characterLimit { get { return m_CharacterLimit; } set { m_CharacterLimit = Math.Max(0, value); } }
		public OnChangeEvent onValueChanged { get { return m_OnValueChanged ?? (m_OnValueChanged = new OnChangeEvent()); } set { m_OnValueChanged = value; } }
		public SubmitEvent onEndEdit { get { return m_OnEndEdit ?? (m_OnEndEdit = new SubmitEvent()); } set { m_OnEndEdit = value; } }

		public string text
		{
			get { return m_Text ?? string.Empty; }
			set { SetText(value); }
		}

		void SetText(string v)
		{
			// Unity also applies content type, character validation and line type here; this stub
			// only trims to the limit.
			v = v ?? string.Empty;
			if (m_CharacterLimit > 0 && v.Length > m_CharacterLimit) v = v.Substring(0, m_CharacterLimit);
			if (v == text) return;
			m_Text = v;
			if (m_TextComponent != null) m_TextComponent.text = v;
			onValueChanged.Invoke(v);
		}

		// Typing after focusing the field (which selects all its text, so the first character replaces it):
		// one change per character up to the limit, then the end of the edit.
		internal void Internal_Type(string typed)
		{
			string typedSoFar = string.Empty;
			foreach (char ch in typed ?? string.Empty)
			{
				if (m_CharacterLimit > 0 && typedSoFar.Length >= m_CharacterLimit) break;
				typedSoFar += ch;
				SetText(typedSoFar);
			}
			onEndEdit.Invoke(text);
		}
	}
}
