/*
 * SetOn writes each name and condition pair into GameController's dynamic conditions in list
 * order, so a later duplicate name overwrites an earlier one.
 */
using System.Collections.Generic;
using UnityEngine;

public class SetDynamicDataList : MonoBehaviour
{
    public List<DynamicData> dynamicDatas;

    public void SetOn()
    {
        foreach (var item in dynamicDatas)
        {
            GameController.SetDynamicCondition(item.name,item.condition);
        }
    }
}
