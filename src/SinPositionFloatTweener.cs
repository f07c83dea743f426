/*
 * Moves the object to local (0, 10 × factor, 0) on each tween update.
 */
using DG.Tweening;
using UnityEngine;

public class SinPositionFloatTweener : EgoTweener
{
    protected override void OnUpdate(float factor, bool isFinished)
    {
        transform.localPosition = Vector3.up * factor * 10;
    }

}
