using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Playables;
using UnityEngine.UI;


public class ChangeObjectShow : MonoBehaviour
{
    public GameObject obj;

    public bool startIsShow;
    // Start is called before the first frame update
    void Start()
    {
        // obj must be assigned, or Start throws.
        obj.SetActive(startIsShow);
    }


    public void ChangeIsShow()
    {
        // activeSelf reads only obj's own flag, so a parent being inactive does not affect the
        // toggle.
        obj.SetActive(!obj.activeSelf);

    }

}
