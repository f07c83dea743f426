using Spine.Unity;
using UnityEngine;

/// <summary>
/// Loops mainName on track 0 and now and then overlays blendName once on track 1.
/// </summary>
public class SpineBlendRandom : SpineEffectBase
{
    [SpineAnimation()]
    public string mainName;
    [SpineAnimation()]
    public string blendName;

    public float interval = 1;

    public float probability = .5f;
    private float nextRoll;
    protected override void Start()
    {
        base.Start();
        skeleton.AnimationState.SetAnimation(0, mainName, true);
    }

    void Update()
    {
        // A roll comes every interval seconds: with interval 1, a roll at t=2.01 waits until
        // after 3.01 for the next.
        if (nextRoll < Time.time)
        {
            nextRoll = Time.time + interval;
            // probability 0.5 fires about half the rolls. 0 never fires, and 1 always does.
            if (probability > Random.value)
            {
                skeleton.AnimationState.SetAnimation(1, blendName, false);
            }
        }
    }
}
