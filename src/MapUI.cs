/*
 * Map window that, when enabled, places a marker on the map position whose name matches the
 * current level condition, then plays the open tween.
 */
using System.Collections.Generic;
using UnityEngine;

public class MapUI : EgoWindow {
	public List<MapPosition> posiList;
	public Transform positionImage;
	public EgoPlayTween closeTween;
	public EgoPlayTween openTween;
	Transform targetPoint;
	protected override void OnEnable() {
		targetPoint = null;
		foreach (var item in posiList) {
			var level = GameController.GetDynamicCondition("level");
			if (level == item.name) {
				Debug.Log(level);
                targetPoint = item.transform;
				break;
			}
		}
		positionImage.transform.gameObject.SetActive(true);
		if (targetPoint != null) {
			positionImage.position = targetPoint.transform.position;
		}
		// Hides the marker when no position matched, through the Transform's implicit bool
		// conversion.
		positionImage.transform.gameObject.SetActive(targetPoint);
		openTween.PlayForward();
	}


	void Update() {
		// With no match, the marker follows this window's own transform every frame.
		if (targetPoint == null) {
			targetPoint = transform;
		}
		positionImage.position = targetPoint.transform.position;
	}
	public void Close() {
		gameObject.SetActive(false);
	}
	public void CilckClose() {
		positionImage.transform.gameObject.SetActive(false);
		positionImage.transform.position = Vector3.up * 1920;
		closeTween.PlayForward();
	}
}
