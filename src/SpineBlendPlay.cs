/*
 * Plays one named Spine animation on a chosen track, optionally on Start, using the skeleton
 * resolved by SpineEffectBase.
 */
using UnityEngine;
using Spine.Unity;

public class SpineBlendPlay : SpineEffectBase
{
    [SpineAnimation(dataField = nameof(skeleton))]
    public string animationName;
    public int index;
    public bool loop;
    public bool startPlay;
    protected override void Start()
    {
        base.Start();
        if (startPlay)
        {
            Play();
        }
    }
    public void Play()
    {
        skeleton.AnimationState.SetAnimation(index, animationName, loop);
    }

    void OnDrawGizmos()
    {
        // Keeps the GameObject's name matched to the animation and track in the editor, for
        // example "BlendPlay:idle|1".
        if ("BlendPlay:" + animationName + "|" + index != name) name = "BlendPlay:" + animationName + "|" + index;
    }
}
