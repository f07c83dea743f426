/*
 * Age-rating icon button that opens the age tip window; Awake deactivates it when the
 * anti-addiction system is disabled, so Start never sets it up.
 */
using UnityEngine;
using UnityEngine.UI;

public class AgeTipButton : MonoBehaviour 
{
	public Button button;

	public Sprite [] icons;
	void Awake()
	{
		if(!AntiAddictionSystem.IsEnable)
		{
			this.gameObject.SetActive(false);
		}
	}

	void Start () 
	{
		Image img = button.GetComponent<Image>();
		img.sprite = icons[ (int)AntiSetting.Instance.aboveAge];
		img.SetNativeSize ();
		button.onClick.AddListener(OnClick);
	}

	void OnClick()
	{
		AgeTipWindow.Open ();
	}
}
