/*
 * Caches the sound and music volume settings read through SaveDataManager, with -1 meaning not yet
 * loaded. A getter loads from the default store on first read, falling back to 1; a setter writes
 * only on a change and then raises the matching event. CleanCache resets both to -1 so the next
 * read reloads from whatever store is current then.
 */
using UnityEngine;
using Prinebex;

//贮存公用数据
public class SerializeManager
{
	public delegate void VolumeChanged();
	public static event VolumeChanged On_SoundVolumeChanged;
	public static event VolumeChanged On_MusicVolumeChanged;

    private static float soundVolume = -1f;
    public static float SoundVolume
    {
        get
        {
			if(soundVolume < 0)
			{
            	soundVolume = SaveDataManager.GetData("SoundVolume", 1f);
			}
            return soundVolume;
        }
        set
        {
            // Exact float comparison; while the cache is still -1, any valid volume counts as a
            // change and is written.
            if (soundVolume != value)
            {
                soundVolume = value;
                SaveDataManager.SetData("SoundVolume", value);

				if(On_SoundVolumeChanged != null)
				{
					On_SoundVolumeChanged();
				}
            }
        }
    }

    private static float musicVolume = -1f;
    public static float MusicVolume
    {
        get
        {
			if(musicVolume < 0)
			{
            	musicVolume = SaveDataManager.GetData("MusicVolume", 1f);
			}
            return musicVolume;
        }
        set
        {
            if (musicVolume != value)
            {
                musicVolume = value;
                SaveDataManager.SetData("MusicVolume", value);

				if(On_MusicVolumeChanged != null)
				{
					On_MusicVolumeChanged();
				}
            }
        }
    }

	//清理本地缓存变量，为切换存储设施做准备
	public static void CleanCache()
	{
		soundVolume = -1;
		musicVolume = -1;
	}
}
