/*
 * One photo thumbnail. SetData keeps the load result and decodes its bytes into a texture a third
 * of the photograph size; Click passes this item to OnClick if a handler is set.
 */
using UnityEngine;
using UnityEngine.UI;
using static GameUtils.IO;

public class PhotoImageItem : BaseObject
{
    public RawImage rawImage;
    public System.Action<PhotoImageItem> OnClick;

    public ImageIOEventData data;

    public void SetData(GameUtils.IO.ImageIOEventData data)
    {
        this.data = data;
        Texture2D texture = GameUtils.IO.BytesToTexture2D(data.bytes, PhotographWindow.Width / 3, PhotographWindow.Height / 3);
        rawImage.texture = texture;
    }

    public void Click()
    {
        OnClick?.Invoke(this);
    }
}
