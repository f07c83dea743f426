using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The tip page of one item in TipsWindow: its icon, name and explanation.
/// </summary>
public class ItemTipsShowUI : MonoBehaviour
{
	public Image icon;
	public LocalizationLabel nameLabel;
	public LocalizationLabel explainLabel;

	/// <summary>
	/// Fills the page from the item's GameConfig entry; an unknown item is logged and leaves the page
	/// unchanged.
	/// </summary>
	public void Show(DialogId dialogId)
	{
		ItemData item = GameController.GetItemData(dialogId);
		if (item == null)
		{
			Debug.LogWarning("ItemTipsShowUI: no item " + dialogId);
			return;
		}
		if (icon != null)
		{
			icon.sprite = item.Image;
		}
		if (nameLabel != null)
		{
			nameLabel.ChangeDialog(item.name);
		}
		if (explainLabel != null)
		{
			explainLabel.ChangeDialog(item.explain);
		}
	}
}
