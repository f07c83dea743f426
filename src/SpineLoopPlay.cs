/*
 * Steps through a skeleton's animations in order. Play shows the animation at index, and Complete
 * advances the index, wrapping it through GameUtils.LoopIndex, and plays the next one.
 */
using Spine.Unity;
using System.Collections.Generic;
using UnityEngine;

public class SpineLoopPlay : MonoBehaviour
{
    private SkeletonAnimation skeletonAnimation;

    public int index;

    private List<string> animationNames;

    public SkeletonAnimation SAnimation
    {
        get { return skeletonAnimation; }
        set { skeletonAnimation = value; }
    }

    private void Awake()
    {
        skeletonAnimation = GetComponent<SkeletonAnimation>();
        animationNames = SAnimation.GetAnimationName();
    }

    public void Play()
    {
        SAnimation.AnimationName = animationNames[index];
    }

    public void Complete()
    {
        index++;
        index = GameUtils.LoopIndex(index, animationNames.Count);
        Play();
    }

    public void ResetIndex()
    {
        // Only resets the index; the current animation keeps playing until Play or Complete is
        // called.
        index = 0;
    }
}
