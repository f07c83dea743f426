/// <summary>
/// Names of the screens (scenes) and windows that GUIControl shows. None is the "nothing shown"
/// value. The numbers are stored in EgoManager's and ScreenCfg's serialized data.
/// </summary>
public enum ScreenName
{
    None = 0,

    // Scenes
    Login = 1,
    Menu = 2,
    Game = 3,
    Option = 4,
    AchivementScene = 5,
    End = 6,
    Credit = 7,

    // Windows
    Alert = 101,
    Tips = 102,
    Photograph = 103,
    YoungWindow = 104,
    AgeTipWindow = 105,
    AntiAddictionRegister = 106,
    AntiAddictionWarningWindow = 107,
    AntiAddictionPrivacyWindow = 108,
    AntiAddictionPrivacyDetailWindow = 109,
    Test = 110,
}
