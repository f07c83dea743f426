/*
 * Slides the menu items out to the left of origin as effectValue eases toward 1 while open, and
 * slides them back as it eases toward 0.
 */
using System.Collections.Generic;
using UnityEngine;

public class MenuListUI : MonoBehaviour {
    public Transform origin;
	public List<Transform> menuList;
    public float xSize;
    public AnimationCurve animationCurve;
    public float effectValue;
    public float resetTime;
	public bool open = true;
	public Transform supportHint;

	public void ResetTime() {
		resetTime = -1;
	}
    public void OutTime() {
		resetTime = 0;
	}

	public void OnClick() {
		ChangeIsOpen(!open);
	}

	public void ChangeIsOpen(bool isOpen) {
		open = isOpen;
	}

	void Update () {
        xSize = Screen.width / 15;
        if (open && effectValue < 1) {
            effectValue += Time.deltaTime * 5;
		} else if (!open && effectValue > 0) {
            effectValue -= Time.deltaTime * 5;
        }
        for (int i = 0; i < menuList.Count; i++) {
            var posi = menuList[i].position;
            // Item i sits i+1 steps left of origin. At 1920 pixels wide a step is 128, so fully
            // open item 0 sits 128 to the left when the curve gives 1.
            posi.x = origin.position.x - (i + 1) * xSize * animationCurve.Evaluate(effectValue);
            menuList[i].position = posi;
        }
	}
}
