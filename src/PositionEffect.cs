/*
 * Places the object each frame at a blend between posi1 and posi2 given by size, where 0 is posi1
 * and 1 is posi2. The MoveTo methods start a coroutine that waits effectDelay, steps size toward 0
 * or 1 at speed per second, snaps it to the target and fires CompleteEvent. SetSize jumps to a
 * value directly.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class PositionEffect : MonoBehaviour
{
    public float speed = 5;
    public float size = 0;
    public Transform posi1;
    public Transform posi2;
    public float effectDelay;
    public UnityEvent CompleteEvent;

    // Update is called once per frame
    void Update()
    {
        if (posi1 && posi2)
        {
            transform.position = Vector3.Lerp(posi1.position, posi2.position, size);
        }
    }

    public void MoveTo1()
    {
        if (!gameObject.activeSelf)
        {
            return;
        }
        StartCoroutine(StartEffect(0));
    }

    public void MoveTo(bool v)
    {
        if (v)
        {
            // A size already past the target skips the move. A size of exactly 1 still runs and
            // fires CompleteEvent after one frame.
            if (size > 1)
                return;
            StartCoroutine(StartEffect(1));
        }
        else
        {
            if (size < 0)
                return;
            StartCoroutine(StartEffect(0));
        }
    }

    IEnumerator StartEffect(float v)
    {

        if (effectDelay > 0)
            yield return new WaitForSeconds(effectDelay);

        if (size > v)
        {
            while (size > v)
            {
                size -= Time.deltaTime * speed;
                yield return null;
            }
        }
        else if (size < v)
        {
            while (size < v)
            {
                size += Time.deltaTime * speed;
                yield return null;
            }
        }
        else
        {
            yield return null;
        }

        // Removes the overshoot of the last step: size 0.98 plus a 0.05 step ends at exactly 1.
        size = v;
        CompleteEvent.Invoke();
    }
    public void MoveTo2()
    {
        if (!gameObject.activeSelf)
        {
            return;
        }
        StartCoroutine(StartEffect(1));
    }

    public void SetSize(float a)
    {
        size = a;
    }
}
