using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Teen-mode play timer. One countdown at a time, run as a coroutine on the owner, so it also stops
/// when the owner is disabled or destroyed. It counts real time, so a paused game (timeScale 0) still
/// counts.
/// </summary>
public class PreventMystery
{
	static PreventMystery instance;

	public static PreventMystery Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new PreventMystery();
			}
			return instance;
		}
	}

	MonoBehaviour owner;
	Coroutine countdown;

	/// <summary>
	/// Starts a countdown of limitTime hours (YoungModeControl's 0..24) that calls onTimeUp when it
	/// ends. A running countdown is cancelled first.
	/// </summary>
	public void StartPreventMystery(Action onTimeUp, float limitTime, MonoBehaviour owner)
	{
		StropStartPreventMystery();
		this.owner = owner;
		countdown = owner.StartCoroutine(CountDown(onTimeUp, limitTime * 3600f));
	}

	/// <summary>
	/// Cancels the running countdown, if any; onTimeUp is not called.
	/// </summary>
	public void StropStartPreventMystery()
	{
		if (owner != null && countdown != null)
		{
			owner.StopCoroutine(countdown);
		}
		owner = null;
		countdown = null;
	}

	IEnumerator CountDown(Action onTimeUp, float seconds)
	{
		float end = Time.realtimeSinceStartup + seconds;
		while (Time.realtimeSinceStartup < end)
		{
			yield return null;
		}
		owner = null;
		countdown = null;
		if (onTimeUp != null)
		{
			onTimeUp();
		}
	}
}
