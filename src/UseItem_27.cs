/*
 * An item slot that accepts one of several items: a press tries the listed items in order and
 * writes the one used as a 1-based condition on the DynamicObject, or -1. SetIndex applies an
 * index, running the entry's use event or its end-state event, and moving from a used entry back
 * to -1 calls Pickup on the matching itemPickups entry.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class UseItem_27 : ItemUse
{
    /// <summary>
    /// Currently used entry, -1 for none; itemUses and itemPickups are indexed by the same value.
    /// </summary>
    public int index = -1;

    public List<UseItem27Index> itemUses;
    public List<ItemPickup> itemPickups;

    private DynamicObject dynamicObject;
    private bool loadEnd;

    protected override void OnAwake()
    {
        base.OnAwake();
        dynamicObject = GetComponent<DynamicObject>();

        TouchInput.NameToLayerUI(gameObject);
        UIEventListener.Get(gameObject).onPressDown += OnClickItem;
    }

    protected override void OnEnable()
    {
        // loadEnd turns true 0.5 s after enabling, so SetIndex calls within that window take the
        // SetUseEndEvent path.
        Invoke("SetLoadEnd", 0.5f);
    }

    private void SetLoadEnd()
    {
        loadEnd = true;
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        UIEventListener.Get(gameObject).onPressDown -= OnClickItem;
    }

    private void OnClickItem(GameObject go, PointerEventData eventData)
    {
        if (index == -1)
        {
            for (int i = 0; i < itemUses.Count; i++)
            {
                // Stops at the first item GameController.UseItem accepts, so list order decides
                // priority; entry 0 is written as "1".
                if (GameController.UseItem(itemUses[i].dialogId))
                {
                    dynamicObject.SetCondition((i + 1).ToString());
                    return;
                }
            }

            dynamicObject.SetCondition((-1).ToString());
        }
        else
        {
            dynamicObject.SetCondition((-1).ToString());
        }
    }

    public void SetIndex(int index)
    {
        if (index != -1)
        {
            if (loadEnd)
                itemUses[index].UseItemEvent.Invoke();
            else
                itemUses[index].SetUseEndEvent.Invoke();
        }
        else if (this.index != -1)
        {
            itemPickups[this.index].Pickup();
        }

        this.index = index;
    }

    private void OnDrawGizmos()
    {
        name = "Use:" + dialogId.ToString();
    }
}
