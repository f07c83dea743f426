/*
 * Plays its tween in reverse each time a level finishes loading, and listens for the load event
 * only while enabled.
 */
using UnityEngine;

public class SceneMoveEffect : BaseObject {
	EgoPlayTween playTween;
	private void Awake() {
		playTween = GetComponent<EgoPlayTween>();
	}

	protected override void OnEnable() {
		base.OnEnable();
		EgoManager.On_LevelLoadedHandle += EgoManager_On_LevelLoadedHandle;
	}

	private void EgoManager_On_LevelLoadedHandle(string level) {
		playTween.PlayReverse();
	}

	protected override void OnDisable() {
		base.OnDisable();
		EgoManager.On_LevelLoadedHandle -= EgoManager_On_LevelLoadedHandle;
	}
}
