/*
 * Serializable pair of an id string and a flag, stored in GameData.buyTipItems.
 */
using System;
using UnityEngine;

using UnityEngine.UI;
[Serializable]
public class BuyTipItem
{
    public string buyId;
    public bool isBuy;
}
