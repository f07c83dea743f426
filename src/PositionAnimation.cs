/*
 * Moves the object away from the position saved in Awake by offset times the curve. StartEffect
 * runs the curve forward from 0 to 1 and then fires Action. BackEffect runs it backward from 1 to
 * 0 without an event.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class PositionAnimation : MonoBehaviour
{
    public AnimationCurve animationCurve;
    public float speed = 2;
    public Vector3 offset;
    public UnityEvent Action;

    Vector3 position;

    void Awake()
    {
        position = transform.position;
    }

    public void StartEffect()
    {
        StartCoroutine(EffectStart());
    }

    IEnumerator EffectStart()
    {
        float time = 0;
        while (time < 1)
        {
            // At speed 2 a pass takes about half a second, and the last sample can overshoot 1
            // slightly.
            time += Time.deltaTime * speed;
            transform.position = position + offset * animationCurve.Evaluate(time);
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
            transform.position = position + offset * animationCurve.Evaluate(time);
            yield return null;
        }
    }
}
