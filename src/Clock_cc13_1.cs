/*
 * Clock display whose HH:MM text is saved as the cc13_1 dynamic condition and checked each time a
 * touch ends.
 */
using UnityEngine;
using DG.Tweening;

public class Clock_cc13_1 : TouchInput
{
    public TextMesh label;

    public CheckUpDynamicData check;

    protected override void OnAwake()
    {
        base.OnAwake();
        CheckUnlock(0, 0);
    }

    public void CheckUnlock(int hour, int minutes)
    {
        // Hour and minutes each go through FixZero with width 2 and are joined by a colon.
        label.text = EgoTool.FixZero(hour, 2) + ":" + EgoTool.FixZero(minutes, 2);
    }

    public override void OnPointerUp(UnityEngine.EventSystems.PointerEventData eventData)
    {
        base.OnPointerUp(eventData);
        // Dashes become zeros before saving, so "1-:3-" is stored as "10:30".
        label.text = label.text.Replace('-', '0');
        GameController.SetDynamicCondition("cc13_1", label.text);
        Debug.Log(label.text);
        check.CheckUp();
    }
}
