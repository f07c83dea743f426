/*
 * Serializable pairing of a level with an effect audio id chosen from GameController.AllAudioId.
 */
using System;
using UnityEngine;

[Serializable]
public class AmbientSoundItem
{
    [Level]
    public string level;
    [PopupString(dataField = "AllAudioId", searchEnable = true)]
    public string audioId;
}
