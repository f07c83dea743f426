using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base of the tweens: a factor runs from 0 to 1 (or back) over duration after delay, is shaped by
/// method and animationCurve, and is handed to OnUpdate. The clock runs in Update while the
/// component is enabled and does not rely on OnEnable or Start, which subclasses may replace.
/// A Once tween disables itself at the end and then runs onFinished.
/// </summary>
public abstract class EgoTweener : BaseObject
{
	public enum Style
	{
		Once,
		Loop,
		PingPong,
	}

	public enum Method
	{
		Linear,
		EaseIn,
		EaseOut,
		EaseInOut,
	}

	/// <summary>
	/// The tweener whose onFinished callbacks are running.
	/// </summary>
	public static EgoTweener current;

	public Style style = Style.Once;
	public Method method = Method.Linear;
	public AnimationCurve animationCurve = DefaultCurve();
	public bool ignoreTimeScale = true;
	public float delay = 0f;
	public float duration = 1f;
	/// <summary>
	/// EgoPlayTween plays only the tweeners of its group.
	/// </summary>
	public int tweenGroup = 0;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	private float factor;
	private int direction = 1;
	private bool started;
	private float delayLeft;

	/// <summary>
	/// The curve (0,0)-(1,1) with slope 1 at both keys (a straight line), as SimpleMotion has.
	/// </summary>
	protected static AnimationCurve DefaultCurve()
	{
		return new AnimationCurve(new Keyframe(0f, 0f, 0f, 1f), new Keyframe(1f, 1f, 1f, 0f));
	}

	/// <summary>
	/// Current position of the tween, 0 (start) to 1 (end).
	/// </summary>
	public float tweenFactor
	{
		get { return factor; }
		set { factor = Mathf.Clamp01(value); }
	}

	/// <summary>
	/// Factor change per second, negative while playing in reverse.
	/// </summary>
	public float amountPerDelta
	{
		get { return (duration > 0f ? 1f / duration : 1000f) * direction; }
	}

	private void Update()
	{
		float delta = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
		if(!started)
		{
			started = true;
			delayLeft = delay;
		}
		if(delayLeft > 0f)
		{
			delayLeft -= delta;
			if(delayLeft > 0f)
			{
				return;
			}
			delta = -delayLeft;
			delayLeft = 0f;
		}

		factor += amountPerDelta * delta;

		if(style == Style.Loop)
		{
			if(factor > 1f || factor < 0f)
			{
				factor -= Mathf.Floor(factor);
			}
		}
		else if(style == Style.PingPong)
		{
			if(factor > 1f)
			{
				factor = 1f - (factor - Mathf.Floor(factor));
				direction = -1;
			}
			else if(factor < 0f)
			{
				factor = -factor;
				factor -= Mathf.Floor(factor);
				direction = 1;
			}
		}

		if(style == Style.Once && (direction > 0 ? factor >= 1f : factor <= 0f))
		{
			factor = Mathf.Clamp01(factor);
			Sample(factor, true);
			// Disabled before the callbacks, so a callback may play it again.
			enabled = false;

			EgoTweener before = current;
			current = this;
			EventDelegate.Execute(onFinished);
			current = before;
		}
		else
		{
			Sample(factor, false);
		}
	}

	/// <summary>
	/// Applies the value at the given factor.
	/// </summary>
	public void Sample(float factor, bool isFinished)
	{
		float value = Mathf.Clamp01(factor);
		switch(method)
		{
			case Method.EaseIn:
				value = 1f - Mathf.Sin(0.5f * Mathf.PI * (1f - value));
				break;
			case Method.EaseOut:
				value = Mathf.Sin(0.5f * Mathf.PI * value);
				break;
			case Method.EaseInOut:
				value = value - Mathf.Sin(2f * Mathf.PI * value) / (2f * Mathf.PI);
				break;
		}

		OnUpdate(animationCurve != null ? animationCurve.Evaluate(value) : value, isFinished);
	}

	public void PlayForward()
	{
		Play(true);
	}

	public void PlayReverse()
	{
		Play(false);
	}

	/// <summary>
	/// Plays on from the current factor in the given direction.
	/// </summary>
	public void Play(bool forward)
	{
		direction = forward ? 1 : -1;
		if(!enabled)
		{
			started = false;
			enabled = true;
		}
	}

	/// <summary>
	/// Puts the factor at the start of the current direction and applies it.
	/// </summary>
	public void ResetToBeginning()
	{
		started = false;
		factor = direction < 0 ? 1f : 0f;
		Sample(factor, false);
	}

	public void SetOnFinished(EventDelegate.Callback del)
	{
		EventDelegate.Set(onFinished, del);
	}

	public void AddOnFinished(EventDelegate.Callback del)
	{
		EventDelegate.Add(onFinished, del);
	}

	protected abstract void OnUpdate(float factor, bool isFinished);

	/// <summary>
	/// Gets (or adds) the T of go outside any group and starts it forward from 0 over duration.
	/// </summary>
	public static T Begin<T>(GameObject go, float duration) where T : EgoTweener
	{
		T comp = null;
		foreach(T tweener in go.GetComponents<T>())
		{
			if(tweener.tweenGroup == 0)
			{
				comp = tweener;
				break;
			}
		}
		if(comp == null)
		{
			comp = go.AddComponent<T>();
		}

		comp.started = false;
		comp.duration = duration;
		comp.factor = 0f;
		comp.direction = 1;
		comp.style = Style.Once;
		comp.animationCurve = DefaultCurve();
		comp.enabled = true;
		return comp;
	}

	/// <summary>
	/// For Begin with a duration of 0 or less: jumps to the end at once.
	/// </summary>
	protected void FinishAtOnce()
	{
		Sample(1f, true);
		enabled = false;
	}
}
