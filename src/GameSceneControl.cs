/*
 * Thin wrappers for UI or inspector calls: they toggle the game UI object, forward the back
 * action, run scene-switch effects to the main or end scene, and mark a replay through
 * GameController.
 */
using UnityEngine;

public class GameSceneControl : BaseObject
{
    public void CloseGameScene()
    {
        GameUI.This.gameObject.SetActive(false);
    }

    public void OpenGameScene()
    {
        GameUI.This.gameObject.SetActive(true);
    }

    public void GoToBack()
    {
        GameUI.This.ClickBack();
    }

    public void GoToMainScene()
    {
        LogicModule.Instance.ShowSceneSwitchEffect(0.5f, true, () =>
        {
            LogicModule.Instance.ShowSceneSwitchEffect(0.5f, false, () =>
            {
            });
            EgoManager.Current.GotoMainScene();
        });
    }

    [ContextMenu("GoToEndSceneTest")]
    public void GoToEndScene()
    {
        GameController.GotoEndScene();
    }

    public void SetRecurrentTwoNumber()
    {
        GameController.SetRecurrentTwoNumber();
    }
}
