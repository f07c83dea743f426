/*
 * Shows a caption as a grid of single-character Text objects, one row per line of the dialog text,
 * each row cloned from lineTextGroup. The fades work on those characters' materials, and at the
 * end each character is pushed by physics so the letters drift apart before the object is
 * destroyed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SceneText_Grid : SceneText
{
    public Transform lineTextGroup;
    public Vector2 speed;
    public float min;
    public float max;
    List<List<Text>> textMap = new List<List<Text>>();
    List<Transform> lineItems = new List<Transform>();
    /// <summary>
    /// This overriding event keeps its own handlers, so subscribing through a SceneText reference,
    /// as SceneTextController does, lands here and the base event stays empty.
    /// </summary>
    public override event System.Action EndEvent;
    private void Awake()
    {
        if (UserData.CurrentLanguage == LanguageId.Chinese)
        {
            // Applied once in Awake: Chinese text gets twice the cell size and 1.3 times the font,
            // so size 20 becomes 26.
            lineTextGroup.GetComponent<GridLayoutGroup>().cellSize *= 2;
            text.fontSize = (int)(text.fontSize * 1.3);
        }
    }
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
            // The loop below indexes textItem up to the line length, so this call must leave at
            // least that many entries.
            GameUtils.SetInstancesNumber<Text>(textItem, text, charsString.Length, item);
            for (int i = 0; i < charsString.Length; i++)
            {
                textItem[i].text = charsString[i].ToString();
                textItem[i].gameObject.SetActive(true);
            }
            textMap.Add(textItem);
        }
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

            // Without the base speed factor this fade-in takes about one second.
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
        foreach (var lineText in textMap)
        {
            foreach (var charText in lineText)
            {
                // Every character Text needs a Rigidbody2D, since the result is used without a
                // check.
                var rig = charText.GetComponent<Rigidbody2D>();
                rig.AddForce((speed + Random.insideUnitCircle / 10) * Random.Range(min, max));
                // The integer overload of Random.Range gives a torque from -15 to 14.
                rig.AddTorque(Random.Range(-15, 15));
                rig.gravityScale = 0.1f;
            }
        }

        while (endStartA < 1f)
        {
            // At 0.5 per second the fade-out lasts about two seconds while the letters drift.
            endStartA += Time.deltaTime * 0.5f;
            yield return null;
            endMaterial.SetFloat("_Size", endStartA);
        }
        if (EndEvent != null)
        {
            // Unlike the base class, the handlers are not cleared before the object is destroyed.
            EndEvent();
        }
        Destroy(this.gameObject);
    }
    IEnumerator RigEffect(Rigidbody2D rig)
    {
        yield return new WaitForSeconds(0.1f);
        rig.AddForce((Vector2.up + Vector2.right + Random.insideUnitCircle / 10) * Random.Range(min, max));
        yield return new WaitForSeconds(0.1f);
        rig.AddForce((Vector2.up + Vector2.right + Random.insideUnitCircle / 10) * Random.Range(min, max));

    }
}
