/*
 * Passes its triggers to EgoTool.TurnTriggers each time it is turned on, with true unless reverse
 * is set; repeated on and off are allowed.
 */
using UnityEngine;

/// <summary>
/// 用于触发一组触发点
/// </summary>
public class PlayTriggers : TriggerObject {
    public TriggerObject[] triggers;
    public bool reverse;
    protected override void OnAwake() {
        base.OnAwake();
        multiTurnOn = multiTurnOff = true;
    }

    protected override void TurnOnHandle()
    {
        base.TurnOnHandle();
        EgoTool.TurnTriggers(triggers, !reverse);
    }
}
