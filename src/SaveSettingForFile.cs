/*
 * File save settings that add only an auto-backup flag.
 */
using UnityEngine;
using Prinebex;

public class SaveSettingForFile : BaseSaveSetting
{
    public bool autoBackup;
}
