/*
 * Stores the BaseFileSaveData JSON as .sav files under savePath/savedatas, with optional PNG slot
 * captures in a capture subfolder and backup copies in savedatas_backup. Loading reads the slot's
 * file, backing it up first if enabled, and passes the bytes, or an empty string when no file
 * exists, to LoadSaveData; any exception is reported through LoadDataFail. Saving creates the
 * folder, writes JsonBytes, writes the capture when a param is given, then calls SaveSuccess; an
 * exception at any step reports SaveFail instead. File names are built from the given file name,
 * the user id and the slot name.
 */
using System;
using UnityEngine;
using System.IO;

namespace Prinebex
{
    public class SaveDataForFile : BaseFileSaveData
    {
        /// <summary>
        /// Set only by the constructor; the empty initializers never survive construction.
        /// </summary>
        private readonly string _savePath = "";
        private readonly string _fileName = "";

        public SaveDataForFile(string userId, string savePath, string fileName, BaseSaveSetting setting = null) : base(userId, setting)
        {
            _savePath = savePath;
            _fileName = fileName;
        }

        protected override void OnLoadDataHandle(string slotName)
        {
            base.OnLoadDataHandle(slotName);

            try
            {
                var filePath = GetFilePath(slotName);

                if (File.Exists(filePath))
                {
                    LogInfo("发现存档：" + filePath);

                    //---自动备份
                    if (CurrentSetting != null && CurrentSetting.autoBackup)
                    {
                        BackUpSaveFile(filePath);
                    }
                }
                else
                {
                    LogInfo("未找到存档文件：" + filePath);
                }

                // A missing file makes ReadFile return null and is loaded as an empty string
                // rather than reported as a failure.
                var bytes = ReadFile(filePath);
                if (bytes != null)
                {
                    LoadSaveData(bytes, slotName);
                }
                else
                {
                    LoadSaveData("", slotName);
                }

                LogInfo("读取存档成功：" + filePath + "===数据量:" + (bytes != null ? bytes.Length : 0));
            }
            catch (Exception e)
            {
                // Any read, backup or parse exception in this block ends up here.
                LoadDataFail(e.Message, slotName);
                LogInfo("存档读取失败：" + e.Message);
            }
        }
        /// <summary>
        /// Only the icon is filled; it is null when the capture file is missing or unreadable.
        /// </summary>
        protected override SlotSaveParam OnLoadSlotSaveParamHandle(string slotName)
        {
            return new SlotSaveParam
            {
                icon = LoadSlotCapture(slotName)
            };
        }

        Texture2D LoadSlotCapture(string slotName)
        {
            Texture2D iconTexture = null;

            var capturePath = GetCapturePath(slotName);
            if (File.Exists(capturePath))
            {
                byte[] compressedBytes = ReadFile(capturePath);
                if (compressedBytes != null)
                {
                    try
                    {
                        // The size passed here is a placeholder; LoadImage resizes the texture to
                        // the PNG's dimensions.
                        iconTexture = new Texture2D(0, 0);
                        iconTexture.LoadImage(compressedBytes);
                    }
                    catch (Exception e)
                    {
                        Debug.LogError("截图读取失败：" + slotName + "====" + e.Message);
                        iconTexture = null;
                    }
                }
            }

            return iconTexture;
        }

        void BackUpSaveFile(string filePath)
        {
            //创建文件夹
            if (!Directory.Exists(BackupFolderPath))
            {
                Directory.CreateDirectory(BackupFolderPath);
            }

            // 文件将复制到的新路径和文件名
            File.Copy(filePath, BackupFilePath, true);
        }

        SaveSettingForFile CurrentSetting
        {
            get
            {
                return Setting as SaveSettingForFile;
            }
        }

        protected override void OnDeleteSaveFileHandle()
        {
            DeleteSlot(null, null, null);
        }

        /// <summary>
        /// Removes the slot's .sav and capture files when present, then reports DeleteSuccess;
        /// File.Delete exceptions are not caught here.
        /// </summary>
        protected override void OnDeleteSlotHandle(string slotName)
        {
            //---删除存档文件
            var filePath = GetFilePath(slotName);
            if (File.Exists(filePath))
            {
                File.Delete(filePath);
            }
            var capturePath = GetCapturePath(slotName);
            if (File.Exists(capturePath))
            {
                File.Delete(capturePath);
            }

            DeleteSuccess(slotName);
        }

        /// <summary>
        /// FileMode.Create replaces any earlier capture of the same slot.
        /// </summary>
        void SaveSlotCapture(string slotName, Texture2D icon)
        {
            //创建文件夹
            if (!Directory.Exists(CaptureFolder))
            {
                Directory.CreateDirectory(CaptureFolder);
            }

            //---保存截图
            var capturePath = GetCapturePath(slotName);
            var pngBytes = icon.EncodeToPNG();
            WriteFile(capturePath, pngBytes, FileMode.Create);
        }

        /// <summary>
        /// A slot counts as present only when its .sav file exists, whatever the capture state.
        /// </summary>
        protected override bool OnHasSlotHandle(string slotName)
        {
            var filePath = GetFilePath(slotName);
            return File.Exists(filePath);
        }

        protected override bool IsSupportSlot()
        {
            return true;
        }

        /// <summary>
        /// Returns null for a missing file so callers can tell "no file" from an empty one.
        /// </summary>
        byte[] ReadFile(string path)
        {
            if (!File.Exists(path))
            {
                return null;
            }

            using FileStream fileStream = new FileStream(path, FileMode.Open);
            byte[] bytes = new byte[fileStream.Length];
            fileStream.Read(bytes, 0, bytes.Length);
            fileStream.Close();

            return bytes;
        }

        /// <summary>
        /// Write errors are logged and rethrown, so OnSaveDataHandle reports them as SaveFail.
        /// </summary>
        void WriteFile(string path, byte[] bytes, FileMode fileMode)
        {
            try
            {
                using FileStream fileStream = new FileStream(path, fileMode);
                fileStream.Write(bytes, 0, bytes.Length);
                fileStream.Close();
            }
            catch (Exception e)
            {
                Debug.LogError("文件写入失败" + path + ":" + e.Message);
                throw;
            }
        }

        /// <summary>
        /// The order matters: the folder must exist before the data file is written, and
        /// SaveSuccess is reached only after both writes succeed. The capture folder is created
        /// separately in SaveSlotCapture.
        /// </summary>
        protected override void OnSaveDataHandle(string slotName, SlotSaveParam saveParam)
        {
            try
            {
                //创建文件夹
                if (!Directory.Exists(FolderPath))
                {
                    Directory.CreateDirectory(FolderPath);
                }

                //---保存Json数据到文件
                {
                    var savePath = GetFilePath(slotName);
                    WriteFile(savePath, JsonBytes, FileMode.Create);
                }

                //---保存截图
                if (saveParam != null)
                {
                    SaveSlotCapture(slotName, saveParam.icon);
                }

                SaveSuccess(slotName);
                // Logs the complete JSON contents on each successful save.
                LogInfo("存档保存成功：" + this.JsonData);
            }
            catch (Exception e)
            {
                SaveFail(e.Message, slotName);
                LogInfo("存档保存失败：" + e.Message);
            }
        }

        string FolderPath
        {
            get
            {
                return BaseFolderPath + "/savedatas";
            }
        }

        string BackupFolderPath
        {
            get
            {
                return BaseFolderPath + "/savedatas_backup";
            }
        }

        string BaseFolderPath
        {
            get
            {
                return _savePath;
            }
        }

        /// <summary>
        /// File name "save", user "u1", slot "2" gives savePath/savedatas/save_u1_2.sav; a null or
        /// empty slot gives save_u1.sav.
        /// </summary>
        string GetFilePath(string slotName)
        {
            var fileName = FileName;
            if (!string.IsNullOrEmpty(slotName))
            {
                fileName += "_" + slotName;
            }
            return FolderPath + "/" + fileName + ".sav";
        }

        /// <summary>
        /// Unlike GetFilePath, the capture name leaves out the file name, and an empty slot still
        /// gets a name: user "u1" with a null slot gives capture/u1_.png.
        /// </summary>
        string GetCapturePath(string slotName)
        {
            // CaptureFolder already ends with "/". Slot "2" gives
            // savePath/savedatas/capture/2.png, and savePath/savedatas/capture/u1_2.png for user "u1".
            return CaptureFolder + (string.IsNullOrEmpty(UserId) ? "" : UserId + "_") + slotName + ".png";
        }

        string CaptureFolder
        {
            get
            {
                return FolderPath + "/capture/";
            }
        }

        string BackupFilePath
        {
            get
            {
                // Uses local time, so the timestamp in the name follows the machine's time zone.
                DateTime date = DateTime.Now;
                // The backup name has minute resolution, zero-padded. A second backup in
                // the same minute replaces the first, because the copy overwrites.
                string dateString = date.ToString("yyyyMMddHHmm", System.Globalization.CultureInfo.InvariantCulture);
                return BackupFolderPath + "/" + FileName + "_" + dateString + ".sav";
            }
        }

        /// <summary>
        /// The base name plus "_" and the user id when one is set, so each user gets separate
        /// files.
        /// </summary>
        string FileName
        {
            get
            {
                var userId = UserId;
                var fileName = _fileName;
                if (!string.IsNullOrEmpty(userId))
                {
                    fileName += "_" + userId;
                }

                return fileName;
            }
        }
    }
}
