/*
 * Turns on its triggers one per turn on, in array order, and refuses turn ons after the last;
 * Finish turns it off so the next step can fire, and ResetData starts over.
 */
using UnityEngine;

/// <summary>
/// 用于按照顺序选择一个触发点
/// </summary>
public class SequenceTrigger : TriggerObject {
    public TriggerObject[] triggers;
    private int curIndex = 0;

    protected override void TurnOnHandle()
    {
        base.TurnOnHandle();
        int index = curIndex;
        // Example with three entries: turn ons fire 0, 1 and 2, and then CanTurnOn returns false;
        // a null entry is skipped but still uses up its step.
        if (index >= TriggerCount) return;
        //触发这个节点
        DoTrigger(index);
        //刷新到下个点
        curIndex += 1;
    }

    void DoTrigger(int index) {
        if (index >= TriggerCount) return;
        TriggerObject to = triggers[index];
        if (to != null)
        {
            to.TurnOn();
        }
    }

    /// <summary>
    /// 用于外部终结本次触发，之后可以再次Turn on 触发下一个点
    /// </summary>
    public void Finish() {
        TurnOff();
    }

    public void ResetData() {
        curIndex = 0;
    }

    protected override bool CanTurnOn {
        get {
            if (curIndex >= TriggerCount) return false;
            return base.CanTurnOn;
        }
    }

    int TriggerCount {
        get {
            return triggers.Length;
        }
    }
}
