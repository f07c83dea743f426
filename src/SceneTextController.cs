/*
 * Plays a sequence of captions, one SceneText copy at a time: a click ends the current caption,
 * its EndEvent spawns the next, and a language change reloads the current text. When dialogIds is
 * empty in the inspector, Start fills it from the level name.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class SceneTextController : TouchInput
{
    public SceneText sceneText;
    public List<DialogId> dialogIds;
    SceneText currentSceneText;
    public int Index;

    void Start()
    {
        // This Start replaces BaseObject's, so OnStart (the language subscription) is called here.
        OnStart();
        if (dialogIds.Count <= 0)
        {
            var enums = System.Enum.GetValues(typeof(DialogId));
            List<int> dialogs = new List<int>();
            foreach (int id in enums)
            {
                dialogs.Add(id);
            }
            // Drops the first two characters of the level name; the rest must be one number or two
            // numbers joined by an underscore for the parsing below.
            var levelNameParts = EgoManager.Current.CurrentLevel.Substring(2).Split('_');

            if (levelNameParts.Length == 1)
            {
                var sceneIndex = int.Parse(levelNameParts[0]);
                var matchingIds = dialogs.FindAll((int id) =>
                {
                    // One part picks a block of ten ids: part 12 gives 2120 to 2129.
                    int startLineID = sceneIndex * 10 + 2000;
                    return id >= startLineID && id < startLineID + 10;
                });
                foreach (var childid in matchingIds)
                {
                    dialogIds.Add((DialogId)childid);
                }
            }
            else
            {
                foreach (var a in levelNameParts)
                {
                    Debug.Log(a);
                }
                var matchingIds = dialogs.FindAll((id) =>
                {
                    // Two parts are joined between a 2 and a 0: parts 3 and 1 give 2310 to 2319.
                    int startLineID = int.Parse("2" + levelNameParts[0] + levelNameParts[1] + "0");
                    return id >= startLineID && id < startLineID + 10;
                });
                foreach (var childid in matchingIds)
                {
                    dialogIds.Add((DialogId)childid);
                }
            }
        }
        Next();
    }
    void Next()
    {
        if (dialogIds.Count > 0)
        {
            currentSceneText = Instantiate<SceneText>(this.sceneText, transform);
            currentSceneText.gameObject.SetActive(true);
            // Subscribing Next makes each finished caption spawn the following one.
            currentSceneText.EndEvent += Next;
            Index++;
            Index = GameUtils.LoopIndex(Index, dialogIds.Count);
            ReloadText();
        }
    }
    protected override void OnStart()
    {
        base.OnStart();
        // Paired with the removal in OnDestroy, so a destroyed controller no longer receives
        // language changes.
        ConfigManager.On_LanguageChanged += ReloadText;
    }
    void ReloadText()
    {
        // Index already points at the following id; the current caption shows the one before it.
        // A level without captions has none to reload.
        if (currentSceneText == null)
        {
            return;
        }
        currentSceneText.SetDialogId(dialogIds[GameUtils.LoopIndex(Index - 1, dialogIds.Count)]);
    }
    protected override void OnDestroy()
    {
        base.OnDestroy();
        ConfigManager.On_LanguageChanged -= ReloadText;
    }

    public void Test()
    {
        OnClick(Vector2.zero);
    }

    protected override void OnClick(Vector2 vector2)
    {
        base.OnClick(vector2);
        if (currentSceneText != null)
        {
            // A click during the fade-in is ignored by OnEnd, so the caption has to finish
            // appearing first.
            currentSceneText.OnEnd();
        }
    }

}
