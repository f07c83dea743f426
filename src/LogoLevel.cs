/*
 * Starts loading MainScene in the background on start but holds its activation until
 * MoveToMainScene is called, which must come after OnStart has created the operation.
 */
using UnityEngine;

public class LogoLevel : BaseObject 
{
    private AsyncOperation loadSceneAsync;

    public void MoveToMainScene()
    {
        loadSceneAsync.allowSceneActivation = true;
    }

    protected override void OnStart()
    {
        base.OnStart();
        loadSceneAsync = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync("MainScene");
        loadSceneAsync.allowSceneActivation = false;
    }
}
