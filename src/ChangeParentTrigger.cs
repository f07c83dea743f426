using UnityEngine;

/// <summary>
/// 是否该变某物体的父级
/// </summary>
public class ChangeParentTrigger : TriggerObject {
    /// <summary>
    /// 目标位置，如果不设置则控制自己
    /// </summary>
	public Transform target;
    /// <summary>
    /// 是否重置
    /// </summary>
    public bool setPositionZero;
    /// <summary>
    /// 新的父级
    /// </summary>
    public Transform newParent;

    protected override void TurnOnHandle()
    {
        base.TurnOnHandle();
        // worldPositionStays is the inverse of setPositionZero: false keeps the world pose, true
        // keeps the local transform values. TurnOff does not restore the parent.
        target.SetParent(newParent, !setPositionZero);
    }
}
