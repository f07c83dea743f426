/*
 * On every enable, fades the SpriteRenderer's alpha along the curve over 1/speed seconds and keeps
 * its RGB.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnableColor : MonoBehaviour
{
    public AnimationCurve animationCurve;
    public float speed;
    SpriteRenderer spriteRenderer;

    void Awake()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
    }
    void OnEnable()
    {
        StartCoroutine(EffectStart());
    }

    IEnumerator EffectStart()
    {
        float time = 0;
        while (time < 1)
        {
            // With speed 2 the loop ends after about half a second, and the last sample may fall
            // just past 1.
            time += Time.deltaTime * speed;
            spriteRenderer.color = new Color(spriteRenderer.color.r, spriteRenderer.color.g, spriteRenderer.color.b, animationCurve.Evaluate(time));
            yield return null;
        }
    }
}
