/*
 * Defines a key-value save store that subclasses back with real storage, and adds per-user key
 * prefixes, load and save state tracking, and callback delivery. Callers load through LoadData or
 * LoadSlot, and the subclass reports back through LoadDataSuccess or LoadDataFail. Saves go
 * through SaveDataNow or SaveSlot, and the subclass ends them with SaveSuccess or SaveFail.
 * Registered ISubSaveData objects get hooks around each save that starts and are notified after
 * each successful load. _isLoading and _isSaving make up the IsBusy gate, and each stays set until
 * the subclass reports the matching outcome.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Prinebex
{
    public abstract class BaseSaveData : IDisposable
    {
        public delegate void ErrorHandle(string slotName, string reason);

        public delegate void SuccessHandle(string slotName);

        /// <summary>
        /// The public events fire for every outcome of their kind, slot or not, while the private
        /// handlers below belong to a single request.
        /// </summary>
        public SuccessHandle OnSavingHandle;

        public SuccessHandle OnSaveEndHandle;

        public SuccessHandle OnSaveSuccessHandle;

        public ErrorHandle OnSaveErrorHandle;

        public SuccessHandle OnLoadSuccessHandle;

        public ErrorHandle OnLoadErrorHandle;

        public SuccessHandle OnDeleteSuccessHandle;

        public ErrorHandle OnDeleteErrorHandle;

        private BaseSaveSetting _saveSetting;

        /// <summary>
        /// Hold the caller's handlers for the load in progress; they are cleared when that load
        /// ends either way.
        /// </summary>
        private SuccessHandle _successHandle;

        private ErrorHandle _failHandle;

        private SuccessHandle _slotSaveSuccessHandle;

        private ErrorHandle _slotSaveFailHandle;

        private SuccessHandle _deleteSuccessHandle;

        private ErrorHandle _deleteFailHandle;

        /// <summary>
        /// Set by the first successful load and never cleared afterwards; RegisterSubData reads it
        /// to replay a load for sub data registered late.
        /// </summary>
        private bool _hasDataPrepared;

        private List<ISubSaveData> _subSaveDatas;

        private bool _isLoading;

        private bool _isSaving;

        private string _userId = "";

        public string UserId => _userId;

        public bool HasDataPrepared => _hasDataPrepared;

        /// <summary>
        /// False when no sub data is registered; otherwise true as soon as one of them reports
        /// IsDirty.
        /// </summary>
        protected bool IsSubDataDirty
        {
            get
            {
                bool result = false;
                if (_subSaveDatas != null)
                {
                    for (int i = 0; i < _subSaveDatas.Count; i++)
                    {
                        if (_subSaveDatas[i].IsDirty)
                        {
                            result = true;
                            break;
                        }
                    }
                }
                return result;
            }
        }

        public BaseSaveSetting Setting => _saveSetting;

        public bool IsSaving => _isSaving;

        /// <summary>
        /// True from the start of a load or save until the subclass reports its outcome;
        /// SaveDataNow and SaveSlot refuse to start while it holds.
        /// </summary>
        public bool IsBusy
        {
            get
            {
                if (_isLoading)
                {
                    return true;
                }
                if (IsSaving)
                {
                    return true;
                }
                return false;
            }
        }

        protected abstract void SetData(string key, string value);

        protected abstract void SetData(string key, float value);

        protected abstract void SetData(string key, int value);

        protected abstract string GetData(string key, string defaultValue = "");

        protected abstract float GetData(string key, float defaultValue = 0f);

        protected abstract int GetData(string key, int defaultValue = 0);

        protected abstract bool HasData(string key);

        protected abstract void DeleteData(string key);

        protected abstract void DeleteAllData();

        protected abstract void OnDeleteSaveFileHandle();

        protected abstract void OnLoadDataHandle(string slotName);

        protected abstract void OnSaveDataNowHandle(string slotName, SlotSaveParam saveParam);

        protected abstract void OnDeleteSlotHandle(string slotName);

        protected abstract bool OnHasSlotHandle(string slotName);

        protected abstract bool IsSupportSlot();

        /// <summary>
        /// A null setting is replaced with defaults, so LogInfo and LogError can read _saveSetting
        /// without a null check.
        /// </summary>
        public BaseSaveData(string userId, BaseSaveSetting setting = null)
        {
            if (setting == null)
            {
                setting = new BaseSaveSetting();
            }
            _saveSetting = setting;
            _userId = userId;
            // OnInitHandle is virtual and runs before any derived constructor body, so an override
            // sees only base fields and derived field initializers.
            OnInitHandle();
        }

        /// <summary>
        /// Registered sub data is dropped without any call to it before OnDestroyHandle runs.
        /// </summary>
        public void Dispose()
        {
            if (_subSaveDatas != null)
            {
                _subSaveDatas.Clear();
            }
            OnDestroyHandle();
        }

        public void RegisterSubData(ISubSaveData subData)
        {
            if (_subSaveDatas == null)
            {
                _subSaveDatas = new List<ISubSaveData>();
            }
            // A sub data already in the list is ignored, so each one is initialized once.
            if (!_subSaveDatas.Contains(subData))
            {
                subData.Internal_Init(this);
                _subSaveDatas.Add(subData);
                // If a load has already finished, the new sub data gets a load-after call with a
                // null slot right away, so it catches up without waiting for another load.
                if (_hasDataPrepared)
                {
                    subData.Internal_LoadDataAfter(null);
                }
            }
        }

        /// <summary>
        /// Removing an object that was never registered, or calling this before any registration,
        /// does nothing.
        /// </summary>
        public void UnRegisterSubData(SubSaveData subData)
        {
            if (_subSaveDatas != null && _subSaveDatas.Contains(subData))
            {
                _subSaveDatas.Remove(subData);
            }
        }

        public void LoadData(SuccessHandle successHandle, ErrorHandle failHandle)
        {
            // A null slot name means the main save rather than a slot.
            LoadData(null, successHandle, failHandle);
        }

        public void SaveDataNow()
        {
            // If a load or save is in progress, nothing happens and no callback fires.
            SaveDataNow(null, null);
        }

        private void LoadData(string slotName, SuccessHandle successHandle, ErrorHandle failHandle)
        {
            // No busy check here: a second load replaces the stored handlers, so only the last
            // caller's handlers run.
            _isLoading = true;
            _successHandle = successHandle;
            _failHandle = failHandle;
            // The subclass must end with LoadDataSuccess or LoadDataFail, otherwise IsBusy stays
            // true and every save is refused.
            OnLoadDataHandle(slotName);
        }

        private void SaveDataNow(string slotName, SlotSaveParam saveParam)
        {
            if (!IsBusy)
            {
                // Saving sets _isSaving first, so a sub data hook that calls SaveDataNow is
                // refused by IsBusy.
                Saving(slotName);
                if (_subSaveDatas != null)
                {
                    _subSaveDatas.ForEach(delegate (ISubSaveData data)
                    {
                        // Before-hooks let each sub data write its values into the store before
                        // the subclass writes the store out.
                        data.Internal_SaveDataBefore(slotName);
                    });
                }
                OnSaveDataNowHandle(slotName, saveParam);
                if (_subSaveDatas != null)
                {
                    _subSaveDatas.ForEach(delegate (ISubSaveData data)
                    {
                        // After-hooks run as soon as OnSaveDataNowHandle returns, which can be
                        // before an asynchronous save reports SaveSuccess or SaveFail.
                        data.Internal_SaveDataAfter(slotName);
                    });
                }
            }
        }

        public void DeleteSaveFile()
        {
            OnDeleteSaveFileHandle();
        }

        /// <summary>
        /// Slot callbacks stay stored until replaced. They fire only from SaveSuccess or SaveFail
        /// with a non-empty slot name. A module without slot support logs and returns with no
        /// callback. While a load or save runs, the new save is refused through its own fail
        /// handler and the stored callbacks stay for the running one.
        /// </summary>
        public void SaveSlot(string slotName, SlotSaveParam saveParam, SuccessHandle successHandle, ErrorHandle failHandle)
        {
            if (!IsSupportSlot())
            {
                Debug.LogError("该存档模块不支持槽!");
                return;
            }
            if (IsBusy)
            {
                if (failHandle != null)
                {
                    failHandle(slotName, "存档正忙");
                }
                return;
            }
            _slotSaveSuccessHandle = successHandle;
            _slotSaveFailHandle = failHandle;
            SaveDataNow(slotName, saveParam);
        }

        public void LoadSlot(string slotName, SuccessHandle successHandle, ErrorHandle failHandle)
        {
            if (!IsSupportSlot())
            {
                // An unsupported slot is only logged; neither handler is called and no load
                // starts.
                Debug.LogError("该存档模块不支持槽!");
            }
            else
            {
                LoadData(slotName, successHandle, failHandle);
            }
        }

        public void DeleteSlot(string slotName, SuccessHandle successHandle, ErrorHandle failHandle)
        {
            // There is no slot-support or busy check. These handlers replace those of any earlier
            // delete and are not cleared after use, so they fire again on later DeleteSuccess or
            // DeleteFail calls until replaced.
            _deleteSuccessHandle = successHandle;
            _deleteFailHandle = failHandle;
            OnDeleteSlotHandle(slotName);
        }

        public bool HasSlot(string slotName)
        {
            return OnHasSlotHandle(slotName);
        }

        internal SlotSaveParam Internal_LoadSlotSaveParam(string slotName)
        {
            // The base OnLoadSlotSaveParamHandle returns null unless a subclass overrides it.
            return OnLoadSlotSaveParamHandle(slotName);
        }

        protected void SaveSlotSuccess(string slotName)
        {
            if (_slotSaveSuccessHandle != null)
            {
                _slotSaveSuccessHandle(slotName);
            }
        }

        protected void SaveSlotFail(string slotName, string reason)
        {
            if (_slotSaveFailHandle != null)
            {
                _slotSaveFailHandle(slotName, reason);
            }
        }

        protected void LoadDataSuccess(string saveData, string slotName = null)
        {
            // The flags change before any callback, so a handler sees HasDataPrepared true and
            // IsBusy false, and it may start a save.
            _isLoading = false;
            _hasDataPrepared = true;
            // The subclass parses the raw data here, before anyone is notified.
            OnDataLoadedHandle(saveData, slotName);
            SuccessHandle successHandle = _successHandle;
            // Cleared before the call, so if the handler starts a new load, that load's handlers
            // are not wiped afterwards.
            _successHandle = null;
            _failHandle = null;
            if (successHandle != null)
            {
                // The caller's handler runs before the sub data get their load-after call, so it
                // cannot rely on sub data having reloaded; the OnLoadDataSuccessHandle override
                // and then the public event come last.
                successHandle(slotName);
            }
            if (_subSaveDatas != null)
            {
                _subSaveDatas.ForEach(delegate (ISubSaveData data)
                {
                    data.Internal_LoadDataAfter(slotName);
                });
            }
            OnLoadDataSuccessHandle();
            if (OnLoadSuccessHandle != null)
            {
                OnLoadSuccessHandle(slotName);
            }
        }

        /// <summary>
        /// Both handlers are cleared before the caller's fail handler runs, so a handler that starts
        /// another load keeps its new handlers. HasDataPrepared keeps its earlier value.
        /// </summary>
        protected void LoadDataFail(string reason, string slotName = null)
        {
            _isLoading = false;
            ErrorHandle failHandle = _failHandle;
            _successHandle = null;
            _failHandle = null;
            if (failHandle != null)
            {
                failHandle(slotName, reason);
            }
            if (OnLoadErrorHandle != null)
            {
                OnLoadErrorHandle(slotName, reason);
            }
        }

        protected void Saving(string slotName = null)
        {
            // The guard makes repeated calls raise OnSavingHandle once per save.
            if (!_isSaving)
            {
                _isSaving = true;
                if (OnSavingHandle != null)
                {
                    OnSavingHandle(slotName);
                }
            }
        }

        protected void SaveEnd(string slotName = null)
        {
            // With no save in progress nothing fires, so a stray SaveEnd does not raise
            // OnSaveEndHandle.
            if (_isSaving)
            {
                _isSaving = false;
                if (OnSaveEndHandle != null)
                {
                    OnSaveEndHandle(slotName);
                }
            }
        }

        protected void SaveSuccess(string slotName = null)
        {
            // SaveEnd runs first, so IsBusy is already false when the success handlers run, and
            // they may start another save.
            SaveEnd(slotName);
            if (OnSaveSuccessHandle != null)
            {
                OnSaveSuccessHandle(slotName);
            }
            // Main saves pass a null slot name, so only slot saves reach the stored slot handlers.
            if (!string.IsNullOrEmpty(slotName))
            {
                SaveSlotSuccess(slotName);
            }
        }

        protected void SaveFail(string reason, string slotName = null)
        {
            SaveEnd(slotName);
            if (OnSaveErrorHandle != null)
            {
                OnSaveErrorHandle(slotName, reason);
            }
            if (!string.IsNullOrEmpty(slotName))
            {
                SaveSlotFail(slotName, reason);
            }
        }

        protected void DeleteSuccess(string slotName = null)
        {
            // The public event fires before the per-request handler.
            if (OnDeleteSuccessHandle != null)
            {
                OnDeleteSuccessHandle(slotName);
            }
            if (_deleteSuccessHandle != null)
            {
                _deleteSuccessHandle(slotName);
            }
        }

        protected void DeleteFail(string reason, string slotName = null)
        {
            if (OnDeleteErrorHandle != null)
            {
                OnDeleteErrorHandle(slotName, reason);
            }
            if (_deleteFailHandle != null)
            {
                _deleteFailHandle(slotName, reason);
            }
        }

        public void SetString(string key, string value)
        {
            // The value is stored under the user-prefixed key, and the log line shows the prefixed
            // key.
            key = ExchangeKey(key);
            SetData(key, value);
            LogInfo(string.Format("SetString:key={0} value={1}", key, value));
        }

        public void SetFloat(string key, float value)
        {
            key = ExchangeKey(key);
            SetData(key, value);
            LogInfo(string.Format("SetFloat:key={0} value={1}", key, value));
        }

        public void SetInt(string key, int value)
        {
            key = ExchangeKey(key);
            SetData(key, value);
            LogInfo(string.Format("SetInt:key={0} value={1}", key, value));
        }

        public void SetEnum(string key, Enum value)
        {
            // The enum is stored as an int through GetHashCode, which for an int-based enum is its
            // numeric value; GetEnum returns that int for the caller to cast back.
            SetInt(key, value.GetHashCode());
        }

        public void SetBool(string key, bool value)
        {
            SetInt(key, value ? 1 : 0);
        }

        public string GetString(string key, string defaultValue = "")
        {
            key = ExchangeKey(key);
            return GetData(key, defaultValue);
        }

        public float GetFloat(string key, float defaultValue = 0f)
        {
            key = ExchangeKey(key);
            return GetData(key, defaultValue);
        }

        public int GetInt(string key, int defaultValue = 0)
        {
            key = ExchangeKey(key);
            return GetData(key, defaultValue);
        }

        public int GetEnum(string key, Enum defaultValue)
        {
            return GetInt(key, defaultValue.GetHashCode());
        }

        public bool GetBool(string key, bool defalueValue = false)
        {
            // Any stored nonzero int reads as true; when the key is missing, the default is mapped
            // to 1 or 0 and back again.
            return GetInt(key, defalueValue ? 1 : 0) != 0;
        }

        public bool HasKey(string key)
        {
            return HasData(ExchangeKey(key));
        }

        public void DeleteKey(string key)
        {
            // HasKey prefixes the raw key itself, so the prefix is applied here only after the
            // check.
            if (HasKey(key))
            {
                key = ExchangeKey(key);
                LogInfo(string.Format("DeleteKey:key={0}", key));
                DeleteData(key);
            }
        }

        public void DeleteAll()
        {
            // A subclass may refuse the delete, but the log line is written either way.
            DeleteAllData();
            LogInfo("DeleteAll");
        }

        protected string ExchangeKey(string key)
        {
            // Example: user id p1 and key coins give p1_coins; an empty or null user id leaves
            // keys unprefixed and shared by every user of the store.
            if (!string.IsNullOrEmpty(_userId))
            {
                return _userId + "_" + key;
            }
            return key;
        }

        protected virtual void OnInitHandle()
        {
        }

        protected virtual void OnLoadDataSuccessHandle()
        {
        }

        protected virtual void OnDataLoadedHandle(string data, string slotName)
        {
        }

        protected virtual SlotSaveParam OnLoadSlotSaveParamHandle(string slotName)
        {
            return null;
        }

        protected virtual void OnDestroyHandle()
        {
        }

        protected void LogInfo(string info)
        {
            // Both log helpers print nothing unless debugMode is set.
            if (_saveSetting.debugMode)
            {
                Debug.Log($"[Debug Slot_{_userId}]:{info}");
            }
        }

        protected void LogError(string info)
        {
            if (_saveSetting.debugMode)
            {
                Debug.LogError($"[Debug Slot_{_userId}]:{info}");
            }
        }
    }
}
