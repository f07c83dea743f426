/*
 * Static front end over SaveDataManager.Default for saving, loading and deleting named save slots.
 * Init attaches a description file and registers a SlotDescriptionData on it, which stores each
 * slot's info text and caches its icon. Every operation wraps the caller's callbacks: on success
 * it updates the description data where needed, raises OnSlotChangedHandle for saves and deletes,
 * then calls the matching static handler, then the caller's own handler; on failure it calls the
 * static handler and then the caller's.
 */
using UnityEngine;
using Prinebex;

/// <summary>
/// 存档槽管理器，用于管理存档槽的保存读取删除和改变事件等
/// </summary>
public static class SaveSlotManager
{
    #region 事件代理类
    public delegate void SlotHandle(string slotName);

    public delegate void ErrorHandle(string slotName, string reason);
    #endregion
    #region 事件定义
    /// <summary>
    /// Static delegate fields shared across the program; assigning one replaces earlier handlers.
    /// </summary>
    public static SlotHandle OnSlotChangedHandle;
    public static SlotHandle OnSlotSaveSuccessHandle;
    public static ErrorHandle OnSlotSaveFailHandle;
    public static SlotHandle OnSlotLoadSuccessHandle;
    public static ErrorHandle OnSlotLoadFailHandle;
    public static SlotHandle OnSlotDeleteSuccessHandle;
    public static ErrorHandle OnSlotDeleteFailHandle;
    #endregion

    #region 成员变量
    /// <summary>
    /// Non-null only after Init received a file, which IsEnable reports.
    /// </summary>
    private static BaseSaveData _slotDescriptionFile;
    private static SlotDescriptionData _slotDescriptionData;
    #endregion

    #region 属性定义
    public static SlotDescriptionData SlotDescriptionData
    {
        get { return _slotDescriptionData; }
    }

    public static bool IsEnable
    {
        get { return _slotDescriptionFile != null; }
    }
    #endregion

    #region 核心方法
    /// <summary>
    /// 初始化存档槽管理器
    /// </summary>
    public static void Init(BaseSaveData slotDescriptionFile)
    {
        // The previous file is disposed before it is replaced, so Init can be called again to
        // switch files.
        if (_slotDescriptionFile != null)
        {
            _slotDescriptionFile.Dispose();
        }
        _slotDescriptionFile = slotDescriptionFile;
        if (_slotDescriptionFile != null)
        {
            // Only created for a non-null file; passing null leaves _slotDescriptionData as it
            // was.
            _slotDescriptionData = new SlotDescriptionData();
            _slotDescriptionFile.RegisterSubData(_slotDescriptionData);
        }
    }

    /// <summary>
    /// 保存到存档槽
    /// </summary>
    public static void SaveSlot(string slotName, SlotParamData slotParamData, BaseSaveData.SuccessHandle successHandle, BaseSaveData.ErrorHandle failHandle)
    {
        SlotSaveParam param = null;
        // The icon is forwarded only when present; otherwise the save is sent with a null param.
        if (slotParamData != null && slotParamData.icon != null)
        {
            param = new SlotSaveParam();
            param.icon = slotParamData.icon;
        }
        // Callbacks use the slot name that SaveDataManager passes back, not slotName.
        SaveDataManager.Default.SaveSlot(slotName, param, delegate (string slot) {
            //保存描述数据
            if (slotParamData != null)
            {
                // Needs Init with a file beforehand, since this uses _slotDescriptionData; an
                // empty info is ignored by SaveSlotParam.
                _slotDescriptionData.SaveSlotParam(slot, slotParamData.info);
            }
            SlotChanged(slot);
            if (OnSlotSaveSuccessHandle != null)
            {
                OnSlotSaveSuccessHandle(slot);
            }
            if (successHandle != null)
            {
                successHandle(slot);
            }
        }, delegate (string slot, string reason) {
            if (OnSlotSaveFailHandle != null)
            {
                OnSlotSaveFailHandle(slot, reason);
            }
            if (failHandle != null)
            {
                failHandle(slot, reason);
            }
        });
    }
    /// <summary>
    /// 从存档槽加载
    /// </summary>
    public static void LoadSlot(string slotName, BaseSaveData.SuccessHandle successHandle, BaseSaveData.ErrorHandle failHandle)
    {
        // Loading changes no description data and raises no slot-changed event.
        SaveDataManager.Default.LoadSlot(slotName, delegate (string slot) {
            if (OnSlotLoadSuccessHandle != null)
            {
                OnSlotLoadSuccessHandle(slot);
            }
            if (successHandle != null)
            {
                successHandle(slot);
            }
        }, delegate (string slot, string reason) {
            if (OnSlotLoadFailHandle != null)
            {
                OnSlotLoadFailHandle(slot, reason);
            }
            if (failHandle != null)
            {
                failHandle(slot, reason);
            }
        });
    }

    /// <summary>
    /// 删除存档槽
    /// </summary>
    public static void DeleteSlot(string slotName, BaseSaveData.SuccessHandle successHandle, BaseSaveData.ErrorHandle failHandle) {
        SaveDataManager.Default.DeleteSlot(slotName, delegate (string slot) {
            // Also needs _slotDescriptionData from Init; slots with no info are skipped by
            // DeleteSlotParam.
            _slotDescriptionData.DeleteSlotParam(slot);
            SlotChanged(slot);
            if (OnSlotDeleteSuccessHandle != null)
            {
                OnSlotDeleteSuccessHandle(slot);
            }
            if (successHandle != null)
            {
                successHandle(slot);
            }
        }, delegate (string slot, string reason) {
            if (OnSlotDeleteFailHandle != null)
            {
                OnSlotDeleteFailHandle(slot, reason);
            }
            if (failHandle != null)
            {
                failHandle(slot, reason);
            }
        });
    }
    #endregion
    #region 事件分发
    private static void SlotChanged(string slotName) {
        if (OnSlotChangedHandle != null) {
            OnSlotChangedHandle(slotName);
        }
    }
    #endregion
    #region 存档槽查询
    /// <summary>
    /// 是否存在存档槽
    /// </summary>
    public static bool HasSlot(string slotName) {
        // Asks SaveDataManager directly, so a slot saved without info still counts even though
        // SlotDescriptionData has no entry for it.
        return SaveDataManager.Default.HasSlot(slotName);
    }
    #endregion
}
