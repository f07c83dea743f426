/*
 * Shows a caption as rows of single-character Text objects, one row per line of the dialog text,
 * and ends it by sending each character along its own copy of a PathMagic path while the end
 * material fades.
 */
using Jacovone;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class SceneText_fly : SceneText
{
    public PathMagic pathMagic;
    List<List<Text>> textMap = new List<List<Text>>();
    List<Transform> lineItems = new List<Transform>();
    public Transform lineTextGroup;
    public Vector2 speed;
    public float min;
    public float max;
    public Transform trail;
    /// <summary>
    /// The overriding event keeps its own handlers, which SceneTextController reaches through its
    /// SceneText reference.
    /// </summary>
    public override event System.Action EndEvent;
    public override void SetDialogId(DialogId dialogId)
    {
        if (dialogId == DialogId.Null)
        {
            return;
        }
        string[] lineString = ConfigManager.GetDialogText(dialogId).Split('\n');
        // A repeated call (the language reload) replaces the rows of the earlier text.
        GameUtils.SetInstancesNumber<Transform>(lineItems, lineTextGroup, 0, transform);
        textMap.Clear();
        foreach (var line in lineString)
        {
            char[] charsString = line.ToCharArray();
            List<Text> textItem = new List<Text>();
            Transform item = Instantiate(lineTextGroup, transform);
            item.gameObject.SetActive(true);
            lineItems.Add(item);
            GameUtils.SetInstancesNumber<Text>(textItem, text, charsString.Length, item);
            for (int i = 0; i < charsString.Length; i++)
            {
                textItem[i].text = charsString[i].ToString();
                textItem[i].gameObject.SetActive(true);
            }
            textMap.Add(textItem);
        }
        // Calls this class's StartEffect, as the base version is private.
        StartCoroutine(StartEffect());
    }

    public IEnumerator StartEffect()
    {
        startA = 1f;
        foreach (var lineText in textMap)
        {
            foreach (var charText in lineText)
            {
                charText.material = startMaterial;
            }
        }
        startMaterial.SetFloat("_Size", startA);
        yield return null;
        while (startA > 0)
        {

            // Without a speed factor the fade-in takes about one second.
            startA -= Time.deltaTime;

            yield return null;
            startMaterial.SetFloat("_Size", startA);
        }
        startA = 0;
        startMaterial.SetFloat("_Size", startA);
    }
    public override void OnEnd()
    {
        if (startA > 0)
            return;
        StartCoroutine(EndEffect());
    }
    public IEnumerator EndEffect()
    {
        float endStartA = 0;
        foreach (var lineText in textMap)
        {
            foreach (var charText in lineText)
            {
                charText.material = endMaterial;
            }
        }
        endMaterial.SetFloat("_Size", endStartA);
        yield return null;
        // Disabling the layout keeps it from repositioning characters once they are moved under
        // path objects.
        GetComponent<VerticalLayoutGroup>().enabled = false;
        foreach (var lineText in textMap)
        {
            foreach (var charText in lineText)
            {
                var pathItem = Instantiate(pathMagic, transform);
                pathItem.transform.position = charText.transform.position;
                // The character becomes a child of the path copy placed at its spot, so it starts
                // moving from where it was shown.
                charText.transform.SetParent(pathItem.transform);
                pathItem.target = charText.transform;
                pathItem.gameObject.SetActive(true);
                for (int i = 0; i < pathItem.Waypoints.Length; i++)
                {
                    // Waypoint i moves by up to 50 times i squared on both x and y: waypoint 0
                    // stays put and waypoint 3 may shift up to 450.
                    pathItem.Waypoints[i].position += (Vector3)Vector2.one * Random.value * i * i * 50;
                }
            }
        }
        trail.gameObject.SetActive(true);
        // The template pathMagic object is activated as well, not only its copies.
        pathMagic.gameObject.SetActive(true);
        while (endStartA < 0.5f)
        {
            // The fade stops at 0.5, reached after 2.5 seconds at 0.2 per second, before EndEvent
            // fires.
            endStartA += Time.deltaTime * 0.2f;
            yield return null;
            endMaterial.SetFloat("_Size", endStartA);
        }
        if (EndEvent != null)
        {
            EndEvent();
        }
        // Destroying this object also removes the path copies and their characters, as they are
        // its children.
        Destroy(this.gameObject);
    }

}
