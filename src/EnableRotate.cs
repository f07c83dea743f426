/*
 * On every enable, turns the object about z by axisSize times the curve, sampled while time falls
 * from 1 to 0, so the curve plays in reverse.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnableRotate : MonoBehaviour
{
    public AnimationCurve animationCurve;
    public float speed;
    public float axisSize;
    void OnEnable()
    {
        StartCoroutine(EffectStart());
    }

    IEnumerator EffectStart()
    {
        float time = 1;
        while (time > 0)
        {
            time -= Time.deltaTime * speed;
            transform.localRotation = Quaternion.Euler(0, 0, axisSize * animationCurve.Evaluate(time));
            yield return null;
        }
    }
}
