using UnityEngine;

/// <summary>
/// The first screen (EgoManager.firstScene): logs in through the platform's flow, then loads the
/// configuration and the user data, starts the game and changes to the main screen.
/// A failed login is logged and leaves this screen up.
/// </summary>
public class LoginScene : EgoScene
{
	public delegate void StartGameHandle();
	public static event StartGameHandle OnStartGameHandle;

	public bool enableSlot;

	private BaseLoginFlow loginFlow;

	protected override void OnShowed()
	{
		base.OnShowed();
		Debug.Log("Login");
		loginFlow = LoginFlow.CreateLoginFlow(enableSlot);
		loginFlow.StartLogin(LoginSuccessHandle, LoginFailHandle);
	}

	void LoginSuccessHandle()
	{
		Debug.Log("Login success: loading the configuration and the user data");
		ConfigManager.Init();
		UserData.Init();
		if (OnStartGameHandle != null)
		{
			OnStartGameHandle();
		}
		AntiAddictionSystem.StartSystemIfNecessary();
		GUIControl.ChangeSceneUI(EgoManager.Current.mainScene);
	}

	void LoginFailHandle(string reason)
	{
		Debug.LogError("Login failed: " + reason);
	}
}
