/*
 * Listens to Spine animation starts on the inherited skeleton and logs a message whenever the
 * animation named in animationName begins; no other state changes.
 */
using Spine.Unity;
using UnityEngine;
/// <summary>
/// 播放到指定动画时解锁
/// </summary>
public class InputLockBySpine : SpineEffectBase
{
    [SpineAnimation]
    public string animationName;
    protected override void Start()
    {
        base.Start();
        // The subscription is made after base.Start runs.
        skeleton.AnimationState.Start += OnStart;
    }
    private void OnStart(Spine.TrackEntry trackEntry)
    {
        Debug.Log("act");
        if (trackEntry.Animation.Name == animationName)
        {
            Debug.Log("unLock");
        }
    }
}
