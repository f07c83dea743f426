/*
 * Applies the shared curve, duration and delay to each tweener a subclass adds through
 * AddEffect<T>, via OnAddEffectHandle before it joins the group; values set afterwards, such as
 * alphaDuration in the fall and popup motions, override them.
 */
using UnityEngine;

/// <summary>
/// 简单动画 - 基于 BaseMotion
/// </summary>
public class SimpleMotion : BaseTweenMotion
{
	[HideInInspector]
	public AnimationCurve animationCurve = new AnimationCurve(new Keyframe(0.0f, 0.0f, 0.0f, 1f), new Keyframe(1f, 1f, 1f, 0.0f));

	[HideInInspector]
	public float duration = 1.0f;

	[HideInInspector]
	public float delay = 0.0f;

	protected override void OnAddEffectHandle(EgoTweener tweener)
	{
		base.OnAddEffectHandle(tweener);

		tweener.animationCurve = animationCurve;
		tweener.duration = duration;
		tweener.delay = delay;
	}
}
