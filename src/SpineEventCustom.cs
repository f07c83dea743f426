/*
 * Maps Spine custom event names to inspector-set UnityEvents. SpineEventData pairs a name with an
 * event. SpineEventCustom subscribes on Start to the animation state's event callback and invokes
 * every entry whose name matches. It also offers loop, pause, resume and jump-to-end controls on a
 * SkeletonAnimation fetched on first use.
 */
using System.Collections.Generic;
using Spine;
using Event = Spine.Event;
using Spine.Unity;
using UnityEngine;
using UnityEngine.Events;

[System.Serializable]
public class SpineEventData
{
    /// <summary>
    /// dataField names the field that holds the skeleton whose event names the inspector lists.
    /// </summary>
    [Spine.Unity.SpineEvent(dataField = "skeletonAnimation")]
    public string name;
    public UnityEvent Event;
}

public class SpineEventCustom: MonoBehaviour
{
    SkeletonAnimation skeletonAnimation;
    /// <summary>
    /// The component is looked up on first access and cached.
    /// </summary>
    public SkeletonAnimation SkeletonAnimation => skeletonAnimation ?? (skeletonAnimation = GetComponent<SkeletonAnimation>());

    public List<SpineEventData> spineEventDatas;
    //屏蔽Simplify code警告
#pragma warning disable IDE0051
    static float GetAnimationTime(SkeletonAnimation skeleton, int i) {
     // i indexes the raw Items array of the skeleton data's animation list.
     return skeleton.skeleton.Data.Animations.Items[i].Duration;
    }
#pragma warning restore IDE0051
    private void Start()
    {
        SkeletonAnimation.AnimationState.Event += OnEvent;
    }
    private void OnEvent(TrackEntry trackEntry, Event e)
    {
        // Names need not be unique, and every matching entry fires in list order.
        foreach (var v in spineEventDatas)
        {
            if (e.Data.Name == v.name)
            {
                v.Event.Invoke();
            }
        }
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
