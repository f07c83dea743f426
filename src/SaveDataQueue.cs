/*
 * Loads queued save stores one at a time in the order they were added and reports once: success
 * after the last load succeeds, or failure with the reason on the first failed load, which
 * discards the rest. StartLoad is ignored while a run is in progress. Each load callback keeps the
 * run number it started with, and Destroy bumps that number so callbacks from an abandoned run are
 * dropped.
 */
using System.Collections.Generic;
using Prinebex;

public class SaveDataQueue
{
    public delegate void SuccessHandle();
    public delegate void ErrorHandle(string reason);

    private bool _isBusy = false;
    private int _run = 0;
    private SuccessHandle _successHandle;
    private ErrorHandle _failHandle;

    private List<BaseSaveData> _cacheDatas = new List<BaseSaveData>();

    #region 操作
    ///<summary>
    /// 添加任务
    ///</summary>
    public void Add(BaseSaveData saveData)
    {
        _cacheDatas.Add(saveData);
    }

    ///<summary>
    /// 开始队列
    ///</summary>
    public void StartLoad(SuccessHandle successHandle, ErrorHandle failHandle)
    {
        if (_isBusy)
        {
            return;
        }

        _isBusy = true;
        _successHandle = successHandle;
        _failHandle = failHandle;

        Next();
    }

    public void Destroy()
    {
        if (_isBusy)
        {
            // The load still in flight then reaches neither these handlers nor a later run.
            _run++;
            Stop();
        }
    }

    private void Next()
    {
        if (_cacheDatas.Count > 0)
        {
            BaseSaveData saveData = _cacheDatas[0];
            _cacheDatas.RemoveAt(0);

            int run = _run;
            saveData.LoadData(delegate (string slotname) {
                if (run == _run) LoadSuccess(slotname);
            }, delegate (string slotname, string reason) {
                if (run == _run) LoadFail(slotname, reason);
            });
        }
        else
        {
            // Stop runs before the success handler, so the handler can queue more stores and call
            // StartLoad again; an empty queue succeeds at once.
            Stop();

            if (_successHandle != null)
            {
                _successHandle();
            }
        }
    }

    private void Stop()
    {
        _cacheDatas.Clear();

        _isBusy = false;
    }
    #endregion

    #region Load回调处理
    private void LoadSuccess(string slotname)
    {
        Next();
    }

    private void LoadFail(string slotname, string reason)
    {
        Stop();

        if (_failHandle != null)
        {
            _failHandle(reason);
        }
    }
    #endregion
}
