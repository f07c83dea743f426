/*
 * Scales background-music volume by the tween factor relative to the volume read at awake, and
 * restores that volume on disable. For example, factor 0.5 from a start of 0.8 gives 0.4.
 */
using UnityEngine;

public class TweenBGM : EgoTweener
{
    private float startSize;

    protected override void OnAwake()
    {
        base.OnAwake();
        startSize = GameController.BGMAudioVolume;
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        GameController.BGMAudioVolume = startSize * factor;
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        GameController.BGMAudioVolume = startSize;
    }
}
