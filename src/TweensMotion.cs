using UnityEngine;

/// <summary>
/// 多效果动画 - 一般都是MotionSet下面的子节点，供MotionSet使用
/// </summary>
public class TweensMotion : BaseTweenMotion 
{
	// 组
	public int tweenGroup;

	/// <summary>
	/// Uses the group set in the inspector instead of the automatic one, so it plays the tweeners
	/// tagged with that number.
	/// </summary>
	protected override int TweenGroup
	{
		get
		{
			return tweenGroup;
		}
	}
}
