/*
 * Container that puts each sprite into its own Image instance.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class LocalizationIcons : InstanceContainer<Image, Sprite>
{
    protected override void OnSetData(Image item, Sprite data)
    {
        base.OnSetData(item, data);
        item.sprite = data;
    }
}
