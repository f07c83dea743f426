/*
 * Builds the ending credits when the scene is enabled, scrolls them along an animation curve, then
 * leaves the scene. The branch depends on GameController's recurrent number. At 1 or less, one
 * long credits label is filled and SetRecurrentTwoNumber is called. Above 1, item data with paired
 * sprites goes to endDeveloperUI. Update counts tweenSize down from 1 to 0 over time seconds, then
 * calls OnPlayEnd once, which either returns to the main scene or loads the ccEnding level.
 */
using System.Collections.Generic;
using static GameUtils.Scene;
using UnityEngine;
using UnityEngine.UI;

class EndScene : EgoScene {
	[Header("一周目")]
	public LocalizationLabel endInfo;
	public Scrollbar scrollbar;
	public GameObject showEnd1;
	[Header("二周目")]
	public EndDeveloperUI endDeveloperUI;
	public LocalizationLabel end2Title;
	public List<Sprite> images;
	public GameObject showEnd2;
	[Header("其他")]
	public AnimationCurve animationCurve;
	public float time;
	public float tweenSize;
	bool isNotMoveing;
	int recurrentNumber;
	protected override void OnEnable() {
		base.OnEnable();

		recurrentNumber = GameController.GetRecurrentNumber();

		var text = "<color=#B29D7F><size=55>" + GetEndText() + "</size></color>\n\n\n\n\n";


		List<string> texts = new List<string>();
		var designItemText = GetItemText("Design", "Arts_Names");
		var arItemText = GetItemText("Arts", "Arts_Names");
		var animationItemText = GetItemText("Animation", "Arts_Names");
		var codeItemText = GetItemText("Code", "Code_Names");
		var soundItemText = GetItemText("Sound", "Sound_Names");
		var musicItemText = GetItemText("Music", "Music_Names");
		// This branch leaves out the Arts text that the single-label branch includes.
		if (recurrentNumber > 1) {
			texts.Add(designItemText);
			texts.Add(animationItemText);
			texts.Add(codeItemText);
			texts.Add(soundItemText);
			texts.Add(musicItemText);


			var datas = new List<EndDeveloperItemData>();
			for (int i = 0; i < texts.Count; i++) {
				var info = texts[i];
				// Each credit group takes two consecutive sprites, so the five groups need at
				// least ten images, indices 0 to 9.
				var endData = new EndDeveloperItemData() {
					lable = info,
					sprites = new List<Sprite>() { images[i * 2], images[i * 2 + 1]}
				};
				datas.Add(endData);
			}
			endDeveloperUI.SetDatas(datas);
			end2Title.ChangeText(text);
		}
		else {
			text += designItemText + "\n\n\n";
			text += arItemText + "\n\n\n";
			text += animationItemText + "\n\n\n";
			text += codeItemText + "\n\n\n";
			text += soundItemText + "\n\n\n";
			text += musicItemText + "\n\n\n\n";

			endInfo.ChangeText(text);
			GameController.SetRecurrentTwoNumber();
		}

		showEnd1.SetActive(recurrentNumber <= 1);
		showEnd2.SetActive(recurrentNumber > 1);
		isNotMoveing = false;
		tweenSize = 1;
	}

	private static string GetItemText(string itemTitle, string itemInfo) {
		return "<size=55>" + ConfigManager.GetDialogTextById(itemTitle) + "</size><size=20>\n</size>\n" + ConfigManager.GetDialogTextById(itemInfo);
	}

	public void Update() {
		if (tweenSize > 0) {
			// Subtracts the fraction of time that passed this frame: with time 4 and a 60 fps
			// frame, about 0.0042 per frame, so the curve input falls from 1 to 0 in roughly four
			// seconds.
			tweenSize -= 1 / time * Time.deltaTime;
			scrollbar.value = animationCurve.Evaluate(tweenSize);
		}
		// isNotMoveing makes OnPlayEnd fire only once per enable, and OnEnable resets it together
		// with tweenSize.
		if (tweenSize <= 0 && (!isNotMoveing)) {
			isNotMoveing = true;
			OnPlayEnd();
		}
	}

	private string GetEndText() {
		if (recurrentNumber > 1) {
			return ConfigManager.GetDialogTextById("GameEnd2");
		}
		return ConfigManager.GetDialogTextById("GameEnd1");
	}
	private void OnPlayEnd() {
		if (recurrentNumber > 1) {
			LogicModule.Instance.ShowSceneSwitchEffect(1f, true, () => {
				LogicModule.Instance.ShowSceneSwitchEffect(1f, false);
				EgoManager.Current.GotoMainScene();
			});
			return;
		}
		EgoManager.Current.GotoLevel("ccEnding");
	}
}
