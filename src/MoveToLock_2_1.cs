/*
 * Vertical slider that snaps to steps of size and keeps an index from 1 to maxGrid. Pointer
 * presses, drags and hits all move its target. Releasing, ending a drag, or a pause in hits writes
 * the index to the object's condition. Each frame the digit parent eases toward the target, and
 * the loop sound plays while the parent is more than 0.5 away.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class MoveToLock_2_1 : TouchInput, IHitTarget
{
    public Transform digiParent;
    public int size;
    public int maxGrid;
    public int index;
    public float offsetPosi = 0.2f;
    public LoopAudio loopAudio;

    private DynamicObject dynamicObject;
    private bool conting;
    private float hitTime;
    private Vector3 moveToPosi;

    protected override void OnAwake()
    {
        base.OnAwake();
        dynamicObject = GetComponent<DynamicObject>();
    }

    private void Update()
    {
        // While hits are coming in, the index is committed once the time since the last hit
        // exceeds five times the current frame time.
        if (conting)
        {
            hitTime += Time.deltaTime;
            if (hitTime > Time.deltaTime * 5)
            {
                conting = false;
                OnExit();
            }
        }

        var isMoving = (digiParent.localPosition - moveToPosi).magnitude > 0.5f;
        loopAudio.gameObject.SetActive(isMoving);
        digiParent.localPosition = Vector3.Lerp(digiParent.localPosition, moveToPosi, Time.deltaTime * 10);
    }

    private void OnExit()
    {
        dynamicObject.condition = index.ToString();
        GameController.SetDynamicCondition(dynamicObject.objectName, dynamicObject.condition);
        dynamicObject.checkUp.CheckUp();
    }

    protected override void OnDragEnd(Vector2 vector2)
    {
        base.OnDragEnd(vector2);
        OnExit();
    }

    public void OnHit(Vector2 point)
    {
        hitTime = 0;
        // Hits are shifted 0.8 down before snapping.
        point.y -= 0.8f;
        conting = true;
        SetPosi(point);
    }

    public override void OnPointerDown(PointerEventData eventData)
    {
        base.OnPointerDown(eventData);
        SetPosi(GetWorldPos(eventData.position));
    }

    protected override void OnDragMoveHandle(Vector2 fingerPos, Vector2 delta)
    {
        base.OnDragMoveHandle(fingerPos, delta);
        SetPosi(GetWorldPos(fingerPos));
    }

    private void SetPosi(Vector2 point)
    {
        var lastY = moveToPosi.y;
        moveToPosi.y = point.y;
        // Rounds to the nearest multiple of size. For size 2 and y 3.4, the remainder 1.4 is not
        // below 1, so y becomes 4; the remainder of a negative y is taken from the multiple below.
        var dis = moveToPosi.y % size;
        if (dis < 0)
            dis += size;
        if (dis < size / 2f)
            moveToPosi.y -= dis;
        else
            moveToPosi.y += size - dis;

        // Index counts steps below the third: with size 2, a snapped y of -2 gives (-1 - 3) * -1 =
        // 4, and y 4 gives -1.
        index = ((int)(moveToPosi.y / size) - 3) * -1;
        moveToPosi.y -= offsetPosi;

        // An index outside 1 to maxGrid restores the previous target and clamps the index; y 4
        // above would keep the old position and set index 1.
        if (index <= 0 || index > maxGrid)
        {
            moveToPosi.y = lastY;
            index = Mathf.Clamp(index, 1, maxGrid);
        }
    }

    public void SetIndex(int index)
    {
        this.index = index;
        // Jumps without easing. Index 3 sits at -offsetPosi, and each later index is size lower.
        moveToPosi.y = (index - 3) * -1 * size - offsetPosi;
        digiParent.localPosition = moveToPosi;
    }

    public override void OnPointerUp(PointerEventData eventData)
    {
        base.OnPointerUp(eventData);
        OnExit();
    }
}
