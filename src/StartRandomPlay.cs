/*
 * Starts a skeleton on a uniformly random one of its animations when the object starts.
 */
using Spine.Unity;
using UnityEngine;

public class StartRandomPlay : MonoBehaviour
{
    private SkeletonAnimation skeletonAnimation;

    private void Awake()
    {
        skeletonAnimation = GetComponent<SkeletonAnimation>();
    }

    private void Start()
    {
        var animations = skeletonAnimation.skeleton.Data.Animations.Items;
        // Integer Range excludes the upper bound, so index runs from 0 to Length-1; at least one
        // animation is required.
        var index = Random.Range(0, animations.Length);
        skeletonAnimation.AnimationName = animations[index].Name;
    }

    private void Update()
    {
    }
}
