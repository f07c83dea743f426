/*
 * Runs the main menu: shows the continue button only when a saved level past the intro exists,
 * opens the privacy window on show until it has been agreed to, and handles the start, continue,
 * achievement, option and exit buttons. New and continued games pass through a LogicModule
 * transition before EgoManager loads the level, and Escape calls an exit method on the Android
 * activity.
 */
using UnityEngine;


public class MainScene : EgoScene
{
    public GameObject continueGame;
    public GameObject antiPrivacyBtnObj;
    public GameObject ageBtnObj;

    protected override void OnAwake()
    {
        base.OnAwake();
    }

    protected override void OnEnable()
    {
        base.OnEnable();

        // Refreshes on re-enable only once GameController is initialised; the first refresh comes
        // from OnStart.
        if (GameController.IsInit)
        {
            UpdateShowMenu();
        }
    }

    protected override void OnStart()
    {
        base.OnStart();
        UpdateShowMenu();
    }

    protected override void OnShowed()
    {
        base.OnShowed();
        if (!AntiSaveSystem.HasAgreePrivacy) 
        {
            AntiAddictionPrivacyWindow.Open();
        }

        if (AntiSetting.Instance.showPrivacy && AntiAddictionSystem.IsEnable)
        {
            antiPrivacyBtnObj.SetActive(true);
            ageBtnObj.SetActive(true);
        }
        else
        {
            antiPrivacyBtnObj.SetActive(false);
            ageBtnObj.SetActive(false);
        }
    }

    private void UpdateShowMenu()
    {
        string level = GameController.GetDynamicCondition("level");
        GameController.ChangeBGMByID(0);

        Debug.Log(level);

        // An empty level or one still at the intro counts as no progress, so continue stays
        // hidden.
        if (level == "" || level == "ccIntro")
        {
            continueGame.SetActive(false);
        }
        else
        {
            continueGame.SetActive(true);
        }
    }

    public void ClickStartGame()
    {

        if (GameController.HasGameData()) 
        {
            // With existing save data the player must confirm in an alert before GoToNewGame
            // resets the game; without it the new game starts at once.
            AlertWindow.Show(ConfigManager.GetDialogText(DialogId.IsReStartGame), () => { GoToNewGame(); });
        }
        else 
        {
            GoToNewGame();
        }
    }

    public void ClickAntiPrivacy() 
    {
        GUIControl.OpenWindow(ScreenName.AntiAddictionPrivacyWindow);
    }

    private static void GoToNewGame() 
    {
        GameController.ResetGame();

        LogicModule.Instance.ShowSceneSwitchEffect(1f, true, () => {
            EgoManager.Current.GotoLevel("ccIntro");
        });
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            AndroidExit("ExitGame");
        }
    }

    void AndroidExit(string callName) 
    {
        // Calls the named Java method on the current Unity player activity through JNI, here
        // "ExitGame" from the Escape handler; this only has an effect in an Android player.
        AndroidJavaClass tUnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = tUnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call(callName);
    }

    public void ClickContinueGame()
    {
        string levelName = GameController.GetDynamicCondition("level");

        // A save sitting at the ending starts a fresh game instead of reloading the ending.
        if (levelName == "ccEnding") 
        {
            GoToNewGame();
            return;
        }

        LogicModule.Instance.ShowHoleEffect(true, false, () => {
            EgoManager.Current.GotoLevel(levelName);
        });
    }

    public void ClickAchivementScene()
    {
        GUIControl.ChangeSceneUI(ScreenName.AchivementScene);
        EgoManager.Current.DarkToLight(0.2f);
    }

    public void ClickOption()
    {
        GUIControl.ChangeSceneUI(ScreenName.Option);
        EgoManager.Current.DarkToLight(0.2f);
    }

    public void ClickExit()
    {
        EgoTool.Quit();
    }
}
