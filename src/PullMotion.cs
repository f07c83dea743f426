/*
 * Slides tweenTarget in from, or out to, the screen edge chosen by fromDirection, alongside an
 * absolute x stretch between 1.5 and 1 that is reversed for MoveOut.
 */
using UnityEngine;

public class PullMotion : SimpleMotion 
{
	public MotionType motionType;
	public EgoDirection fromDirection = EgoDirection.left;

	protected override void OnInitEffectHandle()
	{
		base.OnInitEffectHandle();

		Vector2 PosV = tweenTarget.transform.position;

		Vector2 fromPos;
		Vector2 toPos;

		Vector2 tempPosV = PosV;
		toPos = tempPosV;
		fromPos = tempPosV;

		float screenWidth = Screen.width;
		float screenHeight = Screen.height;
		bool isOneWay = motionType == MotionType.MoveIn;

		//位移
		TweenPosition posTweener = AddEffect<TweenPosition>();
		// Off-screen points are a full screen size from the origin, not from the current position:
		// on a 1920x1080 screen, left MoveIn starts at x = -1920 and ends at the start x, while up
		// MoveOut ends at y = 1080. The other axis keeps its start value, and a direction outside
		// these four cases leaves both points at the start position.
		switch(fromDirection)
		{
			case EgoDirection.left:
				fromPos.x = isOneWay ? -screenWidth : tempPosV.x;
				toPos.x = isOneWay ? tempPosV.x : -screenWidth;
				break;

			case EgoDirection.right:
				fromPos.x = isOneWay ? screenWidth : tempPosV.x;
				toPos.x = isOneWay ? tempPosV.x : screenWidth;
				break;

			case EgoDirection.up:
				fromPos.y = isOneWay ? screenHeight : tempPosV.y;
				toPos.y = isOneWay ? tempPosV.y : screenHeight;
				break;

			case EgoDirection.down:
				fromPos.y = isOneWay ? -screenHeight : tempPosV.y;
				toPos.y = isOneWay ? tempPosV.y : -screenHeight;
				break;
		}

		posTweener.from = fromPos;
		posTweener.to = toPos;
		posTweener.worldSpace = true;

		Vector3 fromScale;
		Vector3 toScale;
		fromScale = toScale = tweenTarget.transform.localScale;
		//缩放
		TweenScale scaleTweener = AddEffect<TweenScale>();
		fromScale.x = isOneWay ? 1.5f : 1f;
		toScale.x = isOneWay ? 1f : 1.5f;
		scaleTweener.from = fromScale;
		scaleTweener.to = toScale;
	}
}
