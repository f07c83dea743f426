/*
 * Zooms the orthographic main camera by adding size times the tween factor to the size read in
 * OnStart, and restores that size on destroy.
 */
using UnityEngine;
using DG.Tweening;

public class CameraZoomTweener : EgoTweener
{
    public float size;
    float startSize;
    protected override void OnStart()
    {
        base.OnStart();
        startSize = Camera.main.orthographicSize;
    }
    protected override void OnDestroy()
    {
        base.OnDestroy();
        if (Camera.main && startSize != 0)
        {
            Camera.main.orthographicSize = startSize;
        }

    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        // Zero counts as not yet captured, so no zoom is applied before OnStart.
        if (startSize == 0)
        {
            return;
        }
        Camera.main.orthographicSize = startSize + size * factor;
    }
}
