/*
 * Base for Spine effects: uses the serialized skeleton, or falls back to this object's
 * SkeletonAnimation in Start.
 */
using Spine.Unity;
using UnityEngine;

public class SpineEffectBase : MonoBehaviour
{
    [SerializeField] protected SkeletonAnimation skeleton;
    protected virtual void Start()
    {
        if (!skeleton)
        {
            skeleton = GetComponent<SkeletonAnimation>();
        }
    }
}
