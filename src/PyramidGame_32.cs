/*
 * Turns press length into a dot or dash. Down records the time and plays "on_mini", switching to
 * "on" after one second. Up pushes "." for a press under one second and "-" otherwise to the
 * ListDynamicObject.
 */
using UnityEngine;

public class PyramidGame_32 : MonoBehaviour
{
    public ListDynamicObject dynamicObject;
    public SpineEvent spineEvent;
    public float lastTime;

    public void Down()
    {
        lastTime = Time.time;
        spineEvent.Play("on_mini");
        CancelInvoke("ChangeToLenght");
        Invoke("ChangeToLenght", 1);
    }

    public void ChangeToLenght()
    {
        spineEvent.Play("on");
    }

    public void Up()
    {
        // For example, with a press at 10.0, releasing at 10.6 gives "." and releasing at 11.2
        // gives "-".
        if (lastTime + 1 > Time.time)
        {
            dynamicObject.PustDynamicCondition(".");
        }
        else
        {
            dynamicObject.PustDynamicCondition("-");
        }
        // Cancels the pending switch so a short press never shows "on".
        CancelInvoke("ChangeToLenght");
    }
}
