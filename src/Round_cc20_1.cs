/*
 * Advances the object's condition on each click, then plays a sound. If the first step leaves
 * condition index 0, it steps again, so clicks never stop on index 0.
 */
using UnityEngine;

public class Round_cc20_1:TouchInput {
    DynamicObject dynamicObject;

    protected override void OnClick (Vector2 point) {
        dynamicObject.NextCondition();
        if (dynamicObject.ConditionIndex == 0){
            dynamicObject.NextCondition();
        }
        GameController.PlayEffectAudio("076");
    }

    void SetIndex(int i) {
        dynamicObject.SetCondition(i);
    }

    protected override void OnAwake () {
        base.OnAwake ();
        dynamicObject = GetComponent<DynamicObject> ();
    }
}
