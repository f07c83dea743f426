using UnityEngine;

/// <summary>
/// A window opened over the current scene. Every show and close is reported through
/// On_WindowStateHandle, which GUIControl uses to keep its list of open windows.
/// </summary>
public class EgoWindow : EgoScreen
{
	public delegate void WindowStateHandle(ScreenName name, bool isShow);
	public static event WindowStateHandle On_WindowStateHandle;

	/// <summary>
	/// A dark backdrop is shown behind this window while it is the top window.
	/// </summary>
	public bool modal;

	/// <summary>
	/// The name reported to GUIControl. When left None it is taken from EgoManager's window
	/// configs (the entry that references this window, or whose resourceName ends with this
	/// object's name, "(Clone)" left out).
	/// </summary>
	public ScreenName screenName = ScreenName.None;

	public ScreenName WindowName
	{
		get
		{
			if(screenName == ScreenName.None && EgoManager.IsReady && EgoManager.Current.windowCfgs != null)
			{
				string objName = name.Replace("(Clone)", "").Trim();
				foreach(GUIControl.ScreenCfg cfg in EgoManager.Current.windowCfgs)
				{
					if(cfg != null && (cfg.refrenceItem == this || (cfg.refrenceItem == null && cfg.resourceName != null
						&& cfg.resourceName.Substring(cfg.resourceName.LastIndexOf('/') + 1) == objName)))
					{
						screenName = cfg.screenName;
						break;
					}
				}
			}
			return screenName;
		}
	}

	/// <summary>
	/// Brings the window to the front of its layer.
	/// </summary>
	public void SetTopDepth()
	{
		transform.SetAsLastSibling();
	}

	protected override void OnStateChanged(bool isShow)
	{
		base.OnStateChanged(isShow);
		if(isShow)
		{
			// In front before the state is reported, so the dark backdrop goes right below it.
			SetTopDepth();
		}

		ScreenName windowName = WindowName;
		if(windowName == ScreenName.None)
		{
			Debug.LogWarning("EgoWindow has no ScreenName: " + name);
			return;
		}

		if(On_WindowStateHandle != null)
		{
			On_WindowStateHandle(windowName, isShow);
		}
	}

	protected override void OnBackScreenHandle()
	{
		base.OnBackScreenHandle();
		CloseScreen();
	}
}
