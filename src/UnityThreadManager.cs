/*
 * Runs queued callbacks from Update. UnityThreadDelegete objects are added to a list, and each
 * frame any marked finished has its callback run once and is removed. RunAction wraps an action in
 * an already-finished delegate, so it runs on the next Update.
 */
using System.Collections.Generic;

public class UnityThreadManager : BaseObject
{
    static UnityThreadManager instance;
    public static UnityThreadManager Instance
    {
        get
        {
            if (instance == null)
            {
                // Created on first access. OnAwake then keeps the object across scene loads.
                instance = new UnityEngine.GameObject("_UnityThreadManager_").AddComponent<UnityThreadManager>();
            }
            return instance;
        }
    }

    public static bool IsInit
    {
        // Checks the field directly, so it never creates the manager.
        get { return instance != null; }
    }

    List<UnityThreadDelegete> delegeteList = new List<UnityThreadDelegete>();

    protected override void OnAwake()
    {
        base.OnAwake();
        instance = this;
        UnityEngine.GameObject.DontDestroyOnLoad(gameObject);
    }

    public void Init()
    {
    }

    void Update()
    {
        for (int i = 0; i < delegeteList.Count; i++)
        {
            var del = delegeteList[i];
            if (del.isFinish)
            {
                // The callback runs before removal. Finished clears it first, so it runs once even
                // if the delegate is added again.
                del.Finished();
                delegeteList.Remove(del);
                // Stepping back keeps the next element from being skipped after the removal shifts
                // the list.
                i--;
            }
        }
    }

    public void AddThread(UnityThreadDelegete thread)
    {
        // Adding the same object twice is ignored.
        if (delegeteList.Contains(thread)) return;

        delegeteList.Add(thread);
    }

    public void AddImmediatelyThread(UnityThreadDelegete thread)
    {
        // Marked finished up front, so the next Update runs it.
        thread.isFinish = true;
        AddThread(thread);
    }

    public void RunAction(System.Action handle)
    {
        AddImmediatelyThread(new UnityThreadDelegete(handle));
    }

    public void RemoveThread(UnityThreadDelegete thread)
    {
        if (delegeteList.Contains(thread))
        {
            delegeteList.Remove(thread);
        }
    }
}

public class UnityThreadDelegete
{
    public bool isFinish = false;
    public System.Action finishHandle;

    public UnityThreadDelegete(System.Action finish)
    {
        finishHandle = finish;
    }

    public void Finished()
    {
        // The handle is cleared before it is invoked, so a nested or repeated Finished call does
        // nothing.
        var handle = finishHandle;
        finishHandle = null;
        if (handle != null)
        {
            handle();
        }
    }
}
