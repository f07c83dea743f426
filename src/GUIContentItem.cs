/*
 * Draws a list of named foldout sections in IMGUI; a button press leaves at most one section open,
 * and an open item runs its draw callback inside a horizontal row.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
[Serializable]
public class GUIContentGroup
{
    public List<GUIContentItem> contentItems;

    public void OnGUI()
    {
        foreach (var t in contentItems)

        {
            if (GUILayout.Button(t.name))
            {
                for (int i = 0; i < contentItems.Count; i++)
                {
                    // Only the pressed item can end up open, and pressing it while open closes it,
                    // so the buttons toggle like an accordion.
                    var isOpen = (t == contentItems[i]);
                    if(isOpen&&contentItems[i].isOpen)
                    {
                        isOpen = false;
                    }
                    contentItems[i].isOpen = isOpen;
                }
            }
            if (t.isOpen)
            {
                t.OnGUI();
            }
        }
    }

    internal void AddItem(string name, Action onGUI)
    {
        contentItems.Add(new GUIContentItem(name, onGUI));
    }
}
[Serializable]
public class GUIContentItem
{
    public string name;
    private Action onGUI;
    public bool isOpen;
    public GUIContentItem(string name, Action onGUI)
    {
        this.name = name;
        this.onGUI = onGUI;
    }

    internal void OnGUI()
    {
        // Resetting the counter lets GUILayoutEX.Popup calls inside this callback reuse the same
        // open-state slots on every pass.
        GUILayoutEX.PopupIndex = 0;
        if (onGUI != null)
        {
            GUILayout.BeginHorizontal();
            onGUI();
            GUILayout.EndHorizontal();
        }
    }
}
