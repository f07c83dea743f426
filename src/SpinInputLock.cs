/*
 * Wraps a SkeletonAnimation that is fetched from the same GameObject on first use. It exposes
 * loop, pause and resume controls and a way to move a named track to its end. Start also
 * subscribes an empty handler to animation starts.
 */
using Spine;
using Spine.Unity;
using UnityEngine;

public class SpinInputLock : MonoBehaviour
{
    SkeletonAnimation skeletonAnimation;
    /// <summary>
    /// The component is looked up on first access and cached in skeletonAnimation.
    /// </summary>
    public SkeletonAnimation SkeletonAnimation => skeletonAnimation ?? (skeletonAnimation = GetComponent<SkeletonAnimation>());

    public string animationNmae;

    //屏蔽Simplify code警告
#pragma warning disable IDE0051
    static float GetAnimationTime(SkeletonAnimation skeleton, int i) {
     // i indexes the raw Items array of the skeleton data's animation list.
     return skeleton.skeleton.Data.Animations.Items[i].Duration;
    }
#pragma warning restore IDE0051

    private void Start()
    {
        SkeletonAnimation.AnimationState.Start += OnStart;
    }

    private void OnStart(TrackEntry trackEntry)
    {
    }

    public void Loop(bool v)
    {
        SkeletonAnimation.loop = v;
    }
    public void Stop()
    {
        // A time scale of 0 freezes playback, and Play restores it to 1.
        SkeletonAnimation.timeScale = 0;
    }
    public void Play()
    {
        SkeletonAnimation.timeScale = 1;
    }
    public void PlayEndStop(string name)
    {
        foreach (var v in SkeletonAnimation.state.Tracks)
        {
            if (v.Animation.Name == name)
            {
                // Moves the start of this track's play range to its end.
                v.AnimationStart = v.AnimationEnd;
            }
        }
    }
}
