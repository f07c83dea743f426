/*
 * Makes a UI element draggable by the pointer and, once it is released, slides it back so it lies
 * fully on screen. OnBeginDrag records the offset between the element and the pointer, and OnDrag
 * keeps that offset so the element does not jump under the pointer. OnEndDrag then runs CheckOut.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class AntiDragContent : MonoBehaviour, IBeginDragHandler
    , IDragHandler, IEndDragHandler
{
    private RectTransform _rectTransform;
    public RectTransform RectTransform
    {
        get
        {
            if (_rectTransform == null)
            {
                _rectTransform = (RectTransform)transform;
            }
            return _rectTransform;
        }
    }
    private Vector2 _offset;
    public void OnBeginDrag(PointerEventData eventData)
    {
        _offset = ((Vector2)this.transform.position) - eventData.position;
    }

    public void OnDrag(PointerEventData eventData)
    {
        this.transform.position = eventData.position + _offset;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        CheckOut();
    }

    //检测是否超出区域
    void CheckOut()
    {
        float wndWidth = Screen.width;
        float wndHeight = Screen.height;

        // The on-screen size is taken as sizeDelta scaled by lossyScale, and the position is
        // treated as the element's centre.
        Vector2 itemSize = RectTransform.sizeDelta;
        Vector3 scale = RectTransform.lossyScale;
        itemSize.x *= scale.x;
        itemSize.y *= scale.y;

        Vector3 itemPosition = RectTransform.position;

        float itemHalfWidth = itemSize.x / 2;
        float itemHalfHeight = itemSize.y / 2;

        float left = itemPosition.x - itemHalfWidth;
        float right = itemPosition.x + itemHalfWidth;
        float top = itemPosition.y - itemHalfHeight;
        float bottom = itemPosition.y + itemHalfHeight;

        // Each axis is pushed back from one side only. With a 1920-wide screen and a 200-wide
        // element at x = 50, left is -50, so x becomes 100.
        if (left < 0)
        {
            itemPosition.x = itemHalfWidth;
        }
        else if (right > wndWidth)
        {
            itemPosition.x = wndWidth - itemHalfWidth;
        }

        if (top < 0)
        {
            itemPosition.y = itemHalfHeight;
        }
        else if (bottom > wndHeight)
        {
            itemPosition.y = wndHeight - itemHalfHeight;
        }

        TweenPosition.Begin(this.gameObject, 0.2f, itemPosition, true);
    }
}
