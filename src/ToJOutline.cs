/*
 * Outline effect built on Shadow. ModifyMesh copies the vertex stream four times at the diagonal
 * offsets (±x, ±y) of effectDistance, tinted with effectColor and placed ahead of the original
 * vertices, then rebuilds the mesh from the result.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Linq;

[AddComponentMenu("UI/ToJ Effects/ToJ Outline", 15)]
public class ToJOutline : Shadow
{ 
    //在Text组件上添加该组件，即可实现文本描边效果
    //要修改文本描边颜色只需修改Shadow的颜色为自己所想要的颜色即可


    protected ToJOutline()
    {
    }

    public override void ModifyMesh(VertexHelper vh)
    {
        if (!this.IsActive())
        {
            return;
        }
        
        List<UIVertex> verts = new List<UIVertex>();
        vh.GetUIVertexStream(verts);

        var vertexCount = verts.Count;
        var neededCpacity = verts.Count * 5;

        // 后续操作任然会向这个列表中添加4倍数量的UIVertex
        // 如果这个列表的容量不够，那么在调用List.Add的时候List内部就会去重新分配容量

        if (verts.Capacity < neededCpacity) verts.Capacity = neededCpacity;

        var start = 0;
        var end = verts.Count;
        // Each pass offsets and tints the vertices in [start, end) and appends untouched copies.
        // With N vertices the list grows to 2N, 3N, 4N and 5N, and the originals end up last in
        // the stream.
        ApplyShadowZeroAlloc(verts, effectColor, start, verts.Count, effectDistance.x, effectDistance.y);

        start = end;
        end = verts.Count;
        ApplyShadowZeroAlloc(verts, effectColor, start, verts.Count, effectDistance.x, -effectDistance.y);

        start = end;
        end = verts.Count;
        ApplyShadowZeroAlloc(verts, effectColor, start, verts.Count, -effectDistance.x, effectDistance.y);

        start = end;
        end = verts.Count;
        ApplyShadowZeroAlloc(verts, effectColor, start, verts.Count, -effectDistance.x, -effectDistance.y);

        var text = GetComponent<UnityEngine.UI.Text>();

        if (text != null && text.material.shader == Shader.Find("Text Effects/Fancy Text"))
        {
            // When the text uses the named shader, only the 4N outline vertices get their uv1
            // zeroed, and the glyph vertices keep theirs.
            for (int i = 0; i < verts.Count - vertexCount; i++)
            {
                var vert = verts[i];
                vert.uv1 = new Vector2(0, 0);
                verts[i] = vert;
            }
        }

        vh.Clear();
        vh.AddUIVertexTriangleStream(verts);
    }
}
