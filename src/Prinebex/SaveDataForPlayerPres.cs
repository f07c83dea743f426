/*
 * Stores save data in Unity PlayerPrefs as a single store without slots. The base constructor
 * calls OnInitHandle, which marks the data as prepared at once, so no LoadData call is needed
 * before reading. A later LoadData succeeds right away with empty data. Each set or delete calls
 * AutoSave, and OnSaveDataHandle writes PlayerPrefs to disk and reports success synchronously,
 * which ends the saving state.
 */
using UnityEngine;

namespace Prinebex
{
    public class SaveDataForPlayerPres : BaseAutoSaveData
    {
        public SaveDataForPlayerPres(string userId, BaseSaveSetting setting = null)
            : base(userId, setting)
        {
        }

        protected override void OnInitHandle()
        {
            base.OnInitHandle();
            // This runs inside the base constructor, before any handler or sub data can be
            // attached, so it only sets the loaded flags.
            LoadDataSuccess(null);
        }

        protected override void SetData(string key, string value)
        {
            PlayerPrefs.SetString(key, value);
            AutoSave();
        }

        protected override void SetData(string key, float value)
        {
            PlayerPrefs.SetFloat(key, value);
            AutoSave();
        }

        protected override void SetData(string key, int value)
        {
            PlayerPrefs.SetInt(key, value);
            AutoSave();
        }

        protected override string GetData(string key, string defaultValue = "")
        {
            return PlayerPrefs.GetString(key, defaultValue);
        }

        protected override float GetData(string key, float defaultValue = 0f)
        {
            return PlayerPrefs.GetFloat(key, defaultValue);
        }

        protected override int GetData(string key, int defaultValue = 0)
        {
            return PlayerPrefs.GetInt(key, defaultValue);
        }

        protected override bool HasData(string key)
        {
            return PlayerPrefs.HasKey(key);
        }

        protected override void DeleteData(string key)
        {
            PlayerPrefs.DeleteKey(key);
            AutoSave();
        }

        protected override void DeleteAllData()
        {
            // Only logs; no keys are removed.
            Debug.LogError("该存档系统支持多槽存档，以防出错，不允许PlayerPres删除所有数据");
        }

        protected override void OnDeleteSaveFileHandle()
        {
            // Wipes every PlayerPrefs key, including those of other user ids and any other
            // PlayerPrefs data, because PlayerPrefs has no per-user scope.
            PlayerPrefs.DeleteAll();
        }

        protected override void OnLoadDataHandle(string slotName)
        {
            LoadDataSuccess("", slotName);
        }

        protected override void OnDeleteSlotHandle(string slotName)
        {
        }

        protected override bool OnHasSlotHandle(string slotName)
        {
            return false;
        }

        protected override bool IsSupportSlot()
        {
            return false;
        }

        protected override void OnSaveDataHandle(string slotName, SlotSaveParam saveParam)
        {
            PlayerPrefs.Save();
            SaveSuccess(slotName);
            LogInfo("SaveDataForPlayerPres存储成功");
        }
    }
}
