using UnityEngine;

/// <summary>
/// Tweens the local rotation between two sets of Euler angles (degrees).
/// </summary>
public class TweenRotation : EgoTweener
{
	public Vector3 from;
	public Vector3 to;

	public Quaternion value
	{
		get { return transform.localRotation; }
		set { transform.localRotation = value; }
	}

	protected override void OnUpdate(float factor, bool isFinished)
	{
		// The angles are blended, not the rotations, so a turn of more than 180 degrees keeps its way.
		value = Quaternion.Euler(from * (1f - factor) + to * factor);
	}
}
