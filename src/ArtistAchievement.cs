/*
 * Tracks which artists the player has revealed and drives a collection achievement from them. A
 * click marks this artist unlocked, replays its reveal tween and recounts progress over all
 * configured artists.
 */
using System.Collections.Generic;
using UnityEngine;

public class ArtistAchievement : AchievementOpen
{
    [PopupString(dataField = "GetAllId")]
    public string artistId;
    public TweenColor tweenColor;

    public List<string> GetAllId => ConfigManager.GetAllArtists();

    public void OnClick()
    {
        if (GameController.GetArtist("Artist_" + artistId) == "unlock")
            return;
        GameController.SetArtist("Artist_" + artistId, "unlock");
        Show();
        CheckUnlcok();
    }

    private void CheckUnlcok()
    {
        var itemIds = GetAllId;
        var unlcok = true;
        int count = 0;
        foreach (var item in itemIds)
        {
            var state = GameController.GetArtist("Artist_" + item);
            
            if (state != "unlock")
            {
                unlcok = false;
            }else
            {
                count ++;
            }
        }

        // Progress is shown on every check; for example, 3 of 5 unlocked gives "(3/5)". With no
        // artists configured, the loop never clears unlcok, so the achievement unlocks at "(0/0)".
        GameController.ShowLockAchievement(achId, "<color=#E58900>(" + count + "/" + itemIds.Count + ")</color>");
        if (unlcok)
        {
            UnLock();
        }
    }


    protected override void OnStart()
    {
        base.OnStart();
        // On start the reveal is replayed without recounting progress.
        if (GameController.GetArtist("Artist_" + artistId) == "unlock")
        {
            Show();
        }
    }



    private void Show()
    {
        GameController.SeeArtist(artistId);
        tweenColor.ResetToBeginning();
        tweenColor.PlayForward();
    }
}
