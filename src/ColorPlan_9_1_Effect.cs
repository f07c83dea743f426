/*
 * Paints a colour change: the foreground takes the new colour, the background keeps the old one,
 * and the "painting" animator state plays. Condition letters map to entries of color.
 */
using System.Collections.Generic;
using UnityEngine;

public class ColorPlan_9_1_Effect : MonoBehaviour
{
    public SpriteRenderer fg;
    public SpriteRenderer bg;
    public List<Color> color;

    Animator animator;

    void Awake()
    {
        animator = GetComponent<Animator>();
    }

    internal void Change(string condition1, string condition2)
    {
        fg.color = GetSpriteColor(condition2);
        bg.color = GetSpriteColor(condition1);
        animator.Play("painting");
        // The extra sound plays only for an actual change of colour.
        if (condition1 != condition2)
        {
            GameController.PlayEffectAudio("093");
        }
    }

    /// <summary>
    /// "r", "g", "b" and "y" pick color[0] to color[3], so the list needs four entries; any other
    /// string gives black.
    /// </summary>
    Color GetSpriteColor(string condition1)
    {
        switch (condition1)
        {
            case "r":
                return color[0];

            case "g":
                return color[1];

            case "b":
                return color[2];

            case "y":
                return color[3];

            default:
                return Color.black;
        }
    }
}
