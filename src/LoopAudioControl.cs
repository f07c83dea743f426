/*
 * Container that hands each LoopAudio instance its audio id string through SetAudio.
 */
using System;
using UnityEngine;
using UnityEngine.Audio;

[Serializable]
public class LoopAudioControl : InstanceContainer<LoopAudio,string>
{
    // 将数据给实例组件
    protected override void OnSetData(LoopAudio item, string data)
    {
        base.OnSetData(item, data);
        item.SetAudio(data);
    }
}
