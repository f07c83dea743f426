/*
 * Drives a set of tweener components on tweenTarget through one EgoPlayTween that this object adds
 * to itself during OnReadyAwake. Cache runs before OnInitEffectHandle, so a subclass calling
 * AddEffect there finds its group number already assigned, and each AddEffect stamps that number
 * onto the new tweener. Play then hands TweenGroup to the play component, and the component's
 * finish callback returns through TweenEffectFinish into EffectFinish.
 */
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// 动画管理基类
/// </summary>
public class BaseTweenMotion : BaseMotion
{
	//播放对象
	[HideInInspector]
	public GameObject tweenTarget;

	[HideInInspector]
	public bool ignoreTimeScale = true;   //忽略游戏时间改变

	private int mGroup;
	private EgoPlayTween mPlayTween;

	#region 生命周期
	protected override void OnReadyAwake()
	{
		base.OnReadyAwake();

		Cache();

		OnInitEffectHandle();
	}

	protected virtual void OnInitEffectHandle(){}

	#endregion

	#region 缓存
	/// <summary>
	/// Shared by every instance; the pre-increment in Cache gives the first instance group 101 and
	/// the next 102, so each object's tweeners form their own group.
	/// </summary>
	private static int tweenGroup = 100;
	private void Cache()
	{
		//重复判断
		if(mPlayTween != null)
		{
			return;
		}

		if(tweenTarget == null)
		{
			Debug.LogError("请设置需要添加效果的target!");
		}

		mGroup = ++tweenGroup;

		mPlayTween = gameObject.AddComponent<EgoPlayTween>();
		mPlayTween.onActivation = EgoPlayTween.ResetOnPlay.RestartIfNotPlaying;
		mPlayTween.tweenTarget = tweenTarget;
		mPlayTween.ifDisabledOnPlay = EgoPlayTween.EnableCondition.EnableThenPlay;

		mPlayTween.AddOnFinished(new EventDelegate.Callback(TweenEffectFinish));
	}
	#endregion

	#region 效果管理
	protected T AddEffect<T>() where T : EgoTweener
	{
		EgoTweener tweener = tweenTarget.AddComponent<T>();
		tweener.enabled = false;
		OnAddEffectHandle(tweener);

		AddEffect(tweener);

		return tweener as T;
	}

	protected virtual void OnAddEffectHandle(EgoTweener tweener){ }

	protected void AddEffect(EgoTweener tweener)
	{
		tweener.tweenGroup = mGroup;
	}
	#endregion

	#region 功能
	protected override void OnPlayEffect(bool forward)
	{
		base.OnPlayEffect(forward);

		if(mPlayTween != null)
		{
			mPlayTween.tweenGroup = TweenGroup;
			mPlayTween.Play(forward);
		}
	}

	private void TweenEffectFinish()
	{
		EffectFinish();
	}
	#endregion

	#region 重载

	protected virtual int TweenGroup
	{
		get
		{
			return mGroup;
		}
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();

		mPlayTween = null;
	}

	#endregion

	public enum MotionType
    {
        MoveIn,
        MoveOut
    }
}
