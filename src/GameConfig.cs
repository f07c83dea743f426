/*
 * Serializable top-level config: item definitions, level scene names, audio settings, a debug flag
 * and achievement data.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.SceneManagement;

[Serializable]
public class GameConfig
{
    public List<ItemData> itemList;
    public List<string> levelSceneNames;
    public AudioConfig audioConfig;
    public bool DebugMode;
    public AchivementData achivementData;
}
