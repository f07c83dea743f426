/*
 * Camera prop that opens the menu list and then moves a bone onto the on-screen camera UI.
 */
using UnityEngine;

public class CC16_Camera : BaseObject
{
    public Transform bone;
    public DynamicObject dynamicObject;

    protected override void OnStart()
    {
        base.OnStart();

        // Once the camera menu is unlocked, the object starts in the normal_empty condition.
        if (GameController.GetIsUnlockCameraMenu())
            dynamicObject.SetCondition("normal_empty");
    }

    public void OpenUI()
    {
        GameUI.This.OpenMenuList();
        // UpdateBone is invoked by its string name after two seconds, so a rename must update this
        // string.
        Invoke("UpdateBone", 2);
    }

    void UpdateBone()
    {
        // The UI's screen position is converted to world space and pushed one unit along +z.
        bone.position = EgoTool.ScreenToWorldPos(GameUI.This.GetCameraUI())
            + Vector3.forward;
    }

    public void UnlockCameraMenu()
    {
        GameUI.This.SetCameraMenuIsShow(true);
    }
}
