/*
 * Shows an achievement popup whenever GameController raises its unlock or see event. Both handlers
 * load the item's sprites and dialog texts into the shared fields, then call PlayEffect and play
 * the "unlock" sound. PlayEffect plays the tween forward, starts the mask tween at 1.7 s and
 * reverses the tween at 2 s. Handlers are attached in Start and detached in OnDestroy.
 */
using UnityEngine;
using UnityEngine.UI;

public class AchievementUI : MonoBehaviour
{
    public EgoPlayTween play;
    public EgoPlayTween mask;
    public Image imageOpen;
    public Image imageClose;
    public Text nameText;
    public Text explainText;
    public AchivementItem item;
    string changeText;

    private void Start()
    {
        // The events are static and outlive this object, so the matching removals in OnDestroy
        // stop a destroyed popup from being called.
        GameController.OnUnLockAchievement += GameController_OnUnLockAchievement;
        GameController.OnSeeAchievement += GameControllerOnOnSeeAchievement;
    }

    private void GameControllerOnOnSeeAchievement(AchivementItem obj, string arg2)
    {
        item = obj;
        imageClose.sprite = item.Close;
        imageOpen.sprite = item.Close;
        imageClose.color = Color.white;
        // The open image starts fully transparent, so only the closed image shows when the popup
        // appears.
        imageOpen.color = Color.clear;
        nameText.text = ConfigManager.GetDialogText(item.nameID);
        changeText = arg2;
        // The see event supplies its explanation text directly, while the unlock handler looks it
        // up from item.explain.
        explainText.text = arg2;
        PlayEffect();
        GameController.PlayEffectAudio("unlock");
    }

    private void PlayEffect()
    {
        play.PlayForward();
        Invoke(nameof(OpenEnd), 2);
        Invoke(nameof(MaskEffect), 1.7f);
    }

    void OnDestroy()
    {
        GameController.OnUnLockAchievement -= GameController_OnUnLockAchievement;
        GameController.OnSeeAchievement -= GameControllerOnOnSeeAchievement;
    }

    private void GameController_OnUnLockAchievement(AchivementItem obj)
    {
        item = obj;
        imageClose.sprite = item.Close;
        imageOpen.sprite = item.Open;
        imageClose.color = Color.white;
        imageOpen.color = Color.clear;
        nameText.text = ConfigManager.GetDialogText(item.nameID);
        changeText = ConfigManager.GetDialogText(item.explain);
        explainText.text = changeText;
        PlayEffect();
        GameController.PlayEffectAudio("unlock");
    }

    void OpenEnd()
    {
        play.PlayReverse();
    }

    void MaskEffect()
    {
        mask.PlayForward();
    }
}
