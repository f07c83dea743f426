/*
 * Sets this object's Image sprite to an entry of its sprite list, looking the Image up on first
 * use.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ImageEffect : MonoBehaviour {
    public List<Sprite> sprites;
    private Image image;

    private Image ShowImage {
        get {
            return image ? image : image = GetComponent<Image>();
        }
    }

    public void SetImageIndex(int index) {
        ShowImage.sprite = sprites[index];
    }
}
