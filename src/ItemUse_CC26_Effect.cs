/*
 * Plays a staged placement animation, spacing each condition change 0.3 seconds apart. It finds
 * the first object whose condition is "act". Each later object in the "ok" condition is set to
 * "re", starting from the end of the list. Then the found object is set to "in", followed by the
 * moved objects in index order.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ItemUse_CC26_Effect : MonoBehaviour
{
    public List<DynamicObject> dynamicObjects;
    public void CheckOutEffect()
    {
        StartCoroutine(StartCheckOutEffect());
    }

    private IEnumerator StartCheckOutEffect()
    {
        List<DynamicObject> reObject = new List<DynamicObject>();
        // Count here means no "act" object was found, and the sequence stops.
        int cIndex = dynamicObjects.Count;
        for (int i = 0; i < dynamicObjects.Count; i++)
        {
            if (dynamicObjects[i].condition == "act")
            {
                cIndex = i;
                yield return StartCoroutine(FindOkToRe(reObject, i));
                break;
            }
        }

        if (cIndex == dynamicObjects.Count)
            yield break;
        yield return StartCoroutine(ActIndex(cIndex));

        // Walks the recorded objects backwards. They were recorded from the end of the list, so
        // they are restored lowest index first. For conditions [x, act, ok, ok], index 3 and then
        // index 2 become "re", and then indices 1, 2 and 3 become "in".
        for (int i = reObject.Count - 1; i >= 0; i--)
        {
            yield return StartCoroutine(ReAct(reObject[i]));
        }
    }

    private IEnumerator ActIndex(int cIndex)
    {
        dynamicObjects[cIndex].SetCondition("in");
        yield return new WaitForSeconds(0.3f);
    }

    private IEnumerator FindOkToRe(List<DynamicObject> reObject,int index)
    {
        // Checks indices from the last one down to index + 1, so the "act" object itself is never
        // moved aside.
        for (int i = dynamicObjects.Count-2; i >= index; i--)
        {
            if (dynamicObjects[i+1].condition == "ok")
            {
                yield return StartCoroutine(OutItem(reObject, i+1));
            }
        }
    }

    private IEnumerator OutItem(List<DynamicObject> reObject, int index)
    {
        dynamicObjects[index].SetCondition("re");
        reObject.Add(dynamicObjects[index]);
        yield return new WaitForSeconds(0.3f);
    }

    private IEnumerator ReAct(DynamicObject dynamicObject)
    {
        dynamicObject.SetCondition("in");
        yield return new WaitForSeconds(0.3f);
    }
}
