/*
 * Keeps each save slot's info text in a dictionary that is stored as JSON under one key of the
 * owning save data, and caches each slot's SlotSaveParam loaded through the owner. The dictionary
 * is read after every load and written before every save; adding or deleting an entry also calls
 * SaveNow at once.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 描述存档文件的本地数据
/// </summary>
public class SlotDescriptionData : SubSaveData {
    /// <summary>
    /// 本地存档的槽信息数据
    /// </summary>
    private Dictionary<string, string> _slotDatas;
    /// <summary>
    /// 缓存本地存档槽保存数据
    /// </summary>
    private Dictionary<string, SlotSaveParam> _cacheSlotSaveParams;
    /// <summary>
    /// 本地存档的槽信息数据的Key
    /// </summary>
    private const string SLOT_DESCRIPTION_KEY = "SlotDescription";

    protected override void OnLoadAfterHandle(string slotName) {
        base.OnLoadAfterHandle(slotName);
        //加载所有存档槽信息
        _slotDatas = FromJson<Dictionary<string, string>>(Owner.GetString(SLOT_DESCRIPTION_KEY, ""));
        if (_slotDatas == null)
        {
            _slotDatas = new Dictionary<string, string>();
        }
        CacheSlotSaveParams();
    }
    protected override void OnSaveBeforeHandle(string slotName) {
        base.OnSaveBeforeHandle(slotName);
        // Writes nothing while no dictionary exists, so the stored value is left untouched.
        if (_slotDatas != null) {
            Owner.SetString(SLOT_DESCRIPTION_KEY, ToJson(_slotDatas));
        }
    }

    public void SaveSlotParam(string slotName, string info) {
        // Null or empty info is ignored, so such a slot gets no entry.
        if (string.IsNullOrEmpty(info)) return;
        if (_slotDatas == null)
        {
            _slotDatas = new Dictionary<string, string>();
        }
        if (_slotDatas.ContainsKey(slotName))
        {
            _slotDatas[slotName] = info;
        }
        else {
            _slotDatas.Add(slotName, info);
        }
        // Refreshes this slot's cached icon before SaveNow persists the dictionary.
        ReloadSlotParam(slotName);
        SaveNow();
    }

    public void DeleteSlotParam(string slotName)
    {
        // Removes the entry from both dictionaries; a slot without info returns without saving.
        if (!HasSlotParam(slotName)) return;
        _slotDatas.Remove(slotName);
        if (_cacheSlotSaveParams != null && _cacheSlotSaveParams.ContainsKey(slotName))
        {
            _cacheSlotSaveParams.Remove(slotName);
        }
        SaveNow();
    }

    private void CacheSlotSaveParams()
    {
        if (_slotDatas == null) return;
        // Clearing first drops cache entries for slots that are no longer listed.
        if (_cacheSlotSaveParams != null) {
            _cacheSlotSaveParams.Clear();
        }
        foreach (var item in _slotDatas){
            ReloadSlotParam(item.Key);
        }
    }

    public void ReloadSlotParam(string slotName)
    {
        if (!HasSlotParam(slotName)) return;
        SlotSaveParam param = Owner.Internal_LoadSlotSaveParam(slotName);
        // A null param leaves any existing cache entry for the slot in place.
        if (param == null) return;
        if (_cacheSlotSaveParams == null)
        {
            _cacheSlotSaveParams = new Dictionary<string, SlotSaveParam>();
        }
        if (_cacheSlotSaveParams.ContainsKey(slotName))
        {
            _cacheSlotSaveParams[slotName] = param;
        }
        else
        {
            _cacheSlotSaveParams.Add(slotName, param);
        }
    }

    private SlotSaveParam GetSlotSaveParam(string slotName)
    {
        if (_cacheSlotSaveParams == null) return null;
        if (_cacheSlotSaveParams.ContainsKey(slotName)) {
            return _cacheSlotSaveParams[slotName];
        }
        return null;
    }

    public SlotParamData GetSlotParamData(string slotName) {
        // Returns null for slots without info; otherwise the icon comes from the cache, or is null
        // if not cached, and the info comes from the dictionary.
        if (!HasSlotParam(slotName)) return null;
        SlotParamData paramData = new SlotParamData();
        SlotSaveParam saveParam = GetSlotSaveParam(slotName);
        if (saveParam != null) {
            paramData.icon = saveParam.icon;
        }
        paramData.info = GetSlotParam(slotName);
        return paramData;
    }

    public string GetSlotParam(string slotName) {
        if (_slotDatas != null && _slotDatas.ContainsKey(slotName)) {
            return _slotDatas[slotName];
        }
        return "";
    }

    public bool HasSlotParam(string slotName)
    {
        if (_slotDatas == null) return false;
        if (!_slotDatas.ContainsKey(slotName)) return false;
        return true;
    }

    public int ExistSlotCount {
        get {
            // Returns 0 before any data is loaded or added.
            if (_slotDatas == null) return 0;
            return _slotDatas.Count;
        }
    }
}
