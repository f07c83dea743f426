using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays every EgoTweener of tweenGroup on tweenTarget (this object when unset; its children too
/// with includeChildren) in one direction, and runs onFinished once all of them have finished.
/// </summary>
public class EgoPlayTween : MonoBehaviour
{
	public enum ResetOnPlay
	{
		/// <summary>Each tweener plays on from where it is.</summary>
		Continue,
		/// <summary>Each tweener starts again from the beginning.</summary>
		Restart,
		/// <summary>Only tweeners that are not playing start again.</summary>
		RestartIfNotPlaying,
	}

	public enum EnableCondition
	{
		/// <summary>An inactive target is not played.</summary>
		DoNothing,
		/// <summary>An inactive target is activated, then played.</summary>
		EnableThenPlay,
		/// <summary>The tweeners are started even though the target is inactive.</summary>
		IgnoreDisabledState,
	}

	public enum DisableCondition
	{
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1,
	}

	public GameObject tweenTarget;
	public int tweenGroup = 0;
	public bool includeChildren = false;
	public ResetOnPlay onActivation = ResetOnPlay.Continue;
	public EnableCondition ifDisabledOnPlay = EnableCondition.DoNothing;
	/// <summary>
	/// Deactivates the target once a play in that direction has finished.
	/// </summary>
	public DisableCondition disableWhenFinished = DisableCondition.DoNotDisable;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	private readonly List<EgoTweener> playing = new List<EgoTweener>();
	private bool playForward;

	private GameObject Target
	{
		get { return tweenTarget != null ? tweenTarget : gameObject; }
	}

	public void PlayForward()
	{
		Play(true);
	}

	public void PlayReverse()
	{
		Play(false);
	}

	public void Play(bool forward)
	{
		GameObject target = Target;
		if(!target.activeInHierarchy)
		{
			if(ifDisabledOnPlay == EnableCondition.EnableThenPlay)
			{
				target.SetActive(true);
			}
			else if(ifDisabledOnPlay != EnableCondition.IgnoreDisabledState)
			{
				return;
			}
		}

		playForward = forward;
		playing.Clear();
		foreach(EgoTweener tweener in GetTweeners())
		{
			bool wasPlaying = tweener.enabled;
			tweener.Play(forward);
			if(onActivation == ResetOnPlay.Restart || (onActivation == ResetOnPlay.RestartIfNotPlaying && !wasPlaying))
			{
				tweener.ResetToBeginning();
			}
			playing.Add(tweener);
			// Added once per tweener; finishes of tweeners outside the current play are ignored.
			EventDelegate.Add(tweener.onFinished, OnTweenerFinished);
		}

		if(playing.Count == 0)
		{
			Finish();
		}
	}

	/// <summary>
	/// Puts every tweener of the group at the start of its direction.
	/// </summary>
	public void ResetToBeginning()
	{
		foreach(EgoTweener tweener in GetTweeners())
		{
			tweener.ResetToBeginning();
		}
	}

	/// <summary>
	/// Stops the tweeners of the group (put back at their start when reset) without onFinished.
	/// </summary>
	public void Stop(bool reset)
	{
		playing.Clear();
		foreach(EgoTweener tweener in GetTweeners())
		{
			if(reset)
			{
				tweener.ResetToBeginning();
			}
			tweener.enabled = false;
		}
	}

	public void AddOnFinished(EventDelegate.Callback del)
	{
		EventDelegate.Add(onFinished, del);
	}

	private List<EgoTweener> GetTweeners()
	{
		GameObject target = Target;
		EgoTweener[] all = includeChildren ? target.GetComponentsInChildren<EgoTweener>(true) : target.GetComponents<EgoTweener>();
		List<EgoTweener> list = new List<EgoTweener>();
		foreach(EgoTweener tweener in all)
		{
			if(tweener.tweenGroup == tweenGroup)
			{
				list.Add(tweener);
			}
		}
		return list;
	}

	private void OnTweenerFinished()
	{
		if(!playing.Remove(EgoTweener.current) || playing.Count > 0)
		{
			return;
		}
		Finish();
	}

	private void Finish()
	{
		if(disableWhenFinished != DisableCondition.DoNotDisable && (int)disableWhenFinished == (playForward ? 1 : -1))
		{
			Target.SetActive(false);
		}
		EventDelegate.Execute(onFinished);
	}
}
