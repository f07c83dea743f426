using UnityEngine;

/// <summary>
/// Shows one of two teen-mode buttons, but only on the configured screen and only while the game
/// language is Chinese.
/// </summary>
public class YoungMode : BaseObject 
{
	public GameObject teenagersButton;
	public GameObject notTeenagersButton;
	public ScreenName  screenName = ScreenName.Menu;
	public RectTransform rectTransform;
	public Vector3 pos;
	public float LimitTime
	{
		get{ return this.limitTime;}
		set{ this.limitTime = value; } 
	}
	public float limitTime;

	bool   isTeen;
	protected override void OnStart ()
	{
		base.OnStart ();
		GUIControl.On_SceneChangeHandle+=OnSceneChange;
		// The first screen may already be up (the login can finish in the same frame), so it is
		// applied here too.
		OnSceneChange (ScreenName.None, GUIControl.CurrentSceneName);
		SetPos ();
	}

	[ContextMenu("TestPos")]
	public void SetPos()
	{
		rectTransform.anchoredPosition = this.pos;
	}

	protected override void OnDestroy ()
	{
		base.OnDestroy ();
		GUIControl.On_SceneChangeHandle-=OnSceneChange;
	}
	
	/// <summary>
	/// Runs on every screen change. On a matching screen with Chinese selected it restores the
	/// saved teen state; otherwise both buttons are hidden.
	/// </summary>
	void   OnSceneChange(ScreenName oldState,ScreenName newState)
	{
		bool val = newState == this.screenName;
		bool _supportChinese = UserData.CurrentLanguage == LanguageId.Chinese;
		if(val && _supportChinese )
		{
			SetTeenMode( this.isTeen);
		}
		else
		{
			NotDisplayButton( false );
		}
			
	}

	/// <summary>
	/// Exactly one button is active afterwards, unless the current scene is not screenName, in
	/// which case both are hidden.
	/// </summary>
	void   SetTeenMode(bool value)
	{
		isTeen = value;
		teenagersButton.SetActive(isTeen);
		notTeenagersButton.SetActive(!isTeen);

		if (GUIControl.CurrentSceneName != screenName)
		{
			NotDisplayButton(false);
		}
	}

	void   TurnOnTeenMode()
	{
		SetTeenMode(true);

		RunPreventAmystery ();
		
	}

	void   TurnOffTeenMode()
	{
		SetTeenMode(false);

		StopPreventAmystery ();
	}

	void RunPreventAmystery()
	{
		PreventMystery.Instance.StartPreventMystery (ShowWindow, LimitTime, this);
	}
	
	[ ContextMenu("TestShowWindow")]	
	void ShowWindow()
	{
		YoungWindow.Show (LimitTime.ToString(), TurnOffTeenMode);
	}

	void StopPreventAmystery()
	{
		PreventMystery.Instance.StropStartPreventMystery ();
	}

	void NotDisplayButton(bool isDisplay)
	{
		teenagersButton.SetActive (isDisplay);
		notTeenagersButton.SetActive (isDisplay);
	}

	/// <summary>
	/// The teenagers button is the one visible while teen mode is on, so clicking it turns the mode
	/// off. The other button does the reverse.
	/// </summary>
	public void ClickTeenagersButton()
	{
		TurnOffTeenMode ();
	}
	
	public void ClickNotTeenagersButton()
	{
		TurnOnTeenMode ();
		
	}
}
