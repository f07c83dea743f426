/*
 * Sets the transform's local scale to a linear blend of from and to by the update factor, so 0.5
 * gives their midpoint.
 */
using UnityEngine;

/// <summary>
/// Tweens the local scale.
/// </summary>
public class TweenScale : EgoTweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	public Vector3 value
	{
		get { return transform.localScale; }
		set { transform.localScale = value; }
	}

	protected override void OnUpdate(float factor, bool isFinished)
	{
		value = from * (1f - factor) + to * factor;
	}
}
