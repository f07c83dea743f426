/*
 * Turns on its triggers through EgoTool.TurnTriggers at start.
 */
using UnityEngine;

public class TriggerOnStart : BaseObject {
    /// <summary>
    /// 开启的触发器
    /// </summary>
	public TriggerObject[] triggers;

    protected override void OnStart() {
        base.OnStart();
        EgoTool.TurnTriggers(triggers, true);
    }
}
