/*
 * Combines a vertical slide with a horizontal stretch on tweenTarget, using its world position and
 * local scale at setup time.
 */
using UnityEngine;

public class JumpMotion : SimpleMotion 
{
	public MotionType motionType;

	protected override void OnInitEffectHandle()
	{
		base.OnInitEffectHandle();

		Vector2 PosV = tweenTarget.transform.position;

		Vector2 fromPos;
		Vector2 toPos;

		Vector2 tempPosV = PosV;
		toPos = tempPosV;
		fromPos = tempPosV;

		Vector3 fromScale;
		Vector3 toScale;
		fromScale = toScale = tweenTarget.transform.localScale;

		float screenHeight = Screen.height;
		// MoveIn enters from y = Screen.height down to the start y while x scale shrinks from 1.5
		// to 1; MoveOut reverses both. The x values are absolute, and y and z keep the current
		// localScale.
		bool isOneWay = motionType == MotionType.MoveIn;

		//位移
		TweenPosition posTweener = AddEffect<TweenPosition>();
		fromPos.y = isOneWay ? screenHeight : tempPosV.y;
		toPos.y = isOneWay ? tempPosV.y : screenHeight;
		posTweener.from = fromPos;
		posTweener.to = toPos;
		posTweener.worldSpace = true;

		//缩放
		TweenScale scaleTweener = AddEffect<TweenScale>();
		fromScale.x = isOneWay ? 1.5f : 1f;
		toScale.x = isOneWay ? 1f : 1.5f;
		scaleTweener.from = fromScale;
		scaleTweener.to = toScale;
	}
}
