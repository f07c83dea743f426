/*
 * Forwards clicks on this object, with the click point, to the Fill_14_1 on the same GameObject.
 */
using UnityEngine;

public class Fill_14_1_Input : TouchInput
{
    Fill_14_1 Fill_14_1;
    protected override void OnAwake()
    {
        base.OnAwake();
        Fill_14_1 = GetComponent<Fill_14_1>();

    }

    protected override void OnClick(Vector2 vector2)
    {
        base.OnClick(vector2);
        Fill_14_1.OnHitDown(vector2);
    }
}
