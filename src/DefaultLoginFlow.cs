/*
 * Logs in by loading save files from the persistent data path. The default save data is registered
 * first. With slots enabled, a global settings file and a slot description file are also created
 * and registered. One SaveDataQueue loads them all, and its success or failure completes the
 * login.
 */
using UnityEngine;

public class DefaultLoginFlow : BaseLoginFlow
{
    protected override void OnLoginHandle()
    {
        var saveQueue = new SaveDataQueue();
        var path = Application.persistentDataPath;
        var defSetting = new SaveSettingForFile() { autoBackup = true };
        var defSaveData = new Prinebex.SaveDataForFile("", path, "savedata", defSetting);
        // Default is assigned before loading starts, so it exists even while the load is still
        // pending or has failed.
        SaveDataManager.Default = defSaveData;
        saveQueue.Add(defSaveData);

        if (IsEnableSlot)
        {
            var globalSaveData = new Prinebex.SaveDataForFile("", path, "settings", null);
            SaveDataManager.Global = globalSaveData;
            saveQueue.Add(globalSaveData);

            var slotDescriptionData = new Prinebex.SaveDataForFile("", path, "slotDescription", null);
            SaveSlotManager.Init(slotDescriptionData);
            saveQueue.Add(slotDescriptionData);
        }
        saveQueue.StartLoad(LoadDataSuccessHandle, LoadDataFailHandle);
    }
    void LoadDataSuccessHandle()
    {
        LoginSuccessHandle();
    }

    void LoadDataFailHandle(string reason)
    {
        LoginFailHandle(reason);
    }
}
