/*
 * Scales the object uniformly by the curve. StartEffect runs it from 0 to 1 and then fires Action.
 * BackEffect runs it from 1 to 0 with no event.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class SizeAnimation : MonoBehaviour
{
    public AnimationCurve animationCurve;
    public float speed = 2;

    public UnityEvent Action;

    public void StartEffect()
    {
        // Any exception from starting the coroutine is caught, and only this object's name is
        // logged.
        try
        {
            StartCoroutine(EffectStart());
        }
        catch (System.Exception)
        {
            Debug.Log(name);
        }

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
        Action.Invoke();
    }

    public void BackEffect()
    {
        StartCoroutine(EffectBack());
    }

    IEnumerator EffectBack()
    {
        float time = 1;
        while (time > 0)
        {
            time -= Time.deltaTime * speed;
            transform.localScale = Vector3.one * animationCurve.Evaluate(time);
            yield return null;
        }
    }
}
