/*
 * Component that holds one effect id, picked in the inspector from the configured effect names,
 * and plays it through the controller on request.
 */
using System.Collections.Generic;
using UnityEngine;

public class EffectAudio : BaseObject
{
    [Header("关联ID")]
    [PopupString(searchEnable = true,dataField = "GetIds")]
    public string id;

    /// <summary>
    /// Editor popup source with one entry per configured effect, in config order.
    /// </summary>
    public List<string> GetIds
    {
        get {
            var result = new List<string>();
            foreach (var item in GameController.GameConfig.audioConfig.effects)
            {
                result.Add(item.name);
            }

            return result;
        }
    }

    [ContextMenu("SelectAudio")]
    public void SelectAudio()
    {
    }

    public void Play()
    {
        GameController.PlayEffectAudio(id);
    }
}
