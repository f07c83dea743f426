/*
 * Displays one credits entry: it sets the label text, then puts sprite i into image i at native
 * size. data.sprites needs at least images.Count entries.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class EndDeveloperItemUI : BaseObject
{
    public LocalizationLabel label;
    public List<Image> images;

    public void Show(EndDeveloperItemData data)
    {
        label.ChangeText(data.lable);
        for (int i = 0; i < images.Count; i++)
        {
            images[i].sprite = data.sprites[i];
            images[i].SetNativeSize();
        }
    }
}
