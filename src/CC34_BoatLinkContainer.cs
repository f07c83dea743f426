/*
 * Extends InstanceContainer so that when a link component receives its CC34_PointLinkData, it also
 * calls Link, which makes both endpoints neighbours and starts the line drawing.
 */
using UnityEngine;

[System.Serializable]
public class CC34_BoatLinkContainer : InstanceContainer<CC34_PointLink, CC34_PointLinkData>
{
    protected override void OnSetData(CC34_PointLink item, CC34_PointLinkData data)
    {
        base.OnSetData(item, data);
        item.Link(data);
    }
}
