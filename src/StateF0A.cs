/*
 * Grid cell for the path puzzle whose type drives its visuals: empty shows only bg, disable hides
 * bg and lightItem, and full shows both. currentIndex holds the cell's grid coordinates, set when
 * the grid is built.
 */
using UnityEngine;

public class StateF0A : BaseObject
{

    public enum ItemType
    {
        empty,
        disable,
        full
    }

    public GameObject child;
    public ItemType itemType;
    public GameObject bg;
    public GameObject lightItem;
    public EgoPoint2 currentIndex;

    public bool IsFull
    {
        get
        {
            return itemType == ItemType.full;
        }
    }

    public void ChangeType(ItemType type)
    {
        ChangeType(type, false);
    }

    public void ChangeType(ItemType type, bool useTween)
    {
        // The type is stored before the visuals change, so IsFull reflects it at once.
        this.itemType = type;
        switch (type)
        {
            case ItemType.empty:
                bg.SetActive(true);
                lightItem.SetActive(false);
                break;
            case ItemType.disable:
                bg.SetActive(false);
                lightItem.SetActive(false);
                break;
            case ItemType.full:
                bg.SetActive(true);
                lightItem.SetActive(true);
                break;
        }
    }

}
