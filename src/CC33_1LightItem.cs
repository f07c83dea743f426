/*
 * Represents a single puzzle tile that keeps its grid point and forwards clicks with that point.
 * It converts grid points to local positions with 1.03 by 1.8 spacing, either at once or through a
 * position tween.
 */
using System.Collections.Generic;
using UnityEngine;

public class CC33_1LightItem : BaseObject
{
    public Vector2 Point;
    public System.Action<Vector2> onClick;

    public TweenPosition tweenPosition;
    public CC33_1LightItemType lightItemType;
    public SpriteRenderer spriteRenderer;
    public List<Sprite> sprites;

    public void UpdatePosition()
    {
        // For example, point (2, -1) becomes local (2.06, -1.8, 0).
        transform.localPosition = new Vector3(Point.x * 1.03f, Point.y * 1.8f);
    }

    [ContextMenu("UpdateName")]
    public void UpdateName()
    {
    }

    public void OnClick()
    {
        // When no callback is set, clicks do nothing.
        onClick?.Invoke(Point);
    }

    /// <summary>
    /// Point changes immediately while the tween only moves the visuals, starting from wherever the
    /// tile is now, so a new rotation during a tween continues from there.
    /// </summary>
    public void TweenToPoint(Vector2 point)
    {
        Point = point;
        tweenPosition.from = transform.localPosition;
        tweenPosition.to = new Vector3(Point.x * 1.03f, Point.y * 1.8f);
        tweenPosition.ResetToBeginning();
        tweenPosition.PlayForward();
    }
}
