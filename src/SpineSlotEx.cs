/*
 * Spine effect with a slot name picked in the inspector; Start only runs the base setup.
 */
using UnityEngine;
using Spine.Unity;
using Spine;
using Spine.Unity.AttachmentTools;

public class SpineSlotEx : SpineEffectBase
{

    [SpineSlot]
    public string slotName;


    protected override void Start()
    {
        base.Start();
    }
}
