using System;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// A screen (scene UI or window) shown and closed through GUIControl.
/// Show: activate, OnShowIng(arg), then OnShowed once showMotion (if any) has finished.
/// Close: OnClosing, closeMotion (if any), then deactivate and OnClosed.
/// A show or close started later cancels the end of an earlier one that is still playing.
/// </summary>
public abstract class EgoScreen : BaseObject
{
	/// <summary>
	/// Set by GUIControl before every show and close.
	/// </summary>
	[NonSerialized]
	public IMotion showMotion;
	[NonSerialized]
	public IMotion closeMotion;

	private int stateVersion;
	private bool isClosing;

	/// <summary>
	/// Also called on a screen that is already shown; it then runs OnShowIng again.
	/// </summary>
	public void ShowScreen(params object[] arg)
	{
		int version = ++stateVersion;
		isClosing = false;

		gameObject.SetActive(true);
		OnShowIng(arg ?? new object[0]);
		OnStateChanged(true);

		PlayMotion(showMotion, version, OnShowed);
	}

	/// <summary>
	/// Does nothing when the screen is hidden or already closing.
	/// </summary>
	public void CloseScreen()
	{
		if(isClosing || !gameObject.activeSelf)
		{
			return;
		}

		int version = ++stateVersion;
		isClosing = true;
		OnClosing();

		PlayMotion(closeMotion, version, CloseEnd);
	}

	public void BackScreen()
	{
		OnBackScreenHandle();
	}

	private void CloseEnd()
	{
		isClosing = false;
		gameObject.SetActive(false);
		OnStateChanged(false);
		OnClosed();
	}

	private void PlayMotion(IMotion motion, int version, Action complete)
	{
		if(motion == null)
		{
			complete();
			return;
		}

		UnityAction finished = null;
		finished = delegate()
		{
			motion.RemoveOnFinished(finished);
			if(version == stateVersion)
			{
				complete();
			}
		};
		motion.AddOnFinished(finished);
		motion.Play(true);
	}

	/// <summary>
	/// Called when the screen becomes shown (true) or closed (false).
	/// </summary>
	protected virtual void OnStateChanged(bool isShow){}

	protected virtual void OnShowIng(params object[] arg){}

	protected virtual void OnShowed(){}

	protected virtual void OnClosing(){}

	protected virtual void OnClosed(){}

	/// <summary>
	/// The back key. Scenes ignore it; windows close.
	/// </summary>
	protected virtual void OnBackScreenHandle(){}
}
