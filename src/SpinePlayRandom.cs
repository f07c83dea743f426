/*
 * Plays a randomly chosen animation from one of several groups and can chain groups. Play(index)
 * picks a name from the group's list, starts it, and attaches the group's Complete UnityEvent to
 * the playing track. When nextGroup is not -1, it also attaches Next, so that group plays once the
 * track completes. The first Play with randomTime set starts every track at a random point within
 * its length and then clears the flag. An index of -1 ends the chain.
 */
using System.Collections.Generic;
using Spine.Unity;
using UnityEngine;
using UnityEngine.Events;

[System.Serializable]
public class AnimationGroup
{
    public string name;
    [SpineAnimation(dataField = "skeletonAnimation")]
    public List<string> aniamtionNames;
    /// <summary>
    /// Index of the group to play after this one completes; -1 means none.
    /// </summary>
    public int nextGroup;
    public UnityEvent Complete;
}

public class SpinePlayRandom : MonoBehaviour
{
    public bool randomTime = true;

    public List<AnimationGroup> animationGroups;

    public SkeletonAnimation skeletonAnimation;

    /// <summary>
    /// The group played last. Complete and Next read it when their callbacks fire.
    /// </summary>
    int index = 0;
    public void Play(int index)
    {
        if (index == -1) return;
        // Changing groups deactivates the object, and it is activated again after the new track is
        // set up.
        if (this.index != index)
        {
            gameObject.SetActive(false);
        }
        this.index = index;
        // Integer Random.Range excludes the upper bound, so r is a valid index into the names
        // list.
        var r = Random.Range(0, animationGroups[index].aniamtionNames.Count);
        var name = animationGroups[index].aniamtionNames[r];
        skeletonAnimation.AnimationName = name;
        Spine.TrackEntry track = null;
        // track ends as the last non-null slot, so with tracks 0 and 2 active the handlers attach
        // to track 2.
        foreach (var v in skeletonAnimation.AnimationState.Tracks)
        {
            if (v != null)
            {
                track = v;
            }
        }
        track.Complete += Complete;
        track.AnimationStart = track.AnimationLast = 0;
        if (animationGroups[index].nextGroup != -1)
        {
            track.Complete += Next;
        }
        gameObject.SetActive(true);
        if (randomTime)
        {
            randomTime = false;
            foreach (var v in skeletonAnimation.AnimationState.Tracks)
            {
                // Example: with AnimationEnd 2 and Random.value 0.25, the track starts at 0.5.
                v.AnimationStart = v.AnimationLast = v.AnimationEnd * Random.value;
            }
        }
    }
    private void Complete(Spine.TrackEntry trackEntry)
    {
        // Reads the current index, which differs from the track's group if Play was called again
        // meanwhile.
        animationGroups[index].Complete.Invoke();
    }

    private void Next(Spine.TrackEntry trackEntry)
    {
        // IsComplete checks that the track time has reached the animation's length, and then the
        // next group is played through Play.
        if (trackEntry.IsComplete)
        {
            Play(animationGroups[index].nextGroup);
        }
    }
}
