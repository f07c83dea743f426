/*
 * Fillable shape that takes the colour of the selected tool when hit. It reads the cc14_1_tool
 * condition, switches its own condition to that letter, plays the fill effect from the old colour
 * to the new one, and sends the matching tool to animate on it.
 */
using System.Collections.Generic;
using UnityEngine;

public class Fill_14_1 : DynamicObject, IHitDownTarget
{
    public List<Color> colors;
    SpriteRenderer spriteRenderer;

    public List<ToolItem_14_1> toolItem_14_1s;
    public FillEffect_14_1 fillEffect;

    /// <summary>
    /// Index into both colors and toolItem_14_1s. It keeps its last value when the condition is not
    /// r, y, b or e.
    /// </summary>
    int colorIndex;

    public void OnHitDown(Vector2 point)
    {
        var index = GameController.GetDynamicCondition("cc14_1_tool");
        // "not" means no tool is selected, so the hit is ignored.
        if (index.Equals("not"))
        {
            return;
        }

        // c1 is read before SetCondition and c2 after it, which gives PlayEffect the old colour
        // and then the new one.
        Color c1 = colors[colorIndex];
        

        SetCondition(index);
        Color c2 = colors[colorIndex];

        fillEffect.PlayEffect(c1, c2);
        toolItem_14_1s[colorIndex].Use(base.transform);
    }

    void Awake()
    {
        spriteRenderer = this.GetComponent<SpriteRenderer>();
    }

    public void SetColor(int colorIndex)
    {
        if (colorIndex == -1)
            return;
        spriteRenderer.color = colors[colorIndex];
    }

    public override void UpdateCondition()
    {
        base.UpdateCondition();

        // Maps the condition letters to colour slots 0 to 3, so colors and toolItem_14_1s each
        // need at least four entries.
        switch (condition)
        {
            case "r":
                colorIndex = 0;
                break;
            case "y":
                colorIndex = 1;
                break;
            case "b":
                colorIndex = 2;
                break;
            case "e":
                colorIndex = 3;
                break;
        }
        SetColor(colorIndex);
    }

    protected override void OnStart()
    {
        base.OnStart();
        
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
    }
}
