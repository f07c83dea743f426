/*
 * Fades a SkeletonAnimation's tint alpha along the curve as time goes from 0 to 1 at speed per
 * second, with RGB fixed at white. SetColorA samples the curve at a given time directly.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Spine.Unity;
public class SpineColor : MonoBehaviour
{
    public AnimationCurve animationCurve;
    public float speed;

    SkeletonAnimation skeletonAnimation;

    void Awake()
    {
        // The component is cached here, so StartEffect and SetColorA must not run before Awake.
        skeletonAnimation = GetComponent<SkeletonAnimation>();
    }

    public void StartEffect()
    {
        StartCoroutine(EffectStart());
    }

    public void SetColorA(float time)
    {
        skeletonAnimation.skeleton.SetColor(new Color(1, 1, 1, animationCurve.Evaluate(time)));
    }

    IEnumerator EffectStart()
    {
        float time = 0;
        while (time < 1)
        {
            time += Time.deltaTime * speed;
            skeletonAnimation.skeleton.SetColor(new Color(1, 1, 1, animationCurve.Evaluate(time)));
            yield return null;
        }
    }
}
