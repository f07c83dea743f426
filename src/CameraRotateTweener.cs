/*
 * Sets the main camera's rotation to offsetRotate times the tween factor, and restores the
 * rotation saved at Start on destroy.
 */
using DG.Tweening;
using UnityEngine;

public class CameraRotateTweener : EgoTweener
{
    public Vector3 offsetRotate;
    Quaternion rotation;

    void Start()
    {
        rotation = Camera.main.transform.rotation;
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        // Angles are absolute and are not added to the saved rotation.
        Vector3 values = Vector3.zero + offsetRotate * factor;
        Camera.main.transform.rotation = Quaternion.Euler(values);
    }

    protected override void OnDestroy()
    {
        if (Camera.main)
        {
            Camera.main.transform.rotation = rotation;
        }
    }
}
