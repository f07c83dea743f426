/*
 * Container that hands each credits data entry to its EndDeveloperItemUI after the base setup.
 */
using System;
using UnityEngine;

[Serializable]
public class EndDeveloperUI : InstanceContainer<EndDeveloperItemUI, EndDeveloperItemData>
{
    protected override void OnSetData(EndDeveloperItemUI item, EndDeveloperItemData data)
    {
        base.OnSetData(item, data);
        item.Show(data);
    }
}
