/*
 * On every enable, scales the object uniformly by the curve as time climbs from 0 to 1 at speed
 * per second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnableSize : MonoBehaviour
{
    public AnimationCurve animationCurve;
    public float speed;
    void OnEnable()
    {
        StartCoroutine(EffectStart());
    }

    IEnumerator EffectStart()
    {
        float time = 0;
        while (time < 1)
        {
            time += Time.deltaTime * speed;
            transform.localScale = Vector3.one * animationCurve.Evaluate(time);
            yield return null;
        }
    }
}
