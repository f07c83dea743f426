/*
 * Turns on one randomly chosen entry of triggers; integer Random.Range excludes the upper bound,
 * so with three entries the index is 0, 1 or 2, and a null pick fires nothing.
 */
using UnityEngine;

/// <summary>
/// 用于选择输出一个触发点
/// </summary>
public class RandomTrigger : TriggerObject {
    public TriggerObject[] triggers;

    protected override void TurnOnHandle(){
        base.TurnOnHandle();
        if (triggers.Length > 0) {
			int index = Random.Range (0, triggers.Length);
            TriggerObject to = triggers [index];
            if (to != null) {
                to.TurnOn();
            }
        }
    }
}
