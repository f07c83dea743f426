/*
 * Action event whose action runs a UnityEvent set in the inspector, after the base handling.
 */
using UnityEngine;
using UnityEngine.Events;

public class ActionEvent : BaseActionEvent
{
    public UnityEvent Action;

    public override void OnAction()
    {
        base.OnAction();
        Action.Invoke();
    }
}
