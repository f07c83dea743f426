/*
 * A named object whose state is one of a list of condition strings stored in the game controller.
 * On start it registers itself and applies the stored condition by invoking the matching entry's
 * action. SetCondition writes a new condition back and re-applies it, and on destroy the current
 * entry may write an exit condition.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

[Serializable]
public class DynamicObjectData
{
    public string condition;
    public UnityEvent action;
    public string levelExitChange;
}

public class DynamicObject : BaseObject
{
    public string objectName;

    public List<DynamicObjectData> dynamicDataList;


    public DynamicObjectCheckUp checkUp;
    public string condition;

    public event Action<string> OnSetCondition;
    public event Action<string> OnUpdateCondition;

    private int conditionIndex;

    public int ConditionIndex
    {
        get {
            // Recomputed on each read, so the field is only a cache; an unmatched or empty
            // condition reads as index 0.
            conditionIndex = dynamicDataList.FindIndex(item => condition == item.condition);
            if (conditionIndex == -1)
            {
                conditionIndex = 0;
            }

            return conditionIndex;
        }
        set {
            if (ConditionIndex == value)
            {
                return;
            }

            conditionIndex = value;
            SetCondition(value);
        }
    }

    protected override void OnStart()
    {
        base.OnStart();
        GameController.AddDynamicObjects(this);
        UpdateCondition();
    }

    private DynamicObjectData GetConditionData()
    {
        try
        {
            return dynamicDataList[ConditionIndex];
        }
        catch (Exception)
        {
            // Only an empty list can fail here, because the index is 0 or a found position; the
            // name is logged before rethrowing.
            Debug.LogError(name);
            throw;
        }
    }

    protected override void OnDestroy()
    {
        var conditionData = GetConditionData();
        if (conditionData.levelExitChange != "")
        {
            GameController.SetDynamicCondition(objectName, conditionData.levelExitChange);
        }

        GameController.RemoveDynamicObjects(this);
    }

    public virtual void UpdateCondition()
    {
        if (checkUp)
        {
            checkUp.CheckUp();
        }

        // The cached condition is refreshed from the controller after the check, which may have
        // just changed it.
        condition = GameController.GetDynamicCondition(objectName);


        if (condition != "")
        {
            foreach (var item in dynamicDataList)
            {
                if (item.condition == condition)
                {
                    item.action?.Invoke();
                    OnUpdateCondition?.Invoke(condition);
                    break;
                }
            }
        }
        else if (dynamicDataList.Count > 0)
        {
            // An unset condition defaults to the first entry; SetCondition stores it and calls
            // back into UpdateCondition, which then finds it set.
            SetCondition(dynamicDataList[0].condition);
        }
    }

    public virtual string[] GetConditions()
    {
        List<string> result = new List<string>();
        foreach (var item in dynamicDataList)
        {
            result.Add(item.condition);
        }

        return result.ToArray();
    }

    public virtual void SetCondition(string condition)
    {
        // Compares with the last condition read by UpdateCondition, not with the controller's
        // stored value.
        if (condition == this.condition)
        {
            return;
        }

        GameController.SetDynamicCondition(objectName, condition);
        UpdateCondition();
        // Raised after UpdateCondition, so OnUpdateCondition listeners hear the change before
        // OnSetCondition listeners.
        OnSetCondition?.Invoke(condition);
    }

    public virtual void SetCondition(int conditionIndex)
    {
        conditionIndex = GameUtils.LoopIndex(conditionIndex, dynamicDataList.Count);
        SetCondition(dynamicDataList[conditionIndex].condition);
    }

    public virtual void NextCondition()
    {
        SetCondition(ConditionIndex + 1);
    }
}
