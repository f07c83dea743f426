/*
 * Adds delayed automatic saving on top of BaseSaveData. A write only marks the data dirty. A
 * per-frame callback, registered at init and removed at destroy, saves once the data is prepared,
 * not busy and past the next allowed save time. Every save through OnSaveDataNowHandle clears the
 * dirty flag and pushes that time forward before the subclass's OnSaveDataHandle writes anything.
 * The key/value overrides here store nothing, so subclasses supply the real storage. Outside play
 * mode, AutoSave saves at once instead of waiting for frame updates.
 */
using UnityEngine;

namespace Prinebex
{
    /// <summary>
    /// 主要的扩展功能为自动保存
    /// </summary>
    public abstract class BaseAutoSaveData : BaseSaveData
    {
        /// <summary>
        /// Set by AutoSave and cleared by each save and after a successful load; IsDirty also
        /// reports sub-data changes.
        /// </summary>
        bool isDirty = false;
        /// <summary>
        /// A Time.time threshold that starts at 0, so a save is not held back by time until
        /// SetNextTime first runs.
        /// </summary>
        float nextSaveTime = 0;

        public BaseAutoSaveData(string userId, BaseSaveSetting setting = null) : base(userId, setting)
        {

        }

        protected override void OnInitHandle()
        {
            base.OnInitHandle();

            EgoFrameManager.AddFrameUpdate(UpdateHandle);
        }

        protected override void OnDestroyHandle()
        {
            base.OnDestroyHandle();

            EgoFrameManager.RemoveFrameUpdate(UpdateHandle);
        }

        protected sealed override void OnSaveDataNowHandle(string slotName, SlotSaveParam saveParam)
        {
            // Sealed so the dirty reset and interval reset cannot be skipped; subclasses write
            // their data in OnSaveDataHandle instead.
            isDirty = false;
            SetNextTime();

            OnSaveDataHandle(slotName, saveParam);
        }

        protected override void OnLoadDataSuccessHandle()
        {
            base.OnLoadDataSuccessHandle();

            isDirty = false;
            SetNextTime();

            //---加载完成后就立即保存
            SaveDataNow();
        }

        protected void SetNextTime()
        {
            // With saveInterval 30 and Time.time 12.5, nextSaveTime becomes 42.5, and UpdateHandle
            // will not save before then even if dirty.
            nextSaveTime = Time.time + Setting.saveInterval;
        }

        /// <summary>
        /// In play mode this only sets the flag, so several writes within one interval are written
        /// together by one later save.
        /// </summary>
        public void AutoSave()
        {
            isDirty = true;

            if (!Application.isPlaying)
            {
                //---编辑器模式下立即保存
                SaveDataNow();
            }
        }

        void UpdateHandle()
        {
            if (HasDataPrepared && IsDirty && !IsBusy)
            {
                if (Time.time >= nextSaveTime)
                {
                    SaveDataNow();
                }
            }

            // Runs every frame whether or not a save happened.
            OnUpdateHandle();
        }

        protected abstract void OnSaveDataHandle(string slotName, SlotSaveParam saveParam);

        /// <summary>
        /// Placeholder storage: the setters and deletes do nothing, the getters return the given
        /// default, and HasData is false.
        /// </summary>
        protected override void SetData(string key, string value)
        {

        }

        protected override void SetData(string key, float value)
        {
        }

        protected override void SetData(string key, int value)
        {
        }

        protected override string GetData(string key, string defaultValue = "")
        {
            return defaultValue;
        }

        protected override float GetData(string key, float defaultValue = 0)
        {
            return defaultValue;
        }

        protected override int GetData(string key, int defaultValue = 0)
        {
            return defaultValue;
        }

        protected override bool HasData(string key)
        {
            return false;
        }

        protected override void DeleteData(string key)
        {
        }

        protected override void DeleteAllData()
        {
        }

        protected override void OnLoadDataHandle(string slotName)
        {
        }

        /// <summary>
        /// True when this object's own flag is set or when the base reports sub-data as dirty.
        /// </summary>
        public bool IsDirty
        {
            get
            {
                if (isDirty)
                {
                    return true;
                }

                if (IsSubDataDirty)
                {
                    return true;
                }

                return false;
            }
        }

        protected virtual void OnUpdateHandle()
        {

        }
    }
}
