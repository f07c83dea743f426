/*
 * Window holding a drawing animation curve, a background image and a line. Close only deactivates
 * it.
 */
using UnityEngine;
using UnityEngine.UI;

public class DrawingUI : EgoWindow
{
    public const float bgColorA = 0.2f;
    /// <summary>
    /// 绘制的动画模板
    /// </summary>
    public AnimationCurve animationCurve;
    public Image bg;
    public GraphicLine linePlan;


    public void Close()
    {
        gameObject.SetActive(false);
    }
}
