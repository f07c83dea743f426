/*
 * After turn on, waits delay seconds, or a random time between delayMin and delayMax, then fires
 * its triggers; turning off or disabling cancels a pending wait.
 */
using UnityEngine;

/// <summary>
/// 一个等待触发的机制,等待一段时间后再出发一个或一组触发器
/// </summary>
public class WaitTrigger : TriggerObject {
    public float delay = 1f;
    public bool randomWait = false;
    public float delayMin = 1.0f;
    public float delayMax = 2f;

	public TriggerObject[] triggers;

    protected override void TurnOnHandle()
    {
        base.TurnOnHandle();
        // A new turn on restarts the wait, which comes after any turnOnDelay: turnOnDelay 0.5 and
        // delay 1 fire after 1.5 seconds.
        CancelInvoke("DoTrigger");
        float time = delay;
        if (randomWait) time = Random.Range(delayMin, delayMax);
        Invoke("DoTrigger", time);
    }

    private void DoTrigger() {
        EgoTool.TurnTriggers(triggers, true);
    }

    protected override void TurnOffHandle()
    {
        base.TurnOffHandle();
        CancelInvoke("DoTrigger");
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        CancelInvoke("DoTrigger");
    }
}
