/*
 * Language option entry whose Select shows or hides its highlight image; clicking does nothing.
 */
using UnityEngine;

public class DialogItemUI : MonoBehaviour
{
    public LanguageId languageId;
    public OptionScene optionScene;
    [SerializeField]
    private GameObject image;

    public void OnClick()
    {
    }

    public void Select(bool select)
    {
        image.SetActive(select);
    }
}
