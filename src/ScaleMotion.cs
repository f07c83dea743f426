/*
 * Adds one scale tweener from fromScale to toScale; both default to Vector3.one, so nothing moves
 * until set.
 */
using UnityEngine;

public class ScaleMotion : SimpleMotion 
{
	public Vector3 fromScale = Vector3.one;
    public Vector3 toScale = Vector3.one;

	protected override void OnInitEffectHandle()
	{
		base.OnInitEffectHandle();

		TweenScale scale = AddEffect<TweenScale>();
		scale.from = fromScale;
		scale.to = toScale;
	}
}
