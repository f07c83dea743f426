/*
 * On failure, tries each listed ItemUse in order with its own dialogId, stopping at the first
 * success.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class ItemUseSelect : ItemUse
{
    public List<ItemUse> items;
    protected override void UseItemHandle(DialogId propId)
    {
        foreach (var t in items)
        {
            if (t.UseItem(t.dialogId))
            {
                return;
            }
        }
    }

}
