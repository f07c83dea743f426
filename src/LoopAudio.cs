/*
 * Plays one configured ambient effect on this object's AudioSource, optionally muting background
 * music while enabled. The clip and volume are set in OnStart. The volume is recomputed whenever
 * the controller reports an effect-volume change.
 */
using System.Collections.Generic;
using Spine.Unity;
using UnityEngine;

public class LoopAudio : BaseObject
{
    [Header("关联ID")]
    [PopupString(searchEnable = true,dataField = "GetIds")]
    public string id;

    public bool isStopBgm;

    private AudioSource audioSource;

    public List<string> GetIds
    {
        get {
            var result = new List<string>();
            foreach (var item in GameController.GameConfig.audioConfig.effects)
            {
                result.Add(item.name);
            }

            return result;
        }
    }

    public string Id
    {
        get {
            // A stored id of "003" is replaced by "ambient_beach" and written back to the field.
            if (id == "003")
            {
                id = "ambient_beach";
            }
            return id;
        }
        set => id = value;
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        if (isStopBgm)
        {
            GameController.StopBGM();
        }

        GameController.OnEffectVolumeChanged += OnEffectVolumeChanged;
        UpdateAudioSize();
    }

    private void OnEffectVolumeChanged()
    {
        UpdateAudioSize();
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        if (isStopBgm)
        {
            GameController.PlayBGM();
        }

        GameController.OnEffectVolumeChanged -= OnEffectVolumeChanged;
    }

    [ContextMenu("SelectAudio")]
    public void SelectAudio()
    {
    }

    public void Play()
    {
        audioSource.Play();
    }

    protected override void OnStart()
    {
        base.OnStart();
        audioSource = GetComponent<AudioSource>();
        audioSource.clip = GameController.GetAudioClip(Id);
        UpdateAudioSize();
        audioSource.Play();
    }

    public void UpdateAudioSize()
    {
        // Volume changes that arrive before OnStart has fetched the AudioSource are ignored;
        // OnStart applies the volume itself.
        if (!audioSource)
            return;
        // The per-clip volume times the global effect volume; for example, 0.5 × 0.8 = 0.4.
        audioSource.volume = GameController.GetAudioData(Id).volume * GameController.EffectAudioVolume;
    }

    public void SetAudio(string data)
    {
        // Reruns the whole start step, including base.OnStart, to load and play the new clip.
        id = data;
        OnStart();
    }
}
