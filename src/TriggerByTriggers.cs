/*
 * On turn on, fires its triggers through EgoTool.TurnTriggers only if no condition reports
 * IsTurnOn; an empty conditions array always fires.
 */
using UnityEngine;

/// <summary>
/// 当所有条件触发点都没有开启时，触发一组触发点
/// </summary>
public class TriggerByTriggers : TriggerObject {
    public TriggerObject[] conditions;
    public TriggerObject[] triggers;

    protected override void TurnOnHandle()
    {
        base.TurnOnHandle();
        //如果条件中有一个是真的，就不触发跳出
        foreach (TriggerObject item in conditions)
        {
            if(item.IsTurnOn)
            {
                return;
            }
        }
        EgoTool.TurnTriggers(triggers, true);
    }
}
