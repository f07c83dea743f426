/*
 * Spine-animated tool that toggles its selection animations, flies to a target to play its use
 * animation, and drifts back to its parent when that finishes. Update eases the position toward
 * moveToTarget every frame, so the other methods only change the target.
 */
using Spine;
using Spine.Unity;
using UnityEngine;

public class ToolItem_14_1 : MonoBehaviour
{
    public bool Selecting { get; private set; }

    public Vector3 moveToTarget;

    SkeletonAnimation skeletonAnimation;

    void Awake()
    {
        skeletonAnimation = GetComponent<SkeletonAnimation>();
    }

    private void Start()
    {
        Play("act3", "normal1");
        moveToTarget = transform.parent.position;

        // Without this hook UseEnd never runs, and the tool would stay on the target after act2.
        skeletonAnimation.AnimationState.Complete += UseEnd;
    }

    public void SetSelect(bool s)
    {
        if (s)
            Play("act1", "normal2");
        else
            Play("act3", "normal1");
        moveToTarget = transform.parent.position;
        Selecting = s;
    }

    void Play(string action, string normal)
    {
        // Toggles between an action and its idle: if the current animation is already either one,
        // it goes to the idle; otherwise it plays the action. For example, from normal1,
        // SetSelect(true) plays act1.
        skeletonAnimation.AnimationName = (skeletonAnimation.AnimationName == action || skeletonAnimation.AnimationName == normal) ? normal : action;
    }

    internal void Use(Transform transform)
    {
        // The parameter shadows the component's own transform; it is the hit object's transform.
        moveToTarget = transform.position;
        skeletonAnimation.AnimationName = "act2";
    }

    void UseEnd(TrackEntry trackEntry)
    {
        // Only the end of act2 returns the tool; completions of other animations are ignored.
        if (trackEntry.Animation.Name == "act2")
        {
            skeletonAnimation.AnimationName = "normal2";
            moveToTarget = transform.parent.position;
        }    
    }

    private void Update()
    {
        // Moves 10 × deltaTime of the remaining distance each frame, about 17% per frame at 60
        // fps.
        transform.position = Vector3.Lerp(transform.position, moveToTarget, Time.deltaTime * 10);
    }
}
