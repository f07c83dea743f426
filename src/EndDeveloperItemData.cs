/*
 * Label text and sprite list for one end-credits entry.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class EndDeveloperItemData
{
    public string lable;
    public List<Sprite> sprites;
}
