/*
 * Shows a short-lived toast message on the anti-addiction UI layer. ShowMessage instantiates the
 * AntiMessageBoard prefab from Resources and does nothing if the prefab is missing. Show colours
 * the background by message type and fades in over 0.5 s. OnFinish is the callback for both fades:
 * after the fade-in isShow is true, so it waits 2 s, then DelayClose clears the flag and fades
 * out, and the second call destroys the object.
 */
using UnityEngine;
using UnityEngine.UI;

public class AntiMessageBoard : MonoBehaviour
{
    public Text contentText;

    public Image bgImg;

    public Color normalColor = Color.white;
    public Color errorColor = Color.red;

    public enum MessageBoardType
    {
        Normal,//正常提示
        Error,//错误提示
    }
    private bool isShow = false;

    void Start ()
    {
        
    }

    /// <summary>
    /// A message without an explicit type gets the error style.
    /// </summary>
    public static void ShowMessage(string message, MessageBoardType messageType = MessageBoardType.Error)
    {
        Object o = Resources.Load("AntiMessageBoard");
        if(o != null)
        {
            Transform uiLayerTrans = AntiAddictionSystem.Instance.AntiUILayer;
            GameObject go = Object.Instantiate(o) as GameObject;

            RectTransform rectTrans = (RectTransform)go.transform;
            rectTrans.SetParent(uiLayerTrans, false);
            rectTrans.anchoredPosition = Vector3.zero;
            rectTrans.localScale = Vector3.one;

            go.GetComponent<AntiMessageBoard>().Show(message, messageType);
        }
        
    }

    void Show(string message, MessageBoardType messageType)
    {
        isShow = true;
        contentText.text = message;
        bgImg.color = messageType == MessageBoardType.Error ? errorColor : normalColor;

        var tweenAlpha = TweenAlpha.Begin(gameObject, 0.5f, 1);
        tweenAlpha.from = 0;
        tweenAlpha.SetOnFinished(OnFinish);
    }

    void OnFinish()
    {
        if (isShow)
        {
            Invoke("DelayClose", 2f);
        }
        else
        {
            Destroy(this.gameObject);
        }
        
    }

    void DelayClose()
    {
        isShow = false;
        TweenAlpha.Begin(gameObject, 0.5f, 0)
            .SetOnFinished(OnFinish);
    }
}
