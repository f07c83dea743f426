/*
 * Serializable name and condition pair, looked up by name in GameData.
 */
using UnityEngine;
using System;
[Serializable]
public class DynamicData
{
    public string name;
    public string condition;
}
