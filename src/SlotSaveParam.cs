/*
 * Holds only the icon that SaveSlotManager hands to SaveDataManager when saving a slot.
 */
using UnityEngine;

public class SlotSaveParam {
    public Texture2D icon;
}
