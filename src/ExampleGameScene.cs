/*
 * Example level scene whose back action plays the forward hole transition, then loads the main
 * scene and plays the hole effect in reverse.
 */
using UnityEngine;

public class ExampleGameScene : EgoScene
{
    [Level]
    public string nextLevel;

    [SortingLayer]
    public string sortingLayer;

    public void ClickBack()
    {
        LogicModule.Instance.ShowHoleEffect(true, false, () =>
        {
            EgoManager.Current.GotoMainScene();
            LogicModule.Instance.ShowHoleEffect(false, false, null);
        });
    }
}
