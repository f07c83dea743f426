using UnityEngine;

/// <summary>
/// The system progress dialog shown while a purchase runs. Only the phone builds have a native one;
/// elsewhere (PC, headless) the dialog is a log line.
/// </summary>
public static class AppUtil
{
	static bool isShowing;

	public static void ShowDialog(string title, string content)
	{
		isShowing = true;
		Debug.Log("[Dialog] " + title + ": " + content);
	}

	/// <summary>
	/// Closing when nothing is shown does nothing.
	/// </summary>
	public static void CloseDialog()
	{
		if (!isShowing)
		{
			return;
		}
		isShowing = false;
		Debug.Log("[Dialog] closed");
	}
}
