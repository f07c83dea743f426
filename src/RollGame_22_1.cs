/*
 * Four-column roll lock. RLast and RNext roll the selected column. LLast and LNext move the
 * selection after repeated steps in one direction, and a slider eases to the selected column.
 * Whenever any subscribed roll object reports End, every column's index is compared with password,
 * and a full match invokes unLock.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class RollGame_22_1:CheckUpDynamicData {
    /// <summary>
    /// Steps in one direction must exceed this count before the selection moves.
    /// </summary>
    int triggerSize = 1;
    public int index;
    public List<RollObject> numberList;
    public Slider slider;
    public DragRollObject_22_1 dragRoll;

    public RollObject R;

    private int theSize;
    public List<int> password;
    public UnityEvent unLock;

    public void RLast(){
        numberList[index].Last();
    }

    public void RNext(){
        numberList[index].Next();
    }

    public void LLast(){
        // Starting from 0, two calls take theSize to -2, below -1, so the selection moves left and
        // the count resets.
        theSize-=1;
        if (theSize < -triggerSize){
            theSize = 0;
            index--;
        }
    }

    public void LNext(){
        theSize += 1;
        if (theSize > triggerSize){
            theSize = 0;
            index++;
        }
    }

    private void Update () {
        var length = 4;
        // The selection wraps to 0 to 3 here, once per frame, not when LLast or LNext change it.
        index = GameUtils.LoopIndex(index,length);
        // Eases toward the centre of the selected column's quarter: index 2 gives 2 / 4 + 0.125 =
        // 0.625.
        slider.value = Mathf.Lerp(slider.value , index * 1f/length + 0.5f/length ,Time.deltaTime * 10);
    }

    void Start () {
        R.OnRollObjectEvent += Item_OnRollObjectEvent;
        foreach(var item in numberList){
            item.OnRollObjectEvent += Item_OnRollObjectEvent;
        }
    }

    void Item_OnRollObjectEvent (RollObject.RollObjectEventType eventType) {
        if (eventType == RollObject.RollObjectEventType.End){
            for (int i = 0; i < numberList.Count; i++)
            {
                Debug.Log(numberList[i].index);
                // password needs at least as many entries as numberList; any mismatch stops the
                // check without unlocking.
                if (password[i] != numberList[i].index){
                    return;
                }
            }
            Debug.Log("");
            unLock.Invoke();
        }
    }

    private void OnDestroy () {
        R.OnRollObjectEvent -= Item_OnRollObjectEvent;
        foreach(var item in numberList){
            item.OnRollObjectEvent -= Item_OnRollObjectEvent;
        }
    }

    /// <summary>
    /// An unlock through the base class also invokes unLock.
    /// </summary>
    public override void UnLock () {
        base.UnLock ();
        unLock.Invoke();
    }
}
