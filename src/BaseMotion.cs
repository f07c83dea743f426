/*
 * Gives motion components one entry point and one finish notification: Play(forward) hands off to
 * the overridable OnPlayEffect, and a subclass calls EffectFinish when its effect ends, which
 * raises the C# event On_FinishedHandle first and then the UnityEvent onFinished that
 * AddOnFinished and RemoveOnFinished edit.
 */
using UnityEngine;
using UnityEngine.Events;

//动画管理

//总体应用分类：
//1，界面美化动画：无交互，不受游戏是否暂停的影响
//2，游戏内表现动画：Set影响
//3，交互效果动画：无法进行交互监听，不好控制暂停，比如战斗飘字，图片闪动等。提供UGUI回调

/// <summary>
/// 动画管理基类
/// </summary>
public class BaseMotion : BaseObject, IMotion
{
	[HideInInspector]
	public UnityEvent onFinished;

	public delegate void EventHandle();
	public event EventHandle On_FinishedHandle;

	/// <summary>
	/// 播放动画入口
	/// </summary>
	public void Play(bool forward)
	{
		OnPlayEffect(forward);
	}

	protected virtual void OnPlayEffect(bool forward){}

	/// <summary>
	/// 每次播放完动画结果时调用此方法
	/// </summary>
	protected void EffectFinish()
	{
		if(On_FinishedHandle != null)
		{
			On_FinishedHandle();
		}

		onFinished.Invoke();
	}

	public void AddOnFinished(UnityAction del)
	{
		onFinished.AddListener(del);
	}

	public void RemoveOnFinished(UnityAction del)
	{
		onFinished.RemoveListener(del);
	}

}
