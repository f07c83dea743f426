/*
 * Runs a Spine bird on a UI graphic. It plays the standby animations in turn on track 0, each
 * once, and moves to the next when one completes. OnClick hides the button and plays flyOut. When
 * flyOut ends, FlyIn is scheduled after a random delay, plays flyIn and shows the button again.
 * The standby cycle resumes once flyIn completes.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using Spine.Unity;

public class MenuBird : BaseObject
{
    public SkeletonGraphic birdAni;

    [SpineAnimation(dataField = nameof(birdAni))]
    public List<string> standby;
    [SpineAnimation(dataField = nameof(birdAni))]
    public string flyOut;

    [SpineAnimation(dataField = nameof(birdAni))]
    public string flyIn;

    public int playIndex;

    public GameObject button;

    public string ani;
    protected override void OnStart()
    {
        base.OnStart();
        PlayAni(standby[playIndex]);
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        PlayAni(standby[playIndex]);
        // The handler is added on enable and removed in OnDisable, so disabling and re-enabling
        // never adds it twice.
        birdAni.AnimationState.Complete += AnimationStateOnComplete;
    }
    void PlayAni(string aniName)
    {
        ani = aniName;
        birdAni.AnimationState.SetAnimation(0, aniName, false);
    }

    void AnimationStateOnComplete(Spine.TrackEntry trackentry)
    {
        if (trackentry.Animation.Name == flyOut)
        {
            Invoke(nameof(FlyIn), Random.Range(.5f, 5));
            return;
        }
        playIndex = GameUtils.LoopIndex(playIndex + 1, standby.Count);
        PlayAni(standby[playIndex]);
    }

    void FlyIn()
    {
        PlayAni(flyIn);
        button.SetActive(true);
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        birdAni.AnimationState.Complete -= AnimationStateOnComplete;
    }

    public void OnClick()
    {
        button.SetActive(false);
        PlayAni(flyOut);
    }
}
