/*
 * Scales tweenTarget in x and y together with an alpha fade, each on its own tweener in the same
 * group.
 */
using UnityEngine;

/// <summary>
/// 缩放 + 透明度
/// </summary>
public class PopupMotion : SimpleMotion 
{
	public MotionType motionType;
	public AnimationCurve alphaAnimationCurve = new AnimationCurve(new Keyframe(0f, 0f, 0, 1), new Keyframe(1f, 1f, 1, 0));

	public float alphaDuration = 0.4f;

	protected override void OnInitEffectHandle()
	{
		base.OnInitEffectHandle();

		Vector3 from;
		Vector3 to;

		from = to = tweenTarget.transform.localScale;
		// MoveIn grows x and y from 0 to 1 and fades from 0 to 1 over alphaDuration with
		// alphaAnimationCurve; MoveOut reverses both. The x and y values are absolute, while z
		// keeps the current localScale.
		bool isOneWay = motionType == MotionType.MoveIn;

		//缩放
		TweenScale scaleTweener = AddEffect<TweenScale>();
		from.x = from.y = isOneWay ? 0f : 1f;
		to.x = to.y = isOneWay ? 1f : 0f;
		scaleTweener.from = from;
		scaleTweener.to = to;
		

		TweenAlpha alphaTweener = AddEffect<TweenAlpha>();
		alphaTweener.from = isOneWay ? 0 : 1;
		alphaTweener.to = isOneWay ? 1 : 0;
		alphaTweener.duration = alphaDuration;
		alphaTweener.animationCurve = alphaAnimationCurve;
	}
}
