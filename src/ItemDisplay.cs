/*
 * Shows the item currently selected in GameController and registers itself as
 * GameController.ItemDisplayUI in Awake. Enabling hides the object when no item is selected and
 * otherwise displays that item. Next and Last step the selection and refresh the name. Select and
 * UnSelect toggle a selected state with a hand animation and a sound, and both are ignored within
 * 0.2 seconds of the last toggle.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ItemDisplay : MonoBehaviour, IItemDisplayUI {
	public Image displayImage;
	public AnimationCurve displayImageAnimation;
	public Image hand;
	public AnimationCurve handImageAnimation;
	public bool isSelect;
	public ItemData itemData;
	public GameObject last;
	public GameObject next;
	public TextUI textUI;
	public bool IsSelect => isSelect;
	public Transform handStart;
	public Transform handEnd;

	float selectTime;
	void Awake() {
		GameController.ItemDisplayUI = this;
	}

	void OnEnable() {
		var item = GameController.GetSelectItem();
		if (item == DialogId.none) {
			gameObject.SetActive(false);
			return;
		}
		Display(GameController.GetItemData(item));
	}

	public void Select() {
		// With selectTime 3.0, any call before time 3.2 returns without changing state.
		if (selectTime + 0.2f > Time.time) {
			return;
		}
		if (!isSelect) {
			selectTime = Time.time;
			isSelect = true;
			ShowName(isSelect);
			GameController.PlayEffectAudio("select");
		}
	}
	private void ShowName(bool isShow) {
		if (isShow) {
			textUI.SetText(ConfigManager.GetDialogText(GameController.GetSelectItem()));
			StartCoroutine(SelectEffect());
		}
		else {
			textUI.SetText(null);
			// While this behaviour is disabled only the label is cleared, and the hand is left as
			// it is.
			if (!enabled) {
				return;
			}
			StartCoroutine(UnSelectEffect());
		}
	}

	private IEnumerator SelectEffect() {
		hand.gameObject.SetActive(true);
		float time = 0;
		while (time <= 1) {
			// The factor of 5 makes the animation last about 0.2 seconds, matching the toggle
			// cool-down, and time can pass 1 slightly on the last frame.
			time += Time.deltaTime * 5;
			hand.transform.localScale = Vector3.one * handImageAnimation.Evaluate(time);
			hand.transform.position = Vector3.Lerp(handStart.position, handEnd.position, time);
			hand.color = Color.Lerp(Color.clear, Color.white, time);
			yield return null;
		}
	}
	public void UnSelect() {
		if (selectTime + 0.2f > Time.time) {
			return;
		}
		if (isSelect) {
			selectTime = Time.time;
			isSelect = false;
			ShowName(isSelect);
			GameController.PlayEffectAudio("unselect");
		}
	}
	private IEnumerator UnSelectEffect() {
		float time = 1f;
		while (time >= 0f) {
			time -= Time.deltaTime * 5;
			hand.transform.localScale = Vector3.one * handImageAnimation.Evaluate(time);
			hand.transform.position = Vector3.Lerp(handStart.position, handEnd.position, time);
			hand.color = Color.Lerp(Color.clear, Color.white, time);
			yield return null;
		}
		hand.gameObject.SetActive(false);
	}
	public void Display(ItemData itemData) {
		ShowName();
		displayImage.gameObject.SetActive(false);
		this.itemData = itemData;
		DisplayUpdate();
	}
	void DisplayUpdate() {
		if (this.itemData == null || this.itemData.name == DialogId.none) {
			StartCoroutine(NotDisplay());
			return;
		}
		// The previous and next arrows appear only when more than one item is held.
		if (GameController.GetItemDataList().Length > 1) {
			next.SetActive(true);
			last.SetActive(true);
		}
		else {
			next.SetActive(false);
			last.SetActive(false);
		}
		gameObject.SetActive(true);
		displayImage.gameObject.SetActive(true);
		// The scale-in effect replays only when the sprite changes, so showing the same item again
		// does not pop it.
		if (displayImage.sprite != itemData.Image)
		{
			displayImage.sprite = itemData.Image;
			StartCoroutine(DisplayEffect());
		}

	}
	IEnumerator NotDisplay() {
		// Fades the hand out fully, then waits one frame before deactivating the object.
		yield return StartCoroutine(UnSelectEffect());
		yield return StartCoroutine(SetNotShow());
	}
	IEnumerator SetNotShow() {
		yield return null;
		gameObject.SetActive(false);
	}

	IEnumerator DisplayEffect() {
		float time = 0;
		while (time <= 1) {
			time += Time.deltaTime * 5;
			yield return null;
			displayImage.transform.localScale = Vector3.one * displayImageAnimation.Evaluate(time);
			displayImage.gameObject.SetActive(true);
		}
	}

	public void Next() {
		GameController.PlayEffectAudio("002");
		UnSelect();
		GameController.NextItem();
		// UnSelect can be skipped by its cool-down, so the selected state may carry over to the
		// next item.
		ShowName();
	}

	private void ShowName() {
		var id = GameController.GetSelectItem();
		textUI.SetText(id == DialogId.none ? "" : ConfigManager.GetDialogText(id), 2f);
	}

	public void Last() {
		GameController.PlayEffectAudio("002");
		UnSelect();
		GameController.LastItem();
		ShowName();
	}
}
