/*
 * Pairs a slot's icon with its info text for callers of SaveSlotManager and SlotDescriptionData.
 */
using UnityEngine;

public class SlotParamData{
    public Texture2D icon;
    public string info;
}
