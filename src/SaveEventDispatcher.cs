/*
 * Relays the save, load and delete callbacks of one registered BaseSaveData to public delegates
 * that take no slot name: success delegates get no arguments and error delegates get only the
 * reason. Internal_Register swaps the watched object by unsubscribing the old one before
 * subscribing the new one. Each relay checks its delegate for null first, so unassigned handlers
 * are skipped.
 */
using UnityEngine;
using Prinebex;

/// <summary>
/// 存档事件派发类，用于派发各种存档事件
/// </summary>
public class SaveEventDispatcher
{
    #region 事件定义
    /// <summary>
    /// Raised by the load success callback, not by saving.
    /// </summary>
    public SuccessHandle OnReloadHandle = null;
    public ErrorHandle OnLoadFailHandle = null;
    public SuccessHandle OnSavingHandle = null;
    public SuccessHandle OnSaveEndHandle = null;
    public SuccessHandle OnSaveSuccessHandle = null;
    public ErrorHandle OnSaveFailHandle = null;
    public SuccessHandle OnDeleteSuccessHandle = null;
    public ErrorHandle OnDeleteErrorHandle = null;
    #endregion
    #region 成员变量
    /// <summary>
    /// The only watched object; its listeners must be removed before it is replaced, or it would
    /// keep calling this dispatcher.
    /// </summary>
    private BaseSaveData _saveData;
    #endregion

    #region 核心方法
    /// <summary>
    /// 注册数据对象，并监听对象的存档事件
    /// </summary>
    internal void Internal_Register(BaseSaveData saveData)
    {
        // Registering the same object again removes and then re-adds the handlers, leaving one
        // subscription each; registering null only detaches the previous object.
        if (_saveData != null)
        {
            RemoveListener(_saveData);
        }
        _saveData = saveData;
        AddListener(_saveData);
    }

    /// <summary>
    /// 添加对存档对象的监听
    /// </summary>
    private void AddListener(BaseSaveData saveData)
    {
        // Every handler added here has a matching removal in RemoveListener, so the two lists must
        // change together.
        if (saveData == null) return;
        saveData.OnSavingHandle += OnSaving;
        saveData.OnSaveEndHandle += OnSaveEnd;
        saveData.OnSaveSuccessHandle += OnSaveSuccess;
        saveData.OnSaveErrorHandle += OnSaveError;
        saveData.OnDeleteSuccessHandle += OnDeleteSuccess;
        saveData.OnDeleteErrorHandle += OnDeleteError;
        saveData.OnLoadSuccessHandle += OnLoadSuccess;
        saveData.OnLoadErrorHandle += OnLoadError;
    }

    /// <summary>
    /// 移除对存档对象的监听
    /// </summary>
    private void RemoveListener(BaseSaveData saveData)
    {
        if (saveData == null) return;
        saveData.OnSavingHandle -= OnSaving;
        saveData.OnSaveEndHandle -= OnSaveEnd;
        saveData.OnSaveSuccessHandle -= OnSaveSuccess;
        saveData.OnSaveErrorHandle -= OnSaveError;
        saveData.OnDeleteSuccessHandle -= OnDeleteSuccess;
        saveData.OnDeleteErrorHandle -= OnDeleteError;
        saveData.OnLoadSuccessHandle -= OnLoadSuccess;
        saveData.OnLoadErrorHandle -= OnLoadError;
    }
    #endregion

    #region 事件监听回调
    private void OnDeleteSuccess(string slotname)
    {
        if (OnDeleteSuccessHandle != null)
        {
            OnDeleteSuccessHandle();
        }
    }

    /// <summary>
    /// The slot name is dropped, and only the reason reaches OnDeleteErrorHandle.
    /// </summary>
    private void OnDeleteError(string slotname, string reason)
    {
        if (OnDeleteErrorHandle != null)
        {
            OnDeleteErrorHandle(reason);
        }
    }

    private void OnSaveSuccess(string slotname)
    {
        if (OnSaveSuccessHandle != null)
        {
            OnSaveSuccessHandle();
        }
    }

    /// <summary>
    /// Save errors are forwarded to OnSaveFailHandle.
    /// </summary>
    private void OnSaveError(string slotname, string reason)
    {
        if (OnSaveFailHandle != null)
        {
            OnSaveFailHandle(reason);
        }
    }

    private void OnSaving(string slotname)
    {
        if (OnSavingHandle != null)
        {
            OnSavingHandle();
        }
    }

    private void OnSaveEnd(string slotname)
    {
        if (OnSaveEndHandle != null)
        {
            OnSaveEndHandle();
        }
    }

    private void OnLoadSuccess(string slotname)
    {
        if (OnReloadHandle != null)
        {
            OnReloadHandle();
        }
    }

    private void OnLoadError(string slotname, string reason)
    {
        if (OnLoadFailHandle != null)
        {
            OnLoadFailHandle(reason);
        }
    }
    #endregion

    #region 事件代理类
    /// <summary>
    /// These delegates are plain fields, not events, so assigning one replaces any handler set
    /// before, while += combines handlers.
    /// </summary>
    public delegate void SuccessHandle();

    public delegate void ErrorHandle(string reason);
    #endregion
}
