/*
 * Builds a vertical slide plus a fade on tweenTarget, starting from its world position at setup
 * time, with the fade on its own duration and curve.
 */
using UnityEngine;

/// <summary>
/// 向下落
/// </summary>
public class FallMotion : SimpleMotion
{
	public MotionType motionType;
	public AnimationCurve alphaAnimationCurve = new AnimationCurve(new Keyframe(0f, 0f, 0, 1), new Keyframe(1f, 1f, 1, 0));

	public float alphaDuration = 0.4f;

	protected override void OnInitEffectHandle()
	{
		base.OnInitEffectHandle();

		Vector2 PosV = tweenTarget.transform.position;

		Vector2 from;
		Vector2 to;

		Vector2 tempV = PosV;
		to = tempV;
		from = tempV;
		float screenHeight = Screen.height;
		bool isOneWay = motionType == MotionType.MoveOut;

		//位移
		TweenPosition posTweener = AddEffect<TweenPosition>();
		// MoveOut slides from the current y up to Screen.height and fades from 1 to 0; MoveIn
		// reverses both, so on a 1080-pixel screen it goes from y 1080 down to the start y.
		from.y = isOneWay ? tempV.y : screenHeight;
		to.y = isOneWay ? screenHeight : tempV.y;
		posTweener.from = from;
		posTweener.to = to;
		posTweener.worldSpace = true;

		TweenAlpha alphaTweener = AddEffect<TweenAlpha>();
		alphaTweener.from = isOneWay ? 1 : 0;
		alphaTweener.to = isOneWay ? 0 : 1;
		alphaTweener.duration = alphaDuration;
		alphaTweener.animationCurve = alphaAnimationCurve;
	}
}
