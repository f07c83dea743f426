/*
 * Draws straight line segments with pooled LineRenderer children of parent. Awake collects the
 * existing renderers, and each draw reuses an inactive one or instantiates lineInstance. Clean
 * hides all pooled renderers for reuse during play, or removes the children when not playing.
 * Every segment gets the shared width, material, sorting and space settings, plus its own color
 * and two end points.
 */
using System.Collections.Generic;
using UnityEngine;

public class DrawLine : BaseObject
{
    public GameObject lineInstance;
    public Transform parent;
    public Material material;
    public float thick = 0.1f;
    public bool useWorldSpace;

    [SortingLayer]
    public string sortLayerName;
    public int sortOrder;

    private List<LineRenderer> cacheLines = new List<LineRenderer>();

    protected override void OnAwake()
    {
        base.OnAwake();
        // Only direct children that have a LineRenderer join the pool; other children are ignored.
        for (int i = 0; i < parent.childCount; i++)
        {
            LineRenderer render = parent.GetChild(i).GetComponent<LineRenderer>();
            if (render != null)
            {
                cacheLines.Add(render);
            }
        }
    }

    /// <summary>
    /// 根据路径绘制
    /// </summary>
    public void DrawByPoints(DrawLineVO[] points)
    {
        int length = points.Length;
        for (int i = 0; i < length; i++)
        {
            DrawLineVO vo = points[i];
            DrawLineBy(vo);
        }
    }

    /// <summary>
    /// 根据路径绘制
    /// </summary>
    public void DrawByPoints(List<DrawLineVO> points)
    {
        int length = points.Count;
        for (int i = 0; i < length; i++)
        {
            DrawLineVO vo = points[i];
            DrawLineBy(vo);
        }
    }

    public void DrawLineBy(DrawLineVO vo)
    {
        // An inactive pooled renderer is reused first, so lines hidden by Clean are recycled
        // before new objects are made.
        LineRenderer line = GetCacheRender();
        if (line == null)
        {
            line = EgoTool.Instance(lineInstance, parent).GetComponent<LineRenderer>();
            // New instances join the pool, so later Clean calls hide them as well.
            cacheLines.Add(line);
        }
        else
        {
            line.gameObject.SetActive(true);
        }

        if (line != null)
        {
            line.useWorldSpace = useWorldSpace;
            line.sortingLayerName = sortLayerName;
            line.sortingOrder = sortOrder;
            if (material != null)
            {
                line.material = material;
            }
            line.SetWidth(thick, thick);
            line.SetColors(vo.color, vo.color);
            // Only the first two positions are set, which draws one segment from vo.from to vo.to.
            line.SetPosition(0, vo.from);
            line.SetPosition(1, vo.to);
        }
    }

    public void Clean()
    {
        if (!Application.isPlaying)
        {
            EgoTool.CleanChildren(parent);
        }
        else
        {
            foreach (var item in cacheLines)
            {
                if (item != null)
                    item.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Returns the first inactive, still-existing renderer in pool order, or null when all are in
    /// use.
    /// </summary>
    private LineRenderer GetCacheRender()
    {
        foreach (var item in cacheLines)
        {
            if (item != null && !item.gameObject.activeSelf)
                return item;
        }
        return null;
    }
}
