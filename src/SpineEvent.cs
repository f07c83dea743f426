/*
 * Drives a SkeletonAnimation on the same GameObject and relays its callbacks. OnStart subscribes
 * to the animation state's complete and event callbacks, and OnDestroy removes both. Any
 * completion raises OnComplete, and completion of the animation named in animationNmae also fires
 * the inspector-set CompleteEvent. Spine custom events are passed by name to one-shot listeners
 * added through AddCustomEvent. Playback helpers set the animation, loop flag and time scale,
 * rewind or jump the matching track, and adjust alpha and depth.
 */
using Spine;
using Event = Spine.Event;
using Spine.Unity;
using UnityEngine;
using UnityEngine.Events;

public class SpineEvent:BaseObject
{
    SkeletonAnimation skeletonAnimation;
    /// <summary>
    /// The component is looked up on first access and cached.
    /// </summary>
    public SkeletonAnimation SkeletonAnimation => skeletonAnimation ?? (skeletonAnimation = GetComponent<SkeletonAnimation>());

    [SpineAnimation]
    public string animationNmae;
    public UnityEvent CompleteEvent;

    //屏蔽Simplify code警告
#pragma warning disable IDE0051
    static float GetAnimationTime(SkeletonAnimation skeleton, int i) {
     // i indexes the raw Items array of the skeleton data's animation list.
     return skeleton.skeleton.Data.Animations.Items[i].Duration;
    }
#pragma warning restore IDE0051

    protected override void OnStart()
    {
        base.OnStart();
        SkeletonAnimation.AnimationState.Complete += Complete;
        SkeletonAnimation.AnimationState.Event += OnEvent;
    }
    protected override void OnDestroy()
    {
        base.OnDestroy();
        // Mirrors the subscriptions in OnStart, so the animation state keeps no handlers of this
        // destroyed object.
        SkeletonAnimation.AnimationState.Complete -= Complete;
        SkeletonAnimation.AnimationState.Event -= OnEvent;
    }

    event System.Action<string> OnCustomEvent;
    /// <summary>
    /// Any Spine event, whatever its name, invokes the listener and so removes it. If two events
    /// fire in a row, the listener receives only the first name.
    /// </summary>
    public void AddCustomEvent(System.Action<string> addEvent)
    {
        // The remover is added to the handler first, so the pair is subscribed and removed together (one-shot).
        addEvent += (string data)=> OnCustomEvent -= addEvent;
        OnCustomEvent += addEvent;
    }

    private void OnEvent(TrackEntry trackEntry, Event e)
    {
        OnCustomEvent?.Invoke(e.Data.Name);
    }

    public void Destroy()
    {
        Destroy(gameObject);
    }
    public event System.Action<TrackEntry> OnComplete;
    /// <summary>
    /// Spine raises Complete each time a track finishes a pass, so a looping animation fires
    /// CompleteEvent on every cycle.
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
        SkeletonAnimation.loop = v;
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
    /// <summary>
    /// The object is activated and time scale 1 is set, so play also resumes after Stop.
    /// </summary>
    public void Play(string animationName,bool loop)
    {
        Debug.Log(name + " 播放:" + animationName);
        gameObject.SetActive(true);
        SkeletonAnimation.timeScale = 1;
        SkeletonAnimation.loop = loop;
        SkeletonAnimation.AnimationName = animationName;
        // Tracks can contain null slots, hence the check. Each track playing this name has
        // AnimationStart and AnimationLast set to 0, so it plays from the beginning of the
        // animation.
        foreach (var v in SkeletonAnimation.state.Tracks)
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
        SkeletonAnimation.AnimationName = name;
        foreach (var v in SkeletonAnimation.state.Tracks)
        {
            if (v != null && v.Animation.Name == name)
            {
                // AnimationStart and AnimationLast both move to AnimationEnd, which puts the play
                // range and the event cursor at the final frame.
                v.AnimationLast = v.AnimationStart = v.AnimationEnd;
            }
        }
    }
    public void SetColorA(float alpha)
    {
        var color = SkeletonAnimation.skeleton.GetColor();
        // alpha is expected in 0..1; RGB stay unchanged.
        SkeletonAnimation.skeleton.SetColor(new Color(color.r, color.g, color.b, alpha));
    }
    public void SetZIndex(int z)
    {
        // z is negated into local Z: SetZIndex(3) gives local z = -3, and x and y are kept.
        transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y,-z);
    }
}
