/*
 * Runs the options screen: volume sliders, language stepping, credits, the log toggle and game
 * reset. Last and Next move languageIndex and call UpdateLanguage. That stores the new language,
 * refreshes the label and credits, and plays the lid-close animation. A language counts as seen
 * only if it stays selected for 2 s, and seeing 9 distinct languages unlocks the language
 * achievement. UpdateAni rebuilds the floating icons for the current language.
 */
using Spine.Unity;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class OptionScene : EgoScene
{
    public Slider bgmbar, effectbar;

    public LocalizationLabel localizationLabel;
    public SkeletonGraphic languageAni;
    public SpineEventUGUI lidAni;
    public LocalizationIcons localizationIcons;
    public List<Sprite> sprites;
    public RectTransform iconTransform;
    public List<LanguageId> seesLanguageId;
    private float lastSeeTime;
    public LocalizationLabel versionText;
    public GameObject lanbetecContact;

    public DeveloperUI developerUI;


    protected override void OnAwake()
    {
        base.OnAwake();
        bgmbar.value = GameController.BGMAudioVolume;
        effectbar.value = GameController.EffectAudioVolume;
        // Language ids start at 1001, so the index is the offset from there; for example, id 1003
        // gives index 2.
        languageIndex = (int)UserData.CurrentLanguage - 1001;
        lanbetecContact.SetActive(false);
    }


    public int clickNumber;

    public void OnClickLogShow()
    {
        clickNumber++;
        // The tenth and later clicks turn on the on-screen log.
        if (clickNumber >= 10)
        {
            EgoLogOutput.instance.logOnGUI = true;
        }
    }

    protected override void OnStart()
    {
        base.OnStart();
        UpdateData();
        UpdateAni();
        CheckSeeLanguage();
    }

    public void ClickBack()
    {
        GUIControl.ChangeSceneUI(ScreenName.Menu);
        EgoManager.Current.DarkToLight();
    }

    public void SetBGMSize(float size)
    {
        Debug.Log("bgmsize:" + size);
        GameController.BGMAudioVolume = size;
    }

    public void SetEffectSize(float size)
    {
        GameController.EffectAudioVolume = size;
    }



    public int languageIndex;

    private void UpdateLanguage()
    {
        // Restarting the 2 s timer means languages skipped through quickly are never added to
        // seesLanguageId.
        CancelInvoke(nameof(CheckSeeLanguage));
        Invoke(nameof(CheckSeeLanguage), 2f);
        UpdateData();
        UpdateAniLid();
    }
    private void UpdateData()
    {
        // The index goes through LoopIndex with 10, then becomes an id again by adding 1001, so
        // index 0 maps to 1001.
        languageIndex = languageIndex.LoopIndex(10);
        UserData.CurrentLanguage = (LanguageId)languageIndex + 1001;
        localizationLabel.ChangeText(ConfigManager.LanguageList[((int)UserData.CurrentLanguage).ToString()].name);

        developerUI.ChangeLanguage(UserData.CurrentLanguage);
    }

    [SerializeField]
    private float ClickTimed;

    public void UpdateAniLid()
    {
        // A lid close already in progress is left alone, so repeated clicks neither restart it nor
        // replay the sound.
        if (lidAni.PlayingAni == "act_close")
        {
            return;
        }
        lidAni.Play("act_close");
        GameController.PlayEffectAudio("063");
        ClickTimed = Time.time;
        for (int i = 0; i < localizationIcons.Objects.Count; i++)
        {
            // Each icon's colour tween plays in reverse while the lid closes.
            localizationIcons.Objects[i].GetComponent<TweenColor>().PlayReverse();
        }
    }

    public void PlayActCloseEnd()
    {

    }

    public void ResetGame()
    {
        // The reset runs only from the confirm callback. It shows a second alert and sets the
        // recurrent number and camera-menu flag back.
        AlertWindow.Show(ConfigManager.GetDialogTextById("1018"), () =>
        {
            AlertWindow.Show(ConfigManager.GetDialogTextById("1019"));
            GameController.ResetGame();
            GameController.SetRecurrentNumber(1);
            GameController.SetIsUnlockCameraMenu(false);
        });
    }

    public void UpdateAni()
    {
        languageAni.initialSkinName = GetSkinName();
        languageAni.Initialize(true);

        // The icons are the sprites whose names begin with the first two letters of the skin name,
        // padded with random repeats to at least 5.
        var images = sprites.FindAll(item => item.name.StartsWith(GetSkinName().Substring(0, 2)));
        while (images.Count < 5)
        {
            images.Add(images.GetRandom());
        }
        localizationIcons.SetDatas(images);
        for (int i = 0; i < localizationIcons.Objects.Count; i++)
        {
            var item = localizationIcons.Objects[i];
            float x = iconTransform.sizeDelta.x / 2;
            float y = iconTransform.sizeDelta.y / 2;
            // Icons spread left to right by t = i/count. With 5 icons in a 1000-wide area, x is
            // -500, -300, -100, 100 and 300, and t also offsets each tween's starting point.
            float t = i * 1.0f / localizationIcons.Objects.Count;
            float itemX = Mathf.Lerp(-x, x, t);
            float itemY = UnityEngine.Random.Range(-y, y);
            item.transform.localPosition = new Vector2(itemX, itemY);
            var tweenPos = item.GetComponent<TweenPosition>();
            tweenPos.from = new Vector2(itemX / 2f + 455, itemY - 500);
            tweenPos.to = new Vector2(itemX * 2f - 388, itemY + 700);
            tweenPos.tweenFactor = t ;
            var tweenScale = item.GetComponent<TweenScale>();
            tweenScale.tweenFactor = t;

            var tweenRotation = item.GetComponent<TweenRotation>();
            // Each icon gets a random whole-degree end rotation from -360 up to 359.
            tweenRotation.to = new Vector3(0, 0, UnityEngine.Random.Range(-360, 360));
            tweenRotation.tweenFactor = t;

            var tweenColor = item.GetComponent<TweenColor>();
            tweenColor.PlayForward();
        }
    }

    private void CheckSeeLanguage()
    {
        if (!seesLanguageId.Contains(UserData.CurrentLanguage))
        {
            seesLanguageId.Add(UserData.CurrentLanguage);
            // Each language is added once, so the unlock fires when the ninth distinct language is
            // recorded and again for each later new one.
            if (seesLanguageId.Count >= 9)
            {
                GameController.UnLockAchievement(DialogId.achivement_language);
            }
        }
        Debug.Log(seesLanguageId.GetLog());
    }
    private string GetSkinName()
    {
        switch (UserData.CurrentLanguage)
        {
            case LanguageId.English:
                return "en";
            case LanguageId.Chinese:
                return "zhs";
            case LanguageId.French:
                return "it";
            case LanguageId.Japanese:
                return "ja";
            case LanguageId.Portuguese:
                return "pt";
            case LanguageId.German:
                return "de";
            case LanguageId.Traditional:
                return "zht";
            case LanguageId.Spanish:
                return "es";
            case LanguageId.Russian:
                return "ru";
            case LanguageId.Korean:
                return "kr";

            default:
                break;
        }
        return "";
    }

    public void Last()
    {
        languageIndex--;
        UpdateLanguage();
        GameController.PlayEffectAudio("001");
    }
    public void Next()
    {
        languageIndex++;
        UpdateLanguage();
        GameController.PlayEffectAudio("001");
    }
}
