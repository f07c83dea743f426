/*
 * Lets the player collect an item by clicking: GameController.AddItem receives it, PickupEvent
 * fires, and a sprite pops through a scale animation before hiding.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class ItemPickup : TouchInput
{
    [EnumData(typeof(DialogId))]
    public DialogId itemName;
    ItemData itemData;

    public SpriteRenderer spriteRenderer;
    public UnityEvent PickupEvent;
    public AnimationCurve animationCurve;
    public SpriteRenderer overrideSprite;

    bool isPickuping = false;
    public GameObject tweenObject;
    protected override void OnEnable()
    {
        spriteRenderer.gameObject.SetActive(false);
        // Clearing the flag on enable allows one more pickup each time the object is re-enabled.
        isPickuping = false;
    }
    void UpdateData()
    {
        if (spriteRenderer)
        {
            itemData = GameController.GetItemData(itemName);
            if (itemData == null)
                return;
            this.name = "Pickup:" + itemData.name;
            // overrideSprite, when assigned, supplies the shown sprite in place of the item's own
            // image.
            spriteRenderer.sprite = overrideSprite ? overrideSprite.sprite : itemData.Image;

        }
    }
    protected override void OnClick(Vector2 point)
    {
        if (isPickuping)
            return;
        isPickuping = true;
        Pickup();
        StartCoroutine(EffectStart());
        GameController.PlayEffectAudio("096");
    }
    public void Pickup()
    {
        UpdateData();
        PickupEvent.Invoke();
        GameController.AddItem(itemName);
    }
    IEnumerator EffectStart()
    {
        float time = 0;
        if (tweenObject == null)
        {
            tweenObject = spriteRenderer.gameObject;
        }
        tweenObject.gameObject.SetActive(true);
        while (time <= 1)
        {
            // At 1.7 units per second the curve runs for about 0.59 seconds; the scale is set
            // after each yield, so the last frame samples a time just past 1.
            time += Time.deltaTime * 1.7f;
            yield return null;
            tweenObject.transform.localScale = Vector3.one * animationCurve.Evaluate(time);
        }
        tweenObject.SetActive(false);
    }
}
