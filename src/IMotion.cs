using UnityEngine.Events;

/// <summary>
/// A show or close effect of a screen: Play starts it, and the listeners added with AddOnFinished
/// run when it ends. BaseMotion implements it.
/// </summary>
public interface IMotion
{
	void Play(bool forward);

	void AddOnFinished(UnityAction del);

	void RemoveOnFinished(UnityAction del);
}
