/*
 * Forwards a level number to the game controller's background-music switch, logging the level
 * first.
 */
using UnityEngine;

public class BGMControl : BaseObject
{
    public void ChangeLevelBgm(int level)
    {
        Debug.Log("BGMControl:" + level);
        GameController.ChangeLevelBgm(level);
    }
}
