/*
 * Runs a visual effect and reports when it ends. PlayEffect stores the completion callback and
 * starts the subclass. The subclass calls Finished, which runs OnFinishHandle and then that
 * callback.
 */
using UnityEngine;

public abstract class BaseEgoEffect: BaseObject
{
    System.Action finishHandle;

    public void PlayEffect(System.Action finishHandle)
    {
        this.finishHandle = finishHandle;
        OnPlayHandle();
    }

    protected void Finished()
    {
        OnFinishHandle();
        if (finishHandle != null)
        {
            finishHandle();
        }
    }

    public void CleanEffect()
    {
        // The callback is dropped before stopping, so a later Finished call never reaches the
        // previous caller.
        finishHandle = null;
        StopEffect();
    }

    public void StopEffect()
    {
        OnStopHandle();
    }

    protected abstract void OnPlayHandle();

    protected abstract void OnStopHandle();

    protected virtual void OnFinishHandle()
    {

    }
}
