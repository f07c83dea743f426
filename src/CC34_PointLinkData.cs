/*
 * A serializable pair of nodes to be joined by a link, edited in the inspector and passed through
 * CC34_BoatLinkContainer.
 */
using UnityEngine;

[System.Serializable]
public class CC34_PointLinkData
{
    public CC34_PointItem A;
    public CC34_PointItem B;
}
