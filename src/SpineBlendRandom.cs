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
    protected override void Start()
    {
        base.Start();
        skeleton.AnimationState.SetAnimation(0, mainName, true);
    }

    void Update()
    {
        // interval is reused as a timestamp. A roll at t=2.01 sets it to 3.01, so the next roll
        // waits until after 4.01, about every 2 s.
        if (interval + 1 < Time.time)
        {
            interval = Time.time + 1;
            // probability 0.5 fires about half the rolls. 0 never fires, and 1 always does.
            if (probability > Random.value)
            {
                skeleton.AnimationState.SetAnimation(1, blendName, false);
            }
        }
    }
}
