/*
 * Sets target's local rotation to its Awake Euler angles plus offset times the tween factor.
 */
using DG.Tweening;
using UnityEngine;

public class RoteTweener : EgoTweener
{
    public Transform target;
    public Vector3 offset;
    Vector3 rote;
    void Awake()
    {
        rote = target.localRotation.eulerAngles;
    }
    protected override void OnUpdate(float factor, bool isFinished)
    {
        target.localRotation = Quaternion.Euler(rote + offset * factor);
    }
}
