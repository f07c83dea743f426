/*
 * Runs a lights-out style puzzle on a graph of CC34_PointItem nodes joined by CC34_PointLink
 * lines. OnStart builds the links, numbers the nodes and computes their centre. Each click toggles
 * the clicked node and its neighbours and sends a pull ripple through the graph. When every node
 * is lit, the object goes to "act_Start" and the nodes glide to targetsPoint. Five seconds later
 * the end animations play and the condition becomes "act". While in "empty" or "act_Start", Update
 * also bobs every node.
 */
using System.Collections.Generic;
using UnityEngine;

public class CC34_Boat : DynamicObject
{
    public CC34_BoatLinkContainer container;
    public List<CC34_PointItem> cc34PointItems;
    public List<CC34_PointLinkData> linkDatas;
    public List<Transform> targetsPoint;


    protected override void OnStart()
    {
        base.OnStart();
        // Links must exist before any click, since ReverseIsShine and Pull walk each node's
        // linkObjects, which CC34_PointLink.Link fills.
        container.SetDatas(linkDatas);
        for (int i = 0; i < cc34PointItems.Count; i++)
        {
            // PointIndex follows list order; OnClick uses it, and so does the index into
            // targetsPoint.
            cc34PointItems[i].PointIndex = i;
            cc34PointItems[i].OnClick = OnClick;
            cc34PointItems[i].UpdatePointColor();
        }

        foreach (var item in cc34PointItems)
        {
            centerPoint += item.Position;
        }
        // centerPoint is the average node position and serves as the origin of the outward push in
        // OnClick.
        centerPoint /= cc34PointItems.Count;

    }

    void OnClick(int index)
    {
        // Clicks are ignored once the unlock has begun or whenever the condition has left "empty".
        if (isPlayUnlock || condition != "empty")
        {
            return;
        }
        cc34PointItems[index].ReverseIsShine();
        // The clicked node is pushed away from the centre; Pull divides the vector by 8, so the
        // offset is 1.25 units.
        cc34PointItems[index].Pull((cc34PointItems[index].Position - centerPoint).normalized * 10);

        // Pull sets a guard flag on every node it reaches, and clearing them all lets the next
        // click ripple again.
        foreach (var item in cc34PointItems)
        {
            item.RePull();
        }

        CheckGameUnlock();
    }

    void CheckGameUnlock()
    {
        var allComlete = true;
        foreach (var item in cc34PointItems)
        {
            if (!item.isShine)
            {
                allComlete = false;
                break;
            }
        }

        if (allComlete)
        {
            UnlockGame();
        }
    }

    public void UnlockGame()
    {
        // isPlayUnlock blocks further clicks and turns on the glide in Update.
        isPlayUnlock = true;
        SetCondition("act_Start");
        Invoke("GameEnd", 5);
    }

    void GameEnd()
    {
        foreach (var item in container.Objects)
        {
            item.PlayEndAnimation();
        }

        foreach (var item in cc34PointItems)
        {
            item.PlayEndAnimation();
        }
        SetCondition("act");
    }

    public void UpdatePointColor()
    {
        for (int i = 0; i < cc34PointItems.Count; i++)
        {
            cc34PointItems[i].UpdatePointColor();
        }
    }


    bool isPlayUnlock;
    public Vector3 centerPoint;

    private void Update()
    {
        if (condition != "empty" && condition != "act_Start")
        {
            return;
        }

        if (isPlayUnlock)
        {
            for (int i = 0; i < cc34PointItems.Count; i++)
            {
                // Lerp with Time.deltaTime covers a fraction of the remaining distance each frame,
                // so nodes ease in without overshooting; targetsPoint needs one entry per node.
                cc34PointItems[i].transform.position = Vector3.Lerp(cc34PointItems[i].transform.position, targetsPoint[i].position, Time.deltaTime);
            }
        }

        //轻微的漂移
        for (int i = 0; i < cc34PointItems.Count; i++)
        {
            // The phase term i staggers the nodes' bobbing, with an amplitude of 0.25 units and a
            // period of about 3.14 seconds.
            cc34PointItems[i].SetOffsetEffect(Mathf.Sin(Time.time * 2 + i) * 0.25f * Vector3.up);
        }
    }
    protected override void OnGizmosHandle()
    {
        base.OnGizmosHandle();
    }
}
