/*
 * Central runtime singleton that owns the player's save data and drives achievements, music and
 * effects, purchases, dynamic conditions, scene input locking and the item bar. Initialization
 * waits for the login scene's start-game event. InitController then loads the config and the saved
 * GameData, and it must run before any static member that reads This.gameData. Most members are
 * static and reach the single instance through This, so they work only after OnAwake has run.
 * Changes to gameData are written either at once through SaveNow or later through the SaveData
 * flag, which Update writes at most every five seconds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.Audio;

/// <summary>
/// 游戏日常的辅助功能
/// </summary>
public class GameController : EgoModule, IAchivementController, IAudioController, IBuyController, IDynamicController,
    IInputController, IItemController, ILevelEvent
{
    #region EgoModule

    /// <summary>
    /// Persisted state, read from and written to SaveDataManager under the key "GameData" as
    /// JsonUtility JSON.
    /// </summary>
    public GameData gameData;
    /// <summary>
    /// Cached config, loaded by InitGameController or lazily by the GameConfig property.
    /// </summary>
    private static GameConfig gameConfig;
    /// <summary>
    /// The single instance, set in OnAwake; static members dereference it, so they need this
    /// component to exist.
    /// </summary>
    private static GameController This;
    /// <summary>
    /// Set once InitController has loaded data and started audio; it gates the autosave in Update
    /// and the final save in OnDestroy.
    /// </summary>
    public static bool IsInit;
    /// <summary>
    /// Dirty flag raised by SaveData and cleared by SaveNow.
    /// </summary>
    private static bool isNeedSave;

    protected override void OnAwake()
    {
        base.OnAwake();
        This = this;
        Debug.Log("Version of the runtime: " + Application.version);
        // Initialization waits until the login scene fires its start-game event.
        LoginScene.OnStartGameHandle += LoginSceneOnOnStartGameHandle;
       EgoLogOutput.CheckCreate();
    }

    private void LoginSceneOnOnStartGameHandle()
    {
        InitAllController();
    }

    public static void InitAllController()
    {
        This.InitController();
    }

    public void InitController()
    {
        // Must come first, because AudioControllerInit reads the volume settings from gameData,
        // which InitGameController loads.
        InitGameController();
        AudioControllerInit();
        IsInit = true; 
        AchivementControllerInit();
    }

    private void InitGameController()
    {
        // Drops every registered unlock object before the reload, so UnlockGame only reaches
        // objects registered after this point.
        unLockObjects.Clear();
        gameConfig = ReLoadGameConfig();
        // The literal "null" is the default returned when nothing is saved; a fresh GameData is
        // then serialized so both cases go through the same FromJson path.
        string data = SaveDataManager.GetData("GameData", "null");
        if (data == "null")
        {
            data = JsonUtility.ToJson(new GameData());
        }

        gameData = JsonUtility.FromJson<GameData>(data);
        //UI初始化
        EgoManager.On_LevelLoadedHandle += EgoManager_On_LevelLoadedHandle;
        EgoManager.On_LevelExitHandle += EgoManager_On_LevelExitHandle;

        Application.targetFrameRate = 60;
    }

    public static bool HasGameData()
    {
        // True once a level without '_' in its name has been loaded and stored under "level", or
        // after SetRecurrentTwoNumber.
        return !string.IsNullOrEmpty(GetDynamicCondition("level"));
    }

    public static GameConfig ReLoadGameConfig()
    {
        // Parses the resource again on every call, unlike the cached GameConfig property.
        string json = GetGameConfigTextAsset().text;
        Debug.Log("载入游戏配置");
        return JsonUtility.FromJson<GameConfig>(json);
    }

    public static TextAsset GetGameConfigTextAsset()
    {
        return Resources.Load<TextAsset>("GameConfig/GameConfig");
    }

    private void Update()
    {
        // Throttled autosave. With nextSaveTime 10, a SaveData at t=12 writes at once, and the
        // next write comes no sooner than t=17.
        if (IsInit && isNeedSave && nextSaveTime <= Time.time)
        {
            nextSaveTime = Time.time + 5;
            SaveNow();
        }

        // Input is polled every frame, even before initialization.
        InputUpdate();
    }

    public static void ResetGame()
    {
        // Clears only items and dynamic conditions; achievements, purchases and the camera menu
        // flag are reset by DeleteAllGameData.
        RemoveAllItem();
        RemoveAllDynamicCondition();
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        LoginScene.OnStartGameHandle -= LoginSceneOnOnStartGameHandle;
        EgoManager.On_LevelLoadedHandle -= EgoManager_On_LevelLoadedHandle;
        EgoManager.On_LevelExitHandle -= EgoManager_On_LevelExitHandle;
        // Removes the audio handler that AudioControllerInit added.
        EgoManager.On_LevelLoadedHandle -= On_LevelLoadedHandle;
        // Pending changes are written at once, since Update will no longer run.
        if (IsInit) SaveNow();
    }

    public static void SaveData()
    {
        // Only marks the data dirty; Update writes it once IsInit is set and the five-second
        // throttle allows it.
        isNeedSave = true;
    }

    public static void SaveNow()
    {
        // Writes the whole GameData and commits the store; used directly where a change must not
        // wait for the autosave, such as SetCoin.
        SaveDataManager.SetData("GameData", JsonUtility.ToJson(This.gameData));
        SaveDataManager.Save();
        Debug.Log("保存进度");
        isNeedSave = false;
    }

    #endregion

    #region 解锁内容

    /// <summary>
    /// Registry of unlockable objects, cleared on each InitGameController and searched by id in
    /// UnlockGame.
    /// </summary>
    public static List<IUnLockObject> unLockObjects = new List<IUnLockObject>();

    public static void UnlockGame(string gameKey)
    {
        // Iterates a copy, so UnLock can add to or remove from the shared registry without
        // disturbing the loop; every object with a matching id is unlocked, not just the first.
        List<IUnLockObject> unLockObjects = new List<IUnLockObject>();
        unLockObjects.AddRange(GameController.unLockObjects);
        for (int i = 0; i < unLockObjects.Count; i++)
        {
            IUnLockObject unLockObject = unLockObjects[i];
            if (unLockObject.GetObjectId() == gameKey)
            {
                unLockObject.UnLock();
            }
        }
    }

    public static void SetIsUnlockCameraMenu(bool isUnLock)
    {
        This.gameData.IsUnlockCameraMenu = isUnLock;
    }

    public static bool GetIsUnlockCameraMenu()
    {
        return This.gameData.IsUnlockCameraMenu;
    }

    public static void DeleteAllGameData()
    {
        // Resets what ResetGame resets, plus achievements, purchases and the camera menu flag;
        // nothing is saved here, so a save has to be requested separately.
        ResetGame();
        RemoveAllAchievement();
        ResetBuy();
        SetIsUnlockCameraMenu(false);
    }

    public static void GotoEndScene()
    {
        // Runs a 1-second switch effect with the flag true. Its completion callback starts a
        // 0.5-second effect with the flag false, exits the current level and shows the End screen
        // UI.
        LogicModule.Instance.ShowSceneSwitchEffect(1f, true, () =>
        {
            LogicModule.Instance.ShowSceneSwitchEffect(0.5f, false);
            EgoManager.Current.LevelExit();
            GUIControl.ChangeSceneUI(ScreenName.End);
        });
    }

    #endregion

    #region 成就系统

    internal static AchivementData GetAchivementData()
    {
        // Marks matching items on the shared config object, so the returned data is the cached
        // config itself. This method only ever sets complete to true, and names without a config
        // item are skipped.
        List<string> completes = This.gameData.GetAchivementData();
        AchivementData achivementData = GameConfig.achivementData;
        foreach (var item in completes)
        {
            AchivementItem achivementItem = achivementData.achivementItems.Find((AchivementItem data) => { return item == data.name; });
            if (achivementItem != null)
            {
                achivementItem.complete = true;
            }
        }

        return achivementData;
    }

    public static void AchivementControllerInit()
    {
        // Unlocks the photo achievement when every configured photo already exists on disk at
        // startup.
        CheckUnlockPhoto();
    }

    #region 事件

    public static event Action<AchivementItem> OnUnLockAchievement;
    public static event Action<AchivementItem, string> OnSeeAchievement;

    #endregion

    public static void RemoveAllAchievement()
    {
        // Assigns new lists instead of clearing the old ones, so any reference obtained earlier
        // still holds the old contents.
        This.gameData.completeAchivementList = new List<string>();
        This.gameData.artistList = new List<string>();
    }

    internal static void UnLockAchievement(DialogId achivement)
    {
        // The enum name is the stored key, matched against AchivementItem.name.
        string unLockData = achivement.ToString();
        List<string> list = This.gameData.GetAchivementData();
        // The event fires only on the first unlock, and a repeated call does nothing; the item
        // passed can be null when no config entry has that name.
        if (list.FindIndex((string data) => { return data == unLockData; }) == -1)
        {
            list.Add(unLockData);
            AchivementItem achivementItem = GameConfig.achivementData.achivementItems.Find((AchivementItem data) =>
            {
                return unLockData == data.name; 
            }); // 获取全部数据里对应的成就对象
            OnUnLockAchievement?.Invoke(achivementItem);
        }
    }

    public static void SeeArtist(string artistId)
    {
        // Each artist id is recorded once.
        if (This.gameData.artistList.Contains(artistId))
        {
            return;
        }

        This.gameData.artistList.Add(artistId);
    }

    public static void ShowLockAchievement(DialogId achId, string info)
    {
        // Matched by nameID, unlike UnLockAchievement, which matches by name.
        AchivementItem achivementItem = GameConfig.achivementData.achivementItems.Find(
            (AchivementItem data) =>
            {
                return achId == data.nameID;
            });
        // The text is the dialog entry one after achId, followed by info such as the photo
        // progress tag built in ShowHead.
        OnSeeAchievement?.Invoke(achivementItem, (ConfigManager.GetDialogText(achId + 1) + info));
    }

    public static string GetArtist(string artist)
    {
        return This.gameData.GetArtist(artist);
    }

    public static void SetArtist(string artistId, string unlock)
    {
        This.gameData.SetArtist(artistId, unlock);
    }

    /// <summary>
    /// photoLen counts the shot being taken, unless it retakes the current level's photo. With 7 of
    /// 10 already saved it shows "(8/10)", and with 9 of 10 it reaches 10 and unlocks the
    /// achievement. The progress hint appears only if the current level has no photo yet.
    /// </summary>
    public static void ShowHead()
    {
        string currentLevel = GetLevel();
        var photoed = GetPhotoed();
        var photoLen = photoed.Count + (photoed.Contains(currentLevel) ? 0 : 1);
        if (photoLen >= GetMaxPhotoNumber() || GetPhotoNumber() == GetMaxPhotoNumber())
        {
            UnLockAchievement(DialogId.achivement_photo);
            return; // 已拍完
        }
        if (photoed.FindIndex((string item) => { return item == currentLevel; }) == -1)
        {
            ShowLockAchievement(DialogId.achivement_photo, "<color=#E58900>(" + photoLen + "/" + GetMaxPhotoNumber() + ")</color>");
        }
    }

    public static void CheckUnlockPhoto()
    {
        
        if (GetPhotoNumber() == GetMaxPhotoNumber())
        {
            UnLockAchievement(DialogId.achivement_photo);
        }
    }

    public static int GetPhotoNumber()
    {
        // Counts files in the photo folder rather than anything in gameData, so the number follows
        // what is on disk.
        return GetPhotoed().Count;
    }

    private static List<string> GetPhotoed()
    {
        var photoed = new List<string>();
        var photos = ConfigManager.GetAllPhotos();
        // Directory.GetFiles throws DirectoryNotFoundException if the folder is missing. Each path
        // loses the root and every ".png", so RootURL + "cc3.png" becomes "cc3".
        string[] fileURLs = Directory.GetFiles(PhotographWindow.RootURL);
        foreach (var fileURL in fileURLs)
        {
            var fileName = fileURL.Replace(PhotographWindow.RootURL,"").Replace(".png","");
            // Only names that start with "cc" and also appear in the configured photo list are
            // counted.
            if (fileName.StartsWith("cc"))
            {
                if (photos.FindIndex((string item) => item == fileName) != -1)
                {
                    Debug.Log(fileName);
                    photoed.Add(fileName);
                }
            }
        }

        return photoed;
    }

    public static int GetMaxPhotoNumber()
    {
        return ConfigManager.GetAllPhotos().Count;
    }

    #endregion

    #region 音效

    /// <summary>
    /// Lists effect names for the AmbientSoundItem popup, which refers to this property by name.
    /// </summary>
    public List<string> AllAudioId
    {
        get
        {
            List<AudioData> audios = GameConfig.audioConfig.effects;
            List<string> allAudioId = new List<string>();
            foreach (var item in audios)
            {
                allAudioId.Add(item.name);
            }

            return allAudioId;
        }
    }

    public bool isbgm1;

    /// <summary>
    /// BGMAudio2 holds the current track; BGMAudio1 only replays the outgoing track while it fades
    /// out.
    /// </summary>
    public AudioMixerGroup BGM1;
    public AudioMixerGroup BGM2;
    public AudioSource BGMAudio1;
    public AudioSource BGMAudio2;
    public AudioSource EffectAudio;
    public LoopAudioControl loopAudioControl;
    public List<AmbientSoundItem> ambientSounds;
    private float AudioUpdateTime;
    /// <summary>
    /// Dynamic condition key that holds the requested BGM index as text; StoryLevel holds the index
    /// that is actually playing.
    /// </summary>
    private const string StoryLevelKey = "StoryBGMLevel";

    /// <summary>
    /// Index into levelBGM of the playing track, persisted in gameData; -1 means the music is
    /// stopped.
    /// </summary>
    public int StoryLevel
    {
        get { return gameData.storyBGMLevel; }
        set { gameData.storyBGMLevel = value; }
    }

    /// <summary>
    /// Maps a BGM index to a bgm name in the audio config.
    /// </summary>
    public List<string> levelBGM;

    public static event Action OnEffectVolumeChanged;

    public static event Action OnBGMVolumeChanged;

    public void AudioControllerInit()
    {
        // Paired with the unsubscribe in OnDestroy.
        EgoManager.On_LevelLoadedHandle += On_LevelLoadedHandle;
        AudioStart();
    }

    public void AudioStart()
    {
        // Applies the saved volumes through the setters, which also push them to the audio sources
        // and raise the change events.
        BGMAudioVolume = This.gameData.gameSettings.bgmAudioSize;
        EffectAudioVolume = This.gameData.gameSettings.effectAudioSize;
    }

    private void On_LevelLoadedHandle(string level)
    {
        int recurrentNumber = GetRecurrentNumber();
        // Some levels force a BGM index. cc18 and cc20 select 2; cc1, cc4 and cc15 select 5 on a
        // replay and 1 otherwise. Every other level keeps the last stored index.
        if (level == "cc18" || level == "cc20")
        {
            int storyLevel = 2;
            SetDynamicCondition(StoryLevelKey, storyLevel.ToString());
        }
        else if (level == "cc1"||level == "cc4"||level == "cc15")
        {
            if (recurrentNumber > 1)
            {
                int storyLevel = 5;
                SetDynamicCondition(StoryLevelKey, storyLevel.ToString());
            }
            else
            {
                int storyLevel = 1;
                SetDynamicCondition(StoryLevelKey, storyLevel.ToString());
            }
        }

        var levelStr = GetDynamicCondition(StoryLevelKey);
        // Without this check, int.Parse below would receive the empty string returned for an unset
        // condition.
        if (levelStr=="") // 防止尚未初始化条件
        {
            return;
        }

        // For example, loading cc4 with RecurrentNumber 2 stores "5"; if StoryLevel is 1,
        // ChangeBGMByID(5) switches the track, and a later load of cc4 changes nothing.
        int storyBGMLevel = int.Parse(levelStr);
        if (storyBGMLevel != StoryLevel)
        {
            ChangeBGMByID(storyBGMLevel);
        }
    }

    public static void ChangeLevelBgm(int level)
    {
        // The request is stored even when the track does not change.
        SetDynamicCondition(StoryLevelKey, level.ToString());
        if (level != This.StoryLevel)
        {
            ChangeBGMByID(level);
            // Index 4 starts from a random position in its clip.
            if (level == 4)
            {
                BGMRandomProgress();
            }
        }
    }

    public void ChangeBGM(AudioData audioData)
    {
        Debug.Log("改变BGM:" + audioData.name +
                  "音量大小:" + BGMAudioVolume + " 独立音量大小:" + audioData.volume);
        // Requesting the track already loaded on BGMAudio2 does nothing.
        if (This.BGMAudio2.clip != audioData.Clip)
        {
            bgmData = audioData;
            // Order matters: StartCoroutine runs each coroutine up to its first yield at once, so
            // BGMAudio1OutPlay copies the old clip, time and volume before BGMAudio2InPlay
            // replaces the clip.
            StartCoroutine(BGMAudio1OutPlay());
            StartCoroutine(BGMAudio2InPlay(audioData));
        }
       
    }

    private IEnumerator BGMAudio2InPlay(AudioData audioData)
    {
        // The target is the clip's own volume times the global BGM volume, for example 0.6 × 0.8 =
        // 0.48, reached after about one second of accumulated Time.deltaTime.
        float volume = audioData.volume * BGMAudioVolume;
        This.BGMAudio2.clip = audioData.Clip;
        This.BGMAudio2.Play();
        float startVolume = 0;
        float endVolume = volume;
        float volumeSize = 0;
        while (volumeSize < 1)
        {
            volumeSize += Time.deltaTime;
            This.BGMAudio2.volume = Mathf.Lerp(startVolume, endVolume, volumeSize);
            yield return null;
        }

        This.BGMAudio2.volume = endVolume;
    }

    /// <summary>
    /// Track last requested through ChangeBGM; the BGMAudioVolume setter rescales BGMAudio2 from
    /// its volume.
    /// </summary>
    private AudioData bgmData;

    private IEnumerator BGMAudio1OutPlay()
    {
        // Takes over the outgoing track at its current position and loudness, so the fade starts
        // from where BGMAudio2 was.
        This.BGMAudio1.clip = This.BGMAudio2.clip;
        This.BGMAudio1.volume = This.BGMAudio2.volume;
        This.BGMAudio1.time = This.BGMAudio2.time;
        // BGMAudio1 is not playing here and UnPause starts nothing, so Play starts the old track.
        This.BGMAudio1.Play();
        float startVolume = This.BGMAudio1.volume;
        float endVolume = 0;
        float volumeSize = 1;
        while (volumeSize > 0)
        {
            volumeSize -= Time.deltaTime;
            // Lerp from 0 to the start volume with t falling from 1 to 0 gives a linear fade-out
            // over about one second.
            This.BGMAudio1.volume = Mathf.Lerp(endVolume, startVolume, volumeSize);
            yield return null;
        }

        This.BGMAudio1.Pause();
    }

    internal static void PlayEffectAudio(string audioName)
    {
        Debug.Log("播放音效:" + audioName);
        // An unknown name yields null, which the overload ignores.
        PlayEffectAudio(GetAudioData(audioName));
    }

    public static AudioData GetAudioData(string audioName)
    {
        return GameConfig.audioConfig.effects.Find((AudioData effect) => { return effect.name == audioName; });
    }

    public static void PlayEffectAudio(AudioData audioData)
    {
        if (audioData == null)
        {
            return;
        }
        // The clip is loaded from Resources on every call.
        AudioClip audioClip = Resources.Load<AudioClip>(audioData.path);
        if (This == null)
        {
            // Without an instance the clip plays at the world origin at default volume, and
            // neither the clip's nor the global volume applies.
            AudioSource.PlayClipAtPoint(audioClip, Vector3.zero);
            return;
        }
        // The level is the per-clip volume times the global effect volume, for example 0.5 × 0.8 =
        // 0.4: the source's volume holds the global one, and PlayOneShot scales it by the clip's.
        This.EffectAudio.PlayOneShot(audioClip,audioData.volume);
    }

    public static AudioClip GetAudioClip(string audioName)
    {
        // audioName must name a configured effect, since the path is read straight from the match.
        return Resources.Load<AudioClip>(GameConfig.audioConfig.effects.Find((AudioData effect) =>
        {
            return effect.name == audioName;
        }).path);
    }

    public static void PlayAniAudio(string aniName, float volume)
    {
        // Builds a one-off AudioData for clips under Redatas/Audio/Animation, so these clips need
        // no config entry.
        PlayEffectAudio(new AudioData {path = "Redatas/Audio/Animation/" + aniName, volume = volume});
    }

    internal static void ChangeBGMByID(int id)
    {
        // Only indexes past the end are rejected: with 6 names, 0 to 5 are valid and 6 logs an
        // error.
        if (id > This.levelBGM.Count - 1 )
        {
            Debug.LogError(id+":is Null");
            return;
        }
        AudioData audioData;
        // -1 stops the music: an empty track with no clip and zero volume replaces the current one
        // while the old track fades out.
        if (id == -1)
        {
            audioData = new AudioData() {name = "", Clip = null, volume = 0};
            Debug.Log("停止BGM");
        }
        else
        {
            audioData = GameConfig.audioConfig.bgm.Find((AudioData audio) =>
            {
                return audio.name == This.levelBGM[id];
            });
        }
        // Recorded before the switch, so the StoryLevel checks in the callers skip a later request
        // for the same index.
        This.StoryLevel = id;
        This.ChangeBGM(audioData);
    }

    public static float BGMAudioVolume
    {
        get { return This.gameData.gameSettings.bgmAudioSize; }
        set
        {
            Debug.Log("改变BGM音量:" + BGMAudioVolume);
            This.gameData.gameSettings.bgmAudioSize = value;
            // Only BGMAudio2 is rescaled; a track that is still fading out on BGMAudio1 keeps its
            // volume.
            if (This.bgmData != null)
            {
                This.BGMAudio2.volume = This.bgmData.volume * value;
            }

            OnBGMVolumeChanged?.Invoke();
        }
    }

    public static float EffectAudioVolume
    {
        get { return This.gameData.gameSettings.effectAudioSize; }
        set
        {
            Debug.Log("改变Effect音量:" + BGMAudioVolume);
            This.gameData.gameSettings.effectAudioSize = value;
            This.EffectAudio.volume = value;
            OnEffectVolumeChanged?.Invoke();
        }
    }

    public static void PlayBGM()
    {
        // Unity's overloaded null check also treats a destroyed instance as absent.
        if (!This)
        {
            return;
        }
        // Resumes only BGMAudio2, the current track.
        This.BGMAudio2.UnPause();
    }

    public static void StopBGM()
    {
        if (!This)
        {
            return;
        }
        This.BGMAudio2.Pause();
    }

    public static void BGMRandomProgress()
    {
        // Picks a start time anywhere in the current clip, so BGMAudio2 must have a clip.
        This.BGMAudio2.time = UnityEngine.Random.Range(0, This.BGMAudio2.clip.length);
    }

    #endregion

    #region 购买系统

    public static int GetCoin()
    {
        return This.gameData.GetCoin();
    }

    public static bool IsBuy(string id)
    {
        return This.gameData.IsBuy(id);
    }

    public static void SetBuy(string key, bool value)
    {
        This.gameData.SetBuyTips(key, value);
    }

    public static void SetCoin(int coin)
    {
        This.gameData.SetCoin(coin);
        // Coin changes are written at once instead of waiting for the autosave.
        GameController.SaveNow();
    }

    public static void ResetBuy()
    {
        // Clears purchase tips and coins without saving.
        This.gameData.buyTipItems = new List<BuyTipItem>();
        This.gameData.SetCoin(0);
    }

    public static bool HasGetedBuy(string valueName)
    {
        return This.gameData.HasGetedBuy(valueName);
    }

    #endregion

    #region 动态条件

    /// <summary>
    /// Returns 0 without an instance. A value above 1 marks a replay; SetRecurrentTwoNumber sets 2.
    /// </summary>
    internal static int GetRecurrentNumber()
    {
        if (!This)
        {
            return 0;
        }

        return This.gameData.RecurrentNumber;
    }

    public static void SetRecurrentNumber(int number)
    {
        This.gameData.RecurrentNumber = number;
    }

    public static List<DynamicData> GetAllDynamicCondition()
    {
        // Returns the stored list itself, so changes to it change the save data; without an
        // instance a new empty list is returned.
        if (This)
        {
            return This.gameData.DynamicDatas;
        }

        return new List<DynamicData>();
    }

    public static void SetDynamicCondition(string objectName, string condition)
    {
        // Upsert: an existing key is overwritten and a new one is appended.
        if (This.gameData.ContainsDynamicKey(objectName))
        {
            This.gameData.SetDynamicData(objectName, condition);
        }
        else
        {
            This.gameData.AddDynamicData(objectName, condition);
        }
    }

    internal static string GetDynamicCondition(string objectName)
    {
        if (This.gameData.ContainsDynamicKey(objectName))
        {
            return This.gameData.GetDynamicData(objectName);
        }

        // A missing key reads as ""; HasGameData, HeadShow and the level-load BGM check treat that
        // as unset.
        return "";
    }

    public static void RemoveAllDynamicCondition()
    {
        if (This)
        {
            This.gameData.DynamicDatas = new List<DynamicData>();
        }
    }

    #endregion

    #region 动态物体

    /// <summary>
    /// Static registry filled and emptied by AddDynamicObjects and RemoveDynamicObjects;
    /// GetSceneDynamicObjects returns the list itself.
    /// </summary>
    public static List<DynamicObject> SceneDynamicObjects = new List<DynamicObject>();

    public static List<DynamicObject> GetSceneDynamicObjects()
    {
        return SceneDynamicObjects;
    }

    internal static void RemoveDynamicObjects(DynamicObject dynamicObject)
    {
        SceneDynamicObjects.Remove(dynamicObject);
    }

    internal static void AddDynamicObjects(DynamicObject dynamicObject)
    {
        SceneDynamicObjects.Add(dynamicObject);
    }

    #endregion

    #region 输入系统

    public void InputUpdate()
    {
        EgoInputManager.Current.Update();
    }

    /// <summary>
    /// -1 locks scene input until it is reopened; any other value is the Time.time after which
    /// input opens again.
    /// </summary>
    private static float nextSceneInputTime = 0;

    internal static void LockSceneInput(float duration)
    {
        if (duration < 0)
        {
            nextSceneInputTime = -1;
            return;
        }

        // For example, a 2-second lock at t = 10 keeps IsSceneLocked true through t = 12.
        nextSceneInputTime = Time.time + duration;
    }

    public static bool OpenSceneInput
    {
        get { return !IsSceneLocked; }
        // Opening stores the current time, so input counts as open once Time.time moves past it;
        // closing stores -1.
        set { LockSceneInput(value ? 0 : -1); }
    }

    public static bool IsSceneLocked
    {
        get
        {
            if (nextSceneInputTime < 0)
            {
                return true;
            }

            if (Time.time > nextSceneInputTime)
            {
                return false;
            }

            return true;
        }
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        // EgoInputManager.Current must exist by the time this component is enabled.
        EgoInputManager.Current.onPressDown += OnPressDown;
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        EgoInputManager.Current.onPressDown -= OnPressDown;
    }

    private void OnPressDown()
    {
        // Presses are ignored while scene input is locked or no item is selected.
        if (!OpenSceneInput)
        {
            return;
        }

        if (this.itemDisplayUI == null || !this.itemDisplayUI.IsSelect)
        {
            return;
        }
        // Picks the 2D object under the input position and applies the selected item to it if it
        // has an ItemUse.
        GameObject pickObject = EgoTool.PickObject2D(EgoInputManager.Current.InputPosition);
        if (pickObject != null)
        {
            var itemUse = pickObject.GetComponent<ItemUse>();
            if (itemUse!=null&&SelectItem!=null)
            {
                itemUse.UseItem(SelectItem.name);
            }
        }
        
        // The selection is cleared after every handled press, whether or not something was hit.
        this.itemDisplayUI.UnSelect();
    }

    #endregion

    #region 道具系统

    internal static IItemDisplayUI ItemDisplayUI
    {
        get { return This.itemDisplayUI; }
        set { This.itemDisplayUI = value; }
    }

    public static void RemoveItem(DialogId item)
    {
        if (This)
        {
            This.gameData.itemDatas.Remove(item);
        }
    }
    public static DialogId[] GetItemDataList()
    {
        if (This)
        {
            return This.gameData.GetItemDataList();
        }

        return new DialogId[]{};
    }

    public IItemDisplayUI itemDisplayUI;

    /// <summary>
    /// The setter stores nothing and only shows the item in the display UI; the getter recomputes
    /// the selection from gameData.
    /// </summary>
    public ItemData SelectItem
    {
        set
        {
            if (this.itemDisplayUI != null)
            {
                this.itemDisplayUI.Display(value);
            }
        }
        get { return GetItemData(GetSelectItem()); }
    }

    public static GameConfig GameConfig
    {
        get
        {
            // Lazy load of the same resource as ReLoadGameConfig, for callers that run before
            // InitGameController.
            if (gameConfig == null)
            {
                gameConfig = JsonUtility.FromJson<GameConfig>(Resources.Load<TextAsset>("GameConfig/GameConfig")
                    .text);
            }

            return gameConfig;
        }
    }

    public static ItemData GetItemData(DialogId dialogId)
    {
        // Returns the first item whose name matches, or null when none does.
        return GameConfig.itemList.Find((ItemData itemData) =>
        {
            return dialogId == itemData.name;
        });
    }

    public static void NextItem()
    {
        // SelectIndex stores the new index as is; no wrapping or clamping happens here.
        SelectIndex(This.gameData.selectItemIndex + 1);
    }

    public static void LastItem()
    {
        SelectIndex(This.gameData.selectItemIndex - 1);
    }

    public static void AddItem(DialogId itemName)
    {
        // The display is refreshed after every addition.
        This.gameData.AddItem(itemName);
        UpdateSelectItem();
    }

    private static void SelectIndex(int index)
    {
        This.gameData.selectItemIndex = index;
        UpdateSelectItem();
    }

    private static void UpdateSelectItem()
    {
        This.SelectItem = GetItemData(This.gameData.GetSelectItem());
    }

    internal static bool UseItem(DialogId dialogId)
    {
        // Succeeds only when the selected item is the requested one; that item is then consumed
        // through UseSelect and the display is refreshed.
        if (IsSelectItem())
        {
            if (This.SelectItem.name == dialogId)
            {
                This.gameData.UseSelect();
                This.SelectItem = GetItemData(This.gameData.GetSelectItem());
                return true;
            }
            return false;
        }
        return false;
    }

    public static void AllItemOpen()
    {
        // Reads the cached gameConfig field, not the lazy property, so InitGameController must
        // already have run.
        foreach (var item in GameController.gameConfig.itemList)
        {
            AddItem(item.name);
        }
    }

    public static void RemoveAllItem()
    {
        This.gameData.itemDatas = new List<DialogId>();
    }

    internal static void UnSelectItem()
    {
        This.itemDisplayUI.UnSelect();
    }

    internal static DialogId GetSelectItem()
    {
        // An empty inventory reads as DialogId.none; otherwise selectItemIndex must be a valid
        // index into itemDatas.
        if (This.gameData.itemDatas.Count <= 0)
        {
            return DialogId.none;
        }

        return This.gameData.itemDatas[This.gameData.selectItemIndex];
    }

    /// <summary>
    /// ItemUse components registered through AddSceneItem; GetSceneItems returns this list itself.
    /// </summary>
    private List<ItemUse> sceneItemUses = new List<ItemUse>();

    internal static void AddSceneItem(ItemUse itemUse)
    {
        if (This)
        {
            This.sceneItemUses.Add(itemUse);
        }
    }

    internal static void RemoveSceneItem(ItemUse itemUse)
    {
        if (This != null)
        {
            This.sceneItemUses.Remove(itemUse);
        }
    }

    internal static List<ItemUse> GetSceneItems()
    {
        if (This != null)
        {
            return This.sceneItemUses;
        }
        return new List<ItemUse>();
    }

    public static bool IsSelectItem()
    {
        // Needs itemDisplayUI to be set, and requires both a UI selection and an item other than
        // none.
        return This.itemDisplayUI.IsSelect && GameController.This.SelectItem.name != DialogId.none;
    }

    #endregion

    #region 电影场景功能

    internal static string GetLastScene()
    {
        string levelName = "";
        // Fewer than two entries means there is no previous level; with [cc1, cc2, cc3] the
        // previous scene is cc2.
        if (This.levelRecord.Count <= 1)
        {
            return levelName;
        }

        levelName = This.levelRecord[This.levelRecord.Count - 2];
        return levelName;
    }

    /// <summary>
    /// Recent level history, newest last.
    /// </summary>
    public List<string> levelRecord;

    internal static string GetLevel()
    {
        return LevelControlModule.CurrentLevel;
    }

    private void EgoManager_On_LevelLoadedHandle(string level)
    {
        // Every load is recorded. Names containing '_' skip both the "level" condition and the
        // trim, so only names without '_' are stored for HasGameData, and the list can grow past
        // three until the next such load.
        levelRecord.Add(level);
        if (level.IndexOf('_') != -1)
        {
            return;
        }

        SetDynamicCondition("level", level);
        if (levelRecord.Count > 3)
        {
            // Drops only the oldest entry on each load.
            levelRecord.RemoveAt(0);
        }
    }

    private void EgoManager_On_LevelExitHandle()
    {
        // Exiting a level only flags a save; Update writes it.
        GameController.SaveData();
    }

    public static void SetRecurrentTwoNumber()
    {
        // Marks a replay: "level" becomes ccEnding and RecurrentNumber becomes 2, and both are
        // written at once.
        GameController.SetDynamicCondition("level","ccEnding");
        GameController.SetRecurrentNumber(2);
        SaveNow();
    }

    #endregion


    #region 自动保存

    /// <summary>
    /// Starts at 0, so the first save requested after init is written immediately.
    /// </summary>
    private float nextSaveTime;

    #endregion
}

[Serializable]
public class GameSettings
{
    /// <summary>
    /// Global volumes, 0.8 by default, kept inside GameData and applied by AudioStart.
    /// </summary>
    public float bgmAudioSize = 0.8f;
    public float effectAudioSize = 0.8f;
}
