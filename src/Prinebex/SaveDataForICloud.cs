/*
 * Sends each BaseSaveData key operation directly to ICloudManager, one key at a time, with no
 * slots and no whole-file save. Numbers are stored as their ToString text and parsed back with
 * TryParse. Loading reports success at once with empty data; saving, slot deletion and slot lookup
 * do nothing. DeleteAllData and OnDeleteSaveFileHandle only log an error.
 */
using UnityEngine;

namespace Prinebex
{
    public class SaveDataForICloud : BaseSaveData
    {
        public SaveDataForICloud(string userId) : base(userId, null)
        {
        }

        protected override void SetData(string key, string value)
        {
            ICloudManager.SaveDataToICloud(key, value);
        }

        protected override void SetData(string key, float value)
        {
            SetData(key, value.ToString());
        }

        protected override void SetData(string key, int value)
        {
            SetData(key, value.ToString());
        }

        protected override string GetData(string key, string defaultValue = "")
        {
            return ICloudManager.GetDataFromICloud(key, defaultValue);
        }

        protected override float GetData(string key, float defaultValue = 0.0f)
        {
            var value = defaultValue;
            if (HasData(key))
            {
                // Text that does not parse gives 0, not the default.
                float.TryParse(GetData(key, ""), out value);
            }
            return value;
        }

        protected override int GetData(string key, int defaultValue = 0)
        {
            var value = defaultValue;
            if (HasData(key))
            {
                int.TryParse(GetData(key, ""), out value);
            }
            return value;
        }

        protected override bool HasData(string key)
        {
            return ICloudManager.HasDataFromICloud(key);
        }

        protected override void DeleteData(string key)
        {
            ICloudManager.DeleteDataFromICloud(key);
        }

        protected override void DeleteAllData()
        {
            Debug.LogError("iCloud暂不支持删除所有数据!");
        }

        protected override void OnDeleteSaveFileHandle()
        {
            Debug.LogError("iCloud暂不支持删除存档文件!");
        }

        protected override void OnLoadDataHandle(string slotName)
        {
            // Nothing to read up front; values are fetched from ICloudManager per key when
            // requested.
            LoadDataSuccess("", slotName);
        }

        /// <summary>
        /// Each SetData call already goes to ICloudManager, so nothing is left to write here.
        /// </summary>
        protected override void OnSaveDataNowHandle(string slotName, SlotSaveParam saveParam)
        {
        }

        protected override void OnDeleteSlotHandle(string slotName)
        {
        }

        protected override bool OnHasSlotHandle(string slotName)
        {
            return false;
        }

        /// <summary>
        /// Slots are unsupported; OnHasSlotHandle also always answers false.
        /// </summary>
        protected override bool IsSupportSlot()
        {
            return false;
        }
    }
}
