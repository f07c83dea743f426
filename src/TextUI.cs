/*
 * Shows a label by playing its tween forward and hides it by playing the tween back, and PlayEnd
 * deactivates it once reversed.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextUI : MonoBehaviour
{
	public Text text;
	public EgoPlayTween playTween;
	public bool isForward;
	float lastShowTime;

	bool setShow;
    internal void SetText(string v) {
		setShow = v != null;
		SetShowText(v);
    }
    private void SetShowText(string s) {
		if (s == null) {
			playTween.PlayReverse();
			isForward = false;
			return;
		}
		gameObject.SetActive(true);
		text.text = s;
        playTween.PlayForward();
		isForward = true;
	}

	public void PlayEnd() {
		if (!isForward) {
			gameObject.SetActive(false);
		}
	}


	/// <summary>
	/// Each call replaces the pending clear after f seconds. That clear is skipped while the last
	/// one-argument SetText passed non-null text.
	/// </summary>
	public void SetText(string str, float f) {
		CancelInvoke("ShowTimeEnd");
		SetShowText(str);
		Invoke("ShowTimeEnd", f);
	}

	private void ShowTimeEnd() {
		if (setShow) {
			return;
		}
		SetText(null);
	}
}
