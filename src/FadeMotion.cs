/*
 * Adds one alpha tweener fading tweenTarget from `from` to `to`; both default to 1, so nothing
 * visibly changes until they are set.
 */
using UnityEngine;

/// <summary>
/// 淡入淡出动画
/// </summary>
public class FadeMotion : SimpleMotion
{
    [Range(0f, 1f)]
    public float from = 1f;
    [Range(0f, 1f)]
    public float to = 1f;

	protected override void OnInitEffectHandle()
	{
		base.OnInitEffectHandle();

		TweenAlpha alpha = AddEffect<TweenAlpha>();
		alpha.from = from;
		alpha.to = to;
	}
}
