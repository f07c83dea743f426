/*
 * Shows localized credits pages one at a time. ChangeLanguage records the language, and Update
 * rebuilds the two page strings only when that language differs from the one last shown.
 * ReloadText ends the current SceneText, and ShowText replaces it with a fresh copy of the
 * template holding texts[Index]. OnClick advances Index and reloads.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DeveloperUI : BaseObject
{
    public SceneText sceneText;
    private SceneText currentSceneText;
    public int Index;
    public List<string> texts;
    private LanguageId currentLanguage;


    public void ChangeLanguage(LanguageId currentLanguage)
    {
        this.currentLanguage = currentLanguage;
        // Called directly so the credits change within this call instead of on the next frame.
        Update();
        Debug.Log("刷新语言数据");


    }

    private LanguageId currentShowLanguage;

    private void Update()
    {
        // Both fields start at the enum default, so nothing is built until a different language
        // arrives.
        if (currentShowLanguage != currentLanguage)
        {
            currentShowLanguage = currentLanguage;
            UpdateLanguage();
            Debug.Log("刷新语言显示");
        }
    }

    private void UpdateLanguage()
    {
        texts.Clear();

        string design = ConfigManager.GetDialogTextById("Design") + " " + ConfigManager.GetDialogTextById("Arts") + " " + ConfigManager.GetDialogTextById("Animation") + "\n" + ConfigManager.GetDialogTextById("Arts_Names") + "\n\n" + ConfigManager.GetDialogTextById("Code") + "\n" + ConfigManager.GetDialogTextById("Code_Names");
        string music = ConfigManager.GetDialogTextById("Music") + "\n" + ConfigManager.GetDialogTextById("Music_Names") + "\n\n" + ConfigManager.GetDialogTextById("Sound") + "\n" + ConfigManager.GetDialogTextById("Sound_Names");
        texts.Add(design);
        texts.Add(music);

        ReloadText();
    }

    private void ReloadText()
    {
        if (currentSceneText != null)
        {
            // ShowText is hooked to the old text's end event as well as being called directly
            // below.
            currentSceneText.EndEvent += ShowText;
            currentSceneText.OnEnd();
        }
        ShowText();
    }

    private void ShowText()
    {
        if (texts.Count > 0)
        {
            if (currentSceneText)
            {
                Destroy(currentSceneText.gameObject);
            }
            currentSceneText = Instantiate(sceneText, transform);
            currentSceneText.gameObject.SetActive(true);
            currentSceneText.SetText(texts[Index]);
        }
    }

    public void OnClick()
    {
        Index++;
        Index = Index.LoopIndex(texts.Count);
        Debug.Log(Index);
        ReloadText();
        GameController.PlayEffectAudio("002");
    }
}
