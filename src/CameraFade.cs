using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Full-screen black image over the UI, faded on unscaled time (it keeps working while the game
/// is paused). The Graphic sits on the same object; it is disabled while fully transparent, so it
/// does not block input then.
/// </summary>
public class CameraFade : MonoBehaviour
{
	private Graphic image;
	private float alpha;
	private float targetAlpha;
	private float speed;
	private bool running;
	private bool isDark;
	private Action complete;

	/// <summary>
	/// True after LightToDark was started, until DarkToLight is started.
	/// </summary>
	public bool IsDark
	{
		get { return isDark; }
	}

	void Awake()
	{
		image = GetComponent<Graphic>();
		alpha = image != null ? image.color.a : 0f;
		isDark = alpha > 0f;
		Apply();
	}

	public void LightToDark(float time, Action complete)
	{
		isDark = true;
		Fade(1f, time, complete);
	}

	public void DarkToLight(float time, Action complete)
	{
		isDark = false;
		Fade(0f, time, complete);
	}

	/// <summary>
	/// Stops a running fade where it is, without its callback.
	/// </summary>
	public void StopEffect()
	{
		running = false;
		complete = null;
	}

	private void Fade(float target, float time, Action complete)
	{
		targetAlpha = target;
		// Starts from the current alpha, at the speed of a full fade over time.
		speed = time > 0f ? 1f / time : 0f;
		this.complete = complete;
		running = true;
		if(time <= 0f)
		{
			alpha = target;
			Step(0f);
		}
	}

	void Update()
	{
		if(running)
		{
			Step(Time.unscaledDeltaTime);
		}
	}

	private void Step(float delta)
	{
		float step = speed * delta;
		alpha = Mathf.Abs(targetAlpha - alpha) <= step ? targetAlpha : alpha + Mathf.Sign(targetAlpha - alpha) * step;
		Apply();
		if(alpha != targetAlpha)
		{
			return;
		}

		running = false;
		Action call = complete;
		complete = null;
		if(call != null)
		{
			call();
		}
	}

	private void Apply()
	{
		if(image == null)
		{
			return;
		}

		Color color = image.color;
		color.a = alpha;
		image.color = color;
		image.enabled = alpha > 0f;
	}
}
