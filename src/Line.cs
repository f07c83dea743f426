/*
 * A drawn stroke kept as a LineRenderer with a matching EdgeCollider2D. Erase runs a coroutine
 * that spreads its work over several frames. It finds the point nearest the eraser, subdivides the
 * nearby segments, drops the points inside the eraser and splits the rest into new Line copies.
 * The callback receives the surviving pieces, or this line alone when nothing was cut.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Line : MonoBehaviour
{
    /// <summary>
    /// 绘制线段渲染
    /// </summary>
    public LineRenderer lineRenderer;
    public EdgeCollider2D edgeCollider;

    internal void SetPositions(Vector3[] posiList)
    {
        lineRenderer.positionCount = posiList.Length;
        lineRenderer.SetPositions(posiList);
        // The collider is 2D, so each point loses its z when it becomes a Vector2.
        List<Vector2> positions = new List<Vector2>();
        foreach (var item in posiList)
        {
            positions.Add(item);
        }
        edgeCollider.points = positions.ToArray();
    }

    private void OnDrawGizmos()
    {
        Vector3[] posiList = new Vector3[lineRenderer.positionCount];
        lineRenderer.GetPositions(posiList);
        foreach (var item in posiList)
        {
            Gizmos.color = Color.blue;
            Gizmos.DrawWireSphere(item, 1);
        }
    }

    public Color Color
    {
        get { return lineRenderer.startColor; }
        set
        {
            lineRenderer.endColor = lineRenderer.startColor = value;
        }
    }



    public void Erase(Vector3 posi, float size, System.Action<List<Line>> cutting)
    {
        StartCoroutine(StartErase(posi, size, cutting));
    }

    IEnumerator StartErase(Vector3 posi, float size, System.Action<List<Line>> cutting)
    {
        List<Line> lines = new List<Line>();
        Vector3[] posiList = new Vector3[lineRenderer.positionCount];
        lineRenderer.GetPositions(posiList);

        List<Vector3> pointList = new List<Vector3>(posiList);
        yield return null;
        //查找有效起始点
        int minIndex = 0;
        // Finds the point nearest the eraser; ties keep the earlier index.
        for (int i = 1; i < pointList.Count; i++)
        {
            if ((posi - pointList[i]).magnitude < (posi - pointList[minIndex]).magnitude)
            {
                minIndex = i;
            }
        }
        yield return null;
        //锯齿化点
        var index = 0;
        List<Vector3> deletePoints = new List<Vector3>();//保存差值得到的点，用于擦除结束时删除
        // Starts with the segments on either side of the nearest point. A segment longer than
        // size/3 gets a midpoint; i-- rechecks the shortened half and index++ widens the range by
        // one. Example: with size 3, a segment of length 2 gives 6 > 3, so a midpoint is added.
        // Each half is 1 long, 3 > 3 fails, and the pass moves on.
        for (int i = minIndex - 1; i < minIndex + index + 1; i++)
        {
            if (i < 0)
            {
                i = 0;
            }
            if (i > pointList.Count - 1)
            {
                i = pointList.Count - 1;
            }
            if (i < pointList.Count - 1)
            {
                var item1 = pointList[i];
                var item2 = pointList[i + 1];
                if ((item1 - item2).magnitude * 3 > size)
                {
                    var item3 = Vector3.Lerp(item1, item2, 0.5f);
                    deletePoints.Add(item3);
                    pointList.Insert(i + 1, item3);
                    index++;
                    i--;
                }
            }
        }
        yield return null;
        //判断删除的点是否在边界内
        deletePoints.RemoveAll(item =>
        {
            if ((item - posi).magnitude < size * 2)
            {
                return true;
            }
            return false;
        });
        foreach (var item in deletePoints)
        {
            pointList.RemoveAll(i =>
            {
                return i == item;
            });
        }

        List<int> cutIndices;
        cutIndices = new List<int>();
        // Points inside the eraser radius are left out of every piece.
        for (int i = 0; i < pointList.Count; i++)
        {
            if ((pointList[i] - posi).magnitude < size)
            {
                cutIndices.Add(i);
            }
        }

        // The piece before the first cut point and the piece after the last cut point are each kept
        // if they have at least 3 points. An empty cutIndices throws at cutIndices[0], and the catch
        // leaves no new pieces.
        try
        {
            if (cutIndices[0] > 2)
            {
                CreateLine(lines).SetPositions(pointList.GetRange(0, cutIndices[0]).ToArray());
            }
            if (cutIndices[cutIndices.Count - 1] < pointList.Count - 3)
            {
                // Example: 10 points cut at indices 4 and 5 give a first piece of points 0-3 and a
                // second of points 6-9.
                CreateLine(lines).SetPositions(pointList.GetRange(cutIndices[cutIndices.Count - 1] + 1, pointList.Count - cutIndices[cutIndices.Count - 1] - 1).ToArray());
            }
        }
        catch (System.Exception)
        {

        }

        if (cutIndices.Count > 0)
        {
            // When anything was cut, the original is removed and only the new pieces are returned.
            // Destroy takes effect after the current frame, so the calls below still run.
            Destroy(gameObject);
        }
        else
        {
            lines.Add(this);
        }

        SetPositions(pointList.ToArray());
        cutting(lines);
    }

    Line CreateLine(List<Line> lines)
    {
        Line line = Instantiate(this, transform.parent);
        lines.Add(line);
        // The clone keeps this line's z, so the pieces sit at the same depth.
        line.transform.position = new Vector3(line.transform.position.x, line.transform.position.y, transform.position.z);
        return line;
    }
}
