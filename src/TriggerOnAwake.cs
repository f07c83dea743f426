/*
 * On awake, turns on its triggers through EgoTool.TurnTriggers, but only when EgoManager.IsReady
 * is true.
 */
using UnityEngine;

/// <summary>
/// 启动中使用,说明是在awake就会执行
/// 可以用于某些前置的操作
/// </summary>
public class TriggerOnAwake : BaseObject {
    public TriggerObject[] triggers;

    protected override void OnAwake() {
        base.OnAwake();
        if (!EgoManager.IsReady)return;
        EgoTool.TurnTriggers(triggers, true);
    }
}
