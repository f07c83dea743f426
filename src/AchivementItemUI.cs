/*
 * Fills one row of the achievement list from an AchivementItem. Completed items show the open
 * sprite and the plain explanation. Incomplete ones show the closed sprite, and the artist and
 * photo achievements also get a green progress count after the explanation.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AchivementItemUI : MonoBehaviour
{
    public Image eye;
    public Text nameText;
    public Text explainText;
    public GameObject completeObject;

    internal void SetData(AchivementItem achivementItem, Transform achivementSceneRoot)
    {
        if (achivementItem.complete)
        {
            eye.sprite = achivementItem.Open;
            explainText.text = ConfigManager.GetDialogText(achivementItem.explain);
        }
        else
        {
            eye.sprite = achivementItem.Close;

            if (achivementItem.nameID == DialogId.achivement_artist)
            {
                int num = 0;
                List<string> allArtists = ConfigManager.GetAllArtists();
                // Counts the artists whose stored state is exactly "unlock". For example, 3
                // unlocked artists out of 8 appends "(3/8)".
                foreach (var item in allArtists)
                {
                    if (GameController.GetArtist("Artist_" + item) == "unlock")
                    {
                        num++;
                    }
                }
                explainText.text = ConfigManager.GetDialogText(achivementItem.explain) + "<color=#4a8e50>(" + num + "/" + allArtists.Count + ")</color>";
            }
            else if (achivementItem.nameID == DialogId.achivement_photo)
            {
                // Progress comes straight from GameController's current and maximum photo counts.
                explainText.text = ConfigManager.GetDialogText(achivementItem.explain) + "<color=#4a8e50>(" + GameController.GetPhotoNumber() + "/" + GameController.GetMaxPhotoNumber() + ")</color>";
            }
            else
            {
                explainText.text = ConfigManager.GetDialogText(achivementItem.explain);
            }
        }

        completeObject.SetActive(achivementItem.complete);
        nameText.text = ConfigManager.GetDialogText(achivementItem.nameID);
        // Both texts share the font FontModule.GetFont returns at the time of the call.
        nameText.font = explainText.font = FontModule.GetFont();
        Debug.Log(achivementItem.nameID + " " + nameText.text);
    }
}
