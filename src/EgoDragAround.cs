using UnityEngine;

/// <summary>
/// A rotary drag around transform.position. Angles are counter-clockwise degrees (a z rotation).
/// The reported angle is CurrentAngle at the start plus the angle the finger has swept, mapped to
/// 0–360; count is the number of whole turns since the start, positive clockwise: it rises by one
/// each time the unwrapped angle falls through a multiple of 360 and falls by one going back.
/// </summary>
public class EgoDragAround : EgoDragInput
{
	private float baseAngle;
	private float lastFingerAngle;
	private float sweptAngle;

	/// <summary>
	/// The angle of the controlled object when a drag begins, 0–360.
	/// </summary>
	protected virtual float CurrentAngle
	{
		get { return EgoTool.RotationBetween360(transform.eulerAngles.z); }
	}

	protected override void OnDragBeginHandle(Vector2 fingerPos, Vector2 startPos)
	{
		base.OnDragBeginHandle(fingerPos, startPos);
		baseAngle = CurrentAngle;
		lastFingerAngle = FingerAngle(fingerPos);
		sweptAngle = 0;
		OnDragAngleBeginHandle(baseAngle, 0);
	}

	protected override void OnDragMoveHandle(Vector2 fingerPos, Vector2 delta)
	{
		base.OnDragMoveHandle(fingerPos, delta);
		float fingerAngle = FingerAngle(fingerPos);
		// The step between two events is taken the short way round, so a sweep past 0/360 keeps
		// adding up: 350 to 10 is +20, not -340.
		float step = EgoTool.RotationBetween360(fingerAngle - lastFingerAngle);
		if (step > 180f)
		{
			step -= 360f;
		}
		lastFingerAngle = fingerAngle;
		sweptAngle += step;
		OnDragAngleMoveHandle(ReportAngle, TurnCount);
	}

	protected override void OnDragEndHandle(Vector2 fingerPos)
	{
		base.OnDragEndHandle(fingerPos);
		OnDragAngleEndHandle(ReportAngle, TurnCount);
	}

	protected virtual void OnDragAngleBeginHandle(float angle, int count)
	{
	}

	protected virtual void OnDragAngleMoveHandle(float angle, int count)
	{
	}

	protected virtual void OnDragAngleEndHandle(float angle, int count)
	{
	}

	private float ReportAngle
	{
		get { return EgoTool.RotationBetween360(baseAngle + sweptAngle); }
	}

	/// <summary>
	/// Turns are counted in the ranges (360k - 360, 360k]. From 90, a sweep of -100 gives 1;
	/// from 0, a sweep of -10 gives 0 and one of +10 gives -1.
	/// </summary>
	private int TurnCount
	{
		get { return Mathf.CeilToInt(baseAngle / 360f) - Mathf.CeilToInt((baseAngle + sweptAngle) / 360f); }
	}

	private float FingerAngle(Vector2 fingerPos)
	{
		return EgoTool.PointToAnger(transform.position, GetWorldPos(fingerPos));
	}
}
