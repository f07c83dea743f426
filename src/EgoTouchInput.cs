/*
 * Touch input that follows only the first touch, raising a press on the frame that touch begins.
 */
using UnityEngine;

public class EgoTouchInput : BaseInput
{
    public override Vector2 InputPosition
    {
        get {
            if (Input.touchCount > 0)
            {
                return Input.GetTouch(0).position;
            }

            // With no touch, the position reads as the screen origin.
            return Vector2.zero;
        }
    }

    public override void Update()
    {
        base.Update();
        if (Input.touchCount > 0)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                DoPressDown();
            }
        }
    }
}
