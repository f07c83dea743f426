/*
 * Gives a SkeletonGraphic UI component the same event relay and playback helpers as the
 * world-space variant. Start subscribes to the complete and event callbacks. Completions raise
 * OnComplete and, for animationNmae, CompleteEvent. Custom event names go to one-shot listeners.
 * Play sets the animation directly on track 0 through AnimationState.SetAnimation and records its
 * name in PlayingAni.
 */
using Spine;
using Event = Spine.Event;
using Spine.Unity;
using UnityEngine;
using UnityEngine.Events;

public class SpineEventUGUI : BaseObject
{
    SkeletonGraphic skeletonGraphic;
    /// <summary>
    /// new hides a SkeletonAnimation member of BaseObject, so code that holds this object as a
    /// BaseObject reaches the base member, not this SkeletonGraphic.
    /// </summary>
    public new SkeletonGraphic SkeletonAnimation => skeletonGraphic ?? (skeletonGraphic = GetComponent<SkeletonGraphic>());

    [SpineAnimation]
    public string animationNmae;
    public UnityEvent CompleteEvent;

    //屏蔽Simplify code警告
#pragma warning disable IDE0051
    static float GetAnimationTime(SkeletonAnimation skeleton, int i)
    {
        // i indexes the raw Items array of the skeleton data's animation list.
        return skeleton.skeleton.Data.Animations.Items[i].Duration;
    }
#pragma warning restore IDE0051

    private void Start()
    {
        SkeletonAnimation.AnimationState.Complete += Complete;
        SkeletonAnimation.AnimationState.Event += OnEvent;
    }

    event System.Action<string> OnCustomEvent;
    /// <summary>
    /// Any Spine event invokes the listener once and removes it, whatever the event's name.
    /// </summary>
    public void AddCustomEvent(System.Action<string> addEvent)
    {
        // The remover is added to the handler first, so the pair is subscribed and removed together (one-shot).
        addEvent += (string data) => OnCustomEvent -= addEvent;
        OnCustomEvent += addEvent;
    }

    private void OnEvent(TrackEntry trackEntry, Event e)
    {
        OnCustomEvent?.Invoke(e.Data.Name);
    }
    [HideInInspector]
    public string PlayingAni;
    public void Destroy()
    {
        Destroy(gameObject);
    }
    public event System.Action<TrackEntry> OnComplete;
    /// <summary>
    /// Spine raises Complete after each pass, so a looping animationNmae fires CompleteEvent on
    /// every cycle.
    /// </summary>
    private void Complete(TrackEntry trackEntry)
    {
        OnComplete?.Invoke(trackEntry);
        if (trackEntry.Animation.Name == animationNmae)
        {
            CompleteEvent.Invoke();
        }
    }
    public void Loop(bool v)
    {
        // Sets SkeletonGraphic's startingLoop setting rather than the loop flag of the current
        // track entry.
        SkeletonAnimation.startingLoop = v;
    }
    public void Stop()
    {
        SkeletonAnimation.timeScale = 0;
    }
    public void Play()
    {
        SkeletonAnimation.timeScale = 1;
    }
    public void Play(string animationName)
    {
        Play(animationName, false);
    }
    public void Play(string animationName, bool loop)
    {
        Debug.Log(name + " 播放:" + animationName);
        PlayingAni = animationName;
        gameObject.SetActive(true);
        SkeletonAnimation.timeScale = 1;
        // Track 0 gets a new entry for this name. The loop then zeroes AnimationStart and
        // AnimationLast on every non-null track playing it.
        SkeletonAnimation.AnimationState.SetAnimation(0, animationName, loop);
        foreach (var v in SkeletonAnimation.AnimationState.Tracks)
        {
            if (v != null && v.Animation.Name == animationName)
            {
                v.AnimationLast = v.AnimationStart = 0;
            }
        }
    }
    public void LoopPlay(string animationName)
    {
        Play(animationName, true);
    }
    public void PlayEndStop(string name)
    {
        // Only the startingAnimation field changes here, so the loop affects just the tracks that
        // already play this name, moving their start and last times to the end.
        SkeletonAnimation.startingAnimation  = name;
        foreach (var v in SkeletonAnimation.AnimationState.Tracks)
        {
            if (v != null && v.Animation.Name == name)
            {
                v.AnimationLast = v.AnimationStart = v.AnimationEnd;
            }
        }
    }
    public void SetColorA(float alpha)
    {
        var color = SkeletonAnimation.Skeleton.GetColor();
        // alpha is expected in 0..1; RGB stay unchanged.
        SkeletonAnimation.Skeleton.SetColor(new Color(color.r, color.g, color.b, alpha));
    }
    public void SetZIndex(int z)
    {
        // z is negated into local Z: SetZIndex(3) gives local z = -3.
        transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, -z);
    }
}
