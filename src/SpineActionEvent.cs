/*
 * Action event that carries a Spine event reference; its OnAction adds nothing to the base.
 */
using UnityEngine;
using UnityEngine.Events;

public class SpineActionEvent : BaseActionEvent
{
    public SpineEvent spineEvent;

    public override void OnAction()
    {
        base.OnAction();
       
    }
}
