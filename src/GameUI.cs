/*
 * Scene-level game interface with a static This reference set in Awake and click handlers for the
 * back, map, painting, tips and camera buttons. The map and painting handlers clear
 * GameController.OpenSceneInput before showing their panels, while ClickOpen sets it and moves
 * each position effect. The camera button's visibility follows GameController's unlock flag,
 * refreshed on start, on enable and whenever SetCameraMenuIsShow changes it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameUI : EgoScene {
	public Transform Painting;
	public Transform Map;
	public static GameUI This;
	public List<PositionEffect> efList;
	public Transform cameraUI;
	public MenuListUI menuListUI;

	private void Awake() {
		This = this;
	}
	public void ClickBack() {
		LogicModule.Instance.ShowHoleEffect(true, false, () => {
			EgoManager.Current.GotoMainScene();
			LogicModule.Instance.ShowHoleEffect(false);
		});
	}
	public void ClickMain() {
		LogicModule.Instance.ShowHoleEffect(true, false, () => {
			EgoManager.Current.GotoMainScene();
			LogicModule.Instance.ShowHoleEffect(false);
		});
	}

	public void ClickOpen() {
		GameController.OpenSceneInput = true;
		foreach (var item in efList) {
			item.MoveTo1();
		}
	}
	public void CilckMap() {
		GameController.OpenSceneInput = false;
		Map.gameObject.SetActive(true);
	}
	public void ClickPainting() {
		GameController.OpenSceneInput = false;
		Painting.gameObject.SetActive(true);
	}

	public void ClickTips() {
		GUIControl.OpenWindow(ScreenName.Tips);
	}
	public Vector2 GetCameraUI() {
		return cameraUI.position;
	}

	public void SetCameraMenuIsShow(bool isShow) {
		GameController.SetIsUnlockCameraMenu(isShow);
		UpdateIsShowCameraMenu();
	}

	protected override void OnStart() {
		base.OnStart();
		UpdateIsShowCameraMenu();
	}

	protected override void OnEnable() {
		base.OnEnable();
		UpdateIsShowCameraMenu();
	}

	private void UpdateIsShowCameraMenu() {
		// Skips the refresh until GameController is initialised, and OnStart or OnEnable refresh
		// it again later.
		if (!GameController.IsInit) {
			return;
		}
		cameraUI.gameObject.SetActive(GameController.GetIsUnlockCameraMenu());
	}

	public void OpenMenuList() {
		menuListUI.ChangeIsOpen(true);
	}


	public void OnClickCamera() {
		PhotographWindow.Photograph();
		menuListUI.ChangeIsOpen(false);
	}
}
