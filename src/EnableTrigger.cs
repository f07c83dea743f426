/*
 * Sets enabled on every listed Behaviour to enable on turn on and to its opposite on turn off;
 * with enable false, turning on disables them.
 */
using UnityEngine;

/// <summary>
/// 控制脚本的开启和关闭
/// </summary>
public class EnableTrigger : TriggerObject {
    public Behaviour[] scripts;
    public bool enable;

    protected override void TurnOnHandle() {
        base.TurnOnHandle();
        SetEnable(enable);
    }
    protected override void TurnOffHandle() {
        base.TurnOffHandle();
        SetEnable(!enable);
    }

    void SetEnable(bool value) {
        foreach (var item in scripts) {
            item.enabled = value;
        }
    }
}
