/*
 * Switches the Spine animation to changeAct at random when Play is called, with the chance set by
 * probability.
 */
using Spine;
using Spine.Unity;
using UnityEngine;

public class Kid_SpineAnimation : MonoBehaviour
{
    public string changeAct;
    public float probability;

    SkeletonAnimation skeletonAnimation;

    void Start()
    {
        skeletonAnimation = GetComponent<SkeletonAnimation>();
    }

    public void Play()
    {
        // Random.value lies in [0,1], so a probability of 0.3 switches on about 30% of calls and 0
        // never switches.
        if (Random.value < probability)
        {
            skeletonAnimation.AnimationName = changeAct;
        }
    }
}
