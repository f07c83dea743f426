/*
 * Moves target to its base position plus offset times the tween factor. The base is read in Awake
 * and, when enablePosition is set, again on every enable.
 */
using DG.Tweening;
using UnityEngine;

public class PositionTweener : EgoTweener
{
    public Transform target;
    public Vector3 offset;
    Vector3 position;

    public bool enablePosition = false;
    protected override void OnEnable()
    {
        if (enablePosition)
        {
            position = target.position;
        }
    }
    void Awake()
    {
        position = target.position;
    }
    protected override void OnUpdate(float factor, bool isFinished)
    {
        target.position = position + offset * factor;
    }
}
