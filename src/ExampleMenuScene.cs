/*
 * Example main menu that shows a fixed version label on awake and routes its buttons. They start
 * level 1 behind the hole transition, open the options window, switch to the credits UI with a
 * short fade from dark, or quit.
 */
using UnityEngine;
using UnityEngine.UI;

public class ExampleMenuScene : EgoScene
{
    public Text versionLabel;

    protected override void OnAwake()
    {
        base.OnAwake();
        versionLabel.text = "1.0.1";
    }

    public void ClickStartGame()
    {
        LogicModule.Instance.ShowHoleEffect(true, false, () =>
        {
            // The level loads only after the hole effect finishes.
            EgoManager.Current.GotoLevel("1");
        });
    }

    public void ClickOption()
    {
        GUIControl.OpenWindow(ScreenName.Option);
    }

    public void ClickCredit()
    {
        GUIControl.ChangeSceneUI(ScreenName.Credit);
        EgoManager.Current.DarkToLight(0.2f);
    }

    public void ClickExit()
    {
        EgoTool.Quit();
    }
}
