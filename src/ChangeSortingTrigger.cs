/*
 * Applies a sorting layer and, optionally, a sorting order to a Renderer on turn on, and restores
 * the values it replaced on turn off; a null renderer makes both steps do nothing.
 */
using UnityEngine;

/// <summary>
/// 是否该变某物体的sorting信息
/// </summary>
public class ChangeSortingTrigger : TriggerObject {
    /// <summary>
    /// 目标sorting层
    /// </summary>
    [SortingLayer]
	public string sortingLayer = "";
    /// <summary>
    /// 是否覆盖sorting Order值
    /// </summary>
    public bool overrideOrder;
    /// <summary>
    /// 目标sorting顺序值
    /// </summary>
    public int sortingOrder;
	/// <summary>
    /// 目标组件
    /// </summary>
	public Renderer targetRender;

    string oldSortingName = "";
    int oldSortingOrder;

    protected override void TurnOnHandle()
    {
        base.TurnOnHandle();
        if (targetRender == null) return;
        // An empty sortingLayer leaves the layer unchanged and records no old name, so turn off
        // also skips restoring the layer.
        if (!string.IsNullOrEmpty(sortingLayer))
        {
            oldSortingName = targetRender.sortingLayerName;
			targetRender.sortingLayerName = sortingLayer;
        }
		if (overrideOrder)
        {
            oldSortingOrder = targetRender.sortingOrder;
			targetRender.sortingOrder = sortingOrder;
        }
    }
    protected override void TurnOffHandle()
    {
        base.TurnOffHandle();
        if (targetRender == null) return;
        if (!string.IsNullOrEmpty(oldSortingName)) {
			targetRender.sortingLayerName = oldSortingName;
        }
		// The order is restored only while overrideOrder is still set, using the value saved by
		// the last turn on.
		if (overrideOrder) {
			targetRender.sortingOrder = oldSortingOrder;
        }
    }
}
