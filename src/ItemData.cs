/*
 * Serializable item definition: DialogId name and explanation ids, plus a sprite that the Image
 * getter reloads from Resources by path on every read.
 */
using UnityEngine;
using System;
[Serializable]
public class ItemData
{
    [EnumDataAttribute(typeof(DialogId))]
    public DialogId name;
    public Sprite image;
    [EnumDataAttribute(typeof(DialogId))]
    public DialogId explain;

    public string path;
    public Sprite Image
    {
        get
        {
            return image = Resources.Load<Sprite>(path);
        }
        set
        {
            image = value;
        }
    }
}
