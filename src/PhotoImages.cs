/*
 * Photo grid container. Each item gets its data and a click handler, which shares that photo's
 * file through a new NativeShare with a subject, text and title.
 */
using System;
using UnityEngine;

[Serializable]
public class PhotoImages : InstanceContainer<PhotoImageItem, GameUtils.IO.ImageIOEventData>
{
    public NativeShare nativeShare = new NativeShare();

    protected override void OnSetData(PhotoImageItem item, GameUtils.IO.ImageIOEventData data)
    {
        base.OnSetData(item, data);
        item.SetData(data);
        item.OnClick = OnClick;
    }

    private void OnClick(PhotoImageItem obj)
    {
        this.nativeShare = new NativeShare();
        nativeShare.SetSubject("Game Photo Share").SetText("游戏照片").AddFile(obj.data.path).SetTitle("迷失岛海边游乐园").Share();

    }
}
