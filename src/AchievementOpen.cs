/*
 * Component that unlocks a configured achievement on request and, in the editor, keeps its
 * GameObject name matched to that achievement while selected.
 */
using UnityEngine;

public class AchievementOpen : BaseObject
{
    [EnumData(typeof(DialogId))]
    public DialogId achId;



    public void UnLock()
    {
        GameController.UnLockAchievement(achId);
    }

    #region Editor



    private void OnDrawGizmosSelected()
    {
        if (name != "AchievementOpen:" + achId)
        {
            name = "AchievementOpen:" + achId;
        }
    }

    #endregion
}
