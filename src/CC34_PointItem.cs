/*
 * Represents a node of the link puzzle, holding a lit flag, its neighbours and tweens for colour,
 * scale, pull and the end animation. ReverseIsShine toggles the node and each neighbour. Pull
 * shoves the node and spreads delayed pulls through the linked graph, guarded by a flag that
 * CC34_Boat clears after each click.
 */
using System.Collections.Generic;
using UnityEngine;

public class CC34_PointItem : BaseObject
{
    /// <summary>
    /// CC34_PointLink.Link fills this list; a pair linked twice appears twice here and is then
    /// toggled twice per click.
    /// </summary>
    public List<CC34_PointItem> linkObjects;
    public bool isShine;
    public TweenColor tweenColor;
    public Transform offsetEffect;
    public TweenScale tweenScale;
    public System.Action<int> OnClick;
    public int PointIndex { get; set; }
    bool pulling;
    public TweenPosition pullTween;
    public EgoPlayTween endAnimation;


    float pullDelay;
    Vector3 pullDirection;


    public void SetIsShine(bool isShine)
    {
        this.isShine = isShine;
    }

    public void Reverse()
    {
        SetIsShine(!isShine);
    }

    public void ReverseIsShine()
    {
        Reverse();
        UpdatePointColor();

        foreach (var item in linkObjects)
        {
            item.Reverse();
            item.UpdatePointColor();
        }
    }

    /// <summary>
    /// Plays the colour tween forward when lit and backward when not, then restarts the scale
    /// pulse.
    /// </summary>
    public void UpdatePointColor()
    {
        tweenColor.Play(isShine);
        tweenScale.ResetToBeginning();
        tweenScale.PlayForward();
    }

    public void SetOffsetEffect(Vector3 position)
    {
        offsetEffect.localPosition = position;
    }

    /// <summary>
    /// Includes the bob offset of offsetEffect plus one unit along +z, so lines and pulls follow
    /// the floating visual.
    /// </summary>
    public Vector3 Position
    {
        get
        {
            return offsetEffect.position + Vector3.forward;
        }
    }

    public void Click()
    {
        OnClick(PointIndex);
        GameController.PlayEffectAudio("103b");
    }

    public void Pull(Vector3 direction, float delay = 0)
    {
        // The pulling flag stops the recursion through mutual links, so each node is pulled once
        // per click even though A lists B and B lists A. All calls happen in the same frame, so
        // delays do not add up along a chain; each neighbour waits only its own edge length
        // divided by 50 seconds.
        if (pulling)
        {
            return;
        }

        pulling = true;

        pullDelay = delay;
        pullDirection = direction / 8;
        if (delay == 0)
        {
            RunPull();
        }
        else
        {
            Invoke("RunPull", pullDelay);
        }

        foreach (var item in linkObjects)
        {
            // This vector points from the neighbour back to this node, so neighbours are drawn
            // toward the node that pulled them. For example, an edge of length 5 gives a 0.1
            // second delay and a 0.625 unit offset.
            var a = (Position - item.Position);
            var distance = a.magnitude;
            item.Pull(a, distance / 50);
        }
    }

    /// <summary>
    /// Tweens the pull offset from zero and reads pullDirection when it runs, after any delay.
    /// </summary>
    void RunPull()
    {
        pullTween.from = Vector3.zero;
        pullTween.to = pullDirection;
        pullTween.ResetToBeginning();
        pullTween.PlayForward();
    }

    public void RePull()
    {
        pulling = false;
    }

    public void PlayEndAnimation()
    {
        endAnimation.PlayForward();
    }
}
