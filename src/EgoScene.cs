/// <summary>
/// A full-screen UI page, switched with GUIControl.ChangeSceneUI.
/// </summary>
public class EgoScene : EgoScreen
{
}
