/*
 * Shows one caption and animates a shader's _Size value: SetDialogId or SetText fades it in, OnEnd
 * fades it out, then EndEvent fires and the object is destroyed.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System.Collections;

public class SceneText : MonoBehaviour {

    public Text text;
    float speed = 1.5f;

    public Material startMaterial;
    public Material endMaterial;

    /// <summary>
    /// Above zero while the fade-in runs; OnEnd uses this to ignore end requests until the text is
    /// fully shown.
    /// </summary>
    protected float startA;
    public virtual event System.Action EndEvent;


    public virtual void SetDialogId(DialogId dialogId)
    {
        if (dialogId == DialogId.Null)
        {
            return;
        }
        text.text = ConfigManager.GetDialogText(dialogId);
        StartCoroutine(StartEffect());
    }
    IEnumerator StartEffect()
    {
        startA = 1f;
        text.material = startMaterial;
        // The value is set on the startMaterial asset itself, so every Text using that material
        // shows the same value.
        startMaterial.SetFloat("_Size", startA);
        yield return null;
        while (startA > 0)
        {

            // At 1.5 per second each fade lasts about 0.67 seconds.
            startA -= Time.deltaTime * speed;

            yield return null;
            startMaterial.SetFloat("_Size", startA);
        }
        startA = 0;
        startMaterial.SetFloat("_Size", startA);
    }
    public virtual void OnEnd()
    {
        if (startA > 0)
            return;
        StartCoroutine(EndEffect());
    }
    IEnumerator EndEffect()
    {
        float endStartA = 0;
        text.material = endMaterial;
        text.material.SetFloat("_Size", endStartA);

        yield return null;
        while (endStartA < 1f)
        {
            endStartA += Time.deltaTime * speed;
            yield return null;
            text.material.SetFloat("_Size", endStartA);
        }
        if (EndEvent != null)
        {
            EndEvent();
            // Clearing the event makes each handler run only once.
            EndEvent = null;
        }
        Destroy(gameObject);
    }

    public void SetText(string s)
    {
        text.text = s;
        StartCoroutine(StartEffect());
    }

}
