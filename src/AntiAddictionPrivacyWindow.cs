/*
 * Privacy consent window: the agree button stays disabled until the toggle is checked, agreeing
 * stores the consent flag in AntiSaveSystem, and disagreeing closes the window and quits the
 * application.
 */
using UnityEngine;
using UnityEngine.UI;

public class AntiAddictionPrivacyWindow : EgoWindow
{
	public const ScreenName WINDOW_NAME = ScreenName.AntiAddictionPrivacyWindow;
	public Button agreeBtn;
	
	public Button disagreeBtn;

	public Toggle agreeToggle;

	public PrineBex.ButtonLabel agreeLabel;

	protected override void OnAwake()
	{
		base.OnAwake ();
		agreeBtn.onClick.AddListener (OnClickAgree);
		disagreeBtn.onClick.AddListener (OnClickDisagree);
		agreeToggle.onValueChanged.AddListener (OnAgreeToggle);

		UpdateBtnState ();
	}

	protected override void OnShowIng(params object[] arg)
	{
		base.OnShowIng (arg);
		// The toggle starts unchecked on every showing, so consent has to be given again each time
		// the window opens.
		agreeToggle.isOn = false;
	}

	void OnAgreeToggle(bool value)
	{
		UpdateBtnState ();
	}
	void OnClickAgree()
	{
		AntiSaveSystem.HasAgreePrivacy = true;
		CloseScreen ();
	}

	void OnClickDisagree()
	{
		CloseScreen ();
		Application.Quit ();
	}

	public void ClickPrivacyBtn()
	{
		AntiPrivacyDetailWindow.Open ();
	}

	void UpdateBtnState()
	{
		agreeBtn.interactable = agreeToggle.isOn;
		// The label receives the inverse of interactable, so it gets true while the agree button
		// is disabled.
		agreeLabel.UpdateLabelState (!agreeBtn.interactable);
	}

	public static void Open()
	{
		GUIControl.OpenWindow (WINDOW_NAME, false);
	}
}
