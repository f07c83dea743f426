/*
 * Acts as a touch point of the pattern lock. It forwards drag start with its index, drag moves
 * with the position, and drag end as events for LineGame_31_1. Its Open flag shows or hides its
 * marker sprite, which starts hidden in Awake.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Posi_31_1 : TouchInput
{
    private bool open;
    /// <summary>
    /// LineGame_31_1 sets this from the point's place in posiList.
    /// </summary>
    public int index;

    public event System.Action<Vector2> OnDragHandler;
    public event System.Action<int> OnDragStartHandler;
    public event System.Action OnDragEndHandler;

    public SpriteRenderer sprite;

    private void Awake()
    {
        OnClose();
    }

    public bool Open
    {
        get
        {
            return open;
        }
        set
        {
            // Only a real change shows or hides the sprite, so setting the same value again does
            // nothing.
            if (open != value)
            {
                open = value;
                if (open)
                {
                    OnOpen();
                }
                else
                {
                    OnClose();
                }
            }
        }
    }

    private void OnClose()
    {
        sprite.gameObject.SetActive(false);
    }

    private void OnOpen()
    {
        sprite.gameObject.SetActive(true);
    }

    protected override void OnDrag(Vector2 vector2)
    {
        base.OnDrag(vector2);
        // Handlers are invoked without a null check, so LineGame_31_1 must have subscribed before
        // input arrives.
        OnDragHandler(vector2);
    }

    protected override void OnDragStart(Vector2 vector2)
    {
        base.OnDragStart(vector2);
        OnDragStartHandler(index);
    }

    protected override void OnDragEnd(Vector2 vector2)
    {
        base.OnDragEnd(vector2);
        OnDragEndHandler();
    }

    /// <summary>
    /// The end event is raised on pointer release as well as from OnDragEnd, so LineGame_31_1
    /// checks the pattern on either.
    /// </summary>
    public override void OnPointerUp(PointerEventData eventData)
    {
        base.OnPointerUp(eventData);
        OnDragEndHandler();
    }
}
