/*
 * On Start, runs the UnityEvent of each entry whose level name equals the previously loaded level,
 * passing that name to the event.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

[Serializable]
public class StringUnityEvent : UnityEvent<string>
{
    
}

[Serializable]
public class LoadLevelActionItem
{
    [Level]
    public string name;
    public StringUnityEvent Action;
}

public class LoadLevelAction : MonoBehaviour
{
    public List<LoadLevelActionItem> actionItems;
    void Start()
    {
        foreach (var item in actionItems)
        {
            // Every matching entry fires, not only the first.
            if (item.name == GameController.GetLastScene())
            {
                item.Action.Invoke(item.name);
            }
        }
    }
}
