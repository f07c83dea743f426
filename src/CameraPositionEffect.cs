/*
 * Moves the main camera around the position it had at Start. While Play is set, Update shifts it
 * by offset scaled by the curve, sampled at a sine of time. When Play is cleared, Update snaps the
 * camera back. StartEffect runs a single pass of the curve from 0 to 1. Disabling the component
 * restores the saved position.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

public class CameraPositionEffect : BaseObject
{
    public AnimationCurve animationCurve;
    public float speed;
    public Vector3 offset;
    public bool play = false;

    public bool Play
    {
        get
        {
            return play;
        }
        set
        {
            play = value;
        }
    }
    Vector3 position;
    // Start is called before the first frame update
    void Start()
    {
        position = Camera.main.transform.position;
    }

    // Update is called once per frame
    void Update()
    {

        if (Play)
        {
            // Sin keeps the curve input between -1 and 1, so only that span of the curve is
            // sampled, and speed sets the cycle rate.
            Camera.main.transform.position = position + offset * animationCurve.Evaluate(Mathf.Sin(Time.time * speed));
        }
        else
        {
            if (Camera.main.transform.position != position)
                Camera.main.transform.position = position;
        }
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        if (!Camera.main)
        {
            return;
        }
        Camera.main.transform.position = position;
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
            time += Time.deltaTime * speed;
            Camera.main.transform.position = position + offset * animationCurve.Evaluate(time);
            yield return null;
        }
    }
}
