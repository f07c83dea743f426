/*
 * Offers IMGUI helpers: a popup selector drawn as a button grid of up to four per row, and a grid
 * that hands each cell index to a callback. Popup keeps its open flags in the static opens list,
 * one slot per call position counted by PopupIndex, so callers must reset PopupIndex each pass.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class GUILayoutEX
{ 
    static readonly int lineSize = 4;
    public static int PopupIndex { get; set; }

    public static List<bool> opens = new List<bool>();
    internal static int Popup(int conditionIndex, params string[] v)
    {
        if (conditionIndex < 0)
        {
            Debug.LogError("Popup err:" + conditionIndex);
        }
        // PopupIndex grows by one per call, so adding at most one slot here keeps opens long
        // enough.
        if (opens.Count <= PopupIndex)
        {
            opens.Add(false);
        }
        int select = conditionIndex;
        GUILayout.BeginVertical();
        if (opens[PopupIndex])
        {
            for (int i = 0; i < v.Length; i++)
            {
                if (i == select)
                {
                    GUILayout.Label("[" + v[i] + "]");
                }
            }
        }

        // Closed, only the selected option shows, as a button that opens the popup; open, every
        // option is a button and a press selects it and closes.
        for (int i = 0; i < v.Length; i++)
        {
            if (i % lineSize == 0)
                GUILayout.BeginHorizontal();

            if (opens[PopupIndex])
            {
                if (GUILayout.Button(v[i]))
                {
                    opens[PopupIndex] = false;
                    select = i;
                }
            }
            else
            {
                if (i == select)
                {
                    if (!opens[PopupIndex])
                    {
                        if (GUILayout.Button(v[i]))
                        {
                            opens[PopupIndex] = true;
                        }
                    }
                }
            }

            if (i % lineSize == lineSize - 1)
                GUILayout.EndHorizontal();
        }
        // Closes a partial last row: with six options, rows begin at 0 and 4, and only the first
        // ends inside the loop.
        if (v.Length % lineSize != 0)
            GUILayout.EndHorizontal();
        GUILayout.EndVertical();
        PopupIndex++;
        return select;
    }

    public static void GridGUIShow(int count, string[] strings, Action<int> shoGUI)
    {
        int x = count;//代表每行  几个
        // count must be above zero. With 10 strings and 4 per row this gives 2, the loop draws 3
        // rows, and cells 10 and 11 become empty labels.
        int rowCount = strings.Length / x;//代表行
        for (int i = 0; i < rowCount + 1; i++)
        {
            GUILayout.BeginHorizontal();
            for (int j = 0; j < x; j++)
            {
                if (j + i * x < strings.Length)
                {                  
                    if(shoGUI!=null)
                    shoGUI.Invoke(j + i * x);
                }
                else
                {
                    GUILayout.Label("");
                }
            }
            GUILayout.EndHorizontal();
        }
    }

}
