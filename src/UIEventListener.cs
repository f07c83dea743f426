using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Forwards pointer presses on its object to code-added handlers, with the object and the event.
/// </summary>
public class UIEventListener : MonoBehaviour, IPointerDownHandler
{
	public delegate void PointerDelegate(GameObject go, PointerEventData eventData);

	public PointerDelegate onPressDown;

	/// <summary>
	/// The listener on go, added when it has none.
	/// </summary>
	public static UIEventListener Get(GameObject go)
	{
		UIEventListener listener = go.GetComponent<UIEventListener>();
		if (listener == null)
		{
			listener = go.AddComponent<UIEventListener>();
		}
		return listener;
	}

	public void OnPointerDown(PointerEventData eventData)
	{
		if (onPressDown != null)
		{
			onPressDown(gameObject, eventData);
		}
	}
}
