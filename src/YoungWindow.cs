/*
 * Window that shows a time string and runs an optional callback on OK; Show passes both as open
 * arguments, and OnShowIng reads them back as arg[0] and arg[1].
 */
using UnityEngine;

public class YoungWindow : EgoWindow
{
	private System.Action okCall;
	public UnityEngine.UI.Text text;
	
	public string TimeValue
	{
		set{
			if(text!=null) text.text = value;
		}
	}

	protected override void OnShowIng(params object[] arg)
	{
		base.OnShowIng (arg);

		TimeValue = (string)arg [0];
		okCall = (System.Action)arg [1];

	}

	public void OnClickOk()
	{
		if(okCall!=null) okCall();
		CloseScreen ();
	}


	public static void Show(string time, System.Action okCall = null)
	{
		GUIControl.OpenWindow(ScreenName.YoungWindow, false, (IMotion)null,time,okCall);
	}

}
