/*
 * Checks this component's own dialogId with GameController.UseItem; success fires UseItemEvent,
 * failure passes propId to an overridable hook.
 */
using UnityEngine;
using UnityEngine.Events;

public class ItemUse : BaseObject
{

    [EnumData(typeof(DialogId))]
    public DialogId dialogId;
    public UnityEvent UseItemEvent;
    public virtual bool UseItem(DialogId propId)
    {
        if (GameController.UseItem(dialogId))
        {
            UseItemEvent.Invoke();
            return true;
        }
        else
        {
            UseItemHandle(propId);
            return false;
        }
    }
    protected virtual void UseItemHandle(DialogId propId)
    {

    }
    void OnDrawGizmos()
    {
        // Renames the object whenever gizmos draw, keeping its label in step with dialogId.
        this.name = "Use:" + dialogId.ToString();
    }
}
