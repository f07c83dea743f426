/*
 * Drives the main camera's position from EgoTweener progress: OnUpdate places it at the position
 * captured on enable plus offset times factor, and disabling puts it back.
 */
using DG.Tweening;
using UnityEngine;

public class CameraPositionTweener : EgoTweener
{
    public Vector3 offset;

    Vector3 position;

    protected override void OnEnable()
    {
        base.OnEnable();
        if (!GameController.IsInit)
        {
            return;
        }
        position = Camera.main.transform.position;
    }
    protected override void OnUpdate(float factor, bool isFinished)
    {
        Camera.main.transform.position = position + offset * factor;
    }

    protected override void OnDisable()
    {
        if (Camera.main)
        {
            Camera.main.transform.position = position;
        }
    }
}
