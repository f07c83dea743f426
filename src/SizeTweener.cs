/*
 * Scales target uniformly to the tween factor, so factor 0.5 gives half size.
 */
using DG.Tweening;
using UnityEngine;

public class SizeTweener : EgoTweener
{
    public Transform target;
    protected override void OnUpdate(float factor, bool isFinished)
    {
        target.localScale = Vector3.one * factor;
    }
}
