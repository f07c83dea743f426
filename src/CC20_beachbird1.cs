/*
 * Records whether an item was successfully used on this object. OnFlyBack clears that record, and
 * clicks made while none is recorded invoke notItem.
 */
using UnityEngine.Events;

public class CC20_beachbird1:ItemUse {
    public UnityEvent notItem;
    private bool useItem;
    public override bool UseItem (DialogId propId)
    {
        bool b = base.UseItem(propId);
        if (b) useItem = true;
        return b;
    }

    public void OnFlyBack(){
        useItem = false;
    }

    public void OnClick () {
        if (!useItem){
            notItem.Invoke();
        }
    }
}
