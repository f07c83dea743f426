/*
 * Scrolling digit wheel. Vertical drags move a target offset that the digit parent eases toward.
 * On release the offset snaps to a whole digit, and the resulting index is written as the object's
 * condition and passed to GameController. Digits that drift more than half the wheel's height from
 * the centre jump by the full height, so the wheel loops endlessly.
 */
using System.Collections.Generic;
using UnityEngine;

public class Digi_21_1:TouchInput {
    public int index;
    public float size;
    public SpriteRenderer bg;
    public Transform digiParent;
    public List<Transform> digiList;
    private Vector3 moveToPosi;

    DynamicObject dynamicObject;

    public void SetIndex(int Index){
        index = Index;
        // Jumps immediately by setting both the parent and the target: index 2 sits at offset 0,
        // and each higher index is one size lower.
        digiParent.localPosition = moveToPosi = size * Vector3.down * (Index - 2);
        UpdateItemPosition();
    }

    protected override void OnDragStart (Vector2 point) {
        // Records a start point only for presses within 2 units vertically of this object.
        if (Mathf.Abs(transform.position.y - point.y) < 2){
            LastPoint = point;
        }
    }

    protected override void OnDrag (Vector2 point) {
        // The target follows the finger's vertical movement since the last event, and the
        // condition is updated on every drag step.
        moveToPosi += (point.y - LastPoint.y)*Vector3.up;
        LastPoint = point;
        UpdateDataAndItem();
        GameController.PlayEffectAudio("056");
    }

    protected override void OnDragEnd (Vector2 point) {
        base.OnDragEnd (point);
        // Snaps to the nearest multiple of size. With size 1, y 2.3 becomes 2.0, and y -1.3 has
        // remainder -0.3, adjusted to 0.7, so it becomes -1.0.
        var dis = moveToPosi.y % size;
        if (dis < 0){
            dis += size;
        }
        if (dis < size/2f){
            moveToPosi.y -= dis;
        }else{
            moveToPosi.y += size - dis;
        }
        // Index is the number of sizes below zero plus 2, wrapped to the digit count; y -1 with
        // size 1 gives 3.
        index = GameUtils.LoopIndex((int)(-moveToPosi.y/size)+2,digiList.Count);
        UpdateDataAndItem();
    }

    void SetMoveToByPoint(Vector2 point){
        // A press above the centre steps one index back and scrolls up a digit; any other press
        // steps forward.
        if (point.y > transform.position.y){
            index = GameUtils.LoopIndex(index-1, digiParent.childCount);
            moveToPosi += size * Vector3.up;
        } else {
            index = GameUtils.LoopIndex(index+1, digiParent.childCount);
            moveToPosi -= size * Vector3.up;
        }
        UpdateDataAndItem();
    }

    private void UpdateDataAndItem(){
        UpdateItemPosition();
        // The index becomes the condition string, is stored through GameController, and then
        // checkUp runs.
        dynamicObject.condition = index.ToString();
        GameController.SetDynamicCondition(dynamicObject.objectName, dynamicObject.condition);
        dynamicObject.checkUp.CheckUp();
    }

    void UpdateItemPosition(){
        foreach (var digi in digiList)
        {
            // With 10 digits of size 1, a digit whose position plus the parent's current offset
            // drops below -5 moves up 10, and one above 5 moves down 10.
            if (digi.localPosition.y + digiParent.localPosition.y < -size * digiList.Count/2f){
                var pos = digi.localPosition;
                pos.y += size * digiList.Count;
                digi.localPosition = pos;
            } else if (digi.localPosition.y + digiParent.localPosition.y > size * digiList.Count/2f) {
                var pos = digi.localPosition;
                pos.y -= size * digiList.Count;
                digi.localPosition = pos;
            }
        }
    }
    void Update () {
        digiParent.localPosition = Vector3.Lerp(digiParent.localPosition, moveToPosi, Time.deltaTime * 10);
        if (bg){
            var height = digiParent.localPosition.y;
            // The background moves with the scroll but repeats every two digits, so a tiling
            // background stays within one period.
            height = height % (size * 2f);
            bg.transform.localPosition = new Vector3(0,height,0.1f);
        }
    }

    protected override void OnAwake () {
        base.OnAwake ();
        dynamicObject = GetComponent<DynamicObject>();
        digiParent.localPosition = Vector3.zero;
        moveToPosi = digiParent.localPosition;
        index = 1;
        for (int i = 0; i < digiParent.childCount; i++)
        {
            var digi = digiParent.GetChild(i);
            digiList.Add(digi);
            // Lays the children out one size apart, starting one size below the centre.
            digi.localPosition = new Vector3(-0.08f,i*size - size,0);
        }
    }
}
