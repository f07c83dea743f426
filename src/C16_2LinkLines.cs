/*
 * Container that creates one C16_2LinkLine for each list of C16_2Point it is given, and can
 * recolour all lines at once.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class C16_2LinkLines : InstanceContainer<C16_2LinkLine, List<C16_2Point>>
{
    /// <summary>
    /// Runs the container's own setup first, then hands the point list to the line.
    /// </summary>
    protected override void OnSetData(C16_2LinkLine item, List<C16_2Point> data)
    {
        base.OnSetData(item, data);
        item.SetData(data);
    }

    /// <summary>
    /// Pairs colours to lines by index, so colors needs at least Objects.Count entries.
    /// </summary>
    public void SetColors(List<Color> colors)
    {
        for (int i = 0; i < Objects.Count; i++)
        {
            Objects[i].SetColor(colors[i]);
        }

    }
}
