/*
 * Runs a list of EventDelegate handlers each time it is turned on; repeated turn ons and offs are
 * allowed, and turning off runs nothing.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 基础消息触发机制
/// </summary>
public class EgoMessage : TriggerObject {

    [HideInInspector]
    public List<EventDelegate> handles = new List<EventDelegate>();

    protected override void OnAwake(){
        base.OnAwake();
        multiTurnOn = true;
        multiTurnOff = true;
    }

    protected override void TurnOnHandle(){
        base.TurnOnHandle();
        EventDelegate.Execute(handles);
    }
}
