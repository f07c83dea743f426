/*
 * Condition gate for dynamic objects: when every listed dynamic condition currently holds, it
 * writes one new condition and fires a list of action events. A chained check runs first. A
 * non-empty unlock id registers the object in the controller's unlock list while it is enabled,
 * and UnLock there applies the effects without testing.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.Events;

public class CheckUpDynamicData : DynamicObjectCheckUp ,IUnLockObject
{
    public List<DynamicData> checkUpList;
    public DynamicData conditionChange;
    public List<ActionEvent> other;
    public CheckUpDynamicData exCheck;


    [PopupString(dataField = "GetGameIds")]
    public string unLockObjectId;

    public void CheckUpAction()
    {
        CheckUp();
    }

    public override bool CheckUp()
    {
        // The chained check runs before anything else and its result is ignored, so it can change
        // conditions that this check then reads.
        if (exCheck)
        {
            exCheck.CheckUp();
        }
        
        // An empty target name disables the gate.
        if (conditionChange.name == "")
        {
            return false;
        }

        // Every entry must match; an empty list passes.
        foreach (var data in checkUpList)
        {
            var condition = GameController.GetDynamicCondition(data.name);

            if (data.condition != condition)
            {
                return false;
            }
        }

        CheckInvoke();
        return true;
    }

 

    public void CheckInvoke()
    {
        GameController.SetDynamicCondition(conditionChange.name, conditionChange.condition);
        foreach (var ev in other)
        {
            ev.Invoke();
        }
    }

    public virtual void UnLock()
    {
        CheckInvoke();
    }

    public List<string> GetGameIds
    {
        get {
            var result = new List<string>();
            foreach (var item in ConfigManager.ReadMiniGameData().ItemList)
            {
                result.Add(item.Key);
            }

            return result;
        }
    }

    public string GetObjectId()
    {
        return unLockObjectId;
    }


    protected override void OnEnable()
    {
        base.OnEnable();
        // Objects without an id are never registered, and OnDisable skips removal in the same way.
        if(String.IsNullOrEmpty(unLockObjectId))return;
        GameController.unLockObjects.Add(this);
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        if(String.IsNullOrEmpty(unLockObjectId))return;

        GameController.unLockObjects.Remove(this);
    }
}
