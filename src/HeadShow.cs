/*
 * Shows a head sprite while the photograph window is open and calls GameController.ShowHead for
 * the photo achievement hint. The chosen sprite index is stored as a dynamic condition, so the
 * same head returns on later visits.
 */
using System.Collections.Generic;
using UnityEngine;

public class HeadShow : BaseObject
{
    public SpriteRenderer headImage;
    public List<Sprite> sprites;
    private int index = 0;

    protected override void OnStart()
    {
        base.OnStart();
        // The key contains the sprite's string form, so each distinct starting sprite keeps its
        // own choice.
        var condition = GameController.GetDynamicCondition("HeadShow_" + headImage.sprite);
        if (string.IsNullOrEmpty(condition))
        {
            if (GameController.GetLevel()=="cc15")
            {
                // In cc15, a roll of 99 or 100 out of 1 to 100 (2%) picks an index from 1 to
                // Count-1, and any other roll picks 0. Elsewhere any index from 0 to Count-1 is
                // picked, since integer Random.Range excludes its upper bound.
                var ran = Random.Range(1, 101);
                Debug.Log("随机头概率:"+ran);
                if (ran >= 99)
                {
                    condition = Random.Range(1, sprites.Count).ToString();
                }
                else
                {
                    condition = 0.ToString();
                }
            }
            else
            {
                condition = Random.Range(0, sprites.Count).ToString();
            }
            GameController.SetDynamicCondition("HeadShow_" + headImage.sprite, condition);
        }
        
        index = condition.ToInt();
    }

    private void PhotographWindowOnOnPhotographStart()
    {
        ShowHead();
        UpdateHead();
    }

    private void ShowHead()
    {
        headImage.gameObject.SetActive(true);
        GameController.ShowHead();
    }

    private void UpdateHead()
    {
        headImage.sprite = sprites[index];
    }

    private void PhotographWindowOnOnPhotographEnd()
    {
        headImage.gameObject.SetActive(false);
    }


    protected override void OnEnable()
    {
        base.OnEnable();
        // Hidden until a photograph starts.
        headImage.gameObject.SetActive(false);
        PhotographWindow.OnPhotographEnd += PhotographWindowOnOnPhotographEnd;
        PhotographWindow.OnPhotographStart += PhotographWindowOnOnPhotographStart;
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        PhotographWindow.OnPhotographEnd -= PhotographWindowOnOnPhotographEnd;
        PhotographWindow.OnPhotographStart -= PhotographWindowOnOnPhotographStart;

    }

    public void ShowNext()
    {
        ShowHead();
        index = GameUtils.LoopIndex(index+1,sprites.Count);
        UpdateHead();
    }

}
