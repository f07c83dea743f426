/// <summary>
/// Rows of the dialog tables (Resources/Config/dialog_*.csv). A member's number is the id of its
/// row, and names are also parsed from data (product.csv itemName/itemDesc). An achievement's
/// explanation row follows its name row (GameController.ShowLockAchievement reads achId + 1).
/// Scene captions take 2000 + 10n ... 2009 + 10n (SceneTextController), kept free of other rows.
/// </summary>
public enum DialogId
{
    none = 0,
    Null = 1,

    // Alerts and system texts
    IsReStartGame = 1001,
    DeleteGraphicLine = 1002,
    coin_hint = 1003,
    payingTitle = 1004,
    payingContent = 1005,

    // Items (name, explanation)
    item_intro_logo2 = 1101,
    item_intro_logo2_explain = 1102,
    item_key = 1103,
    item_key_explain = 1104,

    // Achievements (name, explanation)
    achivement_photo = 1201,
    achivement_photo_explain = 1202,
    achivement_artist = 1203,
    achivement_artist_explain = 1204,
    achivement_language = 1205,
    achivement_language_explain = 1206,
    achivement_net = 1207,
    achivement_net_explain = 1208,
    achivement_sixteenYears = 1209,
    achivement_sixteenYears_explain = 1210,

    // Scene captions of level cc1 (SceneTextController reads 2000 + 10n ... 2009 + 10n for level ccn)
    caption_1_1 = 2010,
    caption_1_2 = 2011,
}
