/*
 * Window that shows the configured age tip text with a close button; Open shows it through
 * GUIControl.
 */
using UnityEngine;
using UnityEngine.UI;

public class AgeTipWindow : EgoWindow
{
	public const ScreenName WINDOW_NAME = ScreenName.AgeTipWindow;
	public Button closeBtn;

	public ScrollRect scrollRect;

	public Text descText;

	protected override void OnAwake()
	{
		base.OnAwake ();
		closeBtn.onClick.AddListener (OnClickClose);

		descText.text = AntiSetting.Instance.ageTipContent;
	}

	protected override void OnStart ()
	{
		base.OnStart ();

		// A normalized vertical position of 1 is the top, so the text is shown from its start.
		scrollRect.verticalNormalizedPosition = 1;
	}
	void OnClickClose()
	{
		CloseScreen ();
	}

	public static void Open()
	{
		GUIControl.OpenWindow (ScreenName.AgeTipWindow,false);
	}
}
