/*
 * Mouse input: reports the cursor position and raises a press when the left button goes down this
 * frame.
 */
using UnityEngine;

public class EgoMouseInput : BaseInput
{
    public override Vector2 InputPosition => Input.mousePosition;

    public override void Update()
    {
        base.Update();
        if (Input.GetMouseButtonDown(0))
        {
            DoPressDown();
        }
    }
}
