/*
 * Holds one achievement's serialized data: dialog ids for its name and unlock text, a locked and
 * an unlocked sprite with their resource paths, and an internal completion flag.
 */
using UnityEngine;

[System.Serializable]
public class AchivementItem
{
    [HideInInspector]
    public string name;
    [EnumData(typeof(DialogId))]
    public DialogId nameID;
    /// <summary>
    /// 成就解锁说明
    /// </summary>
    [EnumData(typeof(DialogId))]
    public DialogId explain;

    public Sprite close;
    [HideInInspector]
    public string closePath;

    public Sprite open;
    [HideInInspector]
    public string openPath;
    [HideInInspector]
    internal bool complete;

    public AchivementItem()
    {
        name = ConfigManager.GetDialogText(nameID);
    }

    public Sprite Close
    {
        get
        {
            // Each read reloads the sprite from Resources at closePath and overwrites the close
            // field, so a sprite set in the inspector is replaced on access; a path with no asset
            // gives null.
            close = Resources.Load<Sprite>(closePath);
            return close;
        }
        set
        {
            close = value;
        }
    }

    public Sprite Open
    {
        get
        {
            open = Resources.Load<Sprite>(openPath);
            return open;
        }
        set
        {
            open = value;
        }
    }
}
