/*
 * Activates or deactivates a target GameObject, or this one if none is set, on turn on, and does
 * the reverse on turn off; with show false, turning on hides it.
 */
using UnityEngine;

/// <summary>
/// 这个类用于控制指定的对象显示和隐藏
/// </summary>
public class ActiveTrigger : TriggerObject {
    /// <summary>
    /// 显示还是隐藏
    /// </summary>
	public bool show = true;
    /// <summary>
    /// 目标位置，如果不设置则控制自己
    /// </summary>
	public GameObject target;

    protected override void OnAwake() {
        base.OnAwake();
        // Overrides the inspector values so that repeated on or off calls always reapply
        // visibility.
        multiTurnOn = multiTurnOff = true;
    }

    protected override void TurnOnHandle() {
        base.TurnOnHandle();
        SetShow(true);
    }

    protected override void TurnOffHandle() {
        base.TurnOffHandle();
        SetShow(false);
    }

    protected virtual void SetShow(bool isShow) {
		if (target == null) target = gameObject;
        target.SetActive(show ? isShow : !isShow);
    }
}
