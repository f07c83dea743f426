/*
 * On a click, reads the colour condition stored under dataName and does nothing if it is "not".
 * Otherwise it plays the paint effect from this object's current condition to that colour and
 * passes the colour to action.
 */
using UnityEngine;

public class ColorPlan_9_1 : TouchInput
{
    public string dataName;
    public StringEvent action;
    ColorPlan_9_1_Effect effect;
    DynamicObject dynamicObject;

    protected override void OnAwake()
    {
        base.OnAwake();
        dynamicObject = GetComponent<DynamicObject>();
        effect = GetComponent<ColorPlan_9_1_Effect>();
    }

    protected override void OnClick(Vector2 point)
    {
        var condition = GameController.GetDynamicCondition(dataName);
        if (condition == "not")
        {
            return;
        }

        // This object's condition is the old colour and the stored one is the new colour; the
        // effect plays the same sound again when they differ.
        effect.Change(dynamicObject.condition, condition);
        action.Invoke(condition);
        GameController.PlayEffectAudio("093");
    }
}
