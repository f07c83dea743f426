/*
 * Tracks the current and previous level by listening to EgoManager level events while enabled.
 * When a level starts loading, the current level is copied to the last one. When loading finishes,
 * the new name is stored and logged, and LogicModule.LevelEntered is called. UpdateBgm runs on
 * init, on scene UI changes and on level entry, but its switch takes no action for any screen.
 */
using UnityEngine;

public class LevelControlModule : EgoModule
{
    /// <summary>
    /// This field is static, so CurrentLevel is shared by all instances, while lastLevel belongs to
    /// each instance.
    /// </summary>
    private static string currentLevel = "";

    /// <summary>
    /// 前一关
    /// </summary>
    private string lastLevel = "";

    public static LevelControlModule instance;

    protected override void OnAwake()
    {
        base.OnAwake();
        instance = this;
    }

    protected override void OnInitHandle()
    {
        base.OnInitHandle();
        UpdateBgm();
    }

	protected override void OnEnable ()
    {
		base.OnEnable();
        // Handlers are added here and removed in OnDisable, so the module gets no events while
        // disabled and is not subscribed twice on re-enable.
        EgoManager.On_LevelLoadingHandle += OnLevelLoadingHandle;
        EgoManager.On_LevelLoadedHandle += OnLevelLoadedHandle;
        EgoManager.On_LevelExitHandle += OnLevelExitHandle;
        GUIControl.On_SceneChangeHandle += OnSceneChangeHandle;
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        EgoManager.On_LevelLoadingHandle -= OnLevelLoadingHandle;
        EgoManager.On_LevelLoadedHandle -= OnLevelLoadedHandle;
        EgoManager.On_LevelExitHandle -= OnLevelExitHandle;
        GUIControl.On_SceneChangeHandle -= OnSceneChangeHandle;
    }

    private void OnSceneChangeHandle(ScreenName oldState, ScreenName newState)
    {
        UpdateBgm();
    }

    private void UpdateBgm()
    {
        ScreenName state = GUIControl.CurrentSceneName;
        switch (state)
        {
            case ScreenName.Menu:
                break;
            default:
                break;
        }
    }

    private void OnLevelLoadingHandle(string level)
    {
        // Copies currentLevel before it changes; the incoming level argument is not used here.
        lastLevel = currentLevel;
    }

    private void OnLevelLoadedHandle(string level)
    {
        currentLevel = level;//关卡变化
        Debug.Log("当前关卡：Level" + level);
        LevelEntered();
        LogicModule.Instance.LevelEntered();
    }

    private void OnLevelExitHandle()
    {

    }

    private void LevelEntered()
    {
        UpdateBgm();
    }

    public string LastLevel
    {
        get
        {
            return lastLevel;
        }
    }
    
    public static string CurrentLevel
    {
        get
        {
            return currentLevel;
        }
    }
}
